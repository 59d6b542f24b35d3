/*
 * Defines what a series hands off to an interaction manager: hit tests, value lookup under a
 * point, highlight styling, pointer and button events, tooltips, alternate views, and selection
 * and focus. Except for the properties and ClearHighlights, every method takes the series it acts
 * on as its first argument. Series state therefore arrives with each call instead of being stored.
 * Several helpers also take callbacks, so the caller supplies its own point-to-index or value
 * mapping and the manager combines the results. The properties report pointer, tooltip, selection
 * and alternate view state back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Defines a set of methods for handling series interaction.
	[System.Runtime.CompilerServices.ObfuscationPrefix("a$")]
	internal interface ISeriesInteractionManager
	{
		Point TooltipTargetPosition { get; }

		/// <summary>
		/// Besides the series, point, index and axis, this takes scaler parameters, an offset, an
		/// item count and a callback that maps a point to an exact unsorted index, and returns the
		/// distance as a double.
		/// </summary>
		double GetDistanceToIndexHelper(Series target, System.Windows.Point world, int index, Axis axis,
			ScalerParams scalerParams, double offset, int count, Func<Point, double> getExactUnsortedIndex);

		/// <summary>
		/// Reads a value from the given column for a world point, using the same point-to-index
		/// callback as the distance helper; the two flags are passed in by the caller on every
		/// call.
		/// </summary>
		double GetSeriesValueHelper(Series target, System.Collections.Generic.IList<double> column, System.Windows.Point world,
			Axis axis, ScalerParams pars, double offset, Func<Point, double> getExactUnsortedIndex, bool useInterpolation, bool skipUnknowns);


		/// <summary>
		/// Takes both sorted and unsorted neighbour indexes plus an isSorting flag, so one method
		/// covers axes whose item order is sorted and axes whose order is not.
		/// </summary>
		double GetInterpolatedSeriesValue(Series target, double p, IList<double> column, int prevItem, int nextItem, int unsortedPrevItem, int unsortedNextItem, double offset, bool isSorting);

		/// <summary>
		/// Pairs with GetNextOrExactIndexHelper: both take the same arguments and return an index
		/// on opposite sides of the point.
		/// </summary>
		int GetPreviousOrExactIndexHelper(Series target, Point world, bool skipUnknowns, Axis indexAxis, Func<Point, double> getExactUnsortedIndex, IList<double> valueColumn);
		bool TestHighLowStrokeOver(Series target, Point position, bool isFinger);
		/// <summary>
		/// Takes the same arguments as GetMatchingBucketIndexes; this one returns the bucket arrays
		/// and the other returns their positions.
		/// </summary>
		double[][] GetMatchingBuckets(Series target, CategoryAxisBase categoryAxis, List<double[]> buckets,
			int bucketSize, int firstBucket, Point world, bool skipUnknowns);

		int[] GetMatchingBucketIndexes(Series target, CategoryAxisBase categoryAxis, List<double[]> buckets, int bucketSize,
			int firstBucket, Point world, bool skipUnknowns);

		/// <summary>
		/// TestNearStroke and TestOverPoly test a point against a supplied PathGeometry, while the
		/// other Test methods take only the position and a finger flag.
		/// </summary>
		bool TestNearStroke(Series target, Point position, bool isFinger, System.Windows.Media.PathGeometry pathData1);

		bool TestOverPoly(Series series, Point position, System.Windows.Media.PathGeometry pathData1);
		int GetNextOrExactIndexHelper(Series target, Point world, bool skipUnknowns, Axis indexAxis, Func<Point, double> getExactUnsortedIndex, IList<double> valueColumn);

		double GetExactUnsortedItemIndexHelper(Series target, Point world, Axis axis);
		bool TestShapesOver(Series target, Point position, bool isFinger);

		/// <summary>
		/// The callback shapes match the helpers above with the series and axes already bound:
		/// getSeriesValue takes the point and two flags, and getPrevious and getNext take the point
		/// and the skip flag.
		/// </summary>
		Point GetSeriesValuePositionHelper(Series target, Point world, bool useInterpolation, bool skipUnknowns, double offset, Axis valueAxis,
			Axis indexAxis, Func<Point, bool, bool, double> getSeriesValue, Func<Point, bool, int> getPrevious, Func<Point, bool, int> getNext);

		/// <summary>
		/// Takes separate flags for direct hover, leaving, full range, closest item and leaving the
		/// plot, so a single call describes the whole pointer transition for one item.
		/// </summary>
		void ModifyHighlights(Series target, object item, Point world, bool fromFinger, bool directlyOver, bool leaving,
	bool forceFullRange, bool isClosest, bool isLeavingPlot);

		void ClearHighlights();

		/// <summary>
		/// Takes hover, selection and focus highlighting info with a primary and secondary progress
		/// value for each, plus the base brush and whether that brush is a stroke.
		/// </summary>
		System.Windows.Media.Brush ApplyHighlightingColor(Series target,
				Synetors.HighlightingInfo info,
				Synetors.HighlightingInfo selectionInfo,
				Synetors.HighlightingInfo focusInfo,
				double othersProgress,
				double secondaryOthersProgress,
				double othersSelectionProgress,
				double secondaryOthersSelectionProgress,
				double othersFocusProgress,
				double secondaryOthersFocusProgress,
				System.Windows.Media.Brush brush,
				bool isStroke);

		/// <summary>
		/// Same three kinds of highlighting info, applied to a thickness instead of a brush.
		/// </summary>
		double ApplyHighlightingThickness(Series target, Synetors.HighlightingInfo info,
			Synetors.HighlightingInfo selectionInfo,
			Synetors.HighlightingInfo focusInfo, double thickness);

		/// <summary>
		/// Adds a fade opacity and an isMainShape flag to the progress values used for brushes.
		/// </summary>
		double ApplyHighlightingOpacity(Series target, Synetors.HighlightingInfo info,
			Synetors.HighlightingInfo selectionInfo,
			Synetors.HighlightingInfo focusInfo,
			double opacity,
			double othersProgress, double secondaryOthersProgress,
			double othersSelectionProgress,
			double secondaryOthersSelectionProgress, double othersFocusProgress,
			double secondaryOthersFocusProgress, double fadeOpacity, bool isMainShape);

		/// <summary>
		/// The pointer events carry the source element, the data item and, for enter, move and
		/// leave, whether the input came from a finger.
		/// </summary>
		void OnMouseEnter(Series target, System.Windows.Point pt, object source, object data, bool isFinger);
		void SimulateHover(Series target, Point point);
		void OnMouseMove(Series target, System.Windows.Point point, object source, object data, bool isFinger);

		void OnMouseLeave(Series target, System.Windows.Point pt, object p, object data, bool isFinger);
		void OnLeftButtonDown(Series target, System.Windows.Point pt, object source,
			object data);

		void OnMouseLeftButtonUp(Series target, Point pt, object source, object data);

		void OnLostMouseCapture(Series target, Point pt, object source, object data);

		void OnRightButtonDown(Series target, Point pt, object source, object data);

		void OnRightButtonUp(Series target, Point pt, object source, object data);

		/// <summary>
		/// Exposes whether a mouse leave is pending and which item was hovered last.
		/// </summary>
		bool IsMouseLeaveDeferred { get; }
		object LastHoverItem { get; }

		/// <summary>
		/// The tooltip methods each take the series, and ShowToolTip receives a callback that adds
		/// the tooltip content for that series.
		/// </summary>
		void UpdateToolTipValue(Series target, object p);

		void ShowToolTip(Series target, System.Windows.Point pt, Action<object, Series> add);

		void HideTooltip(Series target);

		bool IsTooltipVisible(Series target);

		void RemoveToolTipFromCurrentParent(Series target);

		bool MouseIsOver { get; }
		Dictionary<string, SeriesView> AlternateViews { get; }
		bool IsSelectionActive { get; }

		/// <summary>
		/// Alternate views are keyed by the viewIdentifier string that is used in the
		/// AlternateViews dictionary.
		/// </summary>
		void EnsureAlternateView(Series target, System.Windows.Rect viewportRect, System.Windows.Rect windowRect,
			string viewIdentifier, double effectiveScalingRatio);

		void RemoveAllAlternateViews(Series target, SeriesViewer oldViewer);
		void RemoveAlternateView(Series target, string viewIdentifier, SeriesViewer oldViewer);
		/// <summary>
		/// Selection and focus can change for a single item, given with its index, or for the whole
		/// series.
		/// </summary>
		void AddToSelection(Series target, object item, int index);

		void AddSeriesToSelection(Series target);
		void RemoveFromSelection(Series target, object item, int index);
		void RemoveSeriesFromSelection(Series target);

		void AddToFocused(Series target, object item, int index);
		void RemoveFromFocused(Series target, object item, int index);
	}
}
