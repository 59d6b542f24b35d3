namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Represents a visual frame of the linear gauge at the time of execution.
    /// </summary>
    public class LinearGaugeFrame : LinearGraphFrame
    {
        /// <summary>
        /// Constructs a new instance of LinearGaugeFrame class.
        /// </summary>
        public LinearGaugeFrame()
        {
            // Sets up the gauge-specific scale frame so the needle frame exists from construction.
            this.ScaleFrame = new LinearGaugeScaleFrame();
        }

        /// <summary>
        /// Gets or sets the frame for the scale inside. Strongly typed to a LinearGaugeScaleFrame.
        /// </summary>
        public override LinearGraphScaleFrame ScaleFrame { get; set; }
    }
}
