namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Represents a frame of the linear gauge scale.
    /// </summary>
    public class LinearGaugeScaleFrame : LinearGraphScaleFrame
    {
        /// <summary>
        /// Constructs a new instance of the LinearGaugeScaleFrame class.
        /// </summary>
        public LinearGaugeScaleFrame()
        {
            // A needle frame is created up front, so Interpolate can read Needle on both previous
            // and next frames.
            this.Needle = new LinearGraphNeedleFrame();
        }

        /// <summary>
        /// Represents the frame that is used for the needle.
        /// </summary>
        public LinearGraphNeedleFrame Needle { get; set; }

        /// <summary>
        /// Both frames must be LinearGaugeScaleFrame, or the casts throw InvalidCastException. The
        /// needle is interpolated with weights p and 1 - p, and the result replaces Needle.
        /// </summary>
        public override void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
        {
            base.Interpolate(p, previous, next);
            this.Needle = LinearGraphNeedleFrame.Interpolate(p, 1 - p, ((LinearGaugeScaleFrame)previous).Needle, ((LinearGaugeScaleFrame)next).Needle);
        }
    }
}
