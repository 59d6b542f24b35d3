/*
 * Entry point, run on an STA thread, that creates the main window and blocks in ShowDialog until
 * the window closes.
 */
using System;
using System.Windows;


namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        [STAThread]
        static void Main()
        {
            MainWindow window = new MainWindow();
            window.ShowDialog();
        }
    }
}
