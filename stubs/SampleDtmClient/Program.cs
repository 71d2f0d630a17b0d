// Stand-in for an FDI host, the SampleDtmClient that the UIPs' comments name: it creates a UIP's
// activation class, shows it in a window, calls Init once the window has loaded and, when the
// application has ended, closes the UIP through BeginClose and EndClose.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using Fdi.DeviceAccess;
using Fdi.Dtm.Ui;
using Fdi.Frame;

namespace SampleDtmClient
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SampleDtmClient <activation class>");
                return 2;
            }

            Type activationClass = Assembly.Load("TZIDC_DOCUIP").GetType(args[0], true);
            IDtmUiFunction uip = (IDtmUiFunction)Activator.CreateInstance(activationClass);

            Application application = new Application();
            Window window = new Window { Title = args[0], Content = uip };
            window.Loaded += (sender, e) => uip.Init(new HostDeviceAccess(), new HostFrame(),
                () => window.Dispatcher.Invoke(window.Close), Context.Online,
                RegionInfo.CurrentRegion, CultureInfo.CurrentCulture);
            application.Run(window);

            uip.EndClose(uip.BeginClose(null, null, null));
            return 0;
        }

        /// <summary>
        /// The host's device access; the UIPs call none of its members.
        /// </summary>
        private class HostDeviceAccess : IDeviceAccess
        {
        }

        /// <summary>
        /// The host's frame; the UIPs call none of its members.
        /// </summary>
        private class HostFrame : IFrame
        {
        }
    }
}
