namespace Synetors.Controls.Gauges
{
    using System.Windows;
    using System.ComponentModel;

    /// <summary>
    /// Describes the state of BulletGraph instance (kind of metadata).
    /// NOTE: THIS TYPE HAS BEEN DEPRECATED AND SHOULD NOT BE USED. USE BULLETGRAPH
    /// CLASS DIRECTLY.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class BulletGraphFrame : LinearGraphFrame
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BulletGraphFrame"/> class.
        /// </summary>
        public BulletGraphFrame()
            : base()
        {
            // Replaces the base scale frame with the bullet subtype.
            // BulletGraphScaleFrame.Interpolate casts both frames to that type, so a plain
            // LinearGraphScaleFrame here would make it throw.
            this.ScaleFrame = new BulletGraphScaleFrame();
        }

        /// <summary>
        /// Gets or sets the scale frame.
        /// </summary>
        /// <value>The scale frame.</value>
        public override LinearGraphScaleFrame ScaleFrame { get; set; }
    }
}
