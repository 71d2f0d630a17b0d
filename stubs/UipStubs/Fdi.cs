// Stand-in for the FDI host interfaces (Fdi.*), which cannot be had here. The host hands the
// implementations of IDeviceAccess, IFrame and the actions in; this file holds only what the UIPs use.
using System;
using System.Globalization;
using Fdi.DeviceAccess;
using Fdi.Frame;

namespace Fdi
{
    public class FdiException : Exception
    {
        public FdiException()
        {
        }
    }

    public class FdiCannotCloseUiException : FdiException
    {
        public FdiCannotCloseUiException()
        {
        }
    }
}

namespace Fdi.DeviceAccess
{
    public interface IDeviceAccess
    {
    }
}

namespace Fdi.Frame
{
    public interface IFrame
    {
    }
}

namespace Fdi.Dtm.Ui
{
    /// <summary>
    /// Marks the class that a host creates to activate a UIP.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UIPActivationClassAttribute : Attribute
    {
        public string ActivationClass { get; set; }
    }

    public delegate void CloseMeRequestHandler();

    public delegate void ProgressCallback();

    public enum TraceEventTypes
    {
    }

    public enum StandardActionId
    {
        UploadDevice,
        DownloadDevice,
        ApplySettings
    }

    /// <summary>
    /// The context a UIP is started in, compared by instance.
    /// </summary>
    public sealed class Context
    {
        public static readonly Context Online = new Context();

        public static readonly Context Offline = new Context();

        private Context()
        {
        }
    }

    public interface IStandardActions
    {
    }

    public interface IApplicationSpecificActions
    {
    }

    /// <summary>
    /// What a host calls on a UIP's activation class.
    /// </summary>
    public interface IDtmUiFunction
    {
        IApplicationSpecificActions CustomActions { get; }

        IStandardActions StandardActions { get; }

        string SystemGuiLabel { get; set; }

        TraceEventTypes TraceLevel { get; set; }

        IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndClose(IAsyncResult asyncResult);

        void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context,
            RegionInfo currentCountry, CultureInfo currentCulture);
    }
}
