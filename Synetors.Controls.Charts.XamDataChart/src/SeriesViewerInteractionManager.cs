/*
 * Turns mouse, touch, pinch, wheel and keyboard input on a series viewer into changes of its
 * interaction state, its window rect (the visible part of the full extent, which Home resets to
 * 0,0,1,1), its preview, crosshairs, tooltips, selection and keyboard focus. A contact runs in
 * order: OnContactStarted routes either to a scrollbar drag or to StartWindowOperation, which
 * picks the state and records Anchor, DragState and DragStartPoint; OnContactMoved reads those to
 * draw the drag path, preview or pan; OnContactCompleted commits the result and returns the state
 * to None. Pinch and zoom gestures share the cumulative scale fields and the _ignoreContactUp
 * flag, which keeps the contact-up after a gesture from also committing a pan or drag zoom. Tiled
 * zooming is tracked by IsTileZoomRunning and a TileZoomManager created on first use.
 */
namespace Synetors.Controls.Charts
{
	using System.Runtime.CompilerServices;
	using System;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Input;
	using Synetors;
	using System.Collections.Generic;

	/// <summary>
	/// This interaction manager class drives all sample modes.
	/// </summary>
	[TSImportModule("igniteui-charts/SeriesView", "SeriesView")]
	internal class SeriesViewerInteractionManager : ISeriesViewerInteractionManager
	{
		/// <summary>
		/// Last gesture point in viewport pixels; set by OnZoomStarted and replaced on each
		/// OnZoomDelta, so deltaX and deltaY there are the movement since the previous event only.
		/// </summary>
		private double _previousZoomPosX;
		private double _previousZoomPosY;
		/// <summary>
		/// Window rect when the zoom gesture began; OnZoomDelta divides its size by the accumulated
		/// scale, so each new size is relative to the gesture start instead of compounding per
		/// event.
		/// </summary>
		private Rect _zoomStartWindow;
		/// <summary>
		/// Running products of every scale delta since OnZoomStarted; when the viewer is iso-scaled
		/// the iso product replaces both axis products.
		/// </summary>
		private double _currZoomScaleX;
		private double _currZoomScaleY;
		private double _currIsoZoomScale;
		/// <summary>
		/// Reset to 1 on each zoom start; DoZoom only looks at the sign of the difference from it.
		/// </summary>
		private double _lastDistanceRatio;
		/// <summary>
		/// Raised when a zoom or pinch starts so the following contact-up commits no selection,
		/// drag zoom or pan; lowered when a contact starts while not pinching, or when a drag
		/// passes the threshold while not pinching.
		/// </summary>
		private bool _ignoreContactUp;
		private bool _isMouseOverImmediateMode;

		/// <summary>
		/// Distance required to drag in order to initiate the desired operation
		/// </summary>
		internal const double DRAG_DISTANCE = 10;
		/// <summary>
		/// Threshold in pixels for mouse contacts; finger contacts use DRAG_DISTANCE. Each is
		/// compared with the width and height of the rect from the start point to the current
		/// point.
		/// </summary>
		internal const double DRAG_DISTANCE_NEAR = 2;

		/// <summary>
		/// Both start Empty: OnContactMoved treats an empty Anchor on a finger as no operation
		/// started yet, and an empty DragStartPoint gives a zero-size drag rect that passes no
		/// threshold.
		/// </summary>
		public SeriesViewerInteractionManager()
		{
			this.DragStartPoint = Rect.Empty;
			this.Anchor = Rect.Empty;
		}

		/// <devdoc>
		/// Highlighting manager used by this interaction manager
		/// </devdoc>
		public IHighlightingManager HighlightingManager
		{
			get
			{
				// Created on first access and then reused for the life of this manager; the
				// selection, focus and scrollbar managers below follow the same pattern.
				if (this._highlightingManager == null)
				{
					this._highlightingManager = new SeriesHighlightingManager();
				}
				return this._highlightingManager;
			}
		}
		private SeriesHighlightingManager _highlightingManager;

		/// <devdoc>
		/// Selection highlighting manager used by this interaction manager
		/// </devdoc>
		public IHighlightingManager SelectionHighlightingManager
		{
			get
			{
				if (this._selectionHighlightingManager == null)
				{
					this._selectionHighlightingManager = new SeriesSelectionHighlightingManager();
				}
				return this._selectionHighlightingManager;
			}
		}
		private SeriesSelectionHighlightingManager _selectionHighlightingManager;

		/// <devdoc>
		/// Focus highlighting manager used by this interaction manager
		/// </devdoc>
		public IHighlightingManager FocusHighlightingManager
		{
			get
			{
				if (this._focusHighlightingManager == null)
				{
					this._focusHighlightingManager = new SeriesFocusHighlightingManager();
				}
				return this._focusHighlightingManager;
			}
		}
		private SeriesFocusHighlightingManager _focusHighlightingManager;

		private SeriesViewerScrollbarManager _scrollbarManager;
		public ISeriesViewerScrollbarManager ScrollbarManager
		{
			get
			{
				if (_scrollbarManager == null)
					_scrollbarManager = new SeriesViewerScrollbarManager();
				return _scrollbarManager;
			}
		}

		#region ISeriesViewerInteractionManager Members

		/// <summary>
		/// Selections are stored against the top-level series, so a layer is first replaced by its
		/// layer parent and then by that series' geo parent, letting a layer of a geographic series
		/// resolve two levels up.
		/// </summary>
		public void AddToSelection(
			[MutableParameter]
			Series target, object item, int index)
		{
			var seriesViewer = target.SeriesViewer;
			if (target.LayerParent != null)
			{
				target = target.LayerParent;
			}
			if (target.GeoParent != null)
			{
				target = target.GeoParent;
			}
			ChartSelection selection = new ChartSelection()
			{
				Item = item,
				Series = target
			};
			// An entry that already compares equal is left alone, so adding the same item twice
			// keeps one entry.
			if (target.SeriesViewer.SelectedSeriesItems.Contains(selection))
			{
				return;
			}
			target.SeriesViewer.SelectedSeriesItems.Add(selection);
		}

		/// <summary>
		/// Resolves the owning series the same way as AddToSelection so removal matches the entry
		/// that method stored; an item not present leaves the collection unchanged.
		/// </summary>
		public void RemoveFromSelection(
			[MutableParameter]
			Series target, object item, int index)
		{
			var seriesViewer = target.SeriesViewer;
			if (target.LayerParent != null)
			{
				target = target.LayerParent;
			}
			if (target.GeoParent != null)
			{
				target = target.GeoParent;
			}
			ChartSelection selection = new ChartSelection()
			{
				Item = item,
				Series = target
			};
			if (!target.SeriesViewer.SelectedSeriesItems.Contains(selection))
			{
				return;
			}
			target.SeriesViewer.SelectedSeriesItems.Remove(selection);
		}

		// Simulate a mouse click on the chart's plot area at the point specified
		// This genuinely requires hit testing to find the proper series element
		// Then executing the SeriesInteractionManager's OnLeftButtonDown and OnMouseLeftButtonUp
		public void SimulateClick(SeriesViewer target, Point point)
		{
			// Hovering first sends the leave and enter transitions and the plot hover, so the
			// series under the point is in its over state before the button events arrive.
			this.SimulateHover(target, point);
			object hit = null;
			MouseButtonEventArgs args = null;
			Series seriesHit = target.View.GetCurrentSeriesOver();
			HitTestResult results = VisualTreeHelper.HitTest((Visual)target.View.PlotArea, point);
			Series seriesNewOver = null;
			if (results != null)
			{
				// A hit on an inner visual is walked up the visual tree until a Series, the
				// SeriesViewer or the root; only a Series ancestor gives a target, so a hit on the
				// viewer's own visuals clicks nothing.
				var temp = results.VisualHit;

				if (!(temp is Series))
				{
					while (temp != null)
					{
						temp = VisualTreeHelper.GetParent(temp);
						if (temp is Series || temp is SeriesViewer)
						{
							break;
						}
					}
				}
				seriesNewOver = temp as Series;
			}

			if (results != null)
			{
				hit = results.VisualHit;
			}

			if (seriesNewOver != null)
			{
				if (args == null)
				{
					// Synthetic left-button args; default(DateTime).TimeOfDay is zero, so the
					// timestamp is 0.
					args = new MouseButtonEventArgs(Mouse.PrimaryDevice, (int)default(DateTime).TimeOfDay.Ticks, MouseButton.Left);
				}
				// Down and up go to the same series with the same point, hit and args, so the
				// series sees one complete click.
				seriesNewOver.SeriesInteractionManager.OnLeftButtonDown(seriesNewOver, point, hit, args);
				seriesNewOver.SeriesInteractionManager.OnMouseLeftButtonUp(seriesNewOver, point, hit, args);
			}
		}

		// Simulates a mouse leave on the chart's plot area, as if the mouse left the currentSeriesOver and to no other
		public void SimulateMouseLeave(SeriesViewer seriesViewer)
		{
			Series seriesOver = null;
			seriesOver = seriesViewer.View.GetCurrentSeriesOver();
			// Only the series currently under the pointer gets a leave; the NaN point means no
			// position. The viewer's own leave runs whether or not a series was over.
			if (seriesOver != null)
			{
				MouseEventArgs argsObj = new MouseEventArgs(Mouse.PrimaryDevice, (int)default(DateTime).TimeOfDay.Ticks);
				seriesOver.SeriesInteractionManager.OnMouseLeave(seriesOver, new Point(double.NaN, double.NaN), null, argsObj, false);
			}

			seriesViewer.OnMouseLeave(new Point(double.NaN, double.NaN), false);
		}

		// Simulate a mouse hover on the chart's plot area at the point specified
		// This genuinely requires hit testing to find the proper series element
		// Then executing the SeriesInteractionManager's OnMouseEnter method
		public void SimulateHover(SeriesViewer target, Point point)
		{
			object hit = null;
			MouseButtonEventArgs args = null;
			Series seriesOver = null;
			seriesOver = target.View.GetCurrentSeriesOver();
			HitTestResult results = VisualTreeHelper.HitTest((Visual)target.View.PlotArea, point);
			Series seriesNewOver = null;
			if (results != null)
			{
				var temp = results.VisualHit;

				// Same upward visual-tree walk as in SimulateClick: the nearest Series ancestor
				// becomes the new hover target.
				if (!(temp is Series))
				{
					while (temp != null)
					{
						temp = VisualTreeHelper.GetParent(temp);
						if (temp is Series || temp is SeriesViewer)
						{
							break;
						}
					}
				}
				seriesNewOver = temp as Series;
			}

			// The previously hovered series is told to leave only when the hit test found nothing
			// at all; it must also still report MouseIsOver, so a second miss sends no second
			// leave.
			if (results == null || results.VisualHit == null)
			{
				if (seriesOver != null && seriesOver.SeriesInteractionManager.MouseIsOver)
				{
					Series currentSeriesOver = seriesOver;
					currentSeriesOver.SeriesInteractionManager.OnMouseLeave(seriesOver, point, null, null, false);
				}
			}

			if (results != null)
			{
				hit = results.VisualHit;
			}

			if (target != null)
			{
				// Plot hover and axis events run for every simulated hover, whether or not a
				// series was hit.
				target.SimulatePlotHover(point);
				target.DoAxesEvents(point, false, false, false, false);
			}

			// Enter is sent only when the series is not already over, so hovering twice on one
			// series raises a single enter.
			if (seriesNewOver != null && !seriesNewOver.SeriesInteractionManager.MouseIsOver)
			{
				if (args == null)
				{
					args = new MouseButtonEventArgs(Mouse.PrimaryDevice, (int)default(DateTime).TimeOfDay.Ticks, MouseButton.Left);
				}

				seriesNewOver.SeriesInteractionManager.OnMouseEnter(seriesNewOver, point, hit, args, false);
			}
		}

        /// <summary>
        /// Sends the crosshair point (window coordinates) to every series as a cursor point and to
        /// data legends, then draws or hides the crosshair lines. The cursor point becomes NaN when
        /// annotations cannot display or the point lies outside 0..1 on either axis; the lines use
        /// the unfiltered point, so those checks affect only the cursor and legends.
        /// </summary>
        public void RenderCrosshairs(SeriesViewer target)
        {
            Point crosshair = target.CrosshairPoint;
            Point worldPoint = crosshair;
            SeriesViewerView view = target.View;
            bool crosshairsVisible = target.AllCanDisplayAnnotations();
            bool areCrossHairsActivated = target.AreCrossHairsActivated;
            bool isPinching = target.Pinching;
            bool suppressCrosshairChange = target.SuppressCrosshairChange;
            if (!crosshairsVisible)
            {
                worldPoint = new Point(Double.NaN, Double.NaN);
            }

            // Limit crosshair positioning to the area of the chart where it might be considered a valid location.
            if (worldPoint.X < 0 || worldPoint.X > 1 || worldPoint.Y < 0 || worldPoint.Y > 1)
            {
                worldPoint = new Point(Double.NaN, Double.NaN);
            }

			for (int i = 0; i < target.FullSeries.Count; i++)
			{
				target.FullSeries[i].MoveCursorPoint(worldPoint);
			}

            target.NotifyDataLegendsCursorPositionChanged(worldPoint);

			// Lines show only when idle, not disabled, visible or activated, not pinching and not
			// suppressed; OnContactCompleted raises the suppression flag around its return to None
			// after a real drag.
			var crosshairsEnabled = target.State == InteractionState.None &&
				!target.IsDefaultCrosshairDisabled &&
				(target.CrosshairsVisible || areCrossHairsActivated) &&
				!isPinching &&
				!suppressCrosshairChange;

			var actualWindowRect = target.ActualWindowRect;
			var viewportRect = target.ViewportRect;
			var effectiveViewport = target.EffectiveViewport;
            if (crosshairsEnabled && !double.IsNaN(crosshair.X) && !viewportRect.IsEmpty)
            {
                // Window X is mapped to viewport pixels; the same X also moves the info box so it
                // follows the vertical line.
                double x = ViewportUtils.TransformXToViewport(crosshair.X, actualWindowRect, viewportRect, 
					effectiveViewport);
                view.UpdateVerticalCrosshair(x, viewportRect.Top, x, viewportRect.Bottom);
                view.ShowVerticalCrosshair();
                view.UpdateInfoBoxXTranslation(x);
            }
            else
            {
                view.HideVerticalCrosshair();
            }
            if (crosshairsEnabled && !double.IsNaN(crosshair.Y) && !viewportRect.IsEmpty)
            {
				double y = ViewportUtils.TransformYToViewport(crosshair.Y,
                    actualWindowRect, viewportRect, effectiveViewport);
                view.UpdateHorizontalCrosshair(viewportRect.Left, y, viewportRect.Right, y);
                view.ShowHorizontalCrosshair();
            }
            else
            {
                view.HideHorizontalCrosshair();
            }
        }
		#endregion // ISeriesViewerInteractionManager Members
		/// <summary>
		/// Sets cursor, crosshairs and visual state for the new state; Selection has no case, so
		/// entering it changes none of these here.
		/// </summary>
		public void OnStateChanged(SeriesViewer target)
		{
			switch (target.State)
			{
				case InteractionState.None:
					target.View.SetDefaultCursor();
					RenderCrosshairs(target);
					target.View.GoToIdleState();
					break;
				case InteractionState.Dragging:
					target.View.SetHandCursor();
					target.View.HideTooltip();
					this.RenderCrosshairs(target);
					target.View.GoToDraggingVisualState();
					break;
				case InteractionState.Panning:
					target.View.SetHandCursor();
					target.View.HideTooltip();
					this.RenderCrosshairs(target);
					target.View.GoToPanningVisualState();
					break;
			}
		}
		/// <summary>
		/// The point is taken relative to the viewport's origin: inside 0..Width and 0..Height the
		/// drag tooltip is shown, anywhere else the drag crosshair and tooltip are hidden.
		/// </summary>
		public void OnDragDelta(SeriesViewer target, Point point)
		{
			if (point.X >= 0 && point.Y >= 0 && point.X <= target.ViewportRect.Width && point.Y <= target.ViewportRect.Height)
			{
				Point pt = new Point(point.X, point.Y);
				ShowDragTooltip(target, pt);
			}
			else
			{
				target.HideDragCrosshairAndTooltip();
			}
		}

		/// <summary>
		/// Does nothing when either the default tooltip or the default crosshair is disabled, or
		/// while crosshairs are not activated; otherwise it rebuilds the info box from every
		/// visible series at the point.
		/// </summary>
		private void ShowDragTooltip(SeriesViewer target, Point pt)
		{
			SeriesViewerView view = target.View;
			Rect actualViewport = target.ViewportRect;
			if (target.IsDefaultTooltipDisabled || target.IsDefaultCrosshairDisabled)
			{
				return;
			}

			if (target.AreCrossHairsActivated)
			{
				bool huggingOnMouse = actualViewport.Height > actualViewport.Width;
                huggingOnMouse = true;
				view.ClearInfoBox(huggingOnMouse);
				// Stacked series contribute each visible sub-series and that sub-series' visible
				// layers; a layered series contributes itself and its visible layers; any other
				// series contributes itself when visible.
				foreach (Series i_hoverSeries in target.FullSeries)
				{
					if (i_hoverSeries.IsStacked)
					{
						i_hoverSeries.ForSubVisualSeries(new Func<Series, bool>(delegate(Series stackedSeriesTemp)
						{
							if (stackedSeriesTemp.Visibility == Visibility.Visible)
							{
                                stackedSeriesTemp.ShowTooltip(pt, view.AddToInfoBox);
							}

							if (stackedSeriesTemp.HasLayers)
							{
								stackedSeriesTemp.ForLayers(delegate(Series layer)
								{
									if (layer.Visibility == Visibility.Visible)
									{
                                        layer.ShowTooltip(pt, view.AddToInfoBox);
									}
									return true;
								});
							}
							return true;
						}));
					}
					else if (i_hoverSeries.HasLayers)
					{
						if (i_hoverSeries.Visibility == Visibility.Visible && i_hoverSeries.Visibility == Visibility.Visible)
						{
							i_hoverSeries.ShowTooltip(pt, view.AddToInfoBox);
						}

						i_hoverSeries.ForLayers(delegate(Series layer)
						{
							if (layer.Visibility == Visibility.Visible)
							{
                                layer.ShowTooltip(pt, view.AddToInfoBox);
							}
							return true;
						});
					}
					else if (i_hoverSeries.Visibility == Visibility.Visible)
					{
						i_hoverSeries.ShowTooltip(pt, view.AddToInfoBox);
					}
				}

				// Shown after all series have added their entries, so the box opens with its full
				// content.
				view.ShowInfoBox();
			}
		}

		/// <summary>
		/// Acts only when crosshairs are visible, drag crosshair is enabled or an annotation layer
		/// exists. It activates crosshairs, which makes OnDragStarted skip starting a window
		/// operation, ends any zoom/pan interaction, resets Anchor and DragState to the point and
		/// returns the state to None.
		/// </summary>
		private void ShowDragCrosshair(SeriesViewer target, Point pt)
		{
			if (target.CrosshairsVisible || target.IsDragCrosshairEnabled || target.IsAnnotationLayerPresent)
			{
				target.AreCrossHairsActivated = true;

				// Tiled zooming...
				target.OnZoomPanInteractionEnding();

				Anchor = new Rect(pt.X, pt.Y, 0, 0);
				DragState = new Rect(pt.X, pt.Y, 0, 0);
				target.State = InteractionState.None;

				// Notify annotation layer that we need new calculations
				target.CrosshairNotify(target.ToWorld(pt));
			}
		}

		public void OnPlotAreaHold(SeriesViewer target, Point pt)
		{
			// Crosshair first: ShowDragTooltip returns early unless crosshairs are already
			// activated, which ShowDragCrosshair is what sets.
			this.ShowDragCrosshair(target, pt);
			this.ShowDragTooltip(target, pt);

			// Added a RenderCrosshairs here to force crosshairs to updated if needed
			this.RenderCrosshairs(target);
		}

		public void OnDragStarted(SeriesViewer target, Point pt, bool isFinger)
		{
			// After a hold has activated crosshairs a drag moves the crosshair instead of starting
			// a drag zoom, pan or selection.
			if (!target.AreCrossHairsActivated)
			{
				this.StartWindowOperation(target, pt, isFinger);
			}
		}
		public void OnDragCompleted(SeriesViewer target, Point point)
		{
				// Clearing the start point makes the next move's drag rect zero-size until a new
				// operation records one.
				this.DragStartPoint = Rect.Empty;
				target.HideDragCrosshairAndTooltip();
		}
		/// <summary>
		/// Start of the current gesture as a zero-size rect in viewport pixels; Empty means no
		/// gesture. Immediate panning moves it to each new point, so pan offsets are incremental.
		/// </summary>
		internal Rect Anchor
		{
			get;
			set;
		}
		/// <summary>
		/// Latest contact point of the operation, exposed through GetDragState.
		/// </summary>
		internal Rect DragState
		{
			get;
			set;
		}
		public void OnZoomStart(SeriesViewer target, Point point)
		{
			// A scrollbar drag in progress is cancelled, since a zoom gesture takes over the
			// contact.
			if (_isScrollbarDrag)
			{
				ScrollbarManager.OnScrollbarDragCancel();
				_isScrollbarDrag = false;
			}
			this._lastDistanceRatio = 1;
			var r = target.View;
			HideHoverEffects(target);
			target.State = InteractionState.None;
			// The contact-up that ends this gesture must not also commit a pan, selection or drag
			// zoom.
			this._ignoreContactUp = true;
			target.Pinching = true;
			target.OnZoomPanInteractionStarting(true, point);
		}

		/// <summary>
		/// Turns off crosshair activation and hides every hover visual; the NaN crosshair tells
		/// listeners there is no current position.
		/// </summary>
		private void HideHoverEffects(SeriesViewer target)
		{
			var r = target.View;
			target.AreCrossHairsActivated = false;
			r.HidePreviewPath();
			r.HideDragPath();
			r.HideInfoBox();
			target.CrosshairNotify(new Point(Double.NaN, Double.NaN));
			r.HideHorizontalCrosshair();
			r.HideVerticalCrosshair();
			r.HideTooltip();
		}

		public void OnPinchStarted(SeriesViewer target, Point point)
		{
			this.OnZoomStart(target, point);
		}
		/// <summary>
		/// Baselines are recorded before OnZoomStart so the first OnZoomDelta measures movement and
		/// scale from this point and window.
		/// </summary>
		public void OnZoomStarted(SeriesViewer target, Point point, double deltaScaleX, double deltaScaleY, double isoDeltaScale)
		{
			this._previousZoomPosX = point.X;
			this._previousZoomPosY = point.Y;
			this._currZoomScaleX = deltaScaleX;
			this._currZoomScaleY = deltaScaleY;
			this._currIsoZoomScale = isoDeltaScale;
			this._zoomStartWindow = target.ActualWindowRect;
			this.OnZoomStart(target, point);
		}
		/// <summary>
		/// The view decides whether the pinch factor is applied as a delta zoom or as a scale about
		/// the window centre.
		/// </summary>
		public void OnPinchDelta(SeriesViewer target, double p, Point anchor)
		{
			var r = target.View;
			r.HideHorizontalCrosshair();
			r.HideVerticalCrosshair();
			if (r.UseDeltaZoom)
			{
				this.DoDeltaZoom(target, p);
			}
			else
			{
				this.DoScale(target, p, anchor);
			}
		}
		/// <summary>
		/// Sizes the window from the gesture-start window and accumulated scale, then shifts it so
		/// the world point under the finger moves by the finger's movement since the last event.
		/// Example with viewport left 0 and width 100, window left 0 width 1, finger still at x 50
		/// and new width 0.5: the world point is 0.5, the unshifted rect would show it at 100, so
		/// the rect moves right by 0.25, giving 0.25 to 0.75 with 0.5 still at pixel 50.
		/// </summary>
		public void OnZoomDelta(SeriesViewer target, Point p, double deltaScaleX, double deltaScaleY, double isoDeltaScale)
		{
			var r = target.View;
			r.HideHorizontalCrosshair();
			r.HideVerticalCrosshair();
			this._currZoomScaleX *= deltaScaleX;
			this._currZoomScaleY *= deltaScaleY;
			this._currIsoZoomScale *= isoDeltaScale;
			if (target.IsIsoScaled)
			{
				this._currZoomScaleX = this._currIsoZoomScale;
				this._currZoomScaleY = this._currIsoZoomScale;
			}

			Rect actualWindowRect = target.ActualWindowRect;
			Rect actualViewport = target.ViewportRect;
			double deltaX = p.X - this._previousZoomPosX;
			double deltaY = p.Y - this._previousZoomPosY;
			this._previousZoomPosX = p.X;
			this._previousZoomPosY = p.Y;
			var widthW = actualWindowRect.Width;
			var heightW = actualWindowRect.Height;
			var widthI = this._zoomStartWindow.Width / this._currZoomScaleX;
			var heightI = this._zoomStartWindow.Height / this._currZoomScaleY;
			// A size above 1 is capped so zooming out cannot exceed the full extent.
			if (widthI > 1) { widthI = 1; }
			if (heightI > 1) { heightI = 1; }
			Point pointI1 = new Point(p.X, p.Y);
			Point pointW1 = new Point((pointI1.X - actualViewport.Left) / actualViewport.Width * actualWindowRect.Width + actualWindowRect.Left, (pointI1.Y - actualViewport.Top) / actualViewport.Height * actualWindowRect.Height + actualWindowRect.Top);
			Rect rectI1 = new Rect(actualWindowRect.Left, actualWindowRect.Top, widthI, heightI);
			Point pointI2 = new Point((pointW1.X - rectI1.Left) / rectI1.Width * actualViewport.Width + actualViewport.Left, (pointW1.Y - rectI1.Top) / rectI1.Height * actualViewport.Height + actualViewport.Top);
			var extraX = (pointI2.X - pointI1.X) - deltaX;
			var extraY = (pointI2.Y - pointI1.Y) - deltaY;
			var extraXW = (extraX / actualViewport.Width) * rectI1.Width;
			var extraYW = (extraY / actualViewport.Height) * rectI1.Height;
			rectI1 = new Rect(rectI1.Left + extraXW, rectI1.Top + extraYW, rectI1.Width, rectI1.Height);

			actualWindowRect = rectI1;
			target.WindowNotify(actualWindowRect, true);
		}

        public void OnManipulationStarted(SeriesViewer target, Point point)
        {
            Anchor = new Rect(point.X, point.Y, 0, 0);
            DragState = new Rect(point.X, point.Y, 0, 0);
        }

		/// <summary>
		/// Scales the window about its own centre by 1 over the delta. Example: width 0.4 centred
		/// at 0.5 with delta 2 gives width 0.2 from 0.4 to 0.6.
		/// </summary>
		private void DoScale(SeriesViewer target, double scaleDelta, Point anchor)
		{
			double w2 = target.ActualWindowRect.Width;
			double h2 = target.ActualWindowRect.Height;
			double cenX = target.ActualWindowRect.Left + (w2 / 2.0);
			double cenY = target.ActualWindowRect.Top + (h2 / 2.0);
			w2 = w2 / scaleDelta;
			h2 = h2 / scaleDelta;
			double x22 = cenX - (w2 / 2.0);
			double y22 = cenY - (h2 / 2.0);
			var r = new Rect(x22, y22, w2, h2);
			target.WindowNotify(r, true);
		}

		public void OnPinchCompleted(SeriesViewer target, double p, Point anchor)
		{
			// The last pinch factor is applied before the gesture state is cleared, so its final
			// step is not lost.
			if (target.View.UseDeltaZoom)
			{
				this.DoDeltaZoom(target, p);
			}
			else
			{
				this.DoScale(target, p, anchor);
			}
			// indicate that we are no longer in a gesture..
			Anchor = Rect.Empty;
			target.Pinching = false;
		}
		public void OnGestureCompleted(SeriesViewer target, Point pt)
		{
			target.Pinching = false;
			Anchor = Rect.Empty;
			target.HideDragCrosshairAndTooltip();
		}
		public void OnManipulationCancelled(SeriesViewer target, Point pt)
		{
			target.CancelManipulation();
		}
		public void OnZoomCompleted(SeriesViewer target, Point pt, double scaleDeltaX, double scaleDeltaY, double isoScaleDelta)
		{
			target.Pinching = false;
			Anchor = Rect.Empty;
			target.HideDragCrosshairAndTooltip();
		}

		/// <summary>
		/// Scales WindowRect about its centre by 1 over the delta. Example: window 0,0,1,1 with
		/// delta 2 gives 0.25,0.25,0.5,0.5.
		/// </summary>
		private void DoDeltaZoom(SeriesViewer target, double deltaZoom)
		{
			var actualWindowRect = target.WindowRect;
			double wDelta = 1.0 / deltaZoom;
			Point cliPoint = new Point(actualWindowRect.X + actualWindowRect.Width / 2, actualWindowRect.Y + actualWindowRect.Height / 2);
			Point point = new Point(actualWindowRect.X - cliPoint.X, actualWindowRect.Y - cliPoint.Y);

			Rect rectCooInter = new Rect(point.X * wDelta + cliPoint.X, point.Y * wDelta + cliPoint.Y, actualWindowRect.Width * wDelta, actualWindowRect.Height * wDelta);
			target.WindowNotify(rectCooInter, true);
		}

		/// <summary>
		/// Steps the window by a fixed 3% about its centre, using only the direction of the change:
		/// a growing ratio shrinks it to 97% (zoom in), a falling ratio grows it to 103%, and no
		/// change does nothing.
		/// </summary>
		private void DoZoom(SeriesViewer target, double distanceRatio)
		{
			Rect actualViewport = target.ViewportRect;
			Rect actualWindowRect = target.WindowRect;

			double deltaZoom = distanceRatio - this._lastDistanceRatio;
			if (deltaZoom != 0)
			{
				double d = 0.03;
				double wDelta = deltaZoom < 0 ? 1 + d : 1 - d;

				Point cliPoint = new Point(actualWindowRect.X + actualWindowRect.Width / 2, actualWindowRect.Y + actualWindowRect.Height / 2);
				Point point = new Point(actualWindowRect.X - cliPoint.X, actualWindowRect.Y - cliPoint.Y);

				Rect rectCooInter = new Rect(point.X * wDelta + cliPoint.X, point.Y * wDelta + cliPoint.Y, actualWindowRect.Width * wDelta, actualWindowRect.Height * wDelta);
				target.WindowNotify(rectCooInter, true);
			}
		}

		public void OnContactStarted(SeriesViewer target, Point pt, bool isFinger)
		{
			// The point is relative to the viewport origin; contacts outside the viewport are
			// ignored entirely.
			if (IsOverViewport(target, pt, true))
			{
				// A new contact outside a pinch clears the ignore flag so its contact-up is
				// processed normally.
				if (!target.Pinching)
					_ignoreContactUp = false;

                // A contact the scrollbar manager claims becomes a scrollbar drag with mouse
                // capture and no window operation; later moves and the contact-up are routed to
                // the scrollbar manager.
                if (target.AreScrollbarsActive && ScrollbarManager.ShouldHandleInteraction(pt, isFinger))
                {
                    _isScrollbarDrag = true;
					HideHoverEffects(target);
                    target.View.PlotAreaCaptureMouse();                    
                }
                else
                {
                    StartWindowOperation(target, pt, isFinger);
                    target.OnPlotAreaMouseDown(pt, isFinger);
                }
			}
		}

		/// <summary>
		/// Picks the interaction state: an override wins; with no modifiers the viewer's default is
		/// used, except that Dragging becomes None when zooming is disabled; otherwise the
		/// modifiers must equal the drag, pan or selection modifier, checked in that order, so if
		/// two share a key the earlier one wins.
		/// </summary>
		protected void StartWindowOperation(SeriesViewer target, Point pt, bool isFinger)
		{
			SeriesViewerView r = target.View;
			InteractionState state;
			if (target.InteractionOverride != InteractionState.None)
			{
				state = target.InteractionOverride;
			}
			else if (r.CurrentModifiers == ModifierKeys.None)
			{
				var defaultState = target.ResolveDefaultInteraction(isFinger);
				if (defaultState == InteractionState.Dragging)
				{
					state = target.IsZoomingEnabled() ? defaultState : InteractionState.None;
				}
				else
				{
					state = defaultState;
				}
			}
			else if (r.CurrentModifiers == target.DragModifier)
			{
				state = InteractionState.Dragging;
			}
			else if (r.CurrentModifiers == target.PanModifier)
			{
				state = InteractionState.Panning;
			}
			else if (r.CurrentModifiers == target.SelectionModifier)
			{
				state = InteractionState.Selection;
			}
			else
			{
				state = InteractionState.None;
			}
			// Only the three active states take focus and capture the mouse so moves outside the
			// plot area keep arriving.
			switch (state)
			{
				case InteractionState.Dragging:
				case InteractionState.Panning:
				case InteractionState.Selection:
					target.View.FocusChart();
					target.View.PlotAreaCaptureMouse();
					break;
			}
			target.State = state;
			// Each active state records the start point; Dragging and Selection also show the drag
			// path at the point and clear the preview. Panning leaves DragState unchanged.
			switch (target.State)
			{
				case InteractionState.Dragging:
					Anchor = new Rect(pt.X, pt.Y, 0, 0);
					DragState = new Rect(pt.X, pt.Y, 0, 0);
					DragStartPoint = new Rect(pt.X, pt.Y, 0, 0);
					r.ShowDragPath();
					r.UpdateDragPath(Anchor);
					target.PreviewNotify(Rect.Empty, true);
					break;
				case InteractionState.Panning:
					Anchor = new Rect(pt.X, pt.Y, 0, 0);
					DragStartPoint = new Rect(pt.X, pt.Y, 0, 0);
					break;
				case InteractionState.Selection:
					Anchor = new Rect(pt.X, pt.Y, 0, 0);
					DragState = new Rect(pt.X, pt.Y, 0, 0);
					DragStartPoint = new Rect(pt.X, pt.Y, 0, 0);
					r.ShowDragPath();
					r.UpdateDragPath(Anchor);
					target.PreviewNotify(Rect.Empty, true);
					break;
			}
			// Kept so Escape during an immediate pan can restore the window as it was when the
			// operation began.
			this.WindowRectAtStartOfWindowOperation = target.ActualWindowRect;
			target.WindowRectAtStartOfWindowOperation = target.ActualWindowRect;
		}

		public void OnZoomPanInteractionStarting(SeriesViewer target)
		{
			target.StartTiledZoomingIfNecessary();
			target.View.OnZoomPanInteractionStarting();
		}
		public void OnZoomPanInteractionEnding(SeriesViewer target)
		{
			target.EndTiledZoomingIfRunning();
			target.View.OnZoomPanInteractionEnding();
		}

		/// <summary>
		/// This value is true after on zoom pan interaction starting has been called, and 
		/// is false after on zoom pan interanction ending has been called.
		/// </summary>
		protected internal bool IsTileZoomRunning { get; private set; }
		/// <summary>
		/// Calls StartTiledZoom setting the IsTileZoomRunning member to true. Only operates if interaction manager
		/// settings are set for tile zooing, and if tile zoon isn't already running.
		/// </summary>
		/// <param name="target">SeriesViewer being affected</param>
		public void StartTiledZoomIfNecessary(SeriesViewer target)
		{
			// Guarded by the flag so a second start while tiles are running does not restart the
			// tile manager.
			if (target.ActualUseTiledZooming && !IsTileZoomRunning)
			{
				IsTileZoomRunning = true;
				this.StartTileZoom(target);
			}
		}

		/// <summary>
		/// If IsTileZoomRunning is true, EndTileZoom is called and this property is set to false.
		/// </summary>
		/// <param name="target">SeriesViewer being affected</param>
		public void EndTiledZoomIfRunning(SeriesViewer target)
		{
			if (IsTileZoomRunning)
			{
				this.EndTileZoom(target);
				IsTileZoomRunning = false;
			}
		}

		/// <summary>
		/// Removes all cached tiles from cache.
		/// </summary>
		/// <param name="target">SeriesViewer being affected</param>
		public void ClearTileZoomCache(SeriesViewer target)
		{
			// Before the first tiled zoom there is no tile manager and no cache, so this does
			// nothing.
			if (_tileManager == null)
			{
				return;
			}

			TileManager.ClearTileCache();
		}

		/// <summary>
		/// The main TileZoomManager controlling this interaction manager tile zooming.
		/// </summary>
		internal TileZoomManager TileManager
		{
			get
			{
				return _tileManager;
			}
		}

		TileZoomManager _tileManager;

		private void StartTileZoom(SeriesViewer target)
		{
			// If the _tileManager doesn't exist yet, create it.
			if (_tileManager == null)
			{
				// Created once, with the cache size read at that moment; tile rounding is the
				// inverse of PreferHigherResolutionTiles and is kept in sync by
				// OnPreferHigherResolutionTilesChanged.
				_tileManager = new TileZoomManager(target, true, target.ActualZoomTileCacheSize);

				_tileManager.RoundDown = !target.PreferHigherResolutionTiles;
			}

			// Ignore any window rect changes resulting from new axis range changes.
			target.IgnoreWindowChanges = true;

			// Tell axes to retain their labels and notify us of subsequent axis range changes that we use
			// to keep the scale correct during tiled zooming.
			target.PrepareAxesForTiledZoom();

			// Prepare tile manager for interaction.
			_tileManager.Start();

			// It comes down to who wins a timing issue. If a clear was deferred, cancel it.
			target.View.CancelDeferredCacheClear();

			// It comes down to who wins a timing issue. If a deferred end to zoom has been setup, cancel it.
			target.View.CancelEndToTiledZoom();
		}

		internal void EndTileZoom(SeriesViewer target)
		{
			if (_tileManager == null)
			{
				return;
			}

			// Reset flags controlling tiled zoom state.
			target.IgnoreWindowChanges = false;
			// The view is told before the tile manager ends, while tile state still exists.
			target.View.OnTileZoomEnding();
			
			// Shutdown TileManager.
			_tileManager.End();

			// Add all axes back and reset all series for final content, and turn off tiled rendering.
			target.RefreshAllContentAfterTiledZoom();

			// If we delay the cache clear, the visuals will be held around.
			target.View.DeferCacheClear();
		}

		/// <summary>
		/// Deferred tile zoom cache clearing.
		/// </summary>
		/// <param name="target">Series viewer affected.</param>
		public void DeferredClearOfTileZoomCache(SeriesViewer target)
		{
			// Runs after the deferred delay set by EndTileZoom: clears the cache, then releases
			// the axes prepared for tiled zoom.
			target.ClearTileZoomCache();
			target.ReleaseAxesFromTiledZoom();
		}

        /// <summary>
        /// Start point of the current drag, pan or selection as a zero-size rect; OnContactMoved
        /// and OnContactCompleted measure movement from it to decide tooltip updates and crosshair
        /// suppression.
        /// </summary>
        internal Rect DragStartPoint
        {
            get;
            set;
        }

		/// <summary>
		/// Panning happens in the Panning state, or while the view is scaling and crosshairs are
		/// not activated.
		/// </summary>
		private bool ShouldAllowPan(SeriesViewer target)
		{
			return target.State == InteractionState.Panning ||
				(target.View.Scaling && !target.AreCrossHairsActivated);
		}

		/// <summary>
		/// True moves the window on every contact move; false only previews the panned window until
		/// the contact completes.
		/// </summary>
		private bool ShouldImmediatePan(SeriesViewer target, bool isFinger)
		{
			return target.WindowResponse == WindowResponse.Immediate || isFinger || target.ActualUseTiledZooming || target.View.Scaling || target.View.Translating;
		}

		/// <summary>
		/// Drag zoom is skipped while the view is scaling, which hands the contact to panning
		/// instead.
		/// </summary>
		private bool ShouldAllowDragZoom(SeriesViewer target)
		{
			return target.State == InteractionState.Dragging && !target.View.Scaling;
		}



		public void OnContactMoved(SeriesViewer target, Point pt, bool isFinger)
		{
			SeriesViewerView view = target.View;

            if (_isScrollbarDrag)
            {
                // A scrollbar drag consumes the move; none of the window logic below runs.
                target.ScrollbarManager.OnScrollbarDrag(pt, isFinger);
            }
            else
            {
                // A finger move with no recorded gesture start begins a window operation lazily,
                // such as after a gesture cleared Anchor.
                if (Anchor.IsEmpty && isFinger)
                {
                    StartWindowOperation(target, pt, isFinger);
                }

                // Finger contacts need 10 pixels, mouse contacts 2.
                double dragDistance = DRAG_DISTANCE_NEAR;
                if (isFinger) { dragDistance = DRAG_DISTANCE; }

                bool dragCrossedThreshold = false;
                bool shouldUpdateTooltipDrag = false;

                // drag to determine crosshair to follow contact.
                Rect RRectTemp = new Rect(new Point(Anchor.X, Anchor.Y), pt);

                // Without a start point the drag rect stays zero-size, so neither flag below can
                // be raised.
                Rect dragRect = new Rect(0, 0, 0, 0);
                if (!DragStartPoint.IsEmpty)
                {
                    dragRect = new Rect(new Point(DragStartPoint.X, DragStartPoint.Y), pt);
                }

                // determine whether crosshair should be shown before drag initailized
                if (dragRect.Width > dragDistance || dragRect.Height > dragDistance)
                {
                    shouldUpdateTooltipDrag = true;
                }

                if (dragRect.Width > dragDistance && dragRect.Height > dragDistance)
                {
                    dragCrossedThreshold = true;

                    foreach (var currSeries in target.FullSeries)
                    {
                        // Once a real drag is under way every series finishes its pending touch-up
                        // handling.
                        currSeries.View.FinishTouchUp(pt, null);
                    }
                }

                if (!target.Pinching)
                {
                    if (dragCrossedThreshold)
                        _ignoreContactUp = false;
                }

                if (!target.Pinching)
                {
                    // On touch the crosshair follows only when crosshairs are already activated,
                    // so a finger starting a gesture does not move it.
                    if (target.AreCrossHairsActivated || !isFinger)
                    {
                        target.CrosshairNotify(target.ToWorld(pt));// To make sure on touch when gesture is being created we should not mess with crosshair
                    }
                }

                if (target.State == InteractionState.Selection)
                {

                    // Below the threshold the preview is cleared, so a tiny move shows no
                    // selection rectangle.
                    if (dragCrossedThreshold)
                    {
                        // Convert view coordinates to data coordinates relative to pointer event positition
                        Rect actualWR = target.ToWindowWithViewportCompensation(RRectTemp);
                        target.PreviewNotify(actualWR, true);
                    }
                    else
                    {
                        target.PreviewNotify(Rect.Empty, true);
                    }

                    target.OnCheckDragSelectStarting(shouldUpdateTooltipDrag, pt);
                    view.UpdateDragPath(RRectTemp);
                }

                if (ShouldAllowDragZoom(target))
                {
                    // The drag rect is converted from viewport pixels to window coordinates for
                    // the preview; below the threshold the preview is cleared.
                    if (dragCrossedThreshold)
                    {
                        Rect actualWR = target.ToWindowWithViewportCompensation(RRectTemp);
                        target.PreviewNotify(actualWR, true);
                    }
                    else
                    {
                        target.PreviewNotify(Rect.Empty, true);
                    }
                    
                    target.OnCheckDragZoomStarting(shouldUpdateTooltipDrag, pt);
                    view.UpdateDragPath(RRectTemp);
                }

				var viewport = target.ViewportRect;
				var actualWindowRect = target.ActualWindowRect;

                if (ShouldAllowPan(target))
				{
					Rect actualViewport = viewport;
					// Offset is the anchor-to-point movement scaled from pixels to window units,
					// with the sign reversed so content follows the pointer. Example: window left
					// 0.2 width 0.5, viewport width 500, anchor x 300, point x 200 gives left 0.2
					// + 0.5 × 100 / 500 = 0.3.
					double dvRectX = actualWindowRect.Left + actualWindowRect.Width * (Anchor.X - pt.X) / actualViewport.Width;
					double dvRectY = actualWindowRect.Top + actualWindowRect.Height * (Anchor.Y - pt.Y) / actualViewport.Height;
					Rect windowRectTemp = new Rect(dvRectX, dvRectY, actualWindowRect.Width, actualWindowRect.Height);

                    if (ShouldImmediatePan(target, isFinger))
					{
                        // The zoom/pan interaction (and tiled zoom) starts only once the pointer
                        // has actually moved from the drag start.
                        if ((dragRect.Width != 0 || dragRect.Height != 0))
                        {
                            target.OnZoomPanInteractionStarting(shouldUpdateTooltipDrag,
                                pt);
                        }

						target.PreviewNotify(Rect.Empty, true);

						var wr1 = target.ActualWindowRect;
						target.WindowNotify(windowRectTemp, true);
						var wr2 = target.ActualWindowRect;

						// Re-anchoring at the current point makes the next move pan only by the
						// new movement, since the window has already moved.
						Anchor = new Rect(pt, new Size(0, 0));
						DragState = new Rect(pt, new Size(0, 0));
					}
					else
					{
						// In preview mode Anchor stays at the gesture start, so each preview shows
						// the full offset from where the pan began.
						target.PreviewNotify(windowRectTemp, true);
					}
				}

                // Recorded on every move, whatever the state.
                DragState = new Rect(pt, new Size(0, 0));

                // Check for a transition from peek to complete and invoke handlers if so.
                view.CheckInteractionCompleted(pt);
            }
        }

        /// <summary>
        /// Set when a contact starts on an active scrollbar; cleared when that contact completes or
        /// a zoom starts.
        /// </summary>
        bool _isScrollbarDrag = false;
        public void OnContactCompleted(SeriesViewer target, Point pt, bool isFinger, bool isSecondaryFinger)
        {
            SeriesViewerView view = target.View;
            double dragDistance = DRAG_DISTANCE_NEAR;
            if (isFinger) { dragDistance = DRAG_DISTANCE; }

			var viewport = target.ViewportRect;
			var actualWindowRect = target.ActualWindowRect;

			// Only the primary contact ends a scrollbar drag; the method returns without the usual
			// state reset.
			if (!isSecondaryFinger && _isScrollbarDrag)
			{
				ScrollbarManager.OnScrollbarDragComplete(pt, isFinger);
				_isScrollbarDrag = false;
				view.CompleteMouseCapture();
				return;
			}

            // Skipped after a pinch or zoom started by the gesture, so lifting the fingers commits
            // no selection, drag zoom or pan.
            if (!this._ignoreContactUp)
            {
                bool dragCrossedThreshold = false;
                Rect RRectTemp = new Rect(new Point(Anchor.X, Anchor.Y), pt);

                // determine whether crosshair should be shown before drag initailized
                if (RRectTemp.Width > dragDistance && RRectTemp.Height > dragDistance)
                {
                    dragCrossedThreshold = true;
                }

                if (target.State == InteractionState.Selection && dragCrossedThreshold)
                {
                    // send "SelectionCompleted" only if we pass dragDistance
                    if (!target.OnCheckDragSelectEnding(RRectTemp))
                    {
                        target.AddSelection(RRectTemp);
                    }
                    view.HideDragPath();
                }

                if (target.State == InteractionState.Dragging)
                {
                    // send "DragZoomCompleted" only if we pass dragDistance
                    target.OnCheckDragZoomEnding();
                    view.HideDragPath();

                    if (dragCrossedThreshold)
                    {
                        // Get the drag rect and set that as the window rect in the axes by converting view coordinates
                        // to data coordinates relative to pointer event positition (which is within the viewport, the
                        // "plot area", which has been padded by 8 pixels by default).
                        Rect actualWR = target.ToWindowWithViewportCompensation(RRectTemp);

                        target.WindowNotify(actualWR, true);
                    }
                }

                if (target.State == InteractionState.Panning)
                {
                    // Final pan offset from Anchor: an immediate pan has re-anchored at the last
                    // move, so only the remaining movement applies; a preview pan still has the
                    // gesture start, so the whole offset applies here.
                    Rect actualViewport = viewport;
                    double xsc = actualWindowRect.Left + actualWindowRect.Width * (Anchor.X - pt.X) / actualViewport.Width;
                    double ysc = actualWindowRect.Top + actualWindowRect.Height * (Anchor.Y - pt.Y) / actualViewport.Height;
                    target.WindowNotify(new Rect(xsc, ysc, actualWindowRect.Width, actualWindowRect.Height), true);
                }
            }

            // for the moment, regardless of whether any state change actually happened move back to the None state.
            bool suppressCrosshair = false;
            // Moving past the distance on either side from the drag start suppresses crosshair
            // changes across the return to None, preview clear and capture release; the flag is
            // lowered right after.
            Rect dragRect = new Rect(new Point(DragStartPoint.X, DragStartPoint.Y), pt);
            if (dragRect.Width > dragDistance || dragRect.Height > dragDistance)
            {
                suppressCrosshair = true;
            }

			if (suppressCrosshair)
			{
				target.SuppressCrosshairChange = true;
			}
            target.State = InteractionState.None;
            target.PreviewNotify(Rect.Empty, true);
            view.CompleteMouseCapture();
			target.SuppressCrosshairChange = false;

            // A lifted finger leaves no tooltip or crosshair behind, since touch has no hover.
            if (isFinger)
            {
				view.HideTooltip();
				view.HideHorizontalCrosshair();
				view.HideVerticalCrosshair();
            }

			target.HideDragCrosshairAndTooltip();
            target.OnZoomPanInteractionEnding();
            target.OnPlotAreaMouseUp(pt, isFinger, isSecondaryFinger);
        }
		public void OnPreferHigherResolutionTilesChanged(SeriesViewer target)
		{
			// Keeps tile rounding in step with the property; before the first tiled zoom there is
			// nothing to update.
			if (this.TileManager != null)
			{
				this.TileManager.RoundDown = !target.PreferHigherResolutionTiles;
			}
		}

		/// <summary>
		/// Window rect captured by StartWindowOperation; Escape during an immediate pan restores
		/// it, since that pan has already moved the window.
		/// </summary>
		private Rect WindowRectAtStartOfWindowOperation
		{
			get;
			set;
		}
		public bool OnKeyDown(SeriesViewer target, Key key)
		{
			SeriesViewerView viewer = target.View;
			Rect actualWindowRect = target.ActualWindowRect;

			// Escape cancels a pan: state returns to None and the preview is cleared; the window
			// is restored only for immediate response, where the pan had already changed it.
			if (target.State == InteractionState.Panning && key == Key.Escape)
			{
				viewer.CancelMouseInteractions();
				target.State = InteractionState.None;
                target.OnZoomPanInteractionEnding();
				target.PreviewNotify(Rect.Empty, true);
				if (target.WindowResponse == WindowResponse.Immediate)
				{
					target.WindowNotify(this.WindowRectAtStartOfWindowOperation, true);
				}
				return true;
			}

			// Escape cancels a drag zoom; the window was never changed during the drag, so only
			// the path and preview are removed.
			if (target.State == InteractionState.Dragging && key == Key.Escape)
			{
				viewer.CancelMouseInteractions();
				target.State = InteractionState.None;
                target.OnZoomPanInteractionEnding();
				viewer.HideDragPath();
				target.PreviewNotify(Rect.Empty, true);
				return true;
			}

			Rect newWindow = Rect.Empty;
			bool handled = false;
			var cur = viewer.CurrentModifiers;

			switch (key)
			{
				// Home shows the full extent.
				case Key.Home:
					handled = true;
					newWindow = new Rect(0, 0, 1, 1);
					break;
				// PageDown grows the window to 120% about its centre (zoom out); it is not clamped
				// to 0..1. Example: left 0.25 width 0.5 becomes left 0.2 width 0.6.
				case Key.Next:
					handled = true;
					newWindow = new Rect(actualWindowRect.Left - .1 * actualWindowRect.Width,
							actualWindowRect.Top - .1 * actualWindowRect.Height,
							1.2 * actualWindowRect.Width,
							1.2 * actualWindowRect.Height);
					break;
				// PageUp shrinks the window to 80% about its centre (zoom in). Example: left 0.25
				// width 0.5 becomes left 0.3 width 0.4.
				case Key.Prior:
					handled = true;
					newWindow = new Rect(actualWindowRect.Left + .1 * actualWindowRect.Width,
							actualWindowRect.Top + .1 * actualWindowRect.Height,
							0.8 * actualWindowRect.Width,
							0.8 * actualWindowRect.Height);
					break;
				case Key.Left:
					// Control+Left moves keyboard focus to the previous item; plain Left pans by
					// 10% of the width.
					if ( cur == ModifierKeys.Control)
					{
						handled = true;
						this.MoveFocusLeft(target);
					}
					else
					{
						handled = true;
						newWindow = new Rect(actualWindowRect.Left - .1 * actualWindowRect.Width,
							actualWindowRect.Top,
							actualWindowRect.Width,
							actualWindowRect.Height);
						// Stops the pan at the left edge. Example: left 0.03 width 0.5 moves to
						// -0.02, then the negative part is removed, giving 0.
						newWindow.X = newWindow.X - Math.Min(newWindow.Left, 0);
					}
					break;
				case Key.Right:
					if ( cur == ModifierKeys.Control)
					{
						handled = true;
						this.MoveFocusRight(target);
					}
					else
					{
						handled = true;
						newWindow = new Rect(actualWindowRect.Left + .1 * actualWindowRect.Width,
							actualWindowRect.Top,
							actualWindowRect.Width,
							actualWindowRect.Height);
						// Stops the pan at the right edge: any part of the right side past 1 is
						// taken off X. Example: left 0.48 width 0.5 moves to 0.53, right 1.03, so
						// X becomes 0.5.
						newWindow.X = newWindow.X - Math.Max((newWindow.Right - 1), 0);
					}
					break;
				case Key.Space:
					// Space selects every focused item and is handled only when something has
					// focus.
					if (target.FocusedSeriesItems.Count > 0)
					{
						handled = true;
						foreach (ChartSelection selection in target.FocusedSeriesItems)
						{
							target.OnSelectingItem(selection.Series, selection.Item);
						}
					}
					break;
				case Key.Up:
					if ( cur == ModifierKeys.Control)
					{
						handled = true;
						this.MoveFocusPreviousSeries(target);
					}
					else
					{
						handled = true;
						newWindow = new Rect(actualWindowRect.Left,
							actualWindowRect.Top - .1 * actualWindowRect.Height,
							actualWindowRect.Width,
							actualWindowRect.Height);
						// Stops the pan at the top edge, as Left does for X.
						newWindow.Y = newWindow.Y - Math.Min(newWindow.Top, 0);
					}
					break;
				case Key.Down:
					if ( cur == ModifierKeys.Control)
					{
						handled = true;
						this.MoveFocusNextSeries(target);
					}
					else
					{
						handled = true;
						newWindow = new Rect(actualWindowRect.Left,
							actualWindowRect.Top + .1 * actualWindowRect.Height,
							actualWindowRect.Width,
							actualWindowRect.Height);
						// Stops the pan at the bottom edge, as Right does for X.
						newWindow.Y = newWindow.Y - Math.Max((newWindow.Bottom - 1), 0);
					}
					break;
			}
			// The window is sent only when a key produced one that differs from the current
			// window; the key still reports handled when the clamp left the window unchanged.
			if (!newWindow.IsEmpty && newWindow != actualWindowRect)
			{
				target.WindowNotify(newWindow, true);
			}
			return handled;
		}
		/// <summary>
		/// Focus follows the first focused item's series, or the first series when nothing is
		/// focused. With no focus the first item of that series gets focus; otherwise focus moves
		/// to the next item, and nothing changes at the last item or when the focused item is not
		/// found.
		/// </summary>
		private void MoveFocusRight(SeriesViewer target)
		{
			ChartSelection selection = null;
			if (target.FocusedSeriesItems.Count > 0)
			{
				selection = target.FocusedSeriesItems[0];
			}

			Series seriesFocused = null;
			if ( selection != null)
			{
				seriesFocused = selection.Series;
			}

			if (seriesFocused == null)
			{
				if (target.FullSeries.Count == 0)
				{
					return;
				}
				seriesFocused = target.FullSeries[0];
			}

			if (seriesFocused != null && seriesFocused.FastItemsSource != null)
			{
				if (selection == null)
				{
					ChartSelection newSelection = new ChartSelection()
					{
						Series = seriesFocused,
						Item = seriesFocused.FastItemsSource[0]
					};

					// Focus holds a single entry: the collection is cleared before the new item is
					// added.
					target.FocusedSeriesItems.Clear();

					target.FocusedSeriesItems.Add(newSelection);
					return;
				}

				int index = seriesFocused.FastItemsSource.IndexOf(selection.Item);

				if (index == -1)
				{							
					// no change
					return;
				}

				// move right
				index++;

				if (index > seriesFocused.FastItemsSource.Count - 1)
				{	
					// no change
					return;
				}

				ChartSelection newSelection2 = new ChartSelection()
				{
					Series = seriesFocused,
					Item = seriesFocused.FastItemsSource[index]
				};

				target.FocusedSeriesItems.Clear();
				target.FocusedSeriesItems.Add(newSelection2);
			}
		}
		

		/// <summary>
		/// Mirror of MoveFocusRight: with no focus the first item is focused, otherwise focus moves
		/// to the previous item and stops at the first.
		/// </summary>
		private void MoveFocusLeft(SeriesViewer target)
		{
			ChartSelection selection = null;
			if (target.FocusedSeriesItems.Count > 0)
			{
				selection = target.FocusedSeriesItems[0];
			}

			Series seriesFocused = null;
			if ( selection != null)
			{
				seriesFocused = selection.Series;
			}

			if (seriesFocused == null)
			{
				if (target.FullSeries.Count == 0)
				{
					return;
				}
				seriesFocused = target.FullSeries[0];
			}

			if (seriesFocused != null && seriesFocused.FastItemsSource != null)
			{
				if (selection == null)
				{
					ChartSelection newSelection = new ChartSelection()
					{
						Series = seriesFocused,
						Item = seriesFocused.FastItemsSource[0]
					};

					target.FocusedSeriesItems.Clear();

					target.FocusedSeriesItems.Add(newSelection);
					return;
				}

				int index = seriesFocused.FastItemsSource.IndexOf(selection.Item);

				if (index == -1)
				{							
					// no change
					return;
				}

				// move left
				index--;

				if (index < 0)
				{	
					// no change
					return;
				}

				ChartSelection newSelection2 = new ChartSelection()
				{
					Series = seriesFocused,
					Item = seriesFocused.FastItemsSource[index]
				};

				target.FocusedSeriesItems.Clear();
				target.FocusedSeriesItems.Add(newSelection2);
			}
		}

		/// <summary>
		/// Moves focus to the same item position in the previous series. With nothing focused the
		/// first series is the start, and since it has no predecessor nothing changes.
		/// </summary>
		private void MoveFocusPreviousSeries(SeriesViewer target)
		{
			ChartSelection selection = null;
			if (target.FocusedSeriesItems.Count > 0)
			{
				selection = target.FocusedSeriesItems[0];
			}

			Series seriesFocused = null;
			if ( selection != null)
			{
				seriesFocused = selection.Series;
			}

			if (seriesFocused == null)
			{
				if (target.FullSeries.Count == 0)
				{
					return;
				}
				seriesFocused = target.FullSeries[0];
			}

			if (seriesFocused != null)
			{
				int index = target.FullSeries.IndexOf(seriesFocused);

				if (index == -1)
				{							
					// no change
					return;
				}

				// The item position carries across series; a missing item or a null source starts
				// at 0.
				int itemIndex = 0;

				if (selection != null && selection.Item != null)
				{
					if (seriesFocused.FastItemsSource != null)
					{
						itemIndex = seriesFocused.FastItemsSource.IndexOf(selection.Item);

						if (itemIndex == -1)
						{
							itemIndex = 0;
						}
					}
				}

				// move up
				index--;

				if (index < 0)
				{	
					// no change
					return;
				}

				seriesFocused = target.FullSeries[index];		
				
				// A series without an item source is focused with a null item.
				if (seriesFocused.FastItemsSource == null)
				{
					ChartSelection newSelection = new ChartSelection()
					{
						Series = seriesFocused,
						Item = null
					};

					target.FocusedSeriesItems.Clear();
					target.FocusedSeriesItems.Add(newSelection);
					return;
				}

				// A position past the end of the new series falls back to its first item. Example:
				// position 3 into a series of 2 items gives position 0.
				if (itemIndex > seriesFocused.FastItemsSource.Count - 1)
				{
					itemIndex = 0;
				}

				ChartSelection newSelection2 = new ChartSelection()
				{
					Series = seriesFocused,
					Item = seriesFocused.FastItemsSource[itemIndex]
				};

				target.FocusedSeriesItems.Clear();
				target.FocusedSeriesItems.Add(newSelection2);
			}
		}


		/// <summary>
		/// Moves focus to the same item position in the next series; with nothing focused the first
		/// series is the start, so focus goes to the second series.
		/// </summary>
		private void MoveFocusNextSeries(SeriesViewer target)
		{
			ChartSelection selection = null;
			if (target.FocusedSeriesItems.Count > 0)
			{
				selection = target.FocusedSeriesItems[0];
			}

			Series seriesFocused = null;
			if ( selection != null)
			{
				seriesFocused = selection.Series;
			}

			if (seriesFocused == null)
			{
				if (target.FullSeries.Count == 0)
				{
					return;
				}
				seriesFocused = target.FullSeries[0];
			}

			if (seriesFocused != null)
			{
				int index = target.FullSeries.IndexOf(seriesFocused);

				if (index == -1)
				{							
					// no change
					return;
				}

				int itemIndex = 0;

				if (selection != null && selection.Item != null)
				{
					if (seriesFocused.FastItemsSource != null)
					{
						itemIndex = seriesFocused.FastItemsSource.IndexOf(selection.Item);

						if (itemIndex == -1)
						{
							itemIndex = 0;
						}
					}
				}

				// move down
				index++;

				if (index > target.FullSeries.Count - 1)
				{	 
					// no change
					return;
				}

				seriesFocused = target.FullSeries[index];		
				
				if (seriesFocused.FastItemsSource == null)
				{
					ChartSelection newSelection = new ChartSelection()
					{
						Series = seriesFocused,
						Item = null
					};

					target.FocusedSeriesItems.Clear();
					target.FocusedSeriesItems.Add(newSelection);
					return;
				}

				if (itemIndex > seriesFocused.FastItemsSource.Count - 1)
				{
					itemIndex = 0;
				}

				ChartSelection newSelection2 = new ChartSelection()
				{
					Series = seriesFocused,
					Item = seriesFocused.FastItemsSource[itemIndex]
				};

				target.FocusedSeriesItems.Clear();
				target.FocusedSeriesItems.Add(newSelection2);
			}
		}
		
		/// <summary>
		/// Zooms about the world point under the pointer, clamped to 0..1, when the pointer is
		/// inside the viewport. dF is 1 minus the clamped delta, so the window shrinks toward the
		/// point for positive deltas. Example: window 0,0,1,1, point at the middle of a 400 pixel
		/// viewport gives F 0.5; delta 0.2 gives dF 0.8 and horizontal range 0.1 to 0.9.
		/// </summary>
		public bool OnMouseWheel(SeriesViewer target, Point pt, double delta)
		{
			var RTemp2 = target.View;
			Rect rect = target.ActualWindowRect;
			if (target.ViewportRect.Left <= pt.X && target.ViewportRect.Right >= pt.X && target.ViewportRect.Top <= pt.Y && target.ViewportRect.Bottom >= pt.Y)
			{
				double F = rect.Left + rect.Width * pt.X / target.ViewportRect.Width;
				double G = rect.Top + rect.Height * pt.Y / target.ViewportRect.Height;
				// The delta is limited to ±0.5, so one wheel event changes the window size by at
				// most half.
				double dF = 1 - MathUtil.Clamp(delta, -.5, .5);
				double dL = Math.Max(0.0, F - dF * (F - rect.Left));
				double dB = Math.Min(1.0, G + dF * (rect.Bottom - G));
				double dR = Math.Min(1.0, F + dF * (rect.Right - F));
				double dT = Math.Max(0.0, G - dF * (G - rect.Top));

				target.OnZoomPanInteractionStarting(true, pt);
				// The interaction started here is ended later by the view with a delay of 1000,
				// not by a contact-up.
				DeferEndToTiledZoom(target, 1000);

				target.WindowNotify(new Rect(dL, dT, dR - dL, dB - dT), true);

				// The window is sent in either case; the return value reports whether zooming is
				// enabled.
				return target.IsZoomingEnabled();
			}

			return false;
		}

		private void DeferEndToTiledZoom(SeriesViewer target, int delay)
		{
			target.View.DeferEndToTiledZoom(delay);
		}

		/// <summary>
		/// Zooms to 70% of the window around the tapped world point, clamped to 0..1. Example:
		/// window 0,0,1,1 tapped at the centre gives 0.15 to 0.85 on both axes.
		/// </summary>
		public void OnDoubleTap(SeriesViewer target, Point pt)
		{
			Rect rect = target.ActualWindowRect;
			double F = rect.Left + rect.Width * pt.X / target.ViewportRect.Width;
			double G = rect.Top + rect.Height * pt.Y / target.ViewportRect.Height;
			double dF = 0.70;
			double dL = Math.Max(0.0, F - dF * (F - rect.Left));
			double dB = Math.Min(1.0, G + dF * (rect.Bottom - G));
			double dR = Math.Min(1.0, F + dF * (rect.Right - F));
			double dT = Math.Max(0.0, G - dF * (G - rect.Top));
			target.WindowNotify(new Rect(dL, dT, dR - dL, dB - dT), true);
		}

        public void ClearVisibleTiles(SeriesViewer target)
        {
            // Delegates to the tile manager created by the first tiled zoom.
            TileManager.ClearVisible();
        }
		/// <summary>
		/// With useScreenPoint the point is relative to the viewport origin and is shifted by its
		/// Left and Top before the test; edges count as inside. Example: viewport at left 10 width
		/// 100 accepts x 0 to 100 relative, 10 to 110 after the shift.
		/// </summary>
		public bool IsOverViewport(SeriesViewer target, Point p, bool useScreenPoint)
		{
            var rect = target.ViewportRect;
			double screenX = p.X;
			double screenY = p.Y;
			if (useScreenPoint)
			{
				screenX += rect.Left;
				screenY += rect.Top;
			}
			if (screenX >= rect.Left && screenY >= rect.Top && screenX <= (rect.Left + rect.Width) && screenY <= (rect.Top + rect.Height))
			{
				return true;
			}
			return false;
		}

		public Rect GetDragState()
		{
			return this.DragState;
		}
	}
}
