/*
 * Shows a modal progress window that long-running code drives through IProgressMeter, from the UI
 * thread or from a worker thread. Begin shows the window and clears the cancel flag, and
 * SetParameters sets the range and step. IncrementPosition or SetPosition then move the bar and
 * message, and End hides the window. Most methods marshal onto the window's Dispatcher when called
 * from another thread. The update methods and CheckForCancel pump pending dispatcher work so the
 * bar repaints and Cancel clicks are seen during a loop.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BRASATEC.Application;

namespace BRASATEC.Windows
{
	/// <summary>
	/// Interaction logic for ProgressWindow.xaml
	/// </summary>
	public partial class ProgressWindow : Desktop.Wpf.Application.ModalWindowBase, IProgressMeter
	{
		#region Fields (2) 

		private bool bCanceled;
		/// <summary>
		/// Step added by IncrementPosition; SetParameters replaces it.
		/// </summary>
		private int increment = 1;

		#endregion Fields 

		#region Constructors (1) 

		public ProgressWindow()
		{
			InitializeComponent();
		}

		#endregion Constructors 

		#region Methods (10) 

		// Private Methods (2) 

		private static void DoEvents()
		{
			// Invoke blocks until the empty delegate runs at Background priority, which comes
			// after pending input and render work, so that work is handled first.
			System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
															new Action(delegate { }));
		}

		private void btCancel_Click(object sender, RoutedEventArgs e)
		{
			this.bCanceled = true;
		}

		// Public Methods (8) 

		public void Begin()
		{
            if (this.Dispatcher.CheckAccess())
            {
                base.Show();
                // Cleared after Show so that a cancel from an earlier run does not end the new
                // one.
                bCanceled = false;
            }
            else
            {
                this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        base.Show();
                        bCanceled = false;
                    })
                );
            }
		}

		public bool CheckForCancel()
		{
			// Pumping first lets a queued Cancel click run btCancel_Click before the flag is read.
			DoEvents();
			return bCanceled;
		}

		public bool EnableCancel(bool bEnable)
		{
			bool bOldCancelEnabled = false;
            this.Dispatcher.Invoke(
                new Action(() =>
                {
                    bOldCancelEnabled = btCancel.IsEnabled;
                    btCancel.IsEnabled = bEnable;
                    // With Cancel shown the bar leaves room for the button: a 400 wide window, an
                    // 80 wide button, a left margin of 10 and a bar right margin of 10 give a bar
                    // width of 300.
                    if (bEnable)
                        progress.Width = Width - btCancel.Width - btCancel.Margin.Left - progress.Margin.Right;
                    else
                        progress.Width = Width;
                })
            );
			// Returns the previous enabled state so the caller can restore it.
			return bOldCancelEnabled;
		}

		public void End()
		{
            if (this.Dispatcher.CheckAccess())
            {
                // Hides rather than closes, so a later Begin can show the same window again.
                base.Hide();
            }
            else
            {
                this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        base.Hide();
                    })
                );
            }
		}

		public void EnableVisualProgress(bool bEnable)
		{
			if (this.Dispatcher.CheckAccess())
			{
				// Turning visual progress off switches the bar to its indeterminate animation,
				// which ignores Value.
				progress.IsIndeterminate = !bEnable;
			}
			else
			{
				this.Dispatcher.Invoke(
					new Action(() =>
					{
						progress.IsIndeterminate = !bEnable;
					})
				);
			}
		}

		public void IncrementPosition(string strMsg = "")
		{
            if (this.Dispatcher.CheckAccess())
            {
                // For example, after SetParameters(0, 50, 5) ten calls reach 50; ProgressBar
                // coerces Value to stay within Minimum and Maximum.
                progress.Value += increment;
                txtProgress.Text = strMsg;
                DoEvents();
            }
            else
            {
                this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        progress.Value += increment;
                        txtProgress.Text = strMsg;
                        DoEvents();
                    })
                );
            }
		}

		public void SetParameters(int iMin, int iMax, int iIncrement = 1)
		{
            if (this.Dispatcher.CheckAccess())
            {
                progress.Minimum = iMin;
                progress.Maximum = iMax;
                increment = iIncrement;
            }
            else
            {
                this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                       progress.Minimum = iMin;
                        progress.Maximum = iMax;
                        increment = iIncrement;
                    })
                );
            }

		}

		public void SetPosition(int iPosition, string strMsg = "")
		{
            if (this.Dispatcher.CheckAccess())
            {
                progress.Value = iPosition;
                txtProgress.Text = strMsg;
                DoEvents();
            }
            else
            {
                this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        progress.Value = iPosition;
                        txtProgress.Text = strMsg;
                        DoEvents();
                    })
                );
            }
		}

		#endregion Methods 
	}
}
