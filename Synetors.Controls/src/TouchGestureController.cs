/*
 * Plain data holders for touch gestures: per-update scale, translation, centroid and velocity
 * values, a touch position stamped with a Time value, and a bare X/Y velocity pair. None of these
 * types has behavior; they only carry values between callers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls
{
	#region TouchGestureEventArgs
	internal class TouchGestureEventArgs
	{
		#region Properties
		public double ScaleDeltaX { get; set; }
		public double ScaleDeltaY { get; set; }
		public double IsoScaleDelta { get; set; }
		public double TranslationDeltaX { get; set; }
		public double TranslationDeltaY { get; set; }
		public double CentroidX { get; set; }
		public double CentroidY { get; set; }
		public double VelocityX { get; set; }
		public double VelocityY { get; set; }
		#endregion //Properties
	}
	#endregion //TouchGestureEventArgs

	#region TouchHistoryItem
	internal class TouchHistoryItem
	{
		#region Properties

		public double X { get; set; }
		public double Y { get; set; }
		public long Time { get; set; }

		#endregion //Properties
	}
	#endregion //TouchHistoryItem
	#region TouchVelocityReading
	/// <summary>
	/// Unlike TouchHistoryItem, this carries only an X and Y pair, with no time.
	/// </summary>
	internal class TouchVelocityReading
	{
		#region Properties
		public double X { get; set; }
		public double Y { get; set; }
		#endregion //Properties
	}

	#endregion //TouchVelocityReading
}
