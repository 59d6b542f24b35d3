using System.Windows;

namespace XamDataGridDynamicColumns
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
