using System.Windows;

namespace Synetors
{
	/// <summary>
	/// Transforms between the chart's unit space, in which the whole plot is the rectangle
	/// (0, 0, 1, 1), and viewport pixels. The window is the zoomed part of unit space that the
	/// viewport shows. When an effective viewport is given, unit space is first placed into it
	/// (the plot area inside the viewport) and the window zoom is applied after that; an empty
	/// effective viewport leaves only the window zoom.
	/// </summary>
	internal static class ViewportUtils
	{
		public static double TransformXToViewport(double unitX, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			if (!effectiveViewportRect.IsEmpty)
			{
				double effectiveX = effectiveViewportRect.Left + effectiveViewportRect.Width * unitX;
				unitX = (effectiveX - viewportRect.Left) / viewportRect.Width;
			}
			return viewportRect.Left + viewportRect.Width * (unitX - windowRect.Left) / windowRect.Width;
		}

		public static double TransformYToViewport(double unitY, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			if (!effectiveViewportRect.IsEmpty)
			{
				double effectiveY = effectiveViewportRect.Top + effectiveViewportRect.Height * unitY;
				unitY = (effectiveY - viewportRect.Top) / viewportRect.Height;
			}
			return viewportRect.Top + viewportRect.Height * (unitY - windowRect.Top) / windowRect.Height;
		}

		/// <summary>
		/// Returns the horizontal pixel length of a unit-space length, such as a radius.
		/// </summary>
		public static double TransformXToRadiusLength(double unitLength, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			return unitLength * PixelsPerUnit(windowRect.Width, viewportRect.Width, effectiveViewportRect.IsEmpty ? double.NaN : effectiveViewportRect.Width);
		}

		/// <summary>
		/// Returns the vertical pixel length of a unit-space length.
		/// </summary>
		public static double TransformYToRadiusLength(double unitLength, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			return unitLength * PixelsPerUnit(windowRect.Height, viewportRect.Height, effectiveViewportRect.IsEmpty ? double.NaN : effectiveViewportRect.Height);
		}

		/// <summary>
		/// Returns the unit-space length of a horizontal pixel length; the inverse of
		/// TransformXToRadiusLength.
		/// </summary>
		public static double TransformXFromRadiusLength(double pixelLength, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect)
		{
			return pixelLength / PixelsPerUnit(windowRect.Width, viewportRect.Width, effectiveViewportRect.IsEmpty ? double.NaN : effectiveViewportRect.Width);
		}

		private static double PixelsPerUnit(double windowExtent, double viewportExtent, double effectiveExtent)
		{
			return (double.IsNaN(effectiveExtent) ? viewportExtent : effectiveExtent) / windowExtent;
		}
	}
}
