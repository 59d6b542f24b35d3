using System;
using System.Windows;

namespace Synetors
{
    /// <summary>
    /// Rectangle helpers used by the map geometry.
    /// </summary>
    internal static class RectUtil
    {
        /// <summary>
        /// Moves every side of a non-empty rectangle outward by width and height.
        /// </summary>
        public static Rect GetInflated(this Rect rect, double width, double height)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }

            return new Rect(rect.X - width, rect.Y - height, Math.Max(0, rect.Width + (2 * width)), Math.Max(0, rect.Height + (2 * height)));
        }
    }
}
