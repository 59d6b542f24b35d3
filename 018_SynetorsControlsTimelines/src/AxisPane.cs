using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents a UI element for displaying and interacting with an Axis in the XamTimeline control.
	/// </summary>
	[TemplatePart( Name = AxisPane.TickMarksPanelElementName, Type = typeof( TickMarksPanel ) )]
	[TemplatePart( Name = AxisPane.AxisEventsPanelElementName, Type = typeof( AxisEventsPanel ) )]
	[TemplatePart( Name = AxisPane.PaneElementName, Type = typeof( Mark ) )]
	[TemplatePart( Name = AxisPane.LabelsPanelElementName, Type = typeof( LabelsPanel ) )]
	public class AxisPane : Control {
		#region Member Variables

		private const string TickMarksPanelElementName = "TickMarksPanelElement";
		private const string PaneElementName = "PaneElement";
		private const string LabelsPanelElementName = "LabelsPanelElement";
		private const string AxisEventsPanelElementName = "AxisEventsPanelElement";

		private RangeAxis _axis;
		private bool _isPreviewAxis;

		private TickMarksPanel _tickMarskPanel;
		private Mark _pane;
		private LabelsPanel _labelsPanel;
		private AxisEventsPanel _axisEventsPanel;

		/// <summary>
		/// Label and tick-mark caches are keyed by axis value, so a redraw reuses the element
		/// already made for the same value instead of creating a new one; Clear empties them.
		/// </summary>
		private Dictionary<double, AxisLabel> _labels = new Dictionary<double, AxisLabel>( );
		private Dictionary<double, Mark> _minorTickmarks = new Dictionary<double, Mark>( );
		private Dictionary<double, Mark> _majorTickmarks = new Dictionary<double, Mark>( );
		#endregion

		#region Construction / Destruction

		/// <summary>
		/// Constructor
		/// </summary>
		public AxisPane( ) {
			this.DefaultStyleKey = typeof( AxisPane );
		}

		#endregion

		#region Properties

		#region Axis
		internal RangeAxis Axis {
			get {
				return this._axis;
			}
			set {
				this._axis = value;
				// Decides whether DrawAxisEntries stores each entry's element in PreviewAxisEvent
				// or in Control, so one entry can show on the main and the overview axis at once.
				this.IsPreviewAxis = value is PreviewAxis;

				// The template may not be applied yet; OnApplyTemplate applies the style again
				// once the Pane part exists.
				if ( this.Pane != null && this._axis != null && this._axis.PaneStyle != null ) {
					this.Pane.Style = this._axis.PaneStyle;
				}
			}
		}
		#endregion //Axis

		#region IsPreviewAxis
		private bool IsPreviewAxis {
			get {
				return this._isPreviewAxis;
			}
			set {
				this._isPreviewAxis = value;
			}
		}
		#endregion //IsPreviewAxis

		#region TickMarksPanel
		internal TickMarksPanel TickMarksPanel {
			get {
				return this._tickMarskPanel;
			}
			set {
				this._tickMarskPanel = value;
			}
		}
		#endregion //TickMarksPanel

		#region Pane
		internal Mark Pane {
			get {
				return this._pane;
			}
			set {
				this._pane = value;
			}
		}
		#endregion //Pane

		#region LabelsPanel
		internal LabelsPanel LabelsPanel {
			get {
				return this._labelsPanel;
			}
			set {
				this._labelsPanel = value;
			}
		}
		#endregion //LabelsPanel

		#region AxisEventsPanel
		internal AxisEventsPanel AxisEventsPanel {
			get {
				return this._axisEventsPanel;
			}
			set {
				this._axisEventsPanel = value;
			}
		}
		#endregion //AxisEventsPanel

        #endregion //Properties

        #region Base Class Overrides

        #region OnApplyTemplate
        /// <summary>
        /// Applies the control's visual tree. The OnApplyTemplate is called when the Template property changes or when template is bound to the control.
        /// </summary>
        public override void OnApplyTemplate( ) {
			base.OnApplyTemplate( );

			// Update the Pane element in the control
			this.Pane = this.GetTemplateChild( PaneElementName ) as Mark;
			if ( this.Axis != null && this.Axis.PaneStyle != null) {
				this.Pane.Style = this.Axis.PaneStyle;
			}

			// Update the TickMarks Panel
			if ( this.TickMarksPanel != null ) {
				// The old panel's children are cleared before the new template part replaces it,
				// so cached marks can be re-added to the new panel.
				this.TickMarksPanel.Children.Clear( );
			}
			this.TickMarksPanel = this.GetTemplateChild( TickMarksPanelElementName) as TickMarksPanel;
			if ( this.TickMarksPanel != null ) {
				this.TickMarksPanel.AxisPane = this;
			}
			
			// Update the Labels Panel
			if ( this.LabelsPanel != null ) {
				this.LabelsPanel.Children.Clear( );
			}
			this.LabelsPanel = this.GetTemplateChild( LabelsPanelElementName ) as LabelsPanel;
			if ( this.LabelsPanel != null ) {
				this.LabelsPanel.AxisPane = this;
			}

			// Update the AxisEvents Panel
			if ( this.AxisEventsPanel != null ) {
				this.AxisEventsPanel.Children.Clear( );
			}
			this.AxisEventsPanel = this.GetTemplateChild( AxisEventsPanelElementName ) as AxisEventsPanel;
			if ( this.AxisEventsPanel != null ) {
				this.AxisEventsPanel.AxisPane = this;
			}
                
			// Draws at once because the panels only now exist; before this, Draw* would
			// dereference null panels.
			this.ArrangeElements();
			
		}
		#endregion OnApplyTemplate
        #endregion //Base Class Overrides

        #region Methods

        #region Internal Methods

        #region ArrangeElements
		internal void ArrangeElements() {

			// Draw* methods read window limits and positions from the axis, so nothing is drawn
			// until it has a valid range.
			if ( this.Axis == null ||
				!this.Axis.IsValid ) {
				return;
			}

			this.DrawTickMarks();
			this.DrawLabels();
			this.DrawAxisEntries();
		}
		#endregion //ArrangeElements

		#region DrawTickMarks
		/// <summary>
		/// The panel is emptied and refilled on every call; only marks inside [WindowMinimum,
		/// WindowMaximum] are added, reused from the cache when the value repeats.
		/// </summary>
		internal void DrawTickMarks() {

			// clear the tick marks 
			this.TickMarksPanel.Children.Clear();

			// add minor tick marks
			if ( this.Axis.ShowMinorTickMarks ) {
				foreach ( double value in this.Axis.GetMinorTickMarkIntervals() ) {

					// don't create marks for values beyond the axis' min/max properties
					double markValue = value;
					if ( markValue < this.Axis.WindowMinimum || 
						markValue > this.Axis.WindowMaximum ) {
						continue;
					}

					Mark tickMark;
					// A cached mark is taken from the cleared panel before it is added again; the
					// style is reapplied in case the axis style has changed.
					if ( this._minorTickmarks.TryGetValue( markValue, out tickMark ) ) {
						this.TickMarksPanel.Children.Add( tickMark );
						if (this.Axis.MinorTickMarkStyle != null)
							tickMark.Style = this.Axis.MinorTickMarkStyle;
					}
					else {
						tickMark = new Mark();
						if (this.Axis.MinorTickMarkStyle != null)
							tickMark.Style = this.Axis.MinorTickMarkStyle;
						tickMark.MarkValue = markValue;
						this.TickMarksPanel.Children.Add( tickMark );
						// Cached marks are never evicted here, so the cache grows with every
						// distinct value seen until Clear is called.
						this._minorTickmarks[ markValue ] = tickMark;
					}
				}
			}
            

			// add major tick marks
			if ( this.Axis.ShowMajorTickMarks ) {
				foreach ( double value in this.Axis.GetMajorTickMarkIntervals() ) {

					// don't create marks for values beyond the axis' min/max properties
					double markValue = value;
					if ( markValue < this.Axis.WindowMinimum ||
						markValue > this.Axis.WindowMaximum ) {
						continue;
					}

					Mark tickMark;
					if ( this._majorTickmarks.TryGetValue( markValue, out tickMark ) ) {
						this.TickMarksPanel.Children.Add( tickMark );
						if (this.Axis.MajorTickMarkStyle != null)
							tickMark.Style = this.Axis.MajorTickMarkStyle;
					}
					else {
						tickMark = new Mark();
						if (this.Axis.MajorTickMarkStyle != null)
							tickMark.Style = this.Axis.MajorTickMarkStyle;
						tickMark.MarkValue = markValue;
						this.TickMarksPanel.Children.Add( tickMark );
						this._majorTickmarks[ markValue ] = tickMark;
					}
				}
			}
            
		}
		#endregion //DrawTickMarks

		#region DrawLabels
		internal void DrawLabels() {

			// Cleared before the ShowLabels check so that hiding labels also removes those already
			// shown.
			this.LabelsPanel.Children.Clear();

			// don't create labels for entries when the Labels are hidden
			if ( !this.Axis.ShowLabels )
				return;

			foreach ( double value in this.Axis.GetLabelIntervals() ) {

				// don't create labels for values beyond the axis' min/max properties
				double labelValue = value;
				if ( labelValue < this.Axis.WindowMinimum || 
					labelValue > this.Axis.WindowMaximum ) {
					continue;
				}

				object labelDisplayValue = labelValue;

				// Convert the double to a DateTime if the RangeAxis is a TimelineAxis
				if ( this.Axis.DataType == DataType.DateTime ) {
					// Date axes hold time as a double; the label displays the converted DateTime,
					// while LabelValue keeps the double for positioning.
					labelDisplayValue = DateTimeHelper.FromDouble( labelValue );
				}
				AxisLabel label;
				if ( this._labels.TryGetValue( labelValue, out label ) ) {
					// Properties are set again on reuse because format or style may have changed
					// since the label was cached.
					this.Axis.SetLabelProperties( label, labelDisplayValue );
					this.LabelsPanel.Children.Add( label );
				} else {

					label = new AxisLabel();
					this.Axis.SetLabelProperties( label, labelDisplayValue );
					label.LabelValue = labelValue;
					this.LabelsPanel.Children.Add( label );
					this._labels[ labelValue ] = label;
				}
			}
		}
		#endregion //DrawLabels

		#region DrawAxisEntries
		/// <summary>
		/// Collects an element for each visible entry that falls within the panel width, lets the
		/// panel swap its children to that set, then refreshes bindings on every kept element.
		/// </summary>
		void DrawAxisEntries() {
			IEnumerable<EventEntry> allEntries = this.Axis.VisibleEntries;
            List<EventControl> newLineElements = new List<EventControl>();
            List<EventControl> axisEntries = new List<EventControl>();
            // Shared out parameter; it is reset by each Add*Entry call before use.
            bool isNewCreated;
			if ( this.IsPreviewAxis ) {
				// create the axis entries for the preview axis
				foreach ( EventEntry entry in allEntries ) {
                    EventControl newElement = this.AddPreviewAxisEntry(entry, out isNewCreated);
					if ( newElement != null ) {
						if ( isNewCreated ) {
							newLineElements.Add( newElement );
						}
						axisEntries.Add( newElement );
					}
				}
			}
			else {
				// create the axis entries for the bound axis
				foreach ( EventEntry entry in allEntries ) {
                    EventControl newElement = this.AddAxisEntry(entry, out isNewCreated);
					if ( newElement != null ) {
						if ( isNewCreated ) {
							newLineElements.Add( newElement );
						}
						axisEntries.Add( newElement );
					}
				}
			}

			// remove any unneeded elements from one collection and add any needed elements to the other
			this.AxisEventsPanel.SwitchElements( axisEntries );

			// set the element properties
			foreach ( EventControl newElement in axisEntries ) {

				// create the tooltip
				SetToolTip( newElement, newElement.EventEntry );

				// bind the series
				newElement.EnsureSeriesUpdate( newElement.EventEntry );

				// bind the projection
				newElement.EnsureProjection( newElement.EventEntry );

				// bind the content
				newElement.EnsureContent( newElement.EventEntry );

				// set the fill and stroke
				if ( !this.IsPreviewAxis ) {
					// The original fill is saved once in ActualFill before any swap to HollowFill,
					// so later passes never overwrite it with the hollow fill.
					IActualFill actualFillElement = newElement as IActualFill;
					if ( actualFillElement != null ) {
						if ( actualFillElement.ActualFill == null ) {
							actualFillElement.ActualFill = newElement.Fill;
						}
						if ( newElement.EventEntry != null && newElement.EventEntry.HasTitle( ) ) {
							newElement.Fill = newElement.HollowFill;
						}
					}
				}
			}
		}
		#endregion //DrawAxisEntries

		#endregion //Internal Methods

		#region Private Methods

		#region AddAxisEntry
		/// <summary>
		/// Returns null when the entry lies wholly outside the panel; otherwise reuses or creates
		/// the entry's main-axis element and sets isNewCreated only when it created one.
		/// </summary>
		EventControl AddAxisEntry( EventEntry entry, out bool isNewCreated ) {

			// Get the element to display for the axis entry
			EventControl element = entry.Control;
			double left = this.Axis.GetWindowBasedPosition( entry.TimeValue );
			double width = this.AxisEventsPanel.ActualWidth;
			isNewCreated = false;

			if ( entry.IsSpan ) {
				double right = this.Axis.GetWindowBasedPosition( entry.EndTimeValue );

				// don't create the entry if it is outside of the axis panel region
				if ( right < 0 ||
					left > width ) {
					return null;
				}

				// create a new line element if needed
				if ( element == null ) {
					element = new EventSpan();
					isNewCreated = true;
				}

			}
			else {
				// don't create the entry if it is outside of the axis panel region
				if ( left < 0 ||
					left > width ) {
					return null;
				}

				// create a new line element if needed
				if ( element == null ) {
					element = new EventPoint();
					isNewCreated = true;
				}
			}

			// update the entry with it's assigned UI element
			entry.Control = element;
			element.EventEntry = entry;

			// initialize the element if it is new
			if ( isNewCreated ) {
				// Init runs only for new elements; reused ones are refreshed later through the
				// Ensure* calls in DrawAxisEntries.
				element.Init( element.EventEntry, this.Axis );
			}

			return element;
		}
		#endregion //AddAxisEntry

		#region AddPreviewAxisEntry
		/// <summary>
		/// Same rules as AddAxisEntry, but the element is stored in PreviewAxisEvent so the
		/// overview axis never takes over the main axis control.
		/// </summary>
		EventControl AddPreviewAxisEntry( EventEntry entry, out bool isNewCreated ) {

			// Get the line element to display for the axis entry on the preview axis
			EventControl element = entry.PreviewAxisEvent;
			isNewCreated = false;
			double left = this.Axis.GetWindowBasedPosition( entry.TimeValue );
			double width = this.AxisEventsPanel.ActualWidth;

			if ( entry.IsSpan ) {
				double right = this.Axis.GetWindowBasedPosition( entry.EndTimeValue );

				// don't create the entry if it is outside of the axis panel region
				if ( right < 0 ||
					left > width ) {
					return null;
				}

				// create a new line element if needed
				if ( element == null ) {
					element = new EventSpan();
					isNewCreated = true;
				}

			}
			else {
				// don't create the entry if it is outside of the axis panel region
				if ( left < 0 ||
					left > width ) {
					return null;
				}

				// create a new line element if needed
				if ( element == null ) {
					element = new EventPoint();
					isNewCreated = true;
				}
			}

			// update the entry with it's assigned UI element
			entry.PreviewAxisEvent = element;
			element.EventEntry = entry;

			// initialize the line element if it is new
			if ( isNewCreated ) {
				element.Init( element.EventEntry, this.Axis );
			}

			return element;
		}
		#endregion //AddPreviewAxisEntry

		#region SetToolTip
		private static void SetToolTip( FrameworkElement obj, EventEntry entry ) {

			// When the tooltip content is an element already parented to a ToolTip, it is detached
			// first so it can be shown again under this element's new tooltip.
			if ( entry.ToolTip != null ) {
				ClearTooltip( entry.ToolTip );
			}
			// Binds to the entry rather than copying the value, so later ToolTip changes on the
			// entry show through.
			obj.SetBinding( ToolTipService.ToolTipProperty, new Binding( "ToolTip" ) { Source = entry } );
		} 
		#endregion //SetToolTip

		#region ClearTooltip
		private static void ClearTooltip( object obj ) {

			FrameworkElement element = obj as FrameworkElement;
			if ( element != null && element.Parent != null ) {
				ToolTip toolTip = element.Parent as ToolTip;
				if ( toolTip != null ) {
					toolTip.Content = null;
				}
			}

		}
		#endregion //ClearTooltip

		#endregion // Private Methods

        /// <summary>
        /// Used by the parent timeline to clear the current display UI.
        /// </summary>
        internal void Clear( ) {
			// Only the caches are emptied; elements already in the panels stay until the next
			// Draw* call clears them.
			this._labels.Clear( );
			this._majorTickmarks.Clear( );
			this._minorTickmarks.Clear( );
		}

		#endregion // Methods

	}
}
