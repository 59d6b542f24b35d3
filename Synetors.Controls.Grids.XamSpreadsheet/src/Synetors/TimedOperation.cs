/*
 * Runs a callback once on the dispatcher after a delay. The constructor starts a DispatcherTimer,
 * and the first tick stops it and invokes the callback. Cancel clears the callback so that a later
 * tick does nothing.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Synetors
{
    internal class TimedOperation
    {
        DispatcherTimer _timer;

        Action _callback;

        public TimedOperation(Action callback, int millisecondDelay)
        {
            this._callback = callback;

            this._timer = new DispatcherTimer();
            this._timer.Interval = TimeSpan.FromMilliseconds(millisecondDelay);
            this._timer.Tick += this.OnTimerTick;
            this._timer.Start();
        }

        public void Cancel()
        {
            this._callback = null;
            this._timer.Stop();
        }

        private void OnTimerTick(object sender, object e)
        {
            this.OnTimerTick();
        }

        private void OnTimerTick()
        {
            this._timer.Stop();
            if (this._callback != null)
            {
                Action currCallback = this._callback;
                // The field is cleared before the call so the callback runs at most once, even if
                // another tick arrives.
                this._callback = null;

                currCallback();
            }
        }
    }
}
