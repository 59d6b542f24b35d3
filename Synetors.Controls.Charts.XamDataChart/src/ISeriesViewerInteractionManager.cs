using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Synetors.Controls.Charts
{
	// Summary:
	//     This is the interface that defines the interaction methods of
	//     the SeriesViewer.
	[System.Runtime.CompilerServices.ObfuscationPrefix("f$")]
	internal interface ISeriesViewerInteractionManager
	{
		/// <summary>
		/// Called when the interaction state of the viewer changes.
		/// </summary>
		void OnStateChanged(SeriesViewer target);

		// Summary:
		//     Called when a drag has changed on the control.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   point:
		//     The position the drag is at.
		void OnDragDelta(SeriesViewer target, System.Windows.Point point);

		/// <summary>
		/// Called when a press is held on the plot area.
		/// </summary>
		void OnPlotAreaHold(SeriesViewer target, System.Windows.Point pt);

		// Summary:
		//     Called when we have detected the start of a drag operation.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   pt:
		//     The position the drag starts at.
		void OnDragStarted(SeriesViewer target, System.Windows.Point pt, bool isFinger);

		// Summary:
		//     Called when a drag operation is completed.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   point:
		//     The position the drag completes at.
		void OnDragCompleted(SeriesViewer target, System.Windows.Point point);

		// Summary:
		//     Called when a zoom is started.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   point:
		//     The position the zoom is started at.
		void OnZoomStart(SeriesViewer target, System.Windows.Point point);

		/// <summary>
		/// Called when a pinch starts at the given point.
		/// </summary>
		void OnPinchStarted(SeriesViewer target, System.Windows.Point point);

		// Summary:
		//     Called when a zoom has started.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   point:
		//     The position the zoom is occurring at.
		void OnZoomStarted(SeriesViewer target, System.Windows.Point point, double deltaScaleX, double deltaScaleY, double isoDeltaScale);

		// Summary:
		//     Called when a pinch changes.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   anchor:
		//     The position the pinch is anchored at.
		void OnPinchDelta(SeriesViewer target, double p, System.Windows.Point anchor);

		// Summary:
		//     Called when a zoom occurs.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   p:
		//     The position the zoom is occurring at.
		void OnZoomDelta(SeriesViewer target, System.Windows.Point p, double deltaScaleX, double deltaScaleY, double isoDeltaScale);

		// Summary:
		//     Called when a manipulation is started (happens before a gesture has been started)
		//
		// Parameters:
		//   target:
		//     The target series viewer.
		//
		//   point:
		//     The position the manipulation was started at.
		void OnManipulationStarted(SeriesViewer target, System.Windows.Point point);

		/// <summary>
		/// Called when a pinch ends; p is the pinch value and anchor is the anchor point.
		/// </summary>
		void OnPinchCompleted(SeriesViewer target, double p, System.Windows.Point anchor);
		/// <summary>
		/// Called when a gesture completes.
		/// </summary>
		void OnGestureCompleted(SeriesViewer target, Point pt);

		/// <summary>
		/// Called when a manipulation is cancelled.
		/// </summary>
		void OnManipulationCancelled(SeriesViewer target, System.Windows.Point pt);

		/// <summary>
		/// Called when a zoom completes, with the final scale deltas.
		/// </summary>
		void OnZoomCompleted(SeriesViewer target, System.Windows.Point pt, double scaleDeltaX, double scaleDeltaY, double isoScaleDelta);

		// Summary:
		//     Called when a new contact is detected
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   pt:
		//     The position the contact starts at.
		void OnContactStarted(SeriesViewer target, System.Windows.Point pt, bool isFinger);


		/// <summary>
		/// Called just before a zoom or pan interaction starts.
		/// </summary>
		void OnZoomPanInteractionStarting(SeriesViewer target);

		/// <summary>
		/// Called as a zoom or pan interaction ends.
		/// </summary>
		void OnZoomPanInteractionEnding(SeriesViewer target);

		/// <summary>
		/// Starts, stops and clears tiled zoom; the names say these act only when needed or already
		/// running.
		/// </summary>
		void StartTiledZoomIfNecessary(SeriesViewer target);
		void EndTiledZoomIfRunning(SeriesViewer target);
		void ClearTileZoomCache(SeriesViewer target);

		// Summary:
		//     Called when a contact has moved
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   pt:
		//     The position of the contact.
		void OnContactMoved(SeriesViewer target, System.Windows.Point pt, bool isFinger);

		// Summary:
		//     Called when a contact ends
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   pt:
		//     The position the contact ends by.
		void OnContactCompleted(SeriesViewer target, System.Windows.Point pt, bool isFinger, bool isSecondaryFinger);

		// Summary:
		//     Called by the seriesviewer when we are currently showing the crosshairs to
		//     indicate that you need to rerender the crosshair lines.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		void RenderCrosshairs(SeriesViewer target);

		/// <summary>
		/// Called when the PreferHigherResolutionTiles setting changes.
		/// </summary>
		void OnPreferHigherResolutionTilesChanged(SeriesViewer target);

		// Summary:
		//     Called when the key is down.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   key:
		//     The key we are pressing down on.
		bool OnKeyDown(SeriesViewer target, Key key);

		// Summary:
		//     Called when the mouse wheel is scrolled.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer.
		//
		//   pt:
		//     The position of the mouse.
		//
		//   delta:
		//     The amount in the wheel has changed.
		bool OnMouseWheel(SeriesViewer target, System.Windows.Point pt, double delta);

		// Summary:
		//     Called when a double tap has occurred.
		//
		// Parameters:
		//   target:
		//     The target seriesviewer
		//
		//   pt:
		//     The position of the double tap.
		void OnDoubleTap(SeriesViewer target, System.Windows.Point pt);
		/// <summary>
		/// Clears the tile zoom cache at a later point instead of at once.
		/// </summary>
		void DeferredClearOfTileZoomCache(SeriesViewer target);
		/// <summary>
		/// Removes the tiles that are currently shown.
		/// </summary>
		void ClearVisibleTiles(SeriesViewer target);
		/// <summary>
		/// Returns the current drag state as a rectangle.
		/// </summary>
		Rect GetDragState();
		/// <summary>
		/// Separate highlighting managers for hover, selection and focus.
		/// </summary>
		IHighlightingManager HighlightingManager { get; }
		IHighlightingManager SelectionHighlightingManager { get; }
		IHighlightingManager FocusHighlightingManager { get; }
		/// <summary>
		/// Manager for the viewer's scrollbars.
		/// </summary>
		ISeriesViewerScrollbarManager ScrollbarManager { get; }

		/// <summary>
		/// Simulates pointer input at a point without a real device.
		/// </summary>
		void SimulateHover(SeriesViewer target, Point point);
		void SimulateClick(SeriesViewer target, Point point);
		/// <summary>
		/// Selection helpers for a single item.
		/// </summary>
		void AddToSelection(Series target, object item, int index);
		void RemoveFromSelection(Series target, object item, int index);

		/// <summary>
		/// Simulates the mouse leaving the viewer.
		/// </summary>
		void SimulateMouseLeave(SeriesViewer seriesViewer);
	}
}
