using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using Synetors.Shared;
using Synetors;
using Synetors.Collections;
using Synetors.Controls;
using Synetors.Controls.Toolbar;
namespace Synetors.Controls.Charts
{
	#region XamDomainChart

	public abstract partial class XamDomainChart : IToolbarTarget
	{
		#region Methods

        /// <summary>
        /// Called when a tool command will be executed.
        /// </summary>
        /// <param name="command">The command.</param>
        public ToolCommandExecutionState OnToolCommandExecuting(Synetors.Controls.Toolbar.ToolCommand command)
        {
            // This is a straight pass-through. The execution state returned is whatever the engine
            // reports for the command.
            return this.Implementation.OnToolCommandExecuting(command);
        }

        /// <summary>
        /// Called after an <see cref="IToolbarContextAccessor" /> has been assigned to this implementation.
        /// </summary>
        /// <param name="accessor">The tool acccessor.</param>
        /// <exception cref="System.ArgumentNullException">If accessor is null.</exception>
        public void ProvideContextAccessor(Synetors.Controls.Toolbar.IToolbarContextAccessor accessor)
        {
            // The accessor is handed to the engine unchanged, so the null check documented above
            // happens there.
            this.Implementation.ProvideContextAccessor(accessor);
        }

        /// <summary>
        /// Removes the specified command availability listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public void RemoveCommandAvailabilityListener(Synetors.Controls.Toolbar.ICommandAvailabilityListener listener)
        {
            this.Implementation.RemoveCommandAvailabilityListener(listener);
        }

        /// <summary>
        /// Removes the command state changed listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public void RemoveCommandStateChangedListener(Synetors.Controls.Toolbar.ICommandStateChangedListener listener)
        {
            this.Implementation.RemoveCommandStateChangedListener(listener);
        }

        /// <summary>
        /// Replay the chart transition in.
        /// </summary>
        public void ReplayTransitionIn()
        {
            // The intro animation replay is delegated to the engine.
            this.Implementation.ReplayTransitionIn();
        }

        /// <summary>
        /// Removes all user created annotations.
        /// </summary>
        public void ResetAnnotations()
        {
            // Only user-created annotations are affected.
            this.Implementation.ResetAnnotations();
        }

        /// <summary>
        /// Resets the exploration of the chart body.
        /// </summary>
        public void ResetZoom()
        {
            this.Implementation.ResetZoom();
        }

        /// <summary>
        /// Exports the user annotations to json format.
        /// </summary>
        public string SaveAnnotationsToJson()
        {
            // The JSON string comes straight from the engine.
            return this.Implementation.SaveAnnotationsToJson();
        }

        /// <summary>
        /// Internal mechanism to avoid infinite loops when property-setters are bound TwoWay
        /// </summary>
        internal static void SetInnerProperty<T>(T d, object newValue, Action<T, object> setter, string propertyName)
        where T : XamDomainChart
        {
            // Save whatever property was being set before, so that nested calls restore the outer
            // marker rather than clearing it.
            string oldProp = d._innerPropertyBeingSet;
            // While the setter runs, _innerPropertyBeingSet names this property, so code that sees
            // the change can tell it came from inside the chart and can avoid pushing it back
            // through a TwoWay binding.
            d._innerPropertyBeingSet = propertyName;
            // The try/finally restores the marker even if the setter throws. Without it, a failed
            // set would leave the marker stuck, and later real changes to this property would be
            // treated as inner ones.
            try
            {
                setter(d, newValue);
            }
            finally
            {
                // This restores the outer value, not null. For example, if "A" is being set and
                // its setter sets "B", the marker goes null, then "A", then "B", then back to "A",
                // then back to null.
                d._innerPropertyBeingSet = oldProp;
            }
        }

        /// <summary>
        /// Programmatically simulate a user clicking the Chart
        /// </summary>
        public void SimulateClick(System.Windows.Point point)
        {
            // The point is passed unchanged to the engine.
            this.Implementation.SimulateClick(point);
        }

        /// <summary>
        /// Programmatically simulate a user hovering the mouse over the Chart
        /// </summary>
        public void SimulateHover(System.Windows.Point point)
        {
            this.Implementation.SimulateHover(point);
        }

        /// <summary>
        /// Programmatic simulation of the release of the mouse button or touch device.
        /// </summary>
        /// <param name="point">The location of the mouse or touch during the event.</param>
        public void SimulatePlotPointerUp(System.Windows.Point point)
        {
            this.Implementation.SimulatePlotPointerUp(point);
        }

        /// <summary>
        /// Programmatic simulation of the chart recieving a press and hold gesture.
        /// </summary>
        /// <param name="point">The location of the press and hold gesture.</param>
        public void SimulatePressAndHold(System.Windows.Point point)
        {
            this.Implementation.SimulatePressAndHold(point);
        }

        /// <summary>
        /// Calls the framework to start creating a new user annotation.
        /// </summary>
        public void StartCreatingAnnotation()
        {
            this.Implementation.StartCreatingAnnotation();
        }

        /// <summary>
        /// Calls the framework to start deleting a newly created user annotation.
        /// </summary>
        public void StartDeletingAnnotation()
        {
            this.Implementation.StartDeletingAnnotation();
        }

        /// <summary>
        /// Zooms into the chart using the given percentage.
        /// </summary>
        /// <param name="v">The zoom percentage.</param>
        public void ZoomIn(double v)
        {
            // The value is passed unchanged to the engine, which interprets it as a percentage.
            this.Implementation.ZoomIn(v);
        }

        /// <summary>
        /// Zoom out from the chart using the given percentage.
        /// </summary>
        public void ZoomOut(double v)
        {
            // The value is passed unchanged to the engine, as with ZoomIn.
            this.Implementation.ZoomOut(v);
        }

		#endregion // Methods

		/// <summary>
		/// This private overload receives the engine's event and re-raises it through the protected
		/// virtual overload. Subclasses can then override the raise without touching the engine
		/// subscription.
		/// </summary>
		private void OnCalloutLabelUpdating(object sender, CalloutLabelUpdatingEventArgs args)
		{
			OnCalloutLabelUpdating(args);
		}

		/// <summary>
		/// Called when the CalloutLabelUpdating event is raised.
		/// </summary>
		protected virtual void OnCalloutLabelUpdating(CalloutLabelUpdatingEventArgs e)
		{
			// Copy the delegate into a local before the null check, so a handler removed on
			// another thread between the check and the call cannot cause a null invocation.
			var eh = _calloutLabelUpdating;
			// The sender is this chart, not the engine, so subscribers always see the public
			// control as the source. The same args instance is passed through, so changes a
			// handler makes to it are visible to whoever raised the engine event.
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event to allow users to set styles on the Callout Control during the update.
		/// </summary>
		public event CalloutLabelUpdatingEventHandler CalloutLabelUpdating
		{
			add
			{
				// Capture the list before adding, so the next check can tell whether this is the
				// first subscriber.
				var oldValue = _calloutLabelUpdating;
				_calloutLabelUpdating += value;
				// The wrapper subscribes to the engine only on the change from no handlers to some
				// handlers. Every later add only grows the local list, so the engine holds at most
				// one forwarding handler from this chart. The check also covers a null value,
				// which leaves the list unchanged and attaches nothing.
				if (null != _calloutLabelUpdating && null == oldValue)
				{
					// Detaching with a new delegate works because delegate removal matches on
					// target and method. This delegate and the one removed later both point to
					// this instance's OnCalloutLabelUpdating.
					this.Implementation.CalloutLabelUpdating += new CalloutLabelUpdatingEventHandler(OnCalloutLabelUpdating);
				}
			}
			remove
			{
				// Capture the list before removing, so the next check can tell whether the last
				// subscriber has just left.
				var oldValue = _calloutLabelUpdating;
				_calloutLabelUpdating -= value;
				// Detach from the engine only on the change from some handlers to none. Removing a
				// handler that was never added leaves the list as it was, so nothing is detached.
				if (null == _calloutLabelUpdating && null != oldValue)
				{
					this.Implementation.CalloutLabelUpdating -= new CalloutLabelUpdatingEventHandler(OnCalloutLabelUpdating);
				}
			}
		}

		private void OnCalloutRenderStyleUpdating(object sender, CalloutRenderStyleUpdatingEventArgs args)
		{
			OnCalloutRenderStyleUpdating(args);
		}

		/// <summary>
		/// Called when the CalloutRenderStyleUpdating event is raised.
		/// </summary>
		protected virtual void OnCalloutRenderStyleUpdating(CalloutRenderStyleUpdatingEventArgs e)
		{
			var eh = _calloutRenderStyleUpdating;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event to allow users to set the styles used for rendering the callout lines
		/// </summary>
		public event CalloutRenderStyleUpdatingEventHandler CalloutRenderStyleUpdating
		{
			add
			{
				var oldValue = _calloutRenderStyleUpdating;
				_calloutRenderStyleUpdating += value;
				// This is the same first-subscriber rule as CalloutLabelUpdating: the engine is
				// attached once, when the local list goes from empty to non-empty.
				if (null != _calloutRenderStyleUpdating && null == oldValue)
				{
					this.Implementation.CalloutRenderStyleUpdating += new CalloutRenderStyleUpdatingEventHandler(OnCalloutRenderStyleUpdating);
				}
			}
			remove
			{
				var oldValue = _calloutRenderStyleUpdating;
				_calloutRenderStyleUpdating -= value;
				// The engine is detached only when the last local handler is removed.
				if (null == _calloutRenderStyleUpdating && null != oldValue)
				{
					this.Implementation.CalloutRenderStyleUpdating -= new CalloutRenderStyleUpdatingEventHandler(OnCalloutRenderStyleUpdating);
				}
			}
		}

		private void OnCalloutStyleUpdating(object sender, CalloutStyleUpdatingEventArgs args)
		{
			OnCalloutStyleUpdating(args);
		}

		/// <summary>
		/// Called when the CalloutStyleUpdating event is raised.
		/// </summary>
		protected virtual void OnCalloutStyleUpdating(CalloutStyleUpdatingEventArgs e)
		{
			var eh = _calloutStyleUpdating;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event to allow users to set styles on the Callout Control during the update.
		/// </summary>
		public event CalloutStyleUpdatingEventHandler CalloutStyleUpdating
		{
			add
			{
				var oldValue = _calloutStyleUpdating;
				_calloutStyleUpdating += value;
				// This follows the same attach-once rule. Adding a second handler does not
				// subscribe to the engine again, so each engine raise reaches every handler
				// exactly once.
				if (null != _calloutStyleUpdating && null == oldValue)
				{
					this.Implementation.CalloutStyleUpdating += new CalloutStyleUpdatingEventHandler(OnCalloutStyleUpdating);
				}
			}
			remove
			{
				var oldValue = _calloutStyleUpdating;
				_calloutStyleUpdating -= value;
				// This follows the same detach-on-last-removal rule as the other forwarded events.
				if (null == _calloutStyleUpdating && null != oldValue)
				{
					this.Implementation.CalloutStyleUpdating -= new CalloutStyleUpdatingEventHandler(OnCalloutStyleUpdating);
				}
			}
		}

		private void OnFilterStringErrorsParsing(object sender, FilterStringErrorsParsingEventArgs args)
		{
			OnFilterStringErrorsParsing(args);
		}

		/// <summary>
		/// Called when the FilterStringErrorsParsing event is raised.
		/// </summary>
		protected virtual void OnFilterStringErrorsParsing(FilterStringErrorsParsingEventArgs e)
		{
			var eh = _filterStringErrorsParsing;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Raised when errors occur while parsing a filter string.
		/// </summary>

		public event FilterStringErrorsParsingEventHandler FilterStringErrorsParsing
		{
			add
			{
				var oldValue = _filterStringErrorsParsing;
				_filterStringErrorsParsing += value;
				// The engine's FilterStringErrorsParsing is listened to only while this chart has
				// at least one subscriber.
				if (null != _filterStringErrorsParsing && null == oldValue)
				{
					this.Implementation.FilterStringErrorsParsing += new FilterStringErrorsParsingEventHandler(OnFilterStringErrorsParsing);
				}
			}
			remove
			{
				var oldValue = _filterStringErrorsParsing;
				_filterStringErrorsParsing -= value;
				if (null == _filterStringErrorsParsing && null != oldValue)
				{
					this.Implementation.FilterStringErrorsParsing -= new FilterStringErrorsParsingEventHandler(OnFilterStringErrorsParsing);
				}
			}
		}

		private void OnFocusedSeriesItemsChanged(object sender, SeriesViewerSelectedSeriesItemsChangedEventArgs e)
		{
			OnFocusedSeriesItemsChanged(e);
		}

		/// <summary>
		/// Called when the FocusedSeriesItemsChanged event is raised.
		/// </summary>
		protected virtual void OnFocusedSeriesItemsChanged(SeriesViewerSelectedSeriesItemsChangedEventArgs e)
		{
			var eh = _focusedSeriesItemsChanged;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Occurs when the focused series or focused items have changed.
		/// </summary>
		public event SeriesViewerSelectedSeriesItemsChangedEventHandler FocusedSeriesItemsChanged
		{
			add
			{
				var oldValue = _focusedSeriesItemsChanged;
				_focusedSeriesItemsChanged += value;
				// The focused-items event shares the SeriesViewerSelectedSeriesItemsChanged args
				// type with SelectedSeriesItemsChanged, but it has its own backing field and its
				// own engine subscription.
				if (null != _focusedSeriesItemsChanged && null == oldValue)
				{
					this.Implementation.FocusedSeriesItemsChanged += new SeriesViewerSelectedSeriesItemsChangedEventHandler(OnFocusedSeriesItemsChanged);
				}
			}
			remove
			{
				var oldValue = _focusedSeriesItemsChanged;
				_focusedSeriesItemsChanged -= value;
				if (null == _focusedSeriesItemsChanged && null != oldValue)
				{
					this.Implementation.FocusedSeriesItemsChanged -= new SeriesViewerSelectedSeriesItemsChangedEventHandler(OnFocusedSeriesItemsChanged);
				}
			}
		}

		private void OnPlotAreaPointerDown(object sender, DomainChartPlotAreaPointerEventArgs args)
		{
			OnPlotAreaPointerDown(args);
		}

		/// <summary>
		/// Called when the PlotAreaPointerDown event is raised.
		/// </summary>
		protected virtual void OnPlotAreaPointerDown(DomainChartPlotAreaPointerEventArgs e)
		{
			var eh = _plotAreaPointerDown;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when the mouse's left button or touch device is pressed.
		/// </summary>

		public event DomainChartPlotAreaPointerEventHandler PlotAreaPointerDown
		{
			add
			{
				var oldValue = _plotAreaPointerDown;
				_plotAreaPointerDown += value;
				// Every pointer event below follows the same pattern: one engine subscription that
				// exists only while the local handler list is non-empty.
				if (null != _plotAreaPointerDown && null == oldValue)
				{
					this.Implementation.PlotAreaPointerDown += new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerDown);
				}
			}
			remove
			{
				var oldValue = _plotAreaPointerDown;
				_plotAreaPointerDown -= value;
				if (null == _plotAreaPointerDown && null != oldValue)
				{
					this.Implementation.PlotAreaPointerDown -= new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerDown);
				}
			}
		}

		private void OnPlotAreaPointerEnter(object sender, DomainChartPlotAreaPointerEventArgs args)
		{
			OnPlotAreaPointerEnter(args);
		}

		/// <summary>
		/// Called when the PlotAreaPointerEnter event is raised.
		/// </summary>
		protected virtual void OnPlotAreaPointerEnter(DomainChartPlotAreaPointerEventArgs e)
		{
			var eh = _plotAreaPointerEnter;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when a mouse or touch item enters a chart.
		/// </summary>

		public event DomainChartPlotAreaPointerEventHandler PlotAreaPointerEnter
		{
			add
			{
				var oldValue = _plotAreaPointerEnter;
				_plotAreaPointerEnter += value;
				if (null != _plotAreaPointerEnter && null == oldValue)
				{
					this.Implementation.PlotAreaPointerEnter += new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerEnter);
				}
			}
			remove
			{
				var oldValue = _plotAreaPointerEnter;
				_plotAreaPointerEnter -= value;
				if (null == _plotAreaPointerEnter && null != oldValue)
				{
					this.Implementation.PlotAreaPointerEnter -= new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerEnter);
				}
			}
		}

		private void OnPlotAreaPointerLeave(object sender, DomainChartPlotAreaPointerEventArgs args)
		{
			OnPlotAreaPointerLeave(args);
		}

		/// <summary>
		/// Called when the PlotAreaPointerLeave event is raised.
		/// </summary>
		protected virtual void OnPlotAreaPointerLeave(DomainChartPlotAreaPointerEventArgs e)
		{
			var eh = _plotAreaPointerLeave;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when a mouse or touch leaves a chart.
		/// </summary>

		public event DomainChartPlotAreaPointerEventHandler PlotAreaPointerLeave
		{
			add
			{
				var oldValue = _plotAreaPointerLeave;
				_plotAreaPointerLeave += value;
				if (null != _plotAreaPointerLeave && null == oldValue)
				{
					this.Implementation.PlotAreaPointerLeave += new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerLeave);
				}
			}
			remove
			{
				var oldValue = _plotAreaPointerLeave;
				_plotAreaPointerLeave -= value;
				if (null == _plotAreaPointerLeave && null != oldValue)
				{
					this.Implementation.PlotAreaPointerLeave -= new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerLeave);
				}
			}
		}

		private void OnPlotAreaPointerMove(object sender, DomainChartPlotAreaPointerEventArgs args)
		{
			OnPlotAreaPointerMove(args);
		}

		/// <summary>
		/// Called when the PlotAreaPointerMove event is raised.
		/// </summary>
		protected virtual void OnPlotAreaPointerMove(DomainChartPlotAreaPointerEventArgs e)
		{
			var eh = _plotAreaPointerMove;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when a mouse or touch moves within a chart.
		/// </summary>

		public event DomainChartPlotAreaPointerEventHandler PlotAreaPointerMove
		{
			add
			{
				var oldValue = _plotAreaPointerMove;
				_plotAreaPointerMove += value;
				if (null != _plotAreaPointerMove && null == oldValue)
				{
					this.Implementation.PlotAreaPointerMove += new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerMove);
				}
			}
			remove
			{
				var oldValue = _plotAreaPointerMove;
				_plotAreaPointerMove -= value;
				if (null == _plotAreaPointerMove && null != oldValue)
				{
					this.Implementation.PlotAreaPointerMove -= new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerMove);
				}
			}
		}

		private void OnPlotAreaPointerUp(object sender, DomainChartPlotAreaPointerEventArgs args)
		{
			OnPlotAreaPointerUp(args);
		}

		/// <summary>
		/// Called when the PlotAreaPointerUp event is raised.
		/// </summary>
		protected virtual void OnPlotAreaPointerUp(DomainChartPlotAreaPointerEventArgs e)
		{
			var eh = _plotAreaPointerUp;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when the mouse's left button or touch device is released.
		/// </summary>

		public event DomainChartPlotAreaPointerEventHandler PlotAreaPointerUp
		{
			add
			{
				var oldValue = _plotAreaPointerUp;
				_plotAreaPointerUp += value;
				if (null != _plotAreaPointerUp && null == oldValue)
				{
					this.Implementation.PlotAreaPointerUp += new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerUp);
				}
			}
			remove
			{
				var oldValue = _plotAreaPointerUp;
				_plotAreaPointerUp -= value;
				if (null == _plotAreaPointerUp && null != oldValue)
				{
					this.Implementation.PlotAreaPointerUp -= new DomainChartPlotAreaPointerEventHandler(OnPlotAreaPointerUp);
				}
			}
		}

		/// <summary>
		/// Called when the PropertyChanged event is raised.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The same copy-then-check pattern guards against the list being emptied between the
			// null test and the call.
			var eh = _propertyChanged;
			if (null != eh)
				eh(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// PropertyChanged event for the control.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			// Unlike the forwarded events, PropertyChanged never subscribes to the engine. It is
			// raised only through OnPropertyChanged on this chart, so an add only updates the
			// local list.
			add
			{
				_propertyChanged += value;
			}
			remove
			{
				_propertyChanged -= value;
			}
		}

		private void OnSelectedSeriesItemsChanged(object sender, SeriesViewerSelectedSeriesItemsChangedEventArgs e)
		{
			OnSelectedSeriesItemsChanged(e);
		}

		/// <summary>
		/// Called when the SelectedSeriesItemsChanged event is raised.
		/// </summary>
		protected virtual void OnSelectedSeriesItemsChanged(SeriesViewerSelectedSeriesItemsChangedEventArgs e)
		{
			var eh = _selectedSeriesItemsChanged;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Occurs when the selected series or selected items have changed.
		/// </summary>
		public event SeriesViewerSelectedSeriesItemsChangedEventHandler SelectedSeriesItemsChanged
		{
			add
			{
				var oldValue = _selectedSeriesItemsChanged;
				_selectedSeriesItemsChanged += value;
				if (null != _selectedSeriesItemsChanged && null == oldValue)
				{
					this.Implementation.SelectedSeriesItemsChanged += new SeriesViewerSelectedSeriesItemsChangedEventHandler(OnSelectedSeriesItemsChanged);
				}
			}
			remove
			{
				var oldValue = _selectedSeriesItemsChanged;
				_selectedSeriesItemsChanged -= value;
				if (null == _selectedSeriesItemsChanged && null != oldValue)
				{
					this.Implementation.SelectedSeriesItemsChanged -= new SeriesViewerSelectedSeriesItemsChangedEventHandler(OnSelectedSeriesItemsChanged);
				}
			}
		}

		private void OnSeriesAdded(object sender, ChartSeriesEventArgs args)
		{
			OnSeriesAdded(args);
		}

		/// <summary>
		/// Called when the SeriesAdded event is raised.
		/// </summary>
		protected virtual void OnSeriesAdded(ChartSeriesEventArgs e)
		{
			var eh = _seriesAdded;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Occurs when a chart series has been added.
		/// </summary>
		public event ChartSeriesEventHandler SeriesAdded
		{
			add
			{
				var oldValue = _seriesAdded;
				_seriesAdded += value;
				if (null != _seriesAdded && null == oldValue)
				{
					this.Implementation.SeriesAdded += new ChartSeriesEventHandler(OnSeriesAdded);
				}
			}
			remove
			{
				var oldValue = _seriesAdded;
				_seriesAdded -= value;
				if (null == _seriesAdded && null != oldValue)
				{
					this.Implementation.SeriesAdded -= new ChartSeriesEventHandler(OnSeriesAdded);
				}
			}
		}

		private void OnSeriesClick(object sender, DomainChartSeriesPointerEventArgs args)
		{
			OnSeriesClick(args);
		}

		/// <summary>
		/// Called when the SeriesClick event is raised.
		/// </summary>
		protected virtual void OnSeriesClick(DomainChartSeriesPointerEventArgs e)
		{
			var eh = _seriesClick;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when the mouse's left button or touch device is clicked.
		/// </summary>

		public event DomainChartSeriesPointerEventHandler SeriesClick
		{
			add
			{
				var oldValue = _seriesClick;
				_seriesClick += value;
				if (null != _seriesClick && null == oldValue)
				{
					this.Implementation.SeriesClick += new DomainChartSeriesPointerEventHandler(OnSeriesClick);
				}
			}
			remove
			{
				var oldValue = _seriesClick;
				_seriesClick -= value;
				if (null == _seriesClick && null != oldValue)
				{
					this.Implementation.SeriesClick -= new DomainChartSeriesPointerEventHandler(OnSeriesClick);
				}
			}
		}

		/// <summary>
		/// SeriesDataChanged reuses the PropertyChanged delegate and args types, but it is a
		/// separate event from PropertyChanged, with its own field and engine hookup.
		/// </summary>
		private void OnSeriesDataChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			OnSeriesDataChanged(e);
		}

		/// <summary>
		/// Called when the SeriesDataChanged event is raised.
		/// </summary>
		protected virtual void OnSeriesDataChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The sender seen by SeriesDataChanged subscribers is this chart, even though the
			// engine raised the event.
			var eh = _seriesDataChanged;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// SeriesDataChanged event for the control.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler SeriesDataChanged
		{
			add
			{
				var oldValue = _seriesDataChanged;
				_seriesDataChanged += value;
				if (null != _seriesDataChanged && null == oldValue)
				{
					this.Implementation.SeriesDataChanged += new System.ComponentModel.PropertyChangedEventHandler(OnSeriesDataChanged);
				}
			}
			remove
			{
				var oldValue = _seriesDataChanged;
				_seriesDataChanged -= value;
				if (null == _seriesDataChanged && null != oldValue)
				{
					this.Implementation.SeriesDataChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnSeriesDataChanged);
				}
			}
		}

		private void OnSeriesPointerDown(object sender, DomainChartSeriesPointerEventArgs args)
		{
			OnSeriesPointerDown(args);
		}

		/// <summary>
		/// Called when the SeriesPointerDown event is raised.
		/// </summary>
		protected virtual void OnSeriesPointerDown(DomainChartSeriesPointerEventArgs e)
		{
			var eh = _seriesPointerDown;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when the mouse's left button or touch device is pressed.
		/// </summary>

		public event DomainChartSeriesPointerEventHandler SeriesPointerDown
		{
			add
			{
				var oldValue = _seriesPointerDown;
				_seriesPointerDown += value;
				if (null != _seriesPointerDown && null == oldValue)
				{
					this.Implementation.SeriesPointerDown += new DomainChartSeriesPointerEventHandler(OnSeriesPointerDown);
				}
			}
			remove
			{
				var oldValue = _seriesPointerDown;
				_seriesPointerDown -= value;
				if (null == _seriesPointerDown && null != oldValue)
				{
					this.Implementation.SeriesPointerDown -= new DomainChartSeriesPointerEventHandler(OnSeriesPointerDown);
				}
			}
		}

		private void OnSeriesPointerEnter(object sender, DomainChartSeriesPointerEventArgs args)
		{
			OnSeriesPointerEnter(args);
		}

		/// <summary>
		/// Called when the SeriesPointerEnter event is raised.
		/// </summary>
		protected virtual void OnSeriesPointerEnter(DomainChartSeriesPointerEventArgs e)
		{
			var eh = _seriesPointerEnter;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when a mouse or touch item enters a chart item.
		/// </summary>

		public event DomainChartSeriesPointerEventHandler SeriesPointerEnter
		{
			add
			{
				var oldValue = _seriesPointerEnter;
				_seriesPointerEnter += value;
				if (null != _seriesPointerEnter && null == oldValue)
				{
					this.Implementation.SeriesPointerEnter += new DomainChartSeriesPointerEventHandler(OnSeriesPointerEnter);
				}
			}
			remove
			{
				var oldValue = _seriesPointerEnter;
				_seriesPointerEnter -= value;
				if (null == _seriesPointerEnter && null != oldValue)
				{
					this.Implementation.SeriesPointerEnter -= new DomainChartSeriesPointerEventHandler(OnSeriesPointerEnter);
				}
			}
		}

		private void OnSeriesPointerLeave(object sender, DomainChartSeriesPointerEventArgs args)
		{
			OnSeriesPointerLeave(args);
		}

		/// <summary>
		/// Called when the SeriesPointerLeave event is raised.
		/// </summary>
		protected virtual void OnSeriesPointerLeave(DomainChartSeriesPointerEventArgs e)
		{
			var eh = _seriesPointerLeave;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when a mouse or touch leaves a chart item.
		/// </summary>

		public event DomainChartSeriesPointerEventHandler SeriesPointerLeave
		{
			add
			{
				var oldValue = _seriesPointerLeave;
				_seriesPointerLeave += value;
				if (null != _seriesPointerLeave && null == oldValue)
				{
					this.Implementation.SeriesPointerLeave += new DomainChartSeriesPointerEventHandler(OnSeriesPointerLeave);
				}
			}
			remove
			{
				var oldValue = _seriesPointerLeave;
				_seriesPointerLeave -= value;
				if (null == _seriesPointerLeave && null != oldValue)
				{
					this.Implementation.SeriesPointerLeave -= new DomainChartSeriesPointerEventHandler(OnSeriesPointerLeave);
				}
			}
		}

		private void OnSeriesPointerMove(object sender, DomainChartSeriesPointerEventArgs args)
		{
			OnSeriesPointerMove(args);
		}

		/// <summary>
		/// Called when the SeriesPointerMove event is raised.
		/// </summary>
		protected virtual void OnSeriesPointerMove(DomainChartSeriesPointerEventArgs e)
		{
			var eh = _seriesPointerMove;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when a mouse or touch moves within a chart item.
		/// </summary>

		public event DomainChartSeriesPointerEventHandler SeriesPointerMove
		{
			add
			{
				var oldValue = _seriesPointerMove;
				_seriesPointerMove += value;
				if (null != _seriesPointerMove && null == oldValue)
				{
					this.Implementation.SeriesPointerMove += new DomainChartSeriesPointerEventHandler(OnSeriesPointerMove);
				}
			}
			remove
			{
				var oldValue = _seriesPointerMove;
				_seriesPointerMove -= value;
				if (null == _seriesPointerMove && null != oldValue)
				{
					this.Implementation.SeriesPointerMove -= new DomainChartSeriesPointerEventHandler(OnSeriesPointerMove);
				}
			}
		}

		private void OnSeriesPointerUp(object sender, DomainChartSeriesPointerEventArgs args)
		{
			OnSeriesPointerUp(args);
		}

		/// <summary>
		/// Called when the SeriesPointerUp event is raised.
		/// </summary>
		protected virtual void OnSeriesPointerUp(DomainChartSeriesPointerEventArgs e)
		{
			var eh = _seriesPointerUp;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when the mouse's left button or touch device is released.
		/// </summary>

		public event DomainChartSeriesPointerEventHandler SeriesPointerUp
		{
			add
			{
				var oldValue = _seriesPointerUp;
				_seriesPointerUp += value;
				if (null != _seriesPointerUp && null == oldValue)
				{
					this.Implementation.SeriesPointerUp += new DomainChartSeriesPointerEventHandler(OnSeriesPointerUp);
				}
			}
			remove
			{
				var oldValue = _seriesPointerUp;
				_seriesPointerUp -= value;
				if (null == _seriesPointerUp && null != oldValue)
				{
					this.Implementation.SeriesPointerUp -= new DomainChartSeriesPointerEventHandler(OnSeriesPointerUp);
				}
			}
		}

		private void OnSeriesRemoved(object sender, ChartSeriesEventArgs args)
		{
			OnSeriesRemoved(args);
		}

		/// <summary>
		/// Called when the SeriesRemoved event is raised.
		/// </summary>
		protected virtual void OnSeriesRemoved(ChartSeriesEventArgs e)
		{
			var eh = _seriesRemoved;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Occurs when a chart series has been removed.
		/// </summary>
		public event ChartSeriesEventHandler SeriesRemoved
		{
			add
			{
				var oldValue = _seriesRemoved;
				_seriesRemoved += value;
				if (null != _seriesRemoved && null == oldValue)
				{
					this.Implementation.SeriesRemoved += new ChartSeriesEventHandler(OnSeriesRemoved);
				}
			}
			remove
			{
				var oldValue = _seriesRemoved;
				_seriesRemoved -= value;
				if (null == _seriesRemoved && null != oldValue)
				{
					this.Implementation.SeriesRemoved -= new ChartSeriesEventHandler(OnSeriesRemoved);
				}
			}
		}

		private void OnUserAnnotationInformationRequested(object sender, UserAnnotationInformationEventArgs args)
		{
			OnUserAnnotationInformationRequested(args);
		}

		/// <summary>
		/// Called when the UserAnnotationInformationRequested event is raised.
		/// </summary>
		protected virtual void OnUserAnnotationInformationRequested(UserAnnotationInformationEventArgs e)
		{
			var eh = _userAnnotationInformationRequested;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when information is requested for a user annotation.
		/// </summary>

		public event UserAnnotationInformationRequestedEventHandler UserAnnotationInformationRequested
		{
			add
			{
				var oldValue = _userAnnotationInformationRequested;
				_userAnnotationInformationRequested += value;
				// This is the same attach-on-first-subscriber rule. Until someone subscribes here,
				// the engine's information requests are not forwarded from this chart.
				if (null != _userAnnotationInformationRequested && null == oldValue)
				{
					this.Implementation.UserAnnotationInformationRequested += new UserAnnotationInformationRequestedEventHandler(OnUserAnnotationInformationRequested);
				}
			}
			remove
			{
				var oldValue = _userAnnotationInformationRequested;
				_userAnnotationInformationRequested -= value;
				if (null == _userAnnotationInformationRequested && null != oldValue)
				{
					this.Implementation.UserAnnotationInformationRequested -= new UserAnnotationInformationRequestedEventHandler(OnUserAnnotationInformationRequested);
				}
			}
		}

		private void OnUserAnnotationToolTipContentUpdating(object sender, UserAnnotationToolTipContentUpdatingEventArgs args)
		{
			OnUserAnnotationToolTipContentUpdating(args);
		}

		/// <summary>
		/// Called when the UserAnnotationToolTipContentUpdating event is raised.
		/// </summary>
		protected virtual void OnUserAnnotationToolTipContentUpdating(UserAnnotationToolTipContentUpdatingEventArgs e)
		{
			var eh = _userAnnotationToolTipContentUpdating;
			if (null != eh)
				eh(this, e);
		}

		/// <summary>
		/// Event is raised when the user's mouse pulls up a tooltip over an active user annotation.
		/// </summary>

		public event UserAnnotationToolTipContentUpdatingEventHandler UserAnnotationToolTipContentUpdating
		{
			add
			{
				var oldValue = _userAnnotationToolTipContentUpdating;
				_userAnnotationToolTipContentUpdating += value;
				// The tooltip content event attaches to the engine once, when the first handler
				// arrives.
				if (null != _userAnnotationToolTipContentUpdating && null == oldValue)
				{
					this.Implementation.UserAnnotationToolTipContentUpdating += new UserAnnotationToolTipContentUpdatingEventHandler(OnUserAnnotationToolTipContentUpdating);
				}
			}
			remove
			{
				var oldValue = _userAnnotationToolTipContentUpdating;
				_userAnnotationToolTipContentUpdating -= value;
				// The tooltip content event detaches from the engine when its last handler is
				// removed.
				if (null == _userAnnotationToolTipContentUpdating && null != oldValue)
				{
					this.Implementation.UserAnnotationToolTipContentUpdating -= new UserAnnotationToolTipContentUpdatingEventHandler(OnUserAnnotationToolTipContentUpdating);
				}
			}
		}
	}

	#endregion XamDomainChart

}
