using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// A frame in an animation for the scale in a linear gauge.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGaugeScaleFrame : LinearGraphScaleFrame
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="LinearGaugeScaleFrame"/>.
        /// </summary>
        public LinearGaugeScaleFrame()
        {
            // Give every new scale frame a needle, so blending two fresh frames has a needle on
            // both sides.
            this.Needle = new LinearGraphNeedleFrame();
        }

        #endregion (Constructor)

        #region Properties

        #region Needle

        /// <summary>
        /// Gets or sets the frame to use for the needle at this point in the animation.
        /// </summary>
        public LinearGraphNeedleFrame Needle
        {
            get;
            set;
        }

        #endregion (Needle)

        #endregion (Properties)

        #region Base Class Overrides

        #region Interpolate

        /// <summary>
        /// Interpolates the scale frame between two other scale frames.
        /// </summary>
        /// <param name="p">A value indiciating how much the overall animation has been affected by the next frame.</param>
        /// <param name="previous">The previous frame.</param>
        /// <param name="next">The next frame.</param>
        public override void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
        {
            // The base class blends the scale's own values; the needle is handled separately
            // below.
            base.Interpolate(p, previous, next);

            // Both neighbours must be LinearGaugeScaleFrame instances, or the cast throws. A null
            // neighbour throws when its Needle is read. Both p and 1 - p are passed, so p = 0.25
            // gives 0.75 as the other weight. The result replaces Needle rather than updating it.
            this.Needle = LinearGraphNeedleFrame.Interpolate(p, 1 - p, ((LinearGaugeScaleFrame)previous).Needle, ((LinearGaugeScaleFrame)next).Needle);
        }

        #endregion (Interpolate)

        #endregion (Base Class Overrides)
    }
}
