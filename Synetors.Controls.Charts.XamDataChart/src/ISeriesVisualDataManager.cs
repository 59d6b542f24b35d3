using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     An interface whose purpose is to export the visual data.
	internal interface ISeriesVisualDataManager
	{
		// Summary:
		//     Returns an object that holds the information necessary to recreate
		//     the series's Visual Data.
		//
		// Parameters:
		//   viewport:
		//     The viewport that is being rendered.
		object ExportVisualData(Series series, Rect viewport);
		/// <summary>
		/// Adds the marker visual data of the series to svd.
		/// </summary>
		void ExportMarkerVisualData(MarkerSeries series, object svd);
		/// <summary>
		/// Returns the visual data for one marker built from its template.
		/// </summary>
		object GetMarkerVisualData(Series series, Marker m, DataTemplate markerTemplate);

		/// <summary>
		/// Copies visual data from source into target.
		/// </summary>
		void CopyVisualData(object target, object source);
		// Summary:
		//     Returns void that holds the information necessary to recreate
		//     the series's Visual Data.
		//
		// Parameters:
		//   series:
		//     The series whose data is being exported.
		//
		//   svd:
		//     The series vusalization data of exporting.
		//
		//   trendPolyline:
		//     The polyline of exported trendline.
		void ExportTrendlineData(Series series, object svd, Polyline trendPolyline);

		// Summary:
		//     Returns data object that holds the information necessary to recreate
		//     the series's Visual Data. To simulate the data for CategoryAreaSeries
		//     we create a set of fragments that approximate the ROR objects.
		//
		// Parameters:
		//   series:
		//     The series whose data is being exported.
		//
		//   viewport:
		//     The viewport that is being rendered.
		object ExportStackedVisualData(Series series, Rect viewport);

		// Summary:
		//     Creates a set of visual data from the current ToR.
		//
		// Parameters:
		//   series:
		//     The series whose data is being exported.
		//
		//   viewport:
		//     The viewport that is being rendered.
		//
		//   name1:
		//     Name of the 1st polyline.
		//
		//   name2:
		//     Name of the 2nd polyline.
		object CreateFragmentVisualData(Series series, Rect viewport, string name1, string name2);
		//
		// Summary:
		//     Used by an series to add sub-series data. This works in concert with the
		//     CreateFragmentVisualData-method to approximate a stacked approach from the
		//     ToR-objects.
		//
		// Parameters:
		//   svd:
		//     The series whose data is being exported.
		//
		//   fragmentVisualData:
		//     The visual data of fragment series.
		void AddSubSeriesVisualData(object svd, object fragmentVisualData);
		/// <summary>
		/// Adds layer data for a fragment to svd.
		/// </summary>
		void AddSubSeriesLayerVisualData(object svd, object fragmentVisualData);
		/// <summary>
		/// Each Export method records one shape in svd under a name with tags.
		/// </summary>
		void ExportRectangleData(object svd, Rectangle rectangle, string name, string[] tags);
		/// <summary>
		/// Records the visual data of one marker control in svd.
		/// </summary>
		void ExportMarkerVisualDataFromMarker(Series series, object svd, ContentControl m);
		void ExportPathData(object svd, Path path, string name, string[] tags);
		void ExportPolylineData(object svd, Polyline polyline, string name, string[] tags);
		void ExportPolygonData(object svd, Polygon polygon, string name, string[] tags);
		/// <summary>
		/// Records raw pixel data of the given width and height.
		/// </summary>
		void ExportSeriesPixelsData(object svd, int[] pixels, int imageWidth, int imageHeight);
		/// <summary>
		/// Adds pointer tooltip data at the given offsets, labelled by the category names.
		/// </summary>
		void AddPointerTooltipData(Object svd, object vd, double offsetX, double offsetY, List<String> categoryNames);
		/// <summary>
		/// Adds pointer tooltip data together with data legend visual data.
		/// </summary>
		void AddPointerTooltipWithDataLegend(Object svd, object vd, double offsetX, double offsetY, object legendVd);
		/// <summary>
		/// Builds pointer tooltip data from the pointer shapes and the last rectangle.
		/// </summary>
		object ExportPointerTooltipData(Polygon pointerShape, Polyline pointerOutlineShape, Rectangle lastRectangle, Rect viewport);
		/// <summary>
		/// Records callout data: background, badge, text, font and leader line, at the given
		/// position and margins.
		/// </summary>
		void ExportCalloutData(double left, double top, double marginLeft, double marginTop, object svd, Rectangle calloutBackgrond, Rectangle calloutBadge, TextBlock calloutText, FontInfo font, Line calloutLeaderLine, string name, string[] tags);
		/// <summary>
		/// Adds the series layer data to svd.
		/// </summary>
		void ExportLayerVisualData(Series series, object svd);
	}
}
