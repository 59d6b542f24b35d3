using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Charts.VisualData
{
	internal static class VisualExportHelper
	{
		/// <summary>
		/// This returns the text block's canvas rectangle after applying its rotation and
		/// translation. Any other kind of transform is ignored. If a group holds several rotations,
		/// the last one wins.
		/// </summary>
		public static Rect GetRotatedBounds(TextBlock textBlock)
		{
			// Canvas.GetLeft and GetTop return NaN when the properties are not set, and a NaN here
			// carries through into the result.
			var point = new Point(Canvas.GetLeft(textBlock), Canvas.GetTop(textBlock));

			var rect = new Rect(point.X,
								point.Y,
								textBlock.ActualWidth,
								textBlock.ActualHeight);
			var transform = textBlock.RenderTransform;
			if (transform == null)
				return rect;
			var angle = 0.0;
			var dX = 0.0;
			var dY = 0.0;
			RotateTransform rt = null;
			if (transform as RotateTransform != null)
			{
				rt = transform as RotateTransform;
				angle = rt.Angle;
			}
			else if (transform as TransformGroup != null)
			{
				foreach (Transform t in (transform as TransformGroup).Children)
				{
					if (t as RotateTransform != null)
					{
						rt = t as RotateTransform;
						angle = rt.Angle;
					}

					if (t as TranslateTransform != null)
					{
						var tt = t as TranslateTransform;
						dX = tt.X;
						dY = tt.Y;
					}
				}
			}
			if (rt != null)
			{
				rect = RectUtil.RotateAboutPoint(rect, rt.CenterX, rt.CenterY, angle);
			}

			// The translation is added after rotating, so the offset moves the rotated bounds and
			// is not itself rotated.
			rect.X = rect.X + dX;
			rect.Y = rect.Y + dY;

			return rect;
		}
	}
}
