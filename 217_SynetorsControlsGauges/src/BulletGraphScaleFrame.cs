namespace Synetors.Controls.Gauges
{
    using System.ComponentModel;

    /// <summary>
    /// Describes the state of BulletGraphScale instance (kind of metadata).
    /// NOTE: THIS TYPE HAS BEEN DEPRECATED AND SHOULD NOT BE USED. USE BULLETGRAPH
    /// CLASS DIRECTLY.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class BulletGraphScaleFrame : LinearGraphScaleFrame
    {
        /// <summary>
        /// Gets or sets the actual value frame.
        /// </summary>
        public LinearGraphRectFrame ActualValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BulletGraphScaleFrame"/> class.
        /// </summary>
        public BulletGraphScaleFrame()
            : base()
        {
            // A newly constructed frame starts with a non-null actual-value bar, so it can serve
            // as previous or next in Interpolate.
            this.ActualValue = new LinearGraphRectFrame();
        }

        /// <summary>
        /// Interpolates between the given scale states and sets current state.
        /// NOTE: this method is destructive, since it modifies the properties of current instance
        /// in addition to those returned.
        /// </summary>
        /// <param name="p">The fraction of the distance to travel.</param>
        /// <param name="previous">The initial state.</param>
        /// <param name="next">The target state.</param>
        public override void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
        {
            // The base blends the shared scale fields first. This override only adds the
            // actual-value bar.
            base.Interpolate(p, previous, next);
            // Both arguments must be BulletGraphScaleFrame, or the cast throws
            // InvalidCastException. p and 1 - p are passed as the two weights, so p = 0.25 gives
            // 0.25 and 0.75. The result replaces ActualValue rather than editing the existing bar.
            this.ActualValue = LinearGraphRectFrame.Interpolate(p, 1 - p,
                                                                ((BulletGraphScaleFrame)previous).ActualValue,
                                                                ((BulletGraphScaleFrame)next).ActualValue);
        }
    }
}
