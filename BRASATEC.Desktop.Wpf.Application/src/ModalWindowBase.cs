using System.Windows;

namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// The base of the program's dialogs: a plain window shown modally over its owner, kept out
    /// of the task bar.
    /// </summary>
    public class ModalWindowBase : Window
    {
        public ModalWindowBase()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
