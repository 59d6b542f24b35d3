/*
 * Turns mouse, keyboard and timer triggers from the map and its elements into map actions through
 * a five-state machine. Dispatch ignores triggers until the map has a viewport matrix, reports
 * left-button down, move and up as map mouse events, then runs the handler of the current state,
 * whose return value becomes the next state. A left press in None starts arming, zooming, panning
 * or selecting, depending on the modifier keys, and records the anchor and window center. Zoom and
 * Select track a drag rectangle and auto-pan on a timer while the pointer is outside the viewport.
 * Escape cancels a gesture and restores the saved center.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Collections;
using System.Windows.Threading;
using Synetors;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// StateMachine for the XamMap.
	/// </summary>
	internal class MapStateMachine
	{
		private XamMap Map;

		private System.Windows.Threading.DispatcherTimer dispatcherTimer;
		/// <summary>
		/// Created on first use with a 500 ms interval. Each tick is dispatched as a Tick trigger
		/// with the map as sender, and only Zoom and Select act on it.
		/// </summary>
		private System.Windows.Threading.DispatcherTimer DispatcherTimer
		{
			get
			{
				if (this.dispatcherTimer == null)
				{
					this.dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
					this.dispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
					this.dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
				}

				return this.dispatcherTimer;
			}
		}

		private void DispatcherTimer_Tick(object sender, EventArgs e)
		{
			this.Dispatch(MapStateTrigger.Tick, this.Map, null);
		}

		/// <summary>
		/// Moves the window center one fixed step toward the pointer. The pointer is mapped into
		/// window coordinates, and its offset from the center is scaled so the step is one tenth of
		/// the window width, whatever the pointer's distance.
		/// </summary>
		private void AutoPan(Point mouse)
		{
			if (this.Map.IsPannable)
			{
				Point windowCenter = this.Map.WindowCenter;

				// Convert the mouse point back from absolute coordinates to polar lat/lon values.
				Matrix absoluteToPolarMatrix = this.Map.ViewportMatrix(windowCenter, this.Map.WindowScale, true);
				mouse = absoluteToPolarMatrix.Transform(mouse);

				Point delta = new Point(mouse.X - windowCenter.X, mouse.Y - windowCenter.Y);

				// Generate a delta from the center of the viewport to the mouse point.
				Rect rectWindow = this.Map.WindowRect;

				// Example: window width 100 and offset (30, 40), length 50, give scale 100 / 500 =
				// 0.2, so the center moves by (6, 8), a step of length 10.
				double scale = rectWindow.Width / (10.0 * MathUtil.Hypot(delta.X, delta.Y));
				windowCenter.X += delta.X * scale;
				windowCenter.Y += delta.Y * scale;

				this.Map.WindowCenter = windowCenter;
			}
		}

		/// <summary>
		/// anchor and windowCenter are captured when a gesture starts in None. mouse is the latest
		/// pointer position: viewport coordinates in Zoom and Select, where Tick reads it for
		/// auto-pan, and window coordinates in Pan.
		/// </summary>
		private Point anchor, mouse, windowCenter;

		/// <summary>
		/// Set once a zoom drag has drawn a rectangle; on release it decides whether the viewport
		/// and layer clips are reset.
		/// </summary>
		private bool _hasDragRect = false;

		private enum State
		{
			None, Arm, Zoom, Select, Pan
		}

		/// <summary>
		/// Starts as None, the enum default.
		/// </summary>
		private State state;

		/// <summary>
		/// hover is the element under the pointer as reported by element enter and leave triggers.
		/// arm is the element pressed in None, and a click is raised only if hover still equals it
		/// at release.
		/// </summary>
		private MapElement hover;
		private MapElement arm;

		public MapStateMachine(XamMap map)
		{
			this.Map = map;
		}

		/// <summary>
		/// The casts of e assume that mouse triggers carry mouse event args. The position is taken
		/// relative to the viewport, and the element is null when the map itself sent the trigger.
		/// </summary>
		public void Dispatch(MapStateTrigger trigger, object sender, EventArgs e)
		{
			if (!this.Map.HasViewportMatrix)
			{
				return;
			}


			// These map events are raised before the state handler runs, so their listeners see
			// the state from before the transition.
			if (trigger == MapStateTrigger.Element_MouseLeftButtonDown || trigger == MapStateTrigger.MouseLeftButtonDown)
			{


				MapMouseButtonEventArgs args = new MapMouseButtonEventArgs((e as MouseButtonEventArgs).GetPosition(this.Map.Viewport), sender as MapElement);


				this.Map.OnMapMouseLeftButtonDown(args);
			}

			if (trigger == MapStateTrigger.Element_MouseMove || trigger == MapStateTrigger.MouseMove)
			{
				MapMouseEventArgs args = new MapMouseEventArgs((e as MouseEventArgs).GetPosition(this.Map.Viewport), sender as MapElement);
				this.Map.OnMapMouseMove(args);
			}

			if (trigger == MapStateTrigger.Element_MouseLeftButtonUp || trigger == MapStateTrigger.MouseLeftButtonUp)
			{
				MapMouseButtonEventArgs mouseButtonArgs = new MapMouseButtonEventArgs((e as MouseButtonEventArgs).GetPosition(this.Map.Viewport), sender as MapElement);


				

				this.Map.OnMapMouseLeftButtonUp(mouseButtonArgs);
			}

			


			// A handler that returns its own state keeps its gesture going; returning None ends
			// it.
			switch (this.state)
			{
				case State.None:
					this.state = this.None(trigger, sender, e);
					break;
				case State.Arm:
					this.state = this.Arm(trigger, sender, e);
					break;
				case State.Zoom:
					this.state = this.Zoom(trigger, sender, e);
					break;
				case State.Select:
					this.state = this.Select(trigger, sender, e);
					break;
				case State.Pan:
					this.state = this.Pan(trigger, sender, e);
					break;
			}
		}

		/// <summary>
		/// Idle state. It tracks hover, starts gestures on a left press, and handles keyboard
		/// panning and zooming, wheel zoom and the enter and leave visual states. For element
		/// triggers the map is reached through the element's layer; otherwise the sender is the
		/// map.
		/// </summary>
		private MapStateMachine.State None(MapStateTrigger trigger, object sender, EventArgs e)
		{
			MapElement element = sender as MapElement;
			XamMap map = element != null ? element.Layer.Map : sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			MouseButtonEventArgs mouseButtonEventArgs = e as MouseButtonEventArgs;
			KeyEventArgs keyEventArgs = e as KeyEventArgs;
			MouseWheelEventArgs mouseWheelEventArgs = e as MouseWheelEventArgs;
			bool captured;

			switch (trigger)
			{
				case MapStateTrigger.Element_MouseEnter:
					this.hover = element;
					this.Map.OnElementHover(new MapElementHoverEventArgs(element));
					break;
				case MapStateTrigger.Element_MouseLeave:
					this.hover = null;
					this.Map.OnElementUnhover(new MapElementHoverEventArgs(element));
					break;
				case MapStateTrigger.Element_MouseLeftButtonDown:
					// A plain press on a clickable element arms it only if an element is hovered
					// and capture succeeds. Otherwise the press is still marked handled, which
					// keeps ordinary bubbling handlers from seeing it. Presses with modifiers, or
					// on non-clickable elements, are left unhandled so they can reach the map.
					if (element.ActualIsClickable && Keyboard.Modifiers == ModifierKeys.None)
					{
						if (this.hover != null)
						{
							captured = element.CaptureMouse();

							if (captured)
							{
								this.arm = this.hover;
								mouseButtonEventArgs.Handled = true;

								return MapStateMachine.State.Arm;
							}
						}

						mouseButtonEventArgs.Handled = true;
					}
					else
					{
						mouseButtonEventArgs.Handled = false;
					}

					break;
				case MapStateTrigger.MouseLeftButtonDown:
					// Modifiers choose the gesture in this order: Shift zooms, no modifier or
					// Control pans, and Alt selects, each only if the matching Is...able flag is
					// set. Any other combination, such as Shift plus Control, leaves the state at
					// None.
					if (this.Map.IsZoomable && Keyboard.Modifiers == ModifierKeys.Shift)
					{
						// Unhover the element.
						if (this.hover != null)
						{
							this.Map.OnElementUnhover(new MapElementHoverEventArgs(this.hover));
						}

						// Capturing on the viewport keeps move and release triggers arriving after
						// the pointer leaves the viewport, which lets the drag continue outside
						// it.
						viewport.CaptureMouse();

						// anchor is the drag start in root-canvas coordinates; windowCenter is
						// what Escape restores.
						this.anchor = mouseEventArgs.GetPosition(viewport.RootCanvas);
						this.windowCenter = map.WindowCenter;

						mouseButtonEventArgs.Handled = true;

						VisualStateManager.GoToState(viewport, MapViewport.ZoomingState, true);
						return MapStateMachine.State.Zoom;
					}
					else if (this.Map.IsPannable && ((Keyboard.Modifiers == ModifierKeys.None) || Keyboard.Modifiers == ModifierKeys.Control))
					{
						// Unhover the element.
						if (this.hover != null)
						{
							this.Map.OnElementUnhover(new MapElementHoverEventArgs(this.hover));
						}

						viewport.CaptureMouse();

						this.anchor = mouseEventArgs.GetPosition(viewport.RootCanvas);
						this.windowCenter = map.WindowCenter;

						mouseButtonEventArgs.Handled = true;

						VisualStateManager.GoToState(viewport, MapViewport.PanningState, true);
						return MapStateMachine.State.Pan;
					}
					else if (this.Map.IsSelectable && Keyboard.Modifiers == ModifierKeys.Alt)
					{
						if (this.hover != null)
						{
							this.Map.OnElementUnhover(new MapElementHoverEventArgs(this.hover));
						}

						viewport.CaptureMouse();

						this.anchor = mouseEventArgs.GetPosition(viewport.RootCanvas);
						this.windowCenter = map.WindowCenter;

						mouseButtonEventArgs.Handled = true;

						VisualStateManager.GoToState(viewport, MapViewport.SelectingState, true);
						return MapStateMachine.State.Select;
					}
					break;
				// Each key is tested on its own: arrows pan, PageUp and PageDown zoom one step,
				// and Home returns the window home. Keys that match nothing stay unhandled.
				case MapStateTrigger.KeyDown:
					if (this.Map.IsPannable)
					{
						// Pan the window in the specified direction.
						if (keyEventArgs.Key == Key.Up)
						{
							this.Map.WindowPanNorth();
							keyEventArgs.Handled = true;
						}

						if (keyEventArgs.Key == Key.Left)
						{
							this.Map.WindowPanWest();
							keyEventArgs.Handled = true;
						}

						if (keyEventArgs.Key == Key.Down)
						{
							this.Map.WindowPanSouth();
							keyEventArgs.Handled = true;
						}

						if (keyEventArgs.Key == Key.Right)
						{
							this.Map.WindowPanEast();
							keyEventArgs.Handled = true;
						}
					}

					if (this.Map.IsZoomable)
					{
						// Zoom in and out by one in size.
						if (keyEventArgs.Key == Key.PageUp)
						{
							this.Map.ZoomIn();
							keyEventArgs.Handled = true;
						}

						if (keyEventArgs.Key == Key.PageDown)
						{
							this.Map.ZoomOut();
							keyEventArgs.Handled = true;
						}

						// "Home zoom" the window.
						if (keyEventArgs.Key == Key.Home)
						{
							this.Map.WindowHome(false);
							keyEventArgs.Handled = true;
						}
					}

					break;
				case MapStateTrigger.MouseWheel:
					if (this.Map.IsZoomable)
					{
						// Delta is an integer, so the division truncates: one notch of 120 changes
						// WindowZoom by 1, -120 by -1, and a partial delta of 60 by 0.
						this.Map.WindowZoom += mouseWheelEventArgs.Delta / 120;
						mouseWheelEventArgs.Handled = true;
					}

					break;
				case MapStateTrigger.MouseEnter:
					VisualStateManager.GoToState(viewport, MapViewport.MouseOverState, true);
					// Focus is taken so the viewport can receive the keyboard input handled under
					// KeyDown.
					viewport.Focus();
					break;
				case MapStateTrigger.KeyUp:
					break;
				case MapStateTrigger.Element_MouseMove:
					break;
				case MapStateTrigger.MouseMove:
					break;
				case MapStateTrigger.MouseLeave:
					VisualStateManager.GoToState(viewport, MapViewport.NormalState, true);
					break;
			}

			return MapStateMachine.State.None;
		}

		/// <summary>
		/// Waits for the press on the armed element to be released. Hover tracking continues as in
		/// None. A release raises a click only if hover still equals arm, then releases capture and
		/// returns to None. Losing capture or pressing Escape abandons the click. arm is set on
		/// every entry to this state and cleared only on paths that leave it.
		/// </summary>
		private MapStateMachine.State Arm(MapStateTrigger trigger, object sender, EventArgs e)
		{
			XamMap map = sender as XamMap;
			MapElement element = sender as MapElement;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseButtonEventArgs mouseButtonEventArgs = e as MouseButtonEventArgs;
			KeyEventArgs keyEventArgs = e as KeyEventArgs;

			switch (trigger)
			{
				case MapStateTrigger.Element_MouseEnter:
					this.hover = element;
					this.Map.OnElementHover(new MapElementHoverEventArgs(element));
					break;
				case MapStateTrigger.Element_MouseLeave:
					// hover is cleared on leave, as in None, so a release after leaving no
					// longer matches the armed element.
					this.hover = null;
					this.Map.OnElementUnhover(new MapElementHoverEventArgs(element));
					break;
				case MapStateTrigger.Element_MouseLeftButtonUp:
				case MapStateTrigger.MouseLeftButtonUp:
					// Example: press A and release over A clicks A. Press A, move off it so hover
					// becomes null, then release: no click, but capture is still released.
					if (this.hover == this.arm)
					{
						this.Map.OnElementClick(new MapElementClickEventArgs(this.arm));
					}

					if (this.arm != null)
					{
						this.arm.ReleaseMouseCapture();
						this.arm = null;
					}

					mouseButtonEventArgs.Handled = true;

					return MapStateMachine.State.None;
				// Capture is already gone here, so the armed element is dropped without a click
				// and without releasing capture.
				case MapStateTrigger.Element_LostMouseCapture:
					this.hover = element;
					this.arm = null;

					return MapStateMachine.State.None;
				case MapStateTrigger.KeyDown:
					if (keyEventArgs.Key == Key.Escape)
					{
						this.arm.ReleaseMouseCapture();
						this.arm = null;

						keyEventArgs.Handled = true;

						return MapStateMachine.State.None;
					}

					break;
			}

			return MapStateMachine.State.Arm;
		}

		/// <summary>
		/// Draws a zoom rectangle from the anchor. Each move updates DragRect and ZoomRect; release
		/// makes the rectangle the new window; Escape discards it and restores the center saved at
		/// press time, which auto-pan may have moved.
		/// </summary>
		private MapStateMachine.State Zoom(MapStateTrigger trigger, object sender, EventArgs e)
		{
			XamMap map = sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			MouseButtonEventArgs mouseButtonEventArgs = e as MouseButtonEventArgs;
			KeyEventArgs keyEventArgs = e as KeyEventArgs;

			switch (trigger)
			{
				case MapStateTrigger.Tick:
					this.AutoPan(this.mouse);
					return MapStateMachine.State.Zoom;
				case MapStateTrigger.MouseMove:
					

					this.mouse = mouseEventArgs.GetPosition(viewport);

					// A move that crosses the viewport edge only starts or stops the auto-pan
					// timer and returns without redrawing. The rectangle updates on the next move
					// that stays on the same side.
					if (!this.DispatcherTimer.IsEnabled)
					{
						Rect rectViewport = map.ViewportRect;
						if (!rectViewport.Contains(this.mouse))
						{
							this.DispatcherTimer.Start();
							return MapStateMachine.State.Zoom;
						}
					}

					if (this.DispatcherTimer.IsEnabled)
					{
						Rect rectViewport = map.ViewportRect;
						if (rectViewport.Contains(this.mouse))
						{
							this.DispatcherTimer.Stop();
							return MapStateMachine.State.Zoom;
						}
					}

					Point point = mouseEventArgs.GetPosition(viewport.RootCanvas);

					// Normalizes the drag so width and height are never negative: anchor (100, 80)
					// and point (40, 120) give a rectangle at (40, 80) sized 60 by 40.
					Rect rect = new Rect(Math.Min(this.anchor.X, point.X), Math.Min(this.anchor.Y, point.Y), Math.Abs(this.anchor.X - point.X), Math.Abs(this.anchor.Y - point.Y));

					this.Map.DragRect = rect;
					this.Map.ZoomRect = rect;

					this._hasDragRect = true;
					

					break;
				case MapStateTrigger.MouseLeftButtonUp:
					mouseButtonEventArgs.Handled = true;

					// Release the mouse.
					viewport.ReleaseMouseCapture();

					viewport.Cursor = null;

					// Rebuilt from the release position, so a release with no prior move yields a
					// zero-size rectangle at the anchor.
					point = mouseEventArgs.GetPosition(viewport.RootCanvas);

					rect = new Rect(Math.Min(this.anchor.X, point.X), Math.Min(this.anchor.Y, point.Y),
						Math.Abs(this.anchor.X - point.X), Math.Abs(this.anchor.Y - point.Y));

					// Reset the clip if there is a drag rect so the entire area displays rather than just the previous bounds.
					if (_hasDragRect)
					{
						viewport.ResetClip = true;

						foreach (MapLayer layer in this.Map.Layers)
						{
							layer.ResetClip = true;
						}
					}
					

					this.Map.DragRect = Rect.Empty;
					this.Map.ZoomRect = Rect.Empty;

					// Reset the variable in case we get another move with a selection drag.
					this._hasDragRect = false;

					this.DispatcherTimer.Stop();

					// The release rectangle becomes the window even if no drag rectangle was ever
					// drawn.
					this.Map.WindowRect = rect;

					VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
					return MapStateMachine.State.None;
				case MapStateTrigger.KeyDown:
					if (keyEventArgs.Key == Key.Escape)
					{
						keyEventArgs.Handled = true;

						this.DispatcherTimer.Stop();

						this.Map.DragRect = Rect.Empty;
						this.Map.ZoomRect = Rect.Empty;

						this._hasDragRect = false;

						// Release the mouse.
						viewport.ReleaseMouseCapture();

						viewport.Cursor = null;

						// Restoring the center saved on entry undoes any auto-pan done during the
						// drag.
						this.Map.WindowCenter = windowCenter;

						VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
						return MapStateMachine.State.None;
					}

					break;
			}

			return MapStateMachine.State.Zoom;
		}

		/// <summary>
		/// Same drag and auto-pan flow as Zoom, but it draws only DragRect, and on release it
		/// clears it and returns to None without changing the window.
		/// </summary>
		private MapStateMachine.State Select(MapStateTrigger trigger, object sender, EventArgs e)
		{
			XamMap map = sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			MouseButtonEventArgs mouseButtonEventArgs = e as MouseButtonEventArgs;
			KeyEventArgs keyEventArgs = e as KeyEventArgs;
			switch (trigger)
			{
				case MapStateTrigger.Tick:
					this.AutoPan(this.mouse);
					return MapStateMachine.State.Select;
				case MapStateTrigger.MouseMove:
					this.mouse = mouseEventArgs.GetPosition(viewport);

					if (!this.DispatcherTimer.IsEnabled)
					{
						Rect rectViewport = map.ViewportRect;
						if (!rectViewport.Contains(this.mouse))
						{
							this.DispatcherTimer.Start();
							return MapStateMachine.State.Select;
						}
					}

					if (this.DispatcherTimer.IsEnabled)
					{
						Rect rectViewport = map.ViewportRect;
						if (rectViewport.Contains(this.mouse))
						{
							this.DispatcherTimer.Stop();
							return MapStateMachine.State.Select;
						}
					}

					Point point = mouseEventArgs.GetPosition(viewport.RootCanvas);

					Rect rect = new Rect(Math.Min(this.anchor.X, point.X), Math.Min(this.anchor.Y, point.Y),
						Math.Abs(this.anchor.X - point.X), Math.Abs(this.anchor.Y - point.Y));

					this.Map.DragRect = rect;

					break;
				case MapStateTrigger.MouseLeftButtonUp:
					mouseButtonEventArgs.Handled = true;

					// Release the mouse.
					viewport.ReleaseMouseCapture();

					viewport.Cursor = null;

					point = mouseEventArgs.GetPosition(viewport.RootCanvas);

					rect = new Rect(Math.Min(this.anchor.X, point.X), Math.Min(this.anchor.Y, point.Y),
						Math.Abs(this.anchor.X - point.X), Math.Abs(this.anchor.Y - point.Y));

					this.Map.DragRect = Rect.Empty;

					this.DispatcherTimer.Stop();

					VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
					return MapStateMachine.State.None;
				case MapStateTrigger.KeyDown:
					if (keyEventArgs.Key == Key.Escape)
					{
						keyEventArgs.Handled = true;

						this.DispatcherTimer.Stop();

						this.Map.DragRect = Rect.Empty;
						this.Map.ZoomRect = Rect.Empty;

						// Release the mouse.
						viewport.ReleaseMouseCapture();

						viewport.Cursor = null;

						this.Map.WindowCenter = windowCenter;

						VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
						return MapStateMachine.State.None;
					}

					break;
			}

			return MapStateMachine.State.Select;
		}

		/// <summary>
		/// Moves the map with the pointer. Each move maps the pointer through the viewport matrix
		/// for the center saved at press time, not the current center, so the frame stays fixed
		/// while the window moves. Release keeps the new center; Escape restores the saved one.
		/// </summary>
		private MapStateMachine.State Pan(MapStateTrigger trigger, object sender, EventArgs e)
		{
			XamMap map = sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			MouseButtonEventArgs mouseButtonEventArgs = e as MouseButtonEventArgs;
			KeyEventArgs keyEventArgs = e as KeyEventArgs;
			switch (trigger)
			{
				case MapStateTrigger.MouseMove:
					this.mouse = map.ViewportMatrix(this.windowCenter, map.WindowScale, true).Transform(mouseEventArgs.GetPosition(viewport));

					// Example: a pointer mapped 5 right and 3 down of the anchor sets the center
					// to the saved center minus (5, 3), so the map appears to follow the pointer.
					map.WindowCenter = new Point(this.windowCenter.X - (this.mouse.X - this.anchor.X), this.windowCenter.Y - (this.mouse.Y - this.anchor.Y));

					return MapStateMachine.State.Pan;
				case MapStateTrigger.MouseLeftButtonUp:
					viewport.ReleaseMouseCapture();

					viewport.Cursor = null;

					mouseButtonEventArgs.Handled = true;

					VisualStateManager.GoToState(viewport, MapViewport.NormalState, true);
					return MapStateMachine.State.None;
				case MapStateTrigger.KeyDown:
					if (keyEventArgs.Key == Key.Escape)
					{
						keyEventArgs.Handled = true;

						this.DispatcherTimer.Stop();

						this.Map.DragRect = Rect.Empty;
						this.Map.ZoomRect = Rect.Empty;

						// Release the mouse.
						viewport.ReleaseMouseCapture();

						viewport.Cursor = null;

						this.Map.WindowCenter = windowCenter;

						VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
						return MapStateMachine.State.None;
					}

					break;
			}

			return MapStateMachine.State.Pan;
		}
	}
}
