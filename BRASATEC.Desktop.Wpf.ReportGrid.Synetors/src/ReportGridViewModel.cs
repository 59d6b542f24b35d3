/*
 * Holds the state for a report window: the window title, the workbook to show and a help topic,
 * each as a bindable property that notifies the view on change, plus a command that saves the
 * workbook to an .xlsx file chosen by the user.
 */
using Prism.Mvvm;
using BRASATEC.Shared.ReportGrid.Abstractions;
using Prism.Commands;
using Synetors.Documents.Excel;
using Microsoft.Win32;

namespace BRASATEC.Desktop.Wpf.ReportGrid.Synetors
	{
	public class ReportGridViewModel : BindableBase
		{
		Workbook _workbook;
		string _helpTopic;
		string _windowTitle = "Report Window";

		public ReportGridViewModel ()
			{
			SaveReportCommand = new DelegateCommand (SaveReport);
			}

		public string WindowTitle
			{
			get { return _windowTitle; }
			set { SetProperty (ref _windowTitle, value); }
			}

      public Workbook Workbook
			{
			get { return _workbook; }
			set { SetProperty (ref _workbook, value); }
			}

		public string HelpTopic
			{
			get { return _helpTopic; }
			set { SetProperty (ref _helpTopic, value); }
			}

		public DelegateCommand SaveReportCommand { get; private set; }

		void SaveReport ()
			{
			var dlg = new SaveFileDialog ()
				{
				Title = "Save Report",
				DefaultExt = ".xlsx",
				Filter = "Excel 2007 and later Workbook (*.xlsx)|*.xlsx",
				FileName = WindowTitle + ".xlsx"
				};

			// ShowDialog returns a nullable bool, so both cancel and null skip saving; the
			// workbook must already be assigned, since it is saved without a check.
			if (dlg.ShowDialog () == true)
				{
            _workbook.Save (dlg.FileName);
				}
			}
		}
   }
