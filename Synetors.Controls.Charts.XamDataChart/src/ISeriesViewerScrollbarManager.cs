/*
 * Defines the contract for a SeriesViewer's scrollbars. The Owner, ExecutionContext and Animator
 * are set on the manager, and callers then push mode, position, size and appearance changes to it
 * and forward pointer input. ShouldHandleInteraction lets a caller check whether a point belongs
 * to a scrollbar before it routes drags there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Synetors;

namespace Synetors.Controls.Charts
{
	internal interface ISeriesViewerScrollbarManager
	{
		IExecutionContext ExecutionContext { get; set; }
		DoubleAnimator Animator { get; set; }
		SeriesViewer Owner { get; set; }

		void OnHorizontalScrollbarModeChanged(SeriesViewerScrollbarMode mode);

		void OnVerticalScrollbarModeChanged(SeriesViewerScrollbarMode mode);

		/// <summary>
		/// Receives both the old and the current window and viewport rectangles, so the previous
		/// and new extents are compared within one call.
		/// </summary>
		void UpdateScrollbars(SeriesViewer viewer, Rect oldActualWindowRect, Rect actualWindowRect, Rect oldViewportRect, Rect viewportRect);
		void UpdateBarDimensions(SeriesViewer viewer, double hBarHeight, double hBarCornerRadius, double hBarPlotInset, bool hBarAddAutoInsets, double hBarStartInset, double hBarEndInset, double vBarWidth, double vBarCornerRadius, double vBarPlotInset, bool vBarAddAutoInsets, double vBarStartInset, double vBarEndInset);
		void UpdateBarAppearance(SeriesViewer viewer, System.Windows.Media.Brush hBarFill, System.Windows.Media.Brush vBarFill, System.Windows.Media.Brush hBarStroke, System.Windows.Media.Brush vBarStroke, double hBarStrokeThickness, double vBarStrokeThickness, double hBarMaxOpacity, double vBarMaxOpacity);

		void OnCrosshairMoved(System.Windows.Point point);

		bool ShouldHandleInteraction(Point point, bool isFinger);

		/// <summary>
		/// A drag ends either with OnScrollbarDragComplete, which gets the final point, or with
		/// OnScrollbarDragCancel, which gets no point.
		/// </summary>
		void OnScrollbarDrag(System.Windows.Point pt, bool isFinger);

		void OnScrollbarDragComplete(System.Windows.Point pt, bool isFinger);

		void OnScrollbarDragCancel();

		void UpdateVerticalScrollbarPosition(SeriesViewerVerticalScrollbarPosition position);

		void UpdateHorizontalScrollbarPosition(SeriesViewerHorizontalScrollbarPosition position);
	}
}
