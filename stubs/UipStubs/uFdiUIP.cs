// Stand-in for the maker's uFdiUIP framework, which cannot be had here: written from what the UIPs
// call, with only those members. The device model is a plain stand-in for the device.
using System;
using System.IO;
using System.Threading;
using Fdi.DeviceAccess;
using Fdi.Frame;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Core
{
    public enum UipState
    {
        DeActive,
        Active
    }

    public class AssemblyPackageInformation
    {
        public AssemblyPackageInformation(string name, string version, string publicKeyToken, string path)
        {
            this.Name = name;
            this.Version = version;
            this.PublicKeyToken = publicKeyToken;
            this.Path = path;
        }

        public string Name { get; }

        public string Version { get; }

        public string PublicKeyToken { get; }

        public string Path { get; }
    }
}

namespace uFdiUIP.Core.Util
{
    /// <summary>
    /// An asynchronous operation that completes when Complete is called.
    /// </summary>
    public class DpiAsyncOperation : IAsyncResult
    {
        private readonly AsyncCallback _Callback;

        private readonly ManualResetEvent _WaitHandle = new ManualResetEvent(false);

        private volatile bool _IsCompleted;

        public DpiAsyncOperation(AsyncCallback callback, object asyncState)
        {
            this._Callback = callback;
            this.AsyncState = asyncState;
        }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle => this._WaitHandle;

        public bool CompletedSynchronously => false;

        public bool IsCompleted => this._IsCompleted;

        /// <summary>
        /// Marks the operation completed, releases its waiters, then calls the callback.
        /// </summary>
        public void Complete()
        {
            this._IsCompleted = true;
            this._WaitHandle.Set();
            this._Callback?.Invoke(this);
        }
    }
}

namespace uFdiUIP.Core.Log
{
    public enum LogType
    {
        LogTypeIgnored
    }

    public interface ILogger
    {
        void Error(string message);

        void Error(string message, LogType logType);
    }

    /// <summary>
    /// Appends each error, with its time, to &lt;folder&gt;/&lt;name&gt;.log; it reads no configuration file.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly object _Lock = new object();

        private readonly string _LogFilePath;

        public Logger(string name, string folder, string configFilePath)
        {
            this._LogFilePath = Path.Combine(folder, name + ".log");
        }

        public void Error(string message)
        {
            lock (this._Lock)
            {
                File.AppendAllText(this._LogFilePath, DateTime.Now.ToString("o") + " ERROR " + message + Environment.NewLine);
            }
        }

        public void Error(string message, LogType logType)
        {
            this.Error(message);
        }
    }
}

namespace uFdiUIP.Core.Interfaces
{
    public delegate void CloseEventDelegate();

    public interface IDeviceUIView : IDisposable
    {
        event CloseEventDelegate Close;

        bool Initialize(string menuGroup);
    }

    public interface IFdiDeviceModel
    {
    }

    public interface IFrameUi
    {
    }
}

namespace uFdiUIP.Core.Device
{
    public interface IDeviceModel : IDisposable
    {
        bool Initialize();

        void EnableCommunication(FdiCommunicationChannel channel);

        void DisableCommunication();
    }

    public static class DeviceFactory
    {
        public static IDeviceModel CreateDeviceModel(uint lcid, string name, AssemblyPackageInformation packageInformation,
            object extension, IFrameUi frameUi, IFdiDeviceModel fdiDeviceModel)
        {
            return new StandInDeviceModel();
        }

        /// <summary>
        /// A plain stand-in for the device: it initializes and holds the channel it is given.
        /// </summary>
        private class StandInDeviceModel : IDeviceModel
        {
            private FdiCommunicationChannel _Channel;

            public bool Initialize()
            {
                return true;
            }

            public void EnableCommunication(FdiCommunicationChannel channel)
            {
                this._Channel = channel;
            }

            public void DisableCommunication()
            {
                this._Channel = null;
            }

            public void Dispose()
            {
                this._Channel = null;
            }
        }
    }
}

namespace uFdiUIP.Core.Communication
{
    /// <summary>
    /// The channel to the device; the UIPs only create it and hand it on.
    /// </summary>
    public class FdiCommunicationChannel
    {
        public FdiCommunicationChannel(IDeviceAccess deviceAccess, ILogger logger)
        {
        }
    }
}

namespace uFdiUIP.Service
{
    public class FdiDeviceModelService : IFdiDeviceModel
    {
        public FdiDeviceModelService(IDeviceAccess deviceAccess, ILogger logger)
        {
        }
    }

    public class FdiFrameUiServices : IFrameUi
    {
        public FdiFrameUiServices(IFrame frame, ILogger logger)
        {
        }
    }
}
