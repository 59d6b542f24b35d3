/*
 * Shows a message in a window: Message reads and writes the txtMessage control's text, the title
 * comes from SimulatorApp.MessageBoxTitle, and OK closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRASATEC.Windows.Simulation.Conjoint
{
	internal partial class MessageWindow : Window
	{
        public string Message
        {
            get { return txtMessage.Text; }
            set { txtMessage.Text = value; }
        }

        public MessageWindow()
        {
            this.InitializeComponent();
            this.Title = SimulatorApp.MessageBoxTitle;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
	}
}
