using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace Synetors.Controls.Gauges{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class LinearGraphFrame	{
		public abstract LinearGraphScaleFrame ScaleFrame { get; set; }

		public LinearGraphBackingFrame BackingFrame { get; set; }
		public LinearGraphRectFrame NeedleFrame { get; set; }

		/// <summary>
		/// A subclass must assign ScaleFrame; Interpolate calls through it without a null check.
		/// </summary>
		public LinearGraphFrame()
		{
			this.BackingFrame = new LinearGraphBackingFrame();
			NeedleFrame = new LinearGraphRectFrame();
		}

		/// <summary>
		/// Writes this instance value as the linear interpolation of the two other values.
		/// </summary>
		/// <param name="p">The interpolation factor:
		/// 0 = previous, 1 = next.</param>
		/// <param name="previous">The first input.</param>
		/// <param name="next">The second input.</param>
		public void Interpolate( double p, LinearGraphFrame previous, LinearGraphFrame next ) {
			// The rect-frame interpolation takes both factors; q is 1 - p, e.g. p = 0.25 gives q =
			// 0.75.
			double q = 1.0 - p;

			
			// The needle is replaced with a new object on each call; the scale and backing frames
			// are updated in place.
			this.NeedleFrame = LinearGraphRectFrame.Interpolate(p, q, previous.NeedleFrame, next.NeedleFrame);
			
			this.ScaleFrame.Interpolate(p, previous.ScaleFrame, next.ScaleFrame);
			this.BackingFrame.Interpolate(p, previous.BackingFrame, next.BackingFrame);
		}
	}

	/// <summary>
	/// Bullet graph frame; its ScaleFrame is a BulletGraphScaleFrame, which that type's Interpolate
	/// needs for its cast.
	/// </summary>
	public class BulletGraphFrame : LinearGraphFrame
	{
		public BulletGraphFrame() : base()
		{
            ScaleFrame = new BulletGraphScaleFrame();
		}
		
		public override LinearGraphScaleFrame ScaleFrame { get; set; }
	}

}
