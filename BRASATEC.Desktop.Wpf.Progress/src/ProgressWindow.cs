/*
 * Shows a WPF progress window whose bar and status label follow ProgressUpdate values reported
 * through Progress. System.Progress captures the synchronization context current at construction,
 * so when the window is built on the UI thread the handler runs there and may touch controls
 * directly. The cancel button cancels the token exposed through CancellationToken, and OnClosing
 * refuses to close the window until that has happened. In design mode the constructor returns
 * early and leaves both fields null.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Desktop.Wpf.Progress
{
    [ExcludeFromCodeCoverage]
    public partial class ProgressWindow
    {
        /// <summary>
        /// Index passed to GetWindowLong and SetWindowLong to read and write the window style bits.
        /// </summary>
        private const int GWL_STYLE = -16;

        /// <summary>
        /// Style bit for the title-bar system menu, which also carries the close button.
        /// </summary>
        private const int WS_SYSMENU = 0x0008_0000;

        private readonly System.Progress<ProgressUpdate> _progress;

        private readonly CancellationTokenSource _cancellationTokenSource;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public ProgressWindow()
        {
            InitializeComponent();

            // Skip initialization in design mode
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            _progress = new System.Progress<ProgressUpdate>(ProgressUpdateHandler);
            _cancellationTokenSource = new();

            Loaded += (_, _) =>
            {
                // Removed system menu to prevent close dialog appearing when cancelling
                var hWnd = new WindowInteropHelper(this).Handle;
                // Reads the current style, clears only the WS_SYSMENU bit and writes it back,
                // leaving other bits unchanged; done on Loaded, when the native handle exists.
                SetWindowLong(hWnd, GWL_STYLE, GetWindowLong(hWnd, GWL_STYLE) & ~WS_SYSMENU);
            };
        }

        public bool IsIndeterminate => _progressBar.IsIndeterminate;

        public IProgress<ProgressUpdate> Progress => _progress;

        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        protected override void OnClosing(CancelEventArgs e)
        {
            // The token source is private and only CancelButton_Click cancels it, so the window
            // closes only after that button was clicked.
            if (!_cancellationTokenSource.IsCancellationRequested)
                e.Cancel = true;
            base.OnClosing(e);
        }

        /// <summary>
        /// For example Value 40, Task "Copy" and Status "a.txt" give a determinate bar at 40 and
        /// the label "Copy: a.txt"; an empty or null Task shows just "a.txt".
        /// </summary>
        private void ProgressUpdateHandler(ProgressUpdate progressUpdate)
        {
            // Switch to indeterminate mode if progress is NaN, as it indicates indeterminate progress
            if (double.IsNaN(progressUpdate.Value))
            {
                _progressBar.IsIndeterminate = true;
                _progressBar.Value = 0;
            }
            else
            {
                _progressBar.IsIndeterminate = false;
                _progressBar.Value = progressUpdate.Value;
            }

            // Set status to task + status if a task is present and status otherwise
            if (!string.IsNullOrEmpty(progressUpdate.Task))
                _statusLabel.Text = progressUpdate.Task + ": " + progressUpdate.Status;
            else
                _statusLabel.Text = progressUpdate.Status;
        }

        /// <summary>
        /// Only requests cancellation and does not close the window; disabling the button prevents
        /// repeated clicks.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            _cancellationTokenSource.Cancel();
            _cancelButton.IsEnabled = false;
            _cancelButton.Content = "Cancelling...";
        }
    }
}
