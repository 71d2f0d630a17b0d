// Stand-in for the Infragistics data grid, which no registry serves: XamDataGrid is a plain WPF DataGrid,
// mapped to the XAML namespace that TZIDC_DOCUIP/FDIUIControl.xaml imports.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Windows.DataPresenter
{
    public class XamDataGrid : System.Windows.Controls.DataGrid
    {
    }
}
