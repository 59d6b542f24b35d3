/*
 * Turns mouse, keyboard and timer triggers on a map into interactions: element hover and click,
 * Shift-drag zoom to a rectangle, Alt-drag selection rectangle, plain or Control drag panning, and
 * key and wheel panning and zooming. Dispatch is the single entry point. It first forwards raw
 * left-button and move events to the map as viewport-relative events, then passes the trigger to
 * the handler for the current state, and that handler's return value becomes the next state. The
 * handlers share the hovered and armed elements, the press anchor and the window center saved at
 * press, which Escape restores. During zoom and select drags, a 500 ms timer keeps shifting the
 * window toward the pointer while the pointer is outside the viewport.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;

using Synetors;

namespace Synetors.Controls.Maps
{
    internal class MapStateMachine
	{
		XamMap Map;

		/// <summary>
		/// Starts as None, the enum's zero value, so a new machine is idle until a press moves it
		/// into another state.
		/// </summary>
		State state;

        private enum State
        {
            None,
            Arm,
            Zoom,
            Select,
            Pan
		}

		/// <summary>
		/// Element currently under the pointer; it is set on element enter and cleared on element
		/// leave in both None and Arm.
		/// </summary>
		MapElement hover;

		/// <summary>
		/// Element that was pressed and holds mouse capture; a button release clicks it only if it
		/// is still the hovered element.
		/// </summary>
		MapElement arm;

        /// <summary>
        /// Press position in RootCanvas coordinates; it is one corner of every zoom or select
        /// rectangle and the reference point for pan offsets.
        /// </summary>
        Point anchor;
        /// <summary>
        /// Last pointer position: in viewport coordinates during zoom and select, where AutoPan
        /// reads it on each tick.
        /// </summary>
        Point mouse;
        /// <summary>
        /// Window center captured at press, so Escape can undo any panning done during the drag and
        /// Pan can measure moves against a fixed frame.
        /// </summary>
        Point windowCenter;
        /// <summary>
        /// True once a zoom drag has drawn at least one rectangle; it tells button-up whether to
        /// flag clip resets before the window changes.
        /// </summary>
        bool _hasDragRect;

        DispatcherTimer dispatcherTimer;

        public MapStateMachine(XamMap map) 
		{
			Map = map;
        }

        /// <summary>
        /// Callers pass the element or the map as sender; handlers cast the sender to pick the
        /// element or the map, so the wrong sender type yields nulls.
        /// </summary>
        public void Dispatch(
            MapStateTrigger trigger,
            object sender,
            EventArgs e
        ) 
		{
			// Nothing can be converted to or from map coordinates until the viewport matrix
			// exists, so every trigger is dropped, including state changes.
			if ( !Map.HasViewportMatrix ) return;


			// Map-level mouse events are raised for both element and map triggers before the state
			// logic runs, so listeners see every press, move and release whatever the state.
			if(trigger == MapStateTrigger.Element_MouseLeftButtonDown ||
				trigger == MapStateTrigger.MouseLeftButtonDown)
			{
				MouseButtonEventArgs mbev = e as MouseButtonEventArgs;
				MapMouseButtonEventArgs mmbev = new MapMouseButtonEventArgs(mbev.GetPosition(Map.Viewport), sender as MapElement);
				Map.OnMapMouseLeftButtonDown(mmbev);
			}

			if(trigger == MapStateTrigger.Element_MouseMove ||
				trigger == MapStateTrigger.MouseMove)
			{
				MouseEventArgs mev = e as MouseEventArgs;
				MapMouseEventArgs mmev = new MapMouseEventArgs(mev.GetPosition(Map.Viewport), sender as MapElement);
				Map.OnMapMouseMove(mmev);
			}

			if(trigger == MapStateTrigger.Element_MouseLeftButtonUp ||
				trigger == MapStateTrigger.MouseLeftButtonUp)
			{
				MouseButtonEventArgs mbev = e as MouseButtonEventArgs;
				MapMouseButtonEventArgs mmbev = new MapMouseButtonEventArgs(mbev.GetPosition(Map.Viewport), sender as MapElement);
				Map.OnMapMouseLeftButtonUp(mmbev);
			}

            // Each handler returns the next state, so a handler that returns its own state keeps
            // the interaction going.
            switch (this.state) 
			{
                case State.None: this.state = this.None(trigger, sender, e); break;
                case State.Arm: this.state = this.Arm(trigger, sender, e); break;
                case State.Zoom: this.state = this.Zoom(trigger, sender, e); break;
                case State.Select: this.state = this.Select(trigger, sender, e); break;
                case State.Pan: this.state = this.Pan(trigger, sender, e); break;
            }    
        }

        /// <summary>
        /// Created on first use with a 500 ms interval, so the auto-pan ticks only exist once a
        /// drag leaves the viewport.
        /// </summary>
        private DispatcherTimer DispatcherTimer
        {
            get
            {
                if (this.dispatcherTimer == null)
                {
                    this.dispatcherTimer = new DispatcherTimer();
                    this.dispatcherTimer.Interval = TimeSpan.FromMilliseconds( 500 );
                    this.dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
                }
                return this.dispatcherTimer;
            }
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The map is passed as sender so the Zoom and Select handlers, which cast sender to
            // XamMap, get a map and viewport on ticks.
            Dispatch(MapStateTrigger.Tick, this.Map, null);
        }

        /// <summary>
        /// Moves the window center a fixed step of one tenth of the window width toward the
        /// pointer, whatever the distance. Example: width 100 and shift (30,40) give a hypotenuse
        /// of 50 and ds 100/500=0.2, so the center moves (6,8), which is 10 units long.
        /// </summary>
        private void AutoPan(Point mouse)
		{
			if (Map.IsPannable)
			{
				Point autoCenter = Map.WindowCenter;
                // Built from the current center and scale, this matrix takes the viewport-pixel
                // pointer into the same space as WindowCenter so the two can be subtracted.
                Matrix wm = Map.ViewportMatrix(autoCenter, Map.WindowScale, true);
				mouse = wm.Transform(mouse);
				Point shift = new Point(mouse.X - autoCenter.X, mouse.Y - autoCenter.Y);
                double ds = Map.WindowRect.Width / (10 * MathUtil.Hypot(shift.X, shift.Y));
				autoCenter.X += shift.X * ds;
				autoCenter.Y += shift.Y * ds;
                Map.WindowCenter = autoCenter;
            }
        }

		/// <summary>
		/// Idle state: tracks hover, starts drags or element arming on press, and handles keys,
		/// wheel and focus.
		/// </summary>
		State None(MapStateTrigger trigger, object sender, EventArgs e)
		{
			MapElement element = sender as MapElement;
			// For element triggers the map is reached through the element's layer; otherwise the
			// sender itself is the map.
			XamMap map = element != null ? element.Layer.Map : sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mev = e as MouseEventArgs;
			MouseButtonEventArgs mbev = e as MouseButtonEventArgs;
			KeyEventArgs kev = e as KeyEventArgs;
			MouseWheelEventArgs mwev = e as MouseWheelEventArgs;

			switch (trigger)
			{
				case MapStateTrigger.Element_MouseEnter:
                    this.hover = element;
                    Map.OnElementHover(new MapElementHoverEventArgs(element));
					return State.None;
				case MapStateTrigger.Element_MouseLeave:
                    this.hover = null;
                    Map.OnElementUnhover(new MapElementHoverEventArgs(element));
					return State.None;
				case MapStateTrigger.Element_MouseLeftButtonDown:
					// Only clickable elements pressed with no modifier key start a click; a
					// modified press goes on to the map triggers for zoom, pan or select.
					if (element.ActualIsClickable && Keyboard.Modifiers == ModifierKeys.None)
					{
						if (this.hover != null)
						{
							// Arming needs both a hovered element and successful capture; if
							// either is missing, the press is swallowed and the state stays None.
							if (element.CaptureMouse())
							{
                                this.arm = this.hover;
								mbev.Handled = true;
								return State.Arm;
							}
						}
						mbev.Handled = true;
						return State.None;
					}
					// Leaves the press unhandled so later routed handlers, such as the map's own
					// press, still receive it.
					mbev.Handled = false;
					return State.None;
				case MapStateTrigger.MouseLeftButtonDown:
                    // Modifier checks run in order: Shift with zooming enabled wins, then no
                    // modifier or Control starts a pan, then Alt starts a selection. Any other
                    // combination stays idle.
                    if (Map.IsZoomable && Keyboard.Modifiers == ModifierKeys.Shift)
                    {
                        if (this.hover != null)
                        {
                            // Each drag mode first unhovers the current element, captures the
                            // mouse on the viewport and saves the anchor and center for the drag.
                            Map.OnElementUnhover(new MapElementHoverEventArgs(this.hover));                            
                        }

                        viewport.CaptureMouse();
                        this.anchor = mev.GetPosition(viewport.RootCanvas);
                        this.windowCenter = map.WindowCenter;

                        mbev.Handled = true;

                        VisualStateManager.GoToState(viewport, MapViewport.ZoomingState, true);
                        return State.Zoom;
                    }
                    else if (Map.IsPannable)
                        if (Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            if (this.hover != null)
                            {
                                Map.OnElementUnhover(new MapElementHoverEventArgs(this.hover));                                
                            }

                            viewport.CaptureMouse();
                            this.anchor = mev.GetPosition(viewport.RootCanvas);
                            this.windowCenter = map.WindowCenter;

                            mbev.Handled = true;

                            VisualStateManager.GoToState(viewport, MapViewport.PanningState, true);
                            return State.Pan;
                        }
                    
                    // Reached when zoom did not apply and a pan did not start, for example Alt on
                    // a pannable map.
                    if (Map.IsSelectable && Keyboard.Modifiers == ModifierKeys.Alt)
                    {
                        if (this.hover != null)
                        {
                            Map.OnElementUnhover(new MapElementHoverEventArgs(this.hover));
                        }

                        viewport.CaptureMouse();
                        this.anchor = mev.GetPosition(viewport.RootCanvas);
                        this.windowCenter = map.WindowCenter;

                        mbev.Handled = true;

                        VisualStateManager.GoToState(viewport, MapViewport.SelectingState, true);
                        return State.Select;
                    }

                    return State.None;

				// Arrow keys pan and PageUp, PageDown and Home zoom; each key is handled only when
				// its feature is enabled.
				case MapStateTrigger.KeyDown:
					if (Map.IsPannable)
					{
						if (kev.Key == Key.Up) { Map.WindowPanNorth(); kev.Handled = true; }
						if (kev.Key == Key.Left) { Map.WindowPanWest(); kev.Handled = true; }
						if (kev.Key == Key.Down) { Map.WindowPanSouth(); kev.Handled = true; }
						if (kev.Key == Key.Right) { Map.WindowPanEast(); kev.Handled = true; }
					}
					if (Map.IsZoomable)
					{
						if (kev.Key == Key.PageUp) { Map.ZoomIn(); kev.Handled = true; }
						if (kev.Key == Key.PageDown) { Map.ZoomOut(); kev.Handled = true; }
						if (kev.Key == Key.Home) { Map.WindowHome(false); kev.Handled = true; }
					}
					return State.None;

                case MapStateTrigger.MouseWheel:
					if (Map.IsZoomable)
					{
						// Delta is an integer, so integer division counts whole wheel notches: 240
						// adds 2, -120 subtracts 1, and 60 adds 0.
						Map.WindowZoom += mwev.Delta / 120;
                        mwev.Handled = true;
					}
                    return State.None;

				case MapStateTrigger.MouseEnter:

                    VisualStateManager.GoToState(viewport, MapViewport.MouseOverState, true);
                    // Taking focus on enter lets the KeyDown trigger reach the viewport without a
                    // click.
                    viewport.Focus();

					return State.None;

				case MapStateTrigger.KeyUp:

					return State.None;

				case MapStateTrigger.Element_MouseMove:

					return State.None;

				case MapStateTrigger.MouseMove:

					return State.None;

				case MapStateTrigger.MouseLeave:

                    VisualStateManager.GoToState(viewport, MapViewport.NormalState, true);
					return State.None;
            }

            return State.None;
        }

		/// <summary>
		/// Armed state: an element was pressed and captured, and the click is decided on release.
		/// </summary>
		State Arm(MapStateTrigger trigger, object sender, EventArgs e)
		{
			MapElement element = sender as MapElement;
			XamMap map = sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseButtonEventArgs mbev = e as MouseButtonEventArgs;
			KeyEventArgs kev = e as KeyEventArgs;

            switch (trigger)
            {
				case MapStateTrigger.Element_MouseEnter:
					this.hover = element;
					this.Map.OnElementHover(new MapElementHoverEventArgs(element));
					return State.Arm;

				case MapStateTrigger.Element_MouseLeave:
					this.hover = null;
					this.Map.OnElementUnhover(new MapElementHoverEventArgs(element));
					return State.Arm;

				case MapStateTrigger.Element_MouseLeftButtonUp:
				case MapStateTrigger.MouseLeftButtonUp:
					// The click fires only when the release happens over the same element that was
					// pressed; releasing elsewhere just disarms.
					if (this.hover == this.arm)
					{
                        this.Map.OnElementClick(new MapElementClickEventArgs(this.arm));
					}
					if (this.arm != null)
					{
						this.arm.ReleaseMouseCapture();
						this.arm = null;
					}
					mbev.Handled = true;
					return State.None;

				// Capture was lost from outside, so the arm is dropped without a click and the
				// element under the pointer becomes the hover.
				case MapStateTrigger.Element_LostMouseCapture:
					this.hover = element;
					this.arm = null;
					return State.None;

				case MapStateTrigger.KeyDown:
					// Escape cancels the pending click by releasing capture without raising the
					// click event.
					if (kev.Key == Key.Escape)
					{
						this.arm.ReleaseMouseCapture();
						this.arm = null;
						kev.Handled = true;
						return State.None;
					}
					else
					{
						return State.Arm;
					}
			}

            return State.Arm;
        }

		/// <summary>
		/// Zoom drag: the rectangle follows the pointer, the window auto-pans while the pointer is
		/// outside, and release zooms to the rectangle.
		/// </summary>
		State Zoom(MapStateTrigger trigger, object sender, EventArgs e)
		{
			XamMap map = sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mev = e as MouseEventArgs;
			MouseButtonEventArgs mbev = e as MouseButtonEventArgs;
			KeyEventArgs kev = e as KeyEventArgs;

			switch (trigger)
			{
                case MapStateTrigger.Tick:
                    this.AutoPan(this.mouse);
                    return State.Zoom;

				case MapStateTrigger.MouseMove:

                    // Stored in viewport coordinates, which is what AutoPan and the ViewportRect
                    // test expect.
                    this.mouse = mev.GetPosition(viewport);

                    // A move that crosses the viewport edge only toggles the timer and returns, so
                    // that move does not update the rectangle.
                    if (!this.DispatcherTimer.IsEnabled)
                        if(!map.ViewportRect.Contains(this.mouse))
                        {
                            this.DispatcherTimer.Start();
                            return State.Zoom;
                        }

                    if (this.DispatcherTimer.IsEnabled)
                        if(map.ViewportRect.Contains(this.mouse))
                        {
                            this.DispatcherTimer.Stop();
                            return State.Zoom;
                        }
					// The rectangle is normalised so the drag can go in any direction. Example:
					// anchor (50,80) and pointer (20,100) give x 20, y 80, width 30 and height 20.
					Point mousePosition = mev.GetPosition(viewport.RootCanvas);
					Rect rect = new Rect(
						Math.Min(this.anchor.X, mousePosition.X),
						Math.Min(this.anchor.Y, mousePosition.Y),
						Math.Abs(this.anchor.X - mousePosition.X),
						Math.Abs(this.anchor.Y - mousePosition.Y)
					);

                    // DragRect and ZoomRect are both set to the same rectangle on each move.
                    Map.DragRect = rect;
					Map.ZoomRect = rect;
                    this._hasDragRect = true;

					return State.Zoom;

				case MapStateTrigger.MouseLeftButtonUp:
					mbev.Handled = true;
					viewport.ReleaseMouseCapture();
                    viewport.Cursor = null;
					mousePosition = mev.GetPosition(viewport.RootCanvas);
					
                    rect = new Rect(
						Math.Min(this.anchor.X, mousePosition.X),
						Math.Min(this.anchor.Y, mousePosition.Y),
						Math.Abs(this.anchor.X - mousePosition.X),
						Math.Abs(this.anchor.Y - mousePosition.Y)
					);

                    if (this._hasDragRect)
                    {
                        // set the viewport and layers to paint over animation
                        viewport.ResetClip = true;
                        foreach (MapLayer layer in Map.Layers)
                        {
                            layer.ResetClip = true;
                        }
                    }

                    // The drag visuals are cleared before the window changes; the rectangle in
                    // RootCanvas coordinates becomes the new window.
                    Map.DragRect = Rect.Empty;
					Map.ZoomRect = Rect.Empty;
                    this._hasDragRect = false;
                    Map.WindowRect = rect;

                    VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
					return State.None;

				case MapStateTrigger.KeyDown:
					if (kev.Key == Key.Escape)
					{
                        kev.Handled = true;
                        this.DispatcherTimer.Stop();
                        Map.DragRect = Rect.Empty;
                        Map.ZoomRect = Rect.Empty;
                        this._hasDragRect = false;

                        viewport.ReleaseMouseCapture();
                        viewport.Cursor = null;

                        // Restores the center saved at press, undoing any auto-pan shifts made
                        // during the drag.
                        Map.WindowCenter = this.windowCenter;

                        VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
                        return State.None;
					}
					else
					{
						return State.Zoom;
                    }
            }

            return State.Zoom;
        }

		/// <summary>
		/// Selection drag: it follows the same pointer, timer and rectangle steps as zoom, but only
		/// DragRect is updated.
		/// </summary>
		State Select(MapStateTrigger trigger, object sender, EventArgs e)
		{
			XamMap map = sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mev = e as MouseEventArgs;
			MouseButtonEventArgs mbev = e as MouseButtonEventArgs;
			KeyEventArgs kev = e as KeyEventArgs;

			switch (trigger)
			{
                case MapStateTrigger.Tick:
                    this.AutoPan(this.mouse);
                    return State.Select;

				case MapStateTrigger.MouseMove:
                    this.mouse = mev.GetPosition(viewport);

                    if (!this.DispatcherTimer.IsEnabled)
                        if (!map.ViewportRect.Contains(this.mouse))
                        {
                            this.DispatcherTimer.Start();
                            return State.Select;
                        }

                    if (this.DispatcherTimer.IsEnabled)
                        if (map.ViewportRect.Contains(this.mouse))
                        {
                            this.DispatcherTimer.Stop();
                            return State.Select;
                        }

					Point mousePosition = mev.GetPosition(viewport.RootCanvas);
					Rect rect = new Rect(
						Math.Min(this.anchor.X, mousePosition.X),
						Math.Min(this.anchor.Y, mousePosition.Y),
						Math.Abs(this.anchor.X - mousePosition.X),
						Math.Abs(this.anchor.Y - mousePosition.Y)
					);
					Map.DragRect = rect;

					return State.Select;

				case MapStateTrigger.MouseLeftButtonUp:
					mbev.Handled = true;
					viewport.ReleaseMouseCapture();
                    viewport.Cursor = null;
					mousePosition = mev.GetPosition(viewport.RootCanvas);
					rect = new Rect(
						Math.Min(this.anchor.X, mousePosition.X),
						Math.Min(this.anchor.Y, mousePosition.Y),
						Math.Abs(this.anchor.X - mousePosition.X),
						Math.Abs(this.anchor.Y - mousePosition.Y)
					);
					// Release only clears the drag rectangle and returns to idle; the window is
					// not changed.
					Map.DragRect = Rect.Empty;
					
                    VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
					return State.None;

				case MapStateTrigger.KeyDown:
					// Escape also clears ZoomRect and restores the saved center, undoing auto-pan.
					if (kev.Key == Key.Escape)
					{
                        kev.Handled = true;
                        this.DispatcherTimer.Stop();
                        Map.DragRect = Rect.Empty;
                        Map.ZoomRect = Rect.Empty;
						viewport.ReleaseMouseCapture();
                        viewport.Cursor = null;
                        Map.WindowCenter = this.windowCenter;

                        VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
                        return State.None;
					}
					else
					{
						return State.Select;
					}
            }

            return State.Select;
        }

		/// <summary>
		/// Pan drag: the window center tracks the pointer until release, and Escape returns to the
		/// center saved at press.
		/// </summary>
		State Pan(MapStateTrigger trigger, object sender, EventArgs e)
		{
			XamMap map = sender as XamMap;
			MapViewport viewport = map != null ? map.Viewport : null;

			MouseEventArgs mev = e as MouseEventArgs;
			MouseButtonEventArgs mbev = e as MouseButtonEventArgs;
			KeyEventArgs kev = e as KeyEventArgs;

			switch (trigger)
			{
				case MapStateTrigger.MouseMove:
					Point mousePosition = mev.GetPosition(viewport);
                    // The matrix uses the center saved at press rather than the live one, so each
                    // move is measured in the same frame and recentering does not feed back into
                    // the next move.
                    mousePosition = map.ViewportMatrix(this.windowCenter, map.WindowScale, true).Transform(mousePosition);
					// The center moves opposite to the pointer so the content follows the cursor.
					// Example: saved center (100,100), anchor (40,40) and pointer (50,45) give
					// center (90,95).
					Point movement = new Point(
                        this.windowCenter.X - (mousePosition.X - this.anchor.X),
						this.windowCenter.Y - (mousePosition.Y - this.anchor.Y)
					);

                    this.mouse = mousePosition;

					map.WindowCenter = movement;

					return State.Pan;

				case MapStateTrigger.MouseLeftButtonUp:
                    viewport.ReleaseMouseCapture();
                    viewport.Cursor = null;
					mbev.Handled = true;

                    VisualStateManager.GoToState(viewport, MapViewport.NormalState, true);
					return State.None;

				case MapStateTrigger.KeyDown:
					// Escape restores the center saved at press and ends the pan; any other key
					// keeps panning.
					if (kev.Key == Key.Escape)
					{
						kev.Handled = true;
                        this.DispatcherTimer.Stop();
                        Map.DragRect = Rect.Empty;
                        Map.ZoomRect = Rect.Empty;
                        viewport.ReleaseMouseCapture();
                        viewport.Cursor = null;
                        Map.WindowCenter = this.windowCenter;

                        VisualStateManager.GoToState(viewport, MapViewport.IdleState, true);
                        return State.None;
					}
					else
					{
						return State.Pan;
                    }
            }
            return State.Pan;
        }
    }
}
