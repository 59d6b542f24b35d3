/*
 * Bundles the backing strip, needle rectangle and scale of one linear gauge state, and blends two
 * such states at fraction p.
 */
namespace Synetors.Controls.Gauges
{
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public abstract class LinearGraphFrame
	{
		public abstract LinearGraphScaleFrame ScaleFrame
		{
			get;
			set;
		}

		public LinearGraphFrame()
		{
			this.BackingFrame = new LinearGraphBackingFrame();
			this.NeedleFrame = new LinearGraphRectFrame();
		}

		public LinearGraphBackingFrame BackingFrame
		{
			get;
			set;
		}

		public LinearGraphRectFrame NeedleFrame
		{
			get;
			set;
		}

		public void Interpolate(double p, LinearGraphFrame previous, LinearGraphFrame next)
		{
			// The needle is replaced by a new frame built with weights p and 1 - p, while the
			// scale and backing are changed in place, so a derived class must supply a non-null
			// ScaleFrame.
			this.NeedleFrame = LinearGraphRectFrame.Interpolate(p, 1.0 - p, previous.NeedleFrame, next.NeedleFrame);
			this.ScaleFrame.Interpolate(p, previous.ScaleFrame, next.ScaleFrame);
			this.BackingFrame.Interpolate(p, previous.BackingFrame, next.BackingFrame);
		}
	}
}
