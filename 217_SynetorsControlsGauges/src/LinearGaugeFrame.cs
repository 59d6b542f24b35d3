using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// A frame in an animation for a linear gauge.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGaugeFrame : LinearGraphFrame
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="LinearGaugeFrame"/>.
        /// </summary>
        public LinearGaugeFrame()
        {
            // Start with a gauge-specific scale frame, because LinearGaugeScaleFrame.Interpolate
            // casts both neighbouring scale frames to that type.
            this.ScaleFrame = new LinearGaugeScaleFrame();
        }

        #endregion (Constructor)

        #region Base Class Overrides

        #region ScaleFrame

        /// <summary>
        /// Gets or sets the frame to use for the scale at this point in the animation.
        /// </summary>
        public override LinearGraphScaleFrame ScaleFrame
        {
            // The setter accepts any LinearGraphScaleFrame, but assigning another subtype makes
            // interpolation against this frame throw an InvalidCastException.
            get;
            set;
        }

        #endregion (ScaleFrame)

        #endregion (Base Class Overrides)
    }
}
