// Stand-in for the uFdiUIP framework's device view: a plain view that shows the UIP's name and version
// and has one Close button.
using System.Windows.Controls;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Core
{
    public class DeviceUIView : UserControl, IDeviceUIView
    {
        private readonly IDeviceModel _DeviceModel;

        public DeviceUIView(IDeviceModel deviceModel, ILogger logger, string name, string version)
        {
            this._DeviceModel = deviceModel;
            Button closeButton = new Button { Content = "Close" };
            closeButton.Click += (sender, e) => this.Close?.Invoke();
            StackPanel panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = name + " " + version });
            panel.Children.Add(closeButton);
            this.Content = panel;
        }

        public event CloseEventDelegate Close;

        public bool Initialize(string menuGroup)
        {
            return this._DeviceModel != null;
        }

        public void Dispose()
        {
            this.Close = null;
        }
    }
}
