using System.Windows;

namespace PropertyGrid
{
    public partial class App : Application
    {
    }
}
