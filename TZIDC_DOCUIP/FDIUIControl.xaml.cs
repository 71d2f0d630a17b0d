namespace TZIDC_DOCUIP
{
    using uFdiUIP.Core.Device;
    using Fdi.DeviceAccess;
    using Fdi.Dtm.Ui;
    using Fdi.Frame;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using uFdiUIP;

    [UIPActivationClass]
    public partial class FDIUIControl : UserControl, IDtmUiFunction, IDisposable
    {
        #region Class Members
        /// <summary>
        /// logger
        /// </summary>
        private uFdiUIP.Core.Log.ILogger _Log;

        /// <summary>
        /// Context
        /// </summary>
        private Context _Context;

        /// <summary>
        /// Standard Actions
        /// </summary>
        private IStandardActions _StandardActions;

        /// <summary>
        /// Close request callback
        /// </summary>
        private CloseMeRequestHandler _CloseMeRequestCallback;

        /// <summary>
        /// device model instance
        /// </summary>
        private IDeviceModel _DeviceModel;

        /// <summary>
        /// custom actions
        /// </summary>
        private IApplicationSpecificActions _ApplicationSpecificActions;
        #endregion

        public FDIUIControlViewModel ViewModel
        {
            get
            {
                // Returns null when the DataContext is not an FDIUIControlViewModel, including one
                // inherited from a parent element, so callers must check for null.
                return DataContext as FDIUIControlViewModel;
            }
            set
            {
                DataContext = value;
            }
        }
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="FDIUIControl" /> class.
        /// </summary>
        public FDIUIControl()
        {
            InitializeComponent();
            
        }

        #endregion Constructors

        #region properties

        /// <inheritdoc />
        public IApplicationSpecificActions CustomActions => this._ApplicationSpecificActions;

        /// <inheritdoc />
        public IStandardActions StandardActions => this._StandardActions;

        /// <inheritdoc />
        public string SystemGuiLabel { get; set; }        

        /// <summary>
        /// Gets or sets the trace level.
        /// TraceEventType
        /// </summary>
        /// <value>
        /// The trace level.
        /// </value>
        public TraceEventTypes TraceLevel { get; set; }

        #endregion

        #region functions
        /// <inheritdoc />
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var async = new uFdiUIP.Core.Util.DpiAsyncOperation(callback, asyncState);

            // Runs on a pool thread through the delegate's BeginInvoke, so BeginClose returns
            // before communication is disabled; EndClose is where the caller waits.
            Action act = () =>
            {
                if (this._DeviceModel != null)
                {
                    this._DeviceModel.DisableCommunication();//to avoid crash in logout where continuous communication request is pending
                }

                    // Signalled only after DisableCommunication returns, so a waiter in EndClose
                    // never proceeds while communication is still enabled.
                    async.Complete();

            };

            act.BeginInvoke(null, null);

            return async;
        }

        public void EndClose(IAsyncResult asyncResult)
        {
            var async = asyncResult as uFdiUIP.Core.Util.DpiAsyncOperation;
            // A result that did not come from BeginClose is ignored and nothing is disposed.
            if (async == null)
            {
                return;
            }

            // Blocks until the close action completes, so the device model is not disposed while
            // communication is being shut down.
            async.AsyncWaitHandle.WaitOne();

            this.Dispose();
        }

        /// <inheritdoc />
        public void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context, RegionInfo currentCountry, CultureInfo currentCulture)
        {
            Process.Start("https://www.vendor.example/products/measurement-products/positioners/digital-positioners/tzidc-digital-positioner");
            Application.Current.Shutdown();
        }

        #endregion

        #region Private Implementation
        /// <summary>
        /// Prepares the logger instance.
        /// </summary>
        private void InitializeLogger()
        {
            string configFilePath = null;

            // AppData Folder
            string localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // The code base is a file URI, so its directory comes back with a "file:\" prefix,
            // e.g. "file:\C:\Pkg" which becomes "C:\Pkg" below.
            string codebase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            // Without a directory no logger is created and _Log stays null.
            if (String.IsNullOrEmpty(codebase))
            {
                return;
            }

            // Remove the file URI prefix
            if (codebase.Contains(@"file:\"))
            {
                codebase = codebase.Replace(@"file:\", "");
            }

            // Create the path to the config file
            configFilePath = Path.Combine(codebase, "logConfig.xml");

            // Log output goes under the local application data folder, configured by logConfig.xml
            // beside the assembly.
            this._Log = new uFdiUIP.Core.Log.Logger("TZIDC_DOCUIP", localFolder, configFilePath);
        }

        /// <summary>
        /// Gets information about the package's assembly
        /// </summary>
        /// <returns></returns>
        private uFdiUIP.Core.AssemblyPackageInformation GetPackageAssemblyInfo()
        {
            // Location is already a plain path, so no URI prefix has to be removed here.
            return new uFdiUIP.Core.AssemblyPackageInformation("TZIDC_DOCUIP", "1.0.2.0", "3820F0CB06D2D3D1", Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources. Destroys references
        /// </summary>
        /// <param name="isDispose">if set to <c>true</c> indicates that dtm is destroying not closing. Otherwise False. </param>
        private void Dispose(bool isDispose)
        {
            if (isDispose)
            {
                // dispose open handles
                if (this._DeviceModel != null)
                {
                    this._DeviceModel.Dispose();
                    // Nulled so a second Dispose call skips the device model.
                    this._DeviceModel = null;
                }

                if (this.ViewModel != null)
                {
                    this.ViewModel.Dispose();
                    // Clearing the DataContext also drops the bindings to the disposed view model.
                    this.ViewModel = null;
                }

                // destroy references
                this._ApplicationSpecificActions = null;
                this._StandardActions = null;
                this._Log = null;
            }
        }
        #endregion
    }
}
