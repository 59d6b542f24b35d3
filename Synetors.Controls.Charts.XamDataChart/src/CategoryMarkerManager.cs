using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Places each pooled marker centered on its location. The cached size fields are static and
	/// shared by every series, so each pass clears them before and after use.
	/// </summary>
	internal static class CategoryMarkerManager
	{
		#region Methods
			
			#region Internal

		#region RasterizeMarkers

		internal static void RasterizeMarkers(MarkerSeries series, List<Point> markerLocations, Pool<Marker> markers, bool lightweight)
		{
			bool visible = series.ShouldDisplayMarkers();
			if (markers == null)
			{
				return;
			}
			if (visible)
			{
				// Check whether or not we are using one of our known marker templates.
				bool usingKnownTemplate = false;
				if (series != null)
				{
					// Do not allow the size optimization if we are using a lightweight marker.
					usingKnownTemplate = !series.UseLightweightMarkers && series.SeriesViewer != null && series.SeriesViewer.KnownMarkerTemplates != null && series.SeriesViewer.KnownMarkerTemplates.Contains(series.ActualMarkerTemplate);
				}
				// Cleared so the first marker of this pass is measured rather than reusing a size
				// left by another series.
				_cachedSize = false;
				double absoluteMarkerSize = series.MarkerSize;
				bool hasAbsoluteSize = !double.IsNaN(absoluteMarkerSize);
				for (int i = 0; i < markerLocations.Count; i++)
				{
					PositionMarker(markers, i, markerLocations, lightweight, usingKnownTemplate, absoluteMarkerSize, hasAbsoluteSize);
				}
				// Cleared again so the next pass, possibly for another series, does not start with
				// this series' size.
				_cachedSize = false;
				
				// trim off extra markers
				markers.Count = markerLocations.Count;
			}
			else
			{
				markers.Count = 0;
			}
		}

		static void PositionMarker(Pool<Marker> markers, int i, List<Point> markerLocations, bool lightweight, bool isKnownTemplate, double markerSize, bool hasAbsoluteSize)
		{
			double positionX = 0.0;
			double positionY = 0.0;

			positionX = markerLocations[i].X;
			positionY = markerLocations[i].Y;

			// An explicit MarkerSize forces Width and Height. The override flag lets a later pass
			// release them once MarkerSize is NaN again.
			if (hasAbsoluteSize)
			{
				markers[i].Width = markerSize;
				markers[i].Height = markerSize;
				markers[i].HasMarkerSizeOverride = true;

				_cachedWidth = markerSize;
				_cachedHeight = markerSize;
				_cachedSize = true;

				// Centers the marker on its point. Example: size 10 at (100,50) is placed at
				// (95,45).
				positionX -= 0.5 * _cachedWidth;
				positionY -= 0.5 * _cachedHeight;

			}
			else
			{
				// The size was forced on an earlier pass. Resetting to NaN returns sizing to the
				// template, and the cached size is dropped so this marker gets measured.
				if (markers[i].HasMarkerSizeOverride)
				{
					markers[i].Width = double.NaN;
					markers[i].Height = double.NaN;
					markers[i].HasMarkerSizeOverride = false;
					_cachedSize = false;
				}
				// Lightweight markers are neither measured nor offset, so they sit at the raw
				// location.
				if (lightweight)
				{
					// leave it at the default defined in theme xaml.
				}
				else
				{
					// only measure if user has assigned a new style
					// otherwise we can just use the size of the first
					// measurement
					if (isKnownTemplate && _cachedSize)
					{
						// need to remeasure if the template is missing or invalid.
						if (markers[i].DesiredSize.Width == 0.0 || markers[i].DesiredSize.Height == 0.0)
						{
							// A known template reuses the first measured size. A zero desired size
							// means this marker has not been measured yet.
							markers[i].Measure(new Size(double.PositiveInfinity,
								double.PositiveInfinity));
						}
					}
					else
					{
						// Markers with other templates are each measured, and the result becomes
						// the cached size for any following known-template markers.
						markers[i].Measure(new Size(double.PositiveInfinity,
							double.PositiveInfinity));

						_cachedSize = true;
						_cachedWidth = markers[i].DesiredSize.Width;
						_cachedHeight = markers[i].DesiredSize.Height;
					}

					positionX -= 0.5 * _cachedWidth;
					positionY -= 0.5 * _cachedHeight;
				}
			}
			// An unchanged position skips creating a new TranslateTransform.
			if (markers[i].PositionX != positionX || markers[i].PositionY != positionY)
			{
				markers[i].PositionX = positionX;
				markers[i].PositionY = positionY;
				markers[i].RenderTransform = new TranslateTransform() { X = positionX, Y = positionY };
			}
		}
		#endregion

			#endregion



		#endregion

        internal static bool _cachedSize = false;
        internal static double _cachedWidth = 0;
        internal static double _cachedHeight = 0;
	}
}
