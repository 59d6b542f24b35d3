/*
 * Shows a wait cursor until the WPF dispatcher becomes idle. SetBusyState sets
 * Mouse.OverrideCursor and starts a zero-interval DispatcherTimer at ApplicationIdle priority. The
 * tick therefore runs only after queued work of higher priority has finished, and it clears the
 * cursor and stops the timer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public static class UIServices
    {
        private static bool _isBusy;

        public static void SetBusyState()
        {
            SetBusyState(true);
        }

        private static void SetBusyState(bool busy)
        {
            // Calls made while already busy, with no running Application, or off an STA thread do
            // nothing, so at most one timer is pending at a time.
            if (busy != _isBusy && System.Windows.Application.Current != null && Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                _isBusy = busy;

                Mouse.OverrideCursor = busy ? Cursors.Wait : null;

                if (_isBusy)
                {
                    new DispatcherTimer(TimeSpan.FromSeconds(0),
                                        DispatcherPriority.ApplicationIdle,
                                        DispatcherTimer_Tick,
                                        System.Windows.Application.Current.Dispatcher);
                }
            }
        }

        private static void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (sender is DispatcherTimer dispatcherTimer )
            {
                SetBusyState(false);
                dispatcherTimer.Stop();
            }
        }
    }
}
