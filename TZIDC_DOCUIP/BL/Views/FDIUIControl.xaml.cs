using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DpiUiFunction = Fdi.Dtm.Ui;
using Fdi.Dtm.Ui;
using uFdiUIP.Core;
using uFdiUIP.Core.Util;
using Fdi;
using Fdi.Dtm;
using Fdi.Frame;
using Fdi.DeviceAccess;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Service;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Communication;
using TZIDC_DOCUIP.Control;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Documents;

namespace TZIDC_DOCUIP.BL.Views
{
    /// <summary>
    /// UIDTM
    /// </summary>
    [DpiUiFunction.UIPActivationClass(ActivationClass = "TZIDC_DOCUIP.BL.Views.FDIUIControl")]
    public partial class FDIUIControl : UserControl, IDtmUiFunction, IDisposable
        {
        #region Private Members

        /// <summary>
        /// Log
        /// </summary>
        private ILogger _Log = null;

        /// <summary>
        /// Close Me Request Callback
        /// </summary>
        private CloseMeRequestHandler _CloseMeRequestCallback = null;

        private Context _Context = null;

        private IDeviceModel _DeviceModel = null;

        /// <summary>
        /// Standard Actions
        /// </summary>
        private IStandardActions _StandardActions = null;

        /// <summary>
        /// Application Specific Actions
        /// </summary>
        private IApplicationSpecificActions _ApplicationSpecificActions = null;

        /// <summary>
        /// Overview UI View
        /// </summary>
        private IDeviceUIView _DeviceUiView = null;

        /// <summary>
        /// UIP State
        /// </summary>
        private UipState _UipState = UipState.DeActive;



        #endregion

        #region Public Properties

        /// <summary>
        /// Application Specific Actions
        /// </summary>
        public IApplicationSpecificActions CustomActions
        {
            get
            {
                return this._ApplicationSpecificActions;
            }
            set
            {
                this._ApplicationSpecificActions = value;
            }
        }

        /// <summary>
        /// Standard Actions
        /// </summary>
        public IStandardActions StandardActions
        {
            get
            {
                return this._StandardActions;
            }
            set
            {
                this._StandardActions = value;
            }
        }

        /// <summary>
        /// System GUI Label
        /// </summary>
        public string SystemGuiLabel { get; set; }

        /// <summary>
        /// Trace Level
        /// </summary>
        public TraceEventTypes TraceLevel { get; set; }

        #endregion

        #region Construtor & Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FDIUIControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Asynchronous called by SampleDtmClient allowing you to gracefully terminate the user interaction.
        /// </summary>
        /// <param name="progress">The UIP can actively call this progress delegate in order to elapse the value 
        /// of a timeout counter and to indicate that it is still alive.
        /// If the progress doesn't called within a given period of time, 
        /// the SampleDtmClient aborts the Uip and calls the Dispose method.</param>
        /// <param name="callback">The UIPs worker method that informs the calling thread (or an other thread) 
        /// about the completion of the current operation.</param>
        /// <param name="asyncState">The asyncState object that contains any application specific custom objects 
        /// that is passed unimpaired to the user's callback function.</param>
        /// <returns>The IAsyncResult interface that identifies this asynchronous (yet pending) operation.</returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Closing is allowed only while the UIP is Active; in any other state the host gets
            // FdiCannotCloseUiException.
            if (this._UipState != UipState.Active)
            {
                throw new FdiCannotCloseUiException();
            }

            if (this._UipState == UipState.DeActive)
            {
                throw new FdiException();
            }

            // The host receives this object as the IAsyncResult and EndClose waits on its handle,
            // so every branch of shutdown must call Complete or EndClose blocks for good.
            DpiAsyncOperation dpiAsyncOperation = new DpiAsyncOperation(callback, asyncState);
            Action shutdown = () =>
            {
                if (this._DeviceModel != null)
                {
                    this._DeviceModel.DisableCommunication();
                    dpiAsyncOperation.Complete();
                }
                else
                {
                    dpiAsyncOperation.Complete();
                }
            };

            // Delegate BeginInvoke runs the shutdown on a thread-pool thread, so BeginClose
            // returns before communication is disabled.
            shutdown.BeginInvoke(null, null);
            return dpiAsyncOperation;
        }

        /// <summary>
        /// Called from the SampleDtmClient to ensure that the asynchronously started Close() internal
        /// shutdown method has been completely executed. This method is called by the caller's main thread.
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult interface that identifies this asynchronous operation.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            // An IAsyncResult not created by BeginClose is ignored: nothing is awaited, the state
            // is kept and nothing is disposed.
            DpiAsyncOperation dpiAsyncOperation = asyncResult as DpiAsyncOperation;
            if (dpiAsyncOperation == null) return;

            dpiAsyncOperation.AsyncWaitHandle.WaitOne();
            // The state becomes DeActive only after shutdown has completed, just before the model
            // and view are released.
            this._UipState = UipState.DeActive;
            this.Dispose();
        }

        /// <summary>
        /// Initialize and creates the Dtm UI by the given values and makes all necessary preparations to show it.
        /// After the FdiCommunicationClient calls the Init method, it becomes the owner of the UIP. 
        /// The UIP should call functions of IDeviceAccess.Connect or IDeviceAccess.Disconnect methods only.
        /// </summary>
        /// <param name="deviceAccess">Instance of IDeviceAccess.</param>
        /// <param name="frame">Instance of IFrame.</param>
        /// <param name="closeMeRequestCallback">CloseMeRequestHandler.</param>
        /// <param name="context">Context.</param>
        /// <param name="currentCountry">Current country.</param>
        /// <param name="currentCulture">Current culture.</param>
        /// <exception cref="FdiException"></exception>
        public void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context,
            RegionInfo currentCountry, CultureInfo currentCulture)
        {
            // A UIP that is already Active refuses a second Init.
            if (this._UipState == UipState.Active)
            {
                throw new FdiException();
            }

            // This body runs on a thread-pool thread, so Init returns, marks the UIP Active and
            // opens the page before the device model, logger and close callback are assigned;
            // until then those fields are null.
            Task.Run(() =>    //get info of package asynchronously
            {
                 
                this._CloseMeRequestCallback = closeMeRequestCallback;
                this._Context = context;

                this.InitializeLogger();

                IFdiDeviceModel fdiDeviceModel = new FdiDeviceModelService(deviceAccess, this._Log);
                IFrameUi fdiFrameUiServices = new FdiFrameUiServices(frame, this._Log);

                AssemblyPackageInformation assemblyPackageInfo = this.GetPackageAssemblyInfo();

                // The culture's LCID is passed unsigned, for example 1033 becomes 1033u; a
                // negative LCID would make Convert throw inside the task.
                this._DeviceModel = DeviceFactory.CreateDeviceModel(Convert.ToUInt32(currentCulture.LCID),
                                                                            "TZIDC_DOCUIP.BL",
                                                                            assemblyPackageInfo,
                                                                            null,
                                                                            fdiFrameUiServices,
                                                                            fdiDeviceModel);
                bool result = false;
                // Dispatcher.Invoke blocks this worker until the model has initialized on the UI
                // thread, so result is set before it is tested below.
                this.Dispatcher.Invoke(() =>
                {
                    result = this._DeviceModel.Initialize();
                    // The GUI is built only when the model has initialized. InitializeGUI marshals
                    // back to the dispatcher and runs only after this Invoke has released the UI thread.
                    if (result)
                    {
                        Task.Factory.StartNew(() => { this.InitializeGUI(); }
                        );
                    }
                });
                // On failure communication is never enabled and SystemGuiLabel stays unset.
                if (!result)
                {
                    this._Log.Error("FDIUIControl::Init:Failed to launch the UIP, device initialization failed");
                    return;
                }
                // Offline, no channel is created and the model runs without communication.
                if (context == Context.Online)
                {
                    FdiCommunicationChannel CommunicationChannel;

                    CommunicationChannel = new FdiCommunicationChannel(deviceAccess, this._Log);

                    // The same channel instance is published through the static property and
                    // handed to the model, so both use one connection.
                    TZIDCDOCUIPControl.CommunicationChannel = CommunicationChannel;
                    this._DeviceModel.EnableCommunication(CommunicationChannel);

                }

                this.SystemGuiLabel = "TZIDC_DOCUIP.BL";

            });
            // This is set without waiting for the task above, so BeginClose is accepted from here
            // on, even while initialization is still running.
            this._UipState = UipState.Active;
            this.DocUIPLoad();
        }

        #endregion

        private void DocUIPLoad()
        {
            try
            {
                // With a URL, Process.Start on .NET Framework hands the address to the shell's
                // default handler; the WPF application is then shut down. Exceptions from either
                // call are swallowed.
                Process.Start("https://positioners.example/digital-positioner#Content_C071_Col00");
                Application.Current.Shutdown();
            }
            catch
            {

            }

        }
        #region Private Methods

        /// <summary>
        /// Initialize Logger
        /// </summary>
        private void InitializeLogger()
        {
            string localAppDataPathFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // logConfig.xml is looked up next to this assembly, not in the working directory; log
            // output goes under local application data.
            string logConfigurationFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "logConfig.xml");
            this._Log = new Logger("CorIFHARTDiagnosticsHistoryUIP", localAppDataPathFolder, logConfigurationFilePath);
        }

        /// <summary>
        /// Get Package Assembly Information
        /// </summary>
        /// <returns>The AssemblyPackageInformation instance.</returns>
        private AssemblyPackageInformation GetPackageAssemblyInfo()
        {
            return new AssemblyPackageInformation("TZIDC_DOCUIP.Package", "1.0.1.0",
                                            "6a89a77a1cacc8d6", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        /// <summary>
        /// Standard Actions like Upload Device and Download Device
        /// </summary>
        /// <param name="actionId">Action Identifier.</param>
        private void OnStandardActionInvoked(StandardActionId actionId)
        {
            switch (actionId)
            {
                case StandardActionId.UploadDevice:
                    break;
                case StandardActionId.DownloadDevice:
                    break;
                case StandardActionId.ApplySettings:
                    break;
            }
        }

        /// <summary>
        /// CustomActionInvoked
        /// </summary>
        /// <param name="actionId">Action Identifier.</param>
        private void OnCustomActionInvoked(int actionId)
        {
            switch (actionId)
            {
                case 1:
                    break;
            }
        }

       /// <summary>
       /// Initialize GUI
       /// </summary>
        private void InitializeGUI()
        {                      
            this.Dispatcher.Invoke(() =>
                {

                    // The view is a UserControl added to gridRoot, so it must be created on the UI
                    // thread.
                    this._DeviceUiView = new DeviceUIView(this._DeviceModel, this._Log, "TZIDC_DOCUIP.BL", "1.0.0");
                    bool result = this._DeviceUiView.Initialize("OnlineMenuGroup");
                    // On failure the view stays in _DeviceUiView without the Close handler and is
                    // not shown; Dispose still releases it.
                    if (result == false)
                    {
                        this._Log.Error("FDIUIControl::OnControlLoaded:Failed to initialize the device ui view host, return false",
                                    LogType.LogTypeIgnored);
                        return;
                    }

                    // Closing the view forwards to the host's close request through
                    // OnDeviceUiViewClose.
                    this._DeviceUiView.Close += new CloseEventDelegate(OnDeviceUiViewClose);
                    this.gridRoot.Children.Add(this._DeviceUiView as UserControl);
                });
            
         
        }

        /// <summary>
        /// On CloseDeviceUI View
        /// </summary>
        private void OnDeviceUiViewClose()
        {
            if (this._DeviceUiView != null)
            {
                // Removing with a new delegate works because delegates compare by target and
                // method; unsubscribing first lets each subscription trigger the callback only
                // once.
                this._DeviceUiView.Close -= new CloseEventDelegate(OnDeviceUiViewClose);
            }

            // The callback is null until Init's task has assigned it.
            if (this._CloseMeRequestCallback != null)
            {
                this._CloseMeRequestCallback();
            }
        }

        #endregion

        #region IDisposable member

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        private void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (this._DeviceModel != null)
                {
                    this._DeviceModel.Dispose();
                    // Fields are cleared after disposal, so a second Dispose call skips them.
                    this._DeviceModel = null;
                }

                if (this._DeviceUiView != null)
                {
                    this._DeviceUiView.Close -= new CloseEventDelegate(OnDeviceUiViewClose);
                    this._DeviceUiView.Dispose();
                    this._DeviceUiView = null;
                }

                this._StandardActions = null;
                this._ApplicationSpecificActions = null;
                this._Log = null;
            }
        }

        #endregion
    }
}
