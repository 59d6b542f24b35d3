/*
 * Code-behind for the report window, which closes itself from the Close_Click handler.
 */
using System.Windows;


namespace BRASATEC.Desktop.Wpf.ReportGrid.Synetors
	{
	public partial class ReportGridWindow : Window
		{
		public ReportGridWindow ()
			{
			this.InitializeComponent ();
			}

		void Close_Click (object sender, RoutedEventArgs e) { Close (); }
		}
	}
