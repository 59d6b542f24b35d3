/*
 * Extends IScaler with category geometry: category size, group centers and per-series offsets,
 * each computed from window, viewport and effective viewport rectangles.
 */
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    internal interface ICategoryScaler : IScaler
    {
        [KotlinClientName("ScalerCategoryMode")]
        CategoryMode CategoryMode { get; }
        [KotlinClientName("getScalerCategorySize")]
        double GetCategorySize(Rect windowRect, Rect viewportRect, Rect effectiveViewportRect);
        [KotlinClientName("getScalerGroupCenter")]
        double GetGroupCenter(int index, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect);
		bool IsVertical { get; }
		/// <summary>
		/// categoryMode is passed as an int here, unlike the CategoryMode enum property.
		/// </summary>
		double GetSeriesOffset(Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, int seriesIndex, int categoryMode);
	}
}
