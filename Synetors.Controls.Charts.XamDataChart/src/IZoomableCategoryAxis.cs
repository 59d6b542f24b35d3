using System.Windows;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Represents a type for category axes that support zooming via pixels
	//     per category, numbers of categories shown, or window zoom.
	internal interface IZoomableCategoryAxis
	{
		//
		// Summary:
		//     Gets or sets zoom specified as a single number between 0
		//     and 1 (e.g. 0.1) where 0.1 means 10% of all categories will be visible.
		//
		// Returns:
		//     A double.
		double ZoomToCategoryRange { get; set; }
		//
		// Summary:
		//     Gets or sets the start of the zoomed category range.
		//
		// Returns:
		//     A double.
		double ZoomToCategoryStart { get; set; }
		//
		// Summary:
		//     Gets or sets the pixels per category specified as a single number
		//     (e.g. 32), which will result in each category being assigned 32 pixels.
		//
        double ZoomToItemSpan { get; set; }

		//
		// Summary:
		//     Gets or sets maximum zoom specified as a single number between
		//     0 and 1 (e.g. 0.1) where 0.1 means 10% of the actual categories will be
		//     visible. This applies to ZoomToCategoryRange.
		//
		// Returns:
		//     A double.
		double ZoomMaximumCategoryRange { get; set; }
		//
		// Summary:
		//     Gets or sets the maximum pixels per category specified as a single
		//     number (e.g. 32), which will result in each category being assigned no
		//     more than 32 pixels. This applies to ZoomToItemSpan.
		double ZoomMaximumItemSpan { get; set; }
		//
		// Summary:
		//     Gets the double window zoom for a given pixel distance.
		//
		// Parameters:
		//   pixels:
		//     A double.
		//
		// Returns:
		//     A double.
		[System.Runtime.CompilerServices.KotlinClientName("getWindowZoomFromItemSpan")]
		double GetWindowZoomFromItemSpan(double pixels);
		//
		// Summary:
		//     Gets the double window zoom for a given number of categories.
		//
		// Parameters:
		//   categoriesCount:
		//     A double.
		//
		// Returns:
		//     A double.
		[System.Runtime.CompilerServices.KotlinClientName("getWindowZoomFromCategories")]
		double GetWindowZoomFromCategories(double categoriesCount);
	}
}
