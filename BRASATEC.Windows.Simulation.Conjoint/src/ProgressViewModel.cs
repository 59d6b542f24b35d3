/*
 * Implements a progress meter for long-running work as a bindable view model, and mirrors the
 * progress on the parent window's taskbar button when a parent is given. Worker code calls
 * SetParameters, Begin, then SetPosition or IncrementPosition with CheckForCancel, and finally
 * End. Position updates only write fields. A System.Timers.Timer started in Begin periodically
 * raises the Value and Status notifications and updates the taskbar fraction, which throttles UI
 * refreshes. Begin, End, SetParameters, EnableVisualProgress, EnableCancel and the timer handler
 * marshal to the parent's dispatcher when called off its thread.
 */
using System;
using System.Linq;

using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;

using System.Timers;
using System.Windows.Shell;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Implementation of the IProgressMeter interface as a ViewModel.
    /// </summary>
    internal class ProgressViewModel : ViewModelBase, IProgressMeter
    {
        private bool allowcancel = true;
        private double max = 100;
        private double increment = 1;
        private string status = string.Empty;
        
        private Window parent;
        private bool isindeterminate;
        private double min;
        private double value;
        private bool shouldcancel;

        /// <summary>
        /// Set only by SetParameters as Max minus Min, and used as the divisor for the taskbar
        /// fraction. It is zero until SetParameters runs, so SetParameters needs to come before
        /// Begin.
        /// </summary>
        private double range;
        /// <summary>
        /// Elapsed fires on a thread-pool thread, which is why TimerElapsed marshals to the
        /// dispatcher. The interval starts at 1000 ms.
        /// </summary>
        private Timer timer;

        public Window ParentWindow
        {
            get { return parent; }
            set { parent = value; }
        }

        public bool IsIndeterminate
        {
            get { return isindeterminate; }
            set
            {
                isindeterminate = value;
                RaisePropertyChanged("IsIndeterminate");
            }
        }

        public bool AllowCancel
        {
            get { return allowcancel; }
            set
            {
                allowcancel = value;
                RaisePropertyChanged("AllowCancel");
            }
        }

        public double Min
        {
            get { return min; }
            set
            {
                min = value;
                RaisePropertyChanged("Min");
            }
        }

        public double Max
        {
            get { return max; }
            set
            {
                max = value;
                RaisePropertyChanged("Max");
            }
        }

        public double Increment
        {
            get { return increment; }
            set
            {
                increment = value;
                RaisePropertyChanged("Increment");
            }
        }

        public double Value
        {
            get { return value; }
            set
            {
                this.value = value;
                RaisePropertyChanged("Value");
            }
        }

        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                RaisePropertyChanged("Status");
            }
        }

        public bool ShouldCancel
        {
            get { return shouldcancel; }
            set
            {
                shouldcancel = value;
                RaisePropertyChanged("ShouldCancel");
            }
        }

        /// <summary>
        /// The timer is created but not started here.
        /// </summary>
        public ProgressViewModel(Window parent = null)
        {
            this.parent = parent;

            timer = new Timer(1000);
            timer.Elapsed += TimerElapsed;
        }

        /// <summary>
        /// Off the UI thread, the whole body runs synchronously on the parent's dispatcher. The
        /// parent is assumed to have a TaskbarItemInfo. Without a parent, only ShouldCancel is
        /// reset and the timer never starts, so the view sees Value and Status only when End runs.
        /// </summary>
        public void Begin()
        {
            if (parent != null && !this.parent.Dispatcher.CheckAccess())
            {
                this.parent.Dispatcher.Invoke(new Action(() =>
                {
                    ShouldCancel = false;
                    if (IsIndeterminate)
                    {
                        this.parent.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Indeterminate;
                    }
                    else
                    {
                        this.parent.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
                    }
                    timer.Start();
                }));
            }
            else
            {
                ShouldCancel = false;
                if (parent != null)
                {
                    if (IsIndeterminate)
                    {
                        this.parent.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Indeterminate;
                    }
                    else
                    {
                        this.parent.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
                    }
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Stops the timer and then calls TimerElapsed directly, so the last position is shown even
        /// if the timer never ticked. Status is cleared first, so that final refresh shows an empty
        /// status.
        /// </summary>
        public void End()
        {
            if (parent != null && !parent.Dispatcher.CheckAccess())
            {
                parent.Dispatcher.Invoke(new Action(() =>
                {
                    Status = string.Empty;
                    IsIndeterminate = false;
                    parent.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.None;
                    timer.Stop();
                    TimerElapsed(this, null);
                }));
            }
            else
            {
                Status = string.Empty;
                IsIndeterminate = false;
                if (parent != null)
                {
                    parent.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.None;
                }
                timer.Stop();
                TimerElapsed(this, null);
            }
        }

        /// <summary>
        /// Enabling visual progress means a determinate bar, hence the inverted flag. The taskbar
        /// state set in Begin is not changed here.
        /// </summary>
        public void EnableVisualProgress(bool bEnable)
        {
            if (parent != null && !parent.Dispatcher.CheckAccess())
            {
                parent.Dispatcher.Invoke(new Action(() =>
                {
                    IsIndeterminate = !bEnable;
                }));
            }
            else
            {
                IsIndeterminate = !bEnable;
            }
        }

        /// <summary>
        /// Returns the previous AllowCancel so the caller can restore it later. The old value is
        /// read on the calling thread before the dispatcher call.
        /// </summary>
        public bool EnableCancel(bool bEnable)
        {
            if (parent != null && !parent.Dispatcher.CheckAccess())
            {
                var tmp = AllowCancel;
                parent.Dispatcher.Invoke(new Action(() =>
                {
                    AllowCancel = bEnable;
                }));
                return tmp;
            }
            else
            {
                var tmp = AllowCancel;
                AllowCancel = bEnable;
                return tmp;
            }
        }

        /// <summary>
        /// The timer interval depends on the range. Example: (0, 50) gives range 50 and 250 ms, (0,
        /// 500) gives 500 ms, and (0, 5000) gives 1000 ms.
        /// </summary>
        public void SetParameters(int iMin, int iMax, int iIncrement = 1)
        {
            if (parent != null && !parent.Dispatcher.CheckAccess())
            {
                parent.Dispatcher.Invoke(new Action(() =>
                {
                    Min = iMin;
                    Max = iMax;
                    range = Max - Min;
                    Increment = iIncrement;

                    if (range < 100)
                    {
                        timer.Interval = 250;
                    }
                    else if (range < 1000)
                    {
                        timer.Interval = 500;
                    }
                    else
                    {
                        timer.Interval = 1000;
                    }
                }));
            }
            else
            {
                Min = iMin;
                Max = iMax;
                range = Max - Min;
                Increment = iIncrement;

                if (range < 100)
                {
                    timer.Interval = 250;
                }
                else if (range < 1000)
                {
                    timer.Interval = 500;
                }
                else
                {
                    timer.Interval = 1000;
                }
            }
        }

        /// <summary>
        /// Writes the backing fields without notification or dispatcher use, so it is cheap to call
        /// from a worker thread. The view sees the change at the next timer tick or at End.
        /// </summary>
        public void SetPosition(int iPosition, string strMsg = "")
        {
            this.value = iPosition;
            this.status = strMsg;
        }

        /// <summary>
        /// Adds the increment from SetParameters. Example: Min 0 and Increment 5 give 15 after
        /// three calls. The message replaces the status, and the default empty text clears it.
        /// </summary>
        public void IncrementPosition(string strMsg = "")
        {
            this.value += increment;
            this.status = strMsg;
        }

        /// <summary>
        /// Returns the flag that Begin resets to false and that is set through the ShouldCancel
        /// property.
        /// </summary>
        public bool CheckForCancel()
        {
            return ShouldCancel;
        }

        /// <summary>
        /// Raising the notifications lets bindings pick up the silent field writes. The taskbar
        /// fraction is (Value - Min) / range. Example: Min 10, Max 110 and Value 35 give 0.25.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (parent != null && !parent.Dispatcher.CheckAccess())
            {
                parent.Dispatcher.Invoke(new Action(() =>
                {
                    RaisePropertyChanged("Value");
                    RaisePropertyChanged("Status");
                    parent.TaskbarItemInfo.ProgressValue = (this.Value - this.Min) / range;
                }));
            }
            else
            {
                RaisePropertyChanged("Value");
                RaisePropertyChanged("Status");
                if (parent != null)
                {
                    parent.TaskbarItemInfo.ProgressValue = (this.Value - this.Min) / range;
                }
            }
        }
    }
}
