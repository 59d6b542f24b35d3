using System.Windows;

namespace XamDocLayoutsaving
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
