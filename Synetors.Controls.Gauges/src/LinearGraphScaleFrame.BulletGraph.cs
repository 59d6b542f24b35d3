/*
 * Extends the scale frame with the bullet graph's actual-value bar, which is blended after the
 * inherited scale fields.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Controls;
namespace Synetors.Controls.Gauges
{
	public class BulletGraphScaleFrame : LinearGraphScaleFrame
	{
		/// <summary>
		/// Initializes a new instance of the BulletGraphScaleFrame class with default values.
		/// </summary>
		public BulletGraphScaleFrame() : base()
		{
			this.ActualValue = new LinearGraphRectFrame();
		}
		
		public LinearGraphRectFrame ActualValue { get; set; }

		#region Interpolate

        public override void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
		{
            base.Interpolate(p, previous, next);
            double q = 1 - p;

            // Both inputs are cast to BulletGraphScaleFrame, so any other LinearGraphScaleFrame
            // throws InvalidCastException. ActualValue is replaced with a newly interpolated
            // frame.
            this.ActualValue = LinearGraphRectFrame.Interpolate(p, q, ((BulletGraphScaleFrame)previous).ActualValue, ((BulletGraphScaleFrame)next).ActualValue);
		}

		#endregion //Interpolate
	}
}
