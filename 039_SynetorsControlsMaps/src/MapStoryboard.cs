namespace Synetors.Controls.Maps
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using Matrix = System.Windows.Media.Matrix;

    /// <summary>
    /// A timer-driven animation: progress moves from 0 to 1 in steps, and subclasses store, draw
    /// and restore element state.
    /// </summary>
    internal abstract class MapStoryboard
    {
        private MapStoryboardEndEventHandler _endHandler;
        
        protected abstract void Store();
        protected abstract void Frame(double progress);
        protected abstract void Restore();

        protected MapStoryboard(MapElement element)
        {
            this.CurrentProgress = 0;
            // Step 0.2 every 30 ms gives five ticks, about 150 ms, from 0 to 1.
            this.Increment = 0.2;
            this.Element = element;
            this.Timer = new DispatcherTimer();
            this.Timer.Interval = TimeSpan.FromMilliseconds(30f);
            this.Timer.Tick += new EventHandler(Timer_Tick);
        }

        /// <summary>
        /// Gets a reference to the <see cref="MapElement"/> being animated.
        /// </summary>
        public MapElement Element { get; private set; }

        /// <summary>
        /// Called to begin the animation and restore state when it has ended.
        /// </summary>
        public void Begin()
        {
            // Resets to forward; state is stored only if the timer is not already running.
            this.Increment = 0.2;
            if (this.Timer.IsEnabled == false)
            {
                this.CurrentProgress = 0;
                this.Store();
                this.Timer.Start();
            }
        }

        /// <summary>
        /// Called to animate the Item forward from its current state.
        /// </summary>
        public void Forward()
        {
            // Forward changes direction in place, so an animation under way continues from its
            // current progress.
            if (this.Increment < 0)
                this.Increment = -this.Increment;
            if (this.Timer.IsEnabled == false)
            {
                this.Store();
                this.Timer.Start();
            }
        }

        /// <summary>
        /// Called to animate the Item in reverse from its current state.
        /// </summary>
        public void Reverse()
        {
            // Reverse does not call Store, since the state stored by the forward run is kept for
            // Restore.
            if (this.Increment > 0)
                this.Increment = -this.Increment;
            if (this.Timer.IsEnabled == false)
            {
                this.Timer.Start();
            }
        }

        /// <summary>
        /// Called to immediately discontinue the animation and restore state.
        /// </summary>
        public void End()
        {
            // Restore runs even when the timer is not running.
            if (this.Timer.IsEnabled == true)
                this.Timer.Stop();
            this.Restore();
        }

        public event MapStoryboardEndEventHandler UltraStoryboardEnd
        {
            add { this._endHandler += value; }
            remove { this._endHandler -= value; }
        }

        protected void OnEnd(MapStoryboardEndEventArgs ea)
        {
            if (this._endHandler != null)
                this._endHandler(this, ea);
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            // Clamped so progress lands exactly on 0 or 1 and the equality tests below can hold.
            this.CurrentProgress = MathUtil.Clamp(this.CurrentProgress + this.Increment, 0, 1);
            this.Frame(this.CurrentProgress);
            // At full progress the timer stops without restoring, so the final frame stays.
            if (this.CurrentProgress == 1.0)
            {
                this.Timer.Stop();
            }
            else
                if (this.CurrentProgress == 0)
                {
                    this.Timer.Stop();
                    // Back at zero the element is restored to its stored state.
                    this.Restore();
                }
        }

        DispatcherTimer Timer { get; set; }

        double CurrentProgress { get; set; }

        double Increment { get; set; }
    }
}
