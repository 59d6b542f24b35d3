/*
 * Renders one timeline axis as a styled pane element plus three template panels holding tick
 * marks, labels and event controls. Setting Axis picks the event slot and styles the pane.
 * OnApplyTemplate then binds the template panels and calls ArrangeElements, which draws nothing
 * until an Axis is set and reports itself valid. Each draw pass empties its panel and refills it
 * with values from the axis that fall inside the window. Tick marks and labels are reused from
 * dictionaries keyed by axis value, and event controls are reused from fields on each EventEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// A control for Timeline axis pane.
	/// </summary>
	[TemplatePart(Name = TickMarksPanelElementName, Type = typeof(TickMarksPanel))]
	[TemplatePart(Name = PaneElementName, Type = typeof(Mark))]
	[TemplatePart(Name = LabelsPanelElementName, Type = typeof(LabelsPanel))]
	[TemplatePart(Name = AxisEventsPanelElementName, Type = typeof(AxisEventsPanel))]
	public class AxisPane : Control
	{
		#region Constants

		private const string TickMarksPanelElementName = "TickMarksPanelElement";
		private const string PaneElementName = "PaneElement";
		private const string LabelsPanelElementName = "LabelsPanelElement";
		private const string AxisEventsPanelElementName = "AxisEventsPanelElement";

		#endregion Constants

		#region Members

		private RangeAxis _axis;
		private bool _isPreviewAxis;
		private TickMarksPanel _tickMarskPanel;
		private Mark _pane;
		private LabelsPanel _labelsPanel;
		private AxisEventsPanel _axisEventsPanel;
		/// <summary>
		/// Caches keyed by exact double value: a control is reused only when the axis yields the
		/// identical double on a later pass. Entries whose values are no longer produced are pruned
		/// after each draw.
		/// </summary>
		private Dictionary<double, AxisLabel> _labels = new Dictionary<double, AxisLabel>();
		private Dictionary<double, Mark> _minorTickmarks = new Dictionary<double, Mark>();
		private Dictionary<double, Mark> _majorTickmarks = new Dictionary<double, Mark>();

		#endregion Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisPane" /> class.
		/// </summary>
		public AxisPane()
		{
			this.DefaultStyleKey = typeof(AxisPane);
		}

		#endregion Constructors

		#region Properties

		internal RangeAxis Axis
		{
			get { return _axis; }
			set 
			{
				_axis = value;
				// Chooses which EventEntry slot DrawAxisEntries uses: PreviewAxisEvent for a
				// preview axis, Control otherwise. An entry can therefore have one control on each
				// kind of axis.
				IsPreviewAxis = value is PreviewAxis;
				// Before the template is applied Pane is still null, so the style is only stored
				// on the axis here; OnApplyTemplate applies it once the pane exists.
				if (this.Pane != null && _axis != null && _axis.PaneStyle != null)
				    this.Pane.Style = _axis.PaneStyle;
			}
		}

		private bool IsPreviewAxis
		{
			get { return _isPreviewAxis; }
			set { _isPreviewAxis = value; }
		}

		internal TickMarksPanel TickMarksPanel
		{
			get { return _tickMarskPanel; }
			set { _tickMarskPanel = value; }
		}

		internal Mark Pane
		{
			get { return _pane; }
			set { _pane = value; }
		}

		internal LabelsPanel LabelsPanel
		{
			get { return _labelsPanel; }
			set { _labelsPanel = value; }
		}

		internal AxisEventsPanel AxisEventsPanel
		{
			get { return _axisEventsPanel; }
			set { _axisEventsPanel = value; }
		}

		#endregion Properties

		#region Base overrides

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.Pane = GetTemplateChild(PaneElementName) as Mark;
			if (this.Axis != null && this.Axis.PaneStyle != null)
				this.Pane.Style = this.Axis.PaneStyle;

			// Remove to free up child container.
			if (this.TickMarksPanel != null)
				this.TickMarksPanel.Children.Clear();

			this.TickMarksPanel = GetTemplateChild(TickMarksPanelElementName) as TickMarksPanel;
			// The back-reference is what TickMarksPanel.ArrangeOverride uses to reach the axis
			// when positioning marks, so a panel without it cannot lay out.
			if (this.TickMarksPanel != null) this.TickMarksPanel.AxisPane = this;

			// Remove to free up child container.
			if (this.LabelsPanel != null)
				this.LabelsPanel.Children.Clear();

			this.LabelsPanel = GetTemplateChild(LabelsPanelElementName) as LabelsPanel;
			if (this.LabelsPanel != null) this.LabelsPanel.AxisPane = this;

			// Remove to free up child container.
			if (this.AxisEventsPanel != null)
				this.AxisEventsPanel.Children.Clear();

			this.AxisEventsPanel = GetTemplateChild(AxisEventsPanelElementName) as AxisEventsPanel;
			if (this.AxisEventsPanel != null) this.AxisEventsPanel.AxisPane = this;

			// Draws at once so a template applied after the axis is already valid shows content
			// without waiting for another redraw call.
			ArrangeElements();
		}
		#endregion Base overrides

		#region Methods

		internal void ArrangeElements()
		{
			// An unset or invalid axis leaves the panels exactly as they were; no tick marks,
			// labels or events are cleared or added.
			if (this.Axis == null || !this.Axis.IsValid)
				return;
			DrawTickMarks();
			DrawLabels();
			DrawAxisEntries();
		}

		internal void DrawTickMarks()
		{
			HashSet<double> cached_majorTickMarks = new HashSet<double>();
			HashSet<double> cached_minorTickMarks = new HashSet<double>();

			// Minor and major marks share this one panel, and it is rebuilt on every pass. Cached
			// marks are reattached, so only values not seen on the last pass allocate new
			// controls.
			this.TickMarksPanel.Children.Clear();

			// When minor marks are turned off, their cache is neither used nor pruned, so the same
			// marks come back without being recreated if they are turned on again.
			if (Axis.ShowMinorTickMarks)
			{
				foreach (double minorTick in Axis.GetMinorTickMarkIntervals())
				{
					// Values outside WindowMinimum..WindowMaximum are skipped and never added to
					// the kept set. Their cached marks are removed by the prune step below.
					if (minorTick < Axis.WindowMinimum || minorTick > Axis.WindowMaximum)
						continue;

					cached_minorTickMarks.Add(minorTick);

					Mark minorTickmark;
					if (_minorTickmarks.TryGetValue(minorTick, out minorTickmark))
					{
						this.TickMarksPanel.Children.Add(minorTickmark);
						// The style is applied again on reuse so that a changed MinorTickMarkStyle
						// reaches marks created under the old style.
						if (Axis.MinorTickMarkStyle != null)
							((Control)minorTickmark).Style = Axis.MinorTickMarkStyle;
						continue;
					}

					cached_minorTickMarks.Add(minorTick);

					minorTickmark = new Mark();
					if (Axis.MinorTickMarkStyle != null)
						((Control)minorTickmark).Style = Axis.MinorTickMarkStyle;
					minorTickmark.MarkValue = minorTick;
					this.TickMarksPanel.Children.Add(minorTickmark);
					this._minorTickmarks[minorTick] = minorTickmark;
				}

				// Remove any old mark entries
				//
				foreach (double minorTick in _minorTickmarks.Keys.Except(cached_minorTickMarks).ToList())
					_minorTickmarks.Remove(minorTick);
			}

			if (Axis.ShowMajorTickMarks)
			{
				foreach (double majorTick in Axis.GetMajorTickMarkIntervals())
				{
					if (majorTick < Axis.WindowMinimum || majorTick > Axis.WindowMaximum)
						continue;

					cached_majorTickMarks.Add(majorTick);

					Mark majorTickmark;
					if (_majorTickmarks.TryGetValue(majorTick, out majorTickmark))
					{
						this.TickMarksPanel.Children.Add(majorTickmark);
						if (Axis.MajorTickMarkStyle != null)
							((Control)majorTickmark).Style = Axis.MajorTickMarkStyle;
						continue;
					}

					majorTickmark = new Mark();
					if (Axis.MajorTickMarkStyle != null)
						((Control)majorTickmark).Style = Axis.MajorTickMarkStyle;
					majorTickmark.MarkValue = majorTick;
					this.TickMarksPanel.Children.Add(majorTickmark);
					this._majorTickmarks[majorTick] = majorTickmark;
				}

				// Remove any old mark entries
				foreach (double majorTick in _majorTickmarks.Keys.Except(cached_majorTickMarks).ToList())
					_majorTickmarks.Remove(majorTick);
			}
		}

		internal void DrawLabels()
		{
			HashSet<double> cached_labels = new HashSet<double>();

			// Clear the existing labels
			this.LabelsPanel.Children.Clear();

			// The panel is cleared before this check, so turning labels off empties the panel
			// while leaving the _labels cache intact.
			if (!Axis.ShowLabels)
				return;

			foreach (double label in Axis.GetLabelIntervals())
			{
				if (label < Axis.WindowMinimum || label > Axis.WindowMaximum)
					continue;

				object labelValue = label;

				// On DateTime axes SetLabelProperties receives a converted DateTime for display,
				// while LabelValue below keeps the raw double that LabelsPanel uses for
				// positioning.
				if (Axis.DataType == DataType.DateTime)
					labelValue = DateTimeHelper.FromDouble(label);

				cached_labels.Add(label);

				AxisLabel axisLabel;
				if (_labels.TryGetValue(label, out axisLabel))
				{
					// Properties are set again on reused labels so formatting changes on the axis
					// reach them.
					Axis.SetLabelProperties(axisLabel, labelValue);
					this.LabelsPanel.Children.Add(axisLabel);
					continue;
				}

				axisLabel = new AxisLabel();
				Axis.SetLabelProperties(axisLabel, labelValue);
				axisLabel.LabelValue = label;
				this.LabelsPanel.Children.Add(axisLabel);
				_labels[label] = axisLabel;
			}

			// Remove any old label cache entries.
			//
			foreach (double label in _labels.Keys.Except(cached_labels).ToList())
				_labels.Remove(label);
		}

		private void DrawAxisEntries()
		{
			// VisibleEntries is read once per pass and each entry is tested against the panel
			// width by the Add methods. Entries that fail the test get no control in the list
			// handed to SwitchElements.
			IEnumerable<EventEntry> visibleEntries = Axis.VisibleEntries;
			List<EventControl> createdEvents = new List<EventControl>();
			List<EventControl> axisEntries = new List<EventControl>();

			// we're re-using the control if possible. This is a change since you can have the
			// same event added multiple times on different axis', but that's not a 
			// a real scenario that we need to support currently (although it wouldn't
			// be hard to change)

			bool localCreated;
			if (IsPreviewAxis)
			{
				foreach (EventEntry entry in visibleEntries)
				{
					EventControl eventControl = AddPreviewAxisEntry(entry, out localCreated);

					if (eventControl != null)
					{
						if (localCreated)
							createdEvents.Add(eventControl);

						axisEntries.Add(eventControl);
					}
				}
			}
			else
			{
				foreach (EventEntry entry in visibleEntries)
				{
					EventControl eventControl = AddAxisEntry(entry, out localCreated);

					if (eventControl != null)
					{
						if (localCreated)
							createdEvents.Add(eventControl);

						axisEntries.Add(eventControl);
					}
				}
			}

			// synchronize the current set with the new set
			this.AxisEventsPanel.SwitchElements(axisEntries);

			// all the entries need to be initialized
			foreach (EventControl control in axisEntries)
			{
				// Runs for reused controls too, so tooltip, series, projection and content always
				// follow the entry's current state.
				SetToolTip(control, control.EventEntry);
				control.EnsureSeriesUpdate(control.EventEntry);
				control.EnsureProjection(control.EventEntry);
				control.EnsureContent(control.EventEntry);

				if (!IsPreviewAxis)
				{
					// ActualFill is captured only while still null, so the first Fill is kept even
					// after a later pass swaps Fill for HollowFill on entries with a title.
					IActualFill actualFill = control as IActualFill;

					if (actualFill != null)
					{
						if (actualFill.ActualFill == null)
							actualFill.ActualFill = control.Fill;

						if (control.EventEntry != null && control.EventEntry.HasTitle())
							control.Fill = control.HollowFill;
					}
				}
			}
		}

		private EventControl AddAxisEntry(EventEntry entry, out bool isNewCreated)
		{
			EventControl evt = entry.Control;
			// Positions are window-relative and are compared with 0 and the events panel's
			// ActualWidth. For example, with a width of 500, a point at 520 or -3 gets no control.
			double eventEntryLoc = Axis.GetWindowBasedPosition(entry.TimeValue);
			double axisWidth = this.AxisEventsPanel.ActualWidth;

			isNewCreated = false;
			if (entry.IsSpan)
			{
				// A span is dropped only when it ends before the left edge or starts past the
				// right edge. A span from -50 to 40 stays because part of it is visible.
				if (Axis.GetWindowBasedPosition(entry.EndTimeValue) < 0 ||
					eventEntryLoc > axisWidth)
				{
					return null;
				}

				if (evt == null)
				{
					evt = new EventSpan();
					isNewCreated = true;
				}
			}
			else
			{
				if (eventEntryLoc < 0 || eventEntryLoc > axisWidth)
				{
					return null;
				}

				if (evt == null)
				{
					evt = new EventPoint();
					isNewCreated = true;
				}
			}

			// Stores the control on the entry so the next pass reuses it instead of allocating a
			// new one.
			entry.Control = evt;
			evt.EventEntry = entry;

			// Init runs only for controls created in this call; reused controls already hold the
			// entry and axis.
			if (isNewCreated)
				evt.Init(evt.EventEntry, this.Axis);

			return evt;
		}

		private EventControl AddPreviewAxisEntry(EventEntry entry, out bool isNewCreated)
		{
			// Same visibility rules and reuse as AddAxisEntry, but the control is kept in
			// PreviewAxisEvent, so preview and main axes never share an EventControl.
			EventControl evt = entry.PreviewAxisEvent;		

			isNewCreated = false;

			double eventEntryLoc = Axis.GetWindowBasedPosition(entry.TimeValue);
			double axisWidth = this.AxisEventsPanel.ActualWidth;

			if (entry.IsSpan)
			{
				if (Axis.GetWindowBasedPosition(entry.EndTimeValue) < 0 ||
					eventEntryLoc > axisWidth)
				{
					return null;
				}

				if (evt == null)
				{
					evt = new EventSpan();
					isNewCreated = true;
				}
			}
			else
			{
				if (eventEntryLoc < 0 || eventEntryLoc > axisWidth)
				{
					return null;
				}

				if (evt == null)
				{
					evt = new EventPoint();
					isNewCreated = true;
				}
			}

			entry.PreviewAxisEvent = evt;
			evt.EventEntry = entry;

			if (isNewCreated)
				evt.Init(evt.EventEntry, this.Axis);

			return evt;
		}

		private static void SetToolTip(FrameworkElement obj, EventEntry entry)
		{
			// clear the current tool tip
			if (entry.ToolTip != null)
				ClearTooltip(entry.ToolTip);

			// Binding to the entry's ToolTip property with the entry as Source means later changes
			// to that property update the tooltip without a redraw.
			obj.SetBinding(ToolTipService.ToolTipProperty,
				new Binding("ToolTip") { Source = entry });
		}

		private static void ClearTooltip(object obj)
		{
			// Empties the ToolTip that currently hosts the element. A WPF element can have only
			// one parent, so this frees it to be shown by the new binding.
			FrameworkElement element = obj as FrameworkElement;
			if (element != null && element.Parent != null)
			{
				ToolTip tooltip = element.Parent as ToolTip;
				if (tooltip != null)
					tooltip.Content = null;
			}
		}

		internal void Clear()
		{
			// Only the caches are emptied; panel children stay until the next draw pass, which
			// then creates fresh marks and labels.
			_labels.Clear();
			_majorTickmarks.Clear();
			_minorTickmarks.Clear();
		}

		#endregion Methods
	}
}
