using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Synetors;
using Synetors.Controls.Timelines.AutomationPeers;
using Synetors.Themes;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Timelines
{
	#region XamTimeline Class
	/// <summary>
	///	Displays a timeline with major events indicated on the timeline.
	/// </summary>
	[StyleTypedProperty(Property = "EventDetailsBottomStyle", StyleTargetType = typeof(EventDetails))]
	[StyleTypedProperty(Property = "EventDetailsTopStyle", StyleTargetType = typeof(EventDetails))]
	[StyleTypedProperty(Property = "EventPointStyle", StyleTargetType = typeof(EventPoint))]
	[StyleTypedProperty(Property = "EventSpanBottomStyle", StyleTargetType = typeof(EventSpan))]
	[StyleTypedProperty(Property = "EventSpanTopStyle", StyleTargetType = typeof(EventSpan))]
	[StyleTypedProperty(Property = "EventTitleBottomStyle", StyleTargetType = typeof(EventTitle))]
	[StyleTypedProperty(Property = "EventTitleTopStyle", StyleTargetType = typeof(EventTitle))]
	[StyleTypedProperty(Property = "LegendStyle", StyleTargetType = typeof(TimelineLegend))]
	[StyleTypedProperty(Property = "MessageControlStyle", StyleTargetType = typeof(MessageControl))]
	[StyleTypedProperty(Property = "SceneStyle", StyleTargetType = typeof(Scene))]
	[StyleTypedProperty(Property = "TitleStyle", StyleTargetType = typeof(Title))]
	[StyleTypedProperty(Property = "ZoombarStyle", StyleTargetType = typeof(XamZoombar))]
	[TemplatePart(Name = LegendElementName, Type = typeof(TimelineLegend))]
	[TemplatePart(Name = SceneElementName, Type = typeof(Scene))]
	[TemplatePart(Name = DetailsPaneElementName, Type = typeof(Canvas))]
	[TemplatePart(Name = ZoombarPanelElementName, Type = typeof(Panel))]
	[TemplatePart(Name = MessageControlElementName, Type = typeof(MessageControl))]
	[UltraLicense("XamTimeline", UltraLicenseAttribute.WpfProductType.Portable)]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	public class XamTimeline : InteractiveControl
	{
		private const string LegendElementName = "LegendElement";
		private const string SceneElementName = "SceneElement";
		private const string DetailsPaneElementName = "DetailsPaneElement";
		private const string ZoombarPanelElementName = "ZoombarPanelElement";
		private const string MessageControlElementName = "MessageControlElement";
		private const int VerticalPreviewMargin = 2;
		private const int DefaultZoombarHeight = 70; //XamZoombar.HeightProperty default value is actually NaN

		#region DependencyProperties

		/// <summary>
		///	Identifies the <see cref="Axis"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty AxisProperty =
			DependencyProperty.Register("Axis",
				typeof(TimelineAxis),
				typeof(XamTimeline),
				new PropertyMetadata(null, OnAxisPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="PreviewAxis"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty PreviewAxisProperty =
			DependencyProperty.Register("PreviewAxis",
				typeof(PreviewAxis),
				typeof(XamTimeline),
				new PropertyMetadata(null, OnPreviewAxisChanged));

		/// <summary>
		///	Identifies the <see cref="Series"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty SeriesProperty =
			DependencyProperty.Register("Series",
				typeof(TimelineSeriesCollection),
				typeof(XamTimeline),
				new PropertyMetadata(null, OnSeriesChanged));

		/// <summary>
		///	Identifies the <see cref="Title"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title",
				typeof(object),
				typeof(XamTimeline),
				null);

		/// <summary>
		///	Identifies the <see cref="TitleStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty TitleStyleProperty =
			DependencyProperty.Register("TitleStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				null);

		/// <summary>
		///	Identifies the <see cref="LegendStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty LegendStyleProperty =
			DependencyProperty.Register("LegendStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(null, OnLegendStyleChanged));

		/// <summary>
		///	Identifies the <see cref="LegendTitle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty LegendTitleProperty =
			DependencyProperty.Register("LegendTitle",
				typeof(object),
				typeof(XamTimeline),
				null);

		/// <summary>
		///	Identifies the <see cref="ZoombarStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty ZoombarStyleProperty =
			DependencyProperty.Register("ZoombarStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(null, OnZoombarStyleChanged));

		/// <summary>
		///	Identifies the <see cref="SceneStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty SceneStyleProperty =
			DependencyProperty.Register("SceneStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				null);

		/// <summary>
		///	Identifies the <see cref="MessageControlStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty MessageControlStyleProperty =
			DependencyProperty.Register("MessageControlStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				null);

		/// <summary>
		///	Identifies the <see cref="EventTitleTopStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventTitleTopStyleProperty =
			DependencyProperty.Register("EventTitleTopStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(OnEntryStylePropertyChanged));

		/// <summary>
		///	Identifies the <see cref="EventTitleBottomStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventTitleBottomStyleProperty =
			DependencyProperty.Register("EventTitleBottomStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(OnEntryStylePropertyChanged));

		/// <summary>
		///	Identifies the <see cref="EventSpanTopStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventSpanTopStyleProperty =
			DependencyProperty.Register("EventSpanTopStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(OnEntryStylePropertyChanged));

		/// <summary>
		///	Identifies the <see cref="EventSpanBottomStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventSpanBottomStyleProperty =
			DependencyProperty.Register("EventSpanBottomStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(OnEntryStylePropertyChanged));

		/// <summary>
		///	Identifies the <see cref="EventDetailsBottomStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventDetailsBottomStyleProperty =
			DependencyProperty.Register("EventDetailsBottomStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(OnEntryStylePropertyChanged));

		/// <summary>
		///	Identifies the <see cref="EventDetailsTopStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventDetailsTopStyleProperty =
			DependencyProperty.Register("EventDetailsTopStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(OnEntryStylePropertyChanged));

		/// <summary>
		///	Identifies the <see cref="EventPointStyle"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventPointStyleProperty =
			DependencyProperty.Register("EventPointStyle",
				typeof(System.Windows.Style),
				typeof(XamTimeline),
				new PropertyMetadata(OnEntryStylePropertyChanged));

		/// <summary>
		///	Identifies the <see cref="EventTitleLayoutSettings"/> dependency property.
		/// </summary>
		/// <value>
		/// This static field defines a <see cref="DependencyProperty"/> that allows the properties of this type 
		/// to be bound, or get their value from a <see cref="Style"/>.
		/// </value>
		public static readonly DependencyProperty EventTitleLayoutSettingsProperty =
			DependencyProperty.Register("EventTitleLayoutSettings",
				typeof(EventTitleLayoutSettings),
				typeof(XamTimeline),
				new PropertyMetadata(null, OnEventTitleLayoutSettingsChanged));

		#endregion //DependencyProperties

		#region Member Variables

		private XamZoombar _zoombar;
		private int _initialized;
		private Scene _scene;
		private Canvas _detailsCanvas;
		private TimelineLegend _legend;
		private Panel _zoombarPanel;
		private MessageControl _messageControl;
		private bool _exceptionOccurred;

		#endregion //MemberVariables

		#region Constructor

		/// <summary>
		///	Instantiates a <see cref="XamTimeline"/>.
		/// </summary>
		public XamTimeline()
		{			
			DefaultStyleKey = typeof(XamTimeline);
			// The dragging tool is registered before the license check and before any property is
			// set.
			this.MouseDownTools.Add( new DraggingTool( this ) );
            Synetors.Windows.Utilities.ValidateLicense(typeof(XamTimeline), this);           
			// Starts the initialization counter at 1; OnApplyTemplate brings it back to zero.
			Initialized = false;
			Series = new TimelineSeriesCollection();
			this.EventTitleLayoutSettings = new EventTitleLayoutSettings();
			this.PreviewAxis = new PreviewAxis();
		}

		static XamTimeline()
		{
			ThemeManager.RegisterControl(typeof(XamTimeline));
		}
		#endregion //Constructor

		#region Public Properties

		#region Axis

		/// <summary>
		/// Identifies the <see cref="TimelineAxis"/> dependency property.
		/// </summary>
		/// <value>
		/// The identifier for the <see cref="Axis"/> dependency property
		/// </value>
		/// <returns>
		/// The Identifier of the <see cref="TimelineAxis"/> dependency property.
		/// </returns>
		/// <seealso cref="Axis"/>
		/// <remarks>
		/// <para class="body">
		/// The following table shows the initial property value for a <see cref="TimelineAxis"/> instance.
		/// </para>
		/// <para class="body">
		/// Initial Property Values
		/// <list Type="Table">
		/// <listheader>
		/// <term>Property</term>
		/// <description>Initial Value</description>
		/// </listheader>
		/// <item>
		/// <term>ScrollPosition</term>
		/// <description>0</description>
		/// </item>
		/// <item>
		/// <term>ScrollScale</term>
		/// <description>1</description>
		/// </item>
		/// <item>
		/// <term>Visibility</term>
		/// <description>Visible</description>
		/// </item>
		/// </list></para>
		/// </remarks>

		public TimelineAxis Axis
		{
			get
			{
				return (TimelineAxis)this.GetValue(AxisProperty);
			}
			set
			{
				this.SetValue(AxisProperty, value);
			}
		}

		private static void OnAxisPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamTimeline timeline = (XamTimeline)d;
			timeline.OnAxisPropertyChanged((TimelineAxis)e.NewValue, e.OldValue as TimelineAxis);
		}

		private void OnAxisPropertyChanged(TimelineAxis newAxis, TimelineAxis oldAxis)
		{
			// A detached axis must lose its back-reference so it stops driving this control.
			if (oldAxis != null)
				oldAxis.Timeline = null;

			if (newAxis == null)
				return;

			if (this.PreviewAxis != null)
				this.PreviewAxis.SetAxisBindings(newAxis);
			newAxis.Timeline = this;
			// Property updates stay suspended while validation and the zoombar sync run, so
			// intermediate axis changes do not trigger layout; they are re-enabled before the
			// preview axis is arranged.
			newAxis.SuspendPropertyUpdates = true;
			if (Initialized)
			{
				ValidateData();
				if (!ExceptionOccured)
				{
					if (this.Scene != null)
						this.Scene.Axis = newAxis;

					// The temporary false makes Zoombar_ZoomChanged return early, so pushing the
					// new axis's scale and scroll into the zoombar range does not echo back and
					// overwrite that same axis. The matching true below restores the previous
					// count.
					Initialized = false;
					if (Zoombar != null)
						Zoombar.Range.FromScaleScroll(newAxis.ScrollScale, newAxis.ScrollPosition);
					Initialized = true;
				}
			}
			newAxis.SuspendPropertyUpdates = false;
			if (this.PreviewAxis != null)
				this.PreviewAxis.ArrangeElements();
		}
		#endregion Axis

		#region PreviewAxis
		/// <summary>
		/// Identifies the <see cref="PreviewAxis"/> property.
		/// </summary>
		/// <value>
		/// Identifier for the <see cref="PreviewAxis"/> dependency property.
		/// </value>
		/// <seealso cref="PreviewAxis"/>
		/// <remarks>
		/// <para class="body">
		/// The following table shows the initial property value for a <see cref="PreviewAxis"/> instance.
		/// </para>
		/// <para class="body">
		/// Initial Property Values
		/// <list Type="Table">
		/// <listheader>
		/// <term>Property</term>
		/// <description>Initial Value</description>
		/// </listheader>
		/// <item>
		/// <term>AxisPane</term>
		/// <description>null</description>
		/// </item>
		/// <item>
		/// <term>AxisRenderer</term>
		/// <description><see cref="T:Synetors.Controls.Charts.AxisRenderer" /></description>
		/// </item>
		/// <item>
		/// <term>IsTickmarkVisible</term>
		/// <description>true</description>
		/// </item>
		/// <item>
		/// <term>LabelMaximumLength</term>
		/// <description>0</description>
		/// </item>
		/// <item>
		/// <term>LabelRotationAngle</term>
		/// <description>0</description>
		/// </item>
		/// <item>
		/// <term>LabelSettings</term>
		/// <description><see cref="T:Synetors.Controls.Charts.AxisLabelSettings" /></description>
		/// </item>
		/// <item>
		/// <term>MinimumSegmentSize</term>
		/// <description>10</description>
		/// </item>
		/// <item>
		/// <term>PanUnit</term>
		/// <description>1 if <see cref="Synetors.Controls.Charts.AxisRange.IsUsingOnlySpecifiedBoundaries" /> is true, <see cref="Synetors.Controls.Charts.AxisRange.ActualViewMinimum" /> - <see cref="Synetors.Controls.Charts.AxisRange.ActualViewMaximum" /> otherwise.</description>
		/// </item>
		/// <item>
		/// <term>Range</term>
		/// <description><see cref="Synetors.Controls.Charts.AxisRange" /></description>
		/// </item>
		/// <item>
		/// <term>Visibility</term>
		/// <description>Visible</description>
		/// </item>
		/// </list></para>
		/// </remarks>

		public PreviewAxis PreviewAxis
		{
			get
			{
				return (PreviewAxis)this.GetValue(PreviewAxisProperty);
			}
			set
			{
				this.SetValue(PreviewAxisProperty, value);
			}
		}

		private static void OnPreviewAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamTimeline)d).OnPreviewAxisChanged((PreviewAxis)e.OldValue, (PreviewAxis)e.NewValue);
		}

		private void OnPreviewAxisChanged(PreviewAxis oldValue, PreviewAxis newValue)
		{
			if (newValue == null)
				return;
			newValue.Timeline = this;
			if (Zoombar != null)
				Zoombar.HorizontalPreviewContent = newValue;
			if (this.Axis != null)
				newValue.SetAxisBindings(this.Axis);
			newValue.ArrangeElements();
		}
		#endregion //PreviewAxis
		
		#region Series

		/// <summary>
		///	Gets or sets the <see cref="XamTimeline"/> collection of <see cref="TimelineSeries"/>
		/// </summary>
		/// <value>
		/// This property returns/accepts a <see cref="TimelineSeriesCollection"/>
		/// </value>
		public TimelineSeriesCollection Series
		{
			get
			{
				return (TimelineSeriesCollection)this.GetValue(SeriesProperty);
			}
			set
			{
				this.SetValue(SeriesProperty, value);
			}
		}

		private static void OnSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamTimeline)d).OnSeriesChanged((TimelineSeriesCollection)e.OldValue, (TimelineSeriesCollection)e.NewValue);
		}

		/// <summary>
		/// Called when the <see cref="Series"/> collection is replaced.
		/// </summary>
		/// <param name="oldValue">The collection replaced</param>
		/// <param name="newValue">The new collection</param>
		protected virtual void OnSeriesChanged(TimelineSeriesCollection oldValue, TimelineSeriesCollection newValue)
		{
			if (oldValue != null)
			{
				// The handler comes off the old collection before its series are removed, so a
				// replaced collection can no longer re-layout this control.
				oldValue.CollectionChanged -= this.Series_CollectionChanged;
				RemoveSeriesFromVisualTree(oldValue);
			}

			if (newValue != null)
			{
				newValue.Timeline = this;
				AddSeriesToVisualTree(newValue);
				newValue.CollectionChanged += this.Series_CollectionChanged;
			}

			ArrangeElements();
		}

		/// <summary>
		/// Handles notification of collection changes for the series collection
		/// </summary>
		/// <param name="sender">the series collection</param>
		/// <param name="e">the collection change info</param>
		private void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Add and Replace both attach the new items, and Remove and Replace both detach the
			// old ones, which is why this needs two switches. Reset removes every TimelineSeries
			// in the panel, because a Reset carries no OldItems.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Replace:
					AddSeriesToVisualTree(e.NewItems);
					foreach (TimelineSeries series in e.NewItems)
						series.Timeline = this;
					break;
				default:
					break;
			}

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Replace:
					RemoveSeriesFromVisualTree(e.OldItems);
					break;
				case NotifyCollectionChangedAction.Reset:
					ClearSeriesFromVisualTree();
					break;
				default:
					break;
			}

			ArrangeElements();
		}

		private void AddSeriesToVisualTree(System.Collections.IList newSeries)
		{
			if (ZoombarPanel == null || newSeries == null)
				return;

			foreach (TimelineSeries series in newSeries)
				if (series.Parent == null)
					ZoombarPanel.Children.Add(series);
		}

		private void RemoveSeriesFromVisualTree(System.Collections.IList oldSeries)
		{
			if (ZoombarPanel == null || oldSeries == null)
				return;

			foreach (TimelineSeries series in oldSeries)
				ZoombarPanel.Children.Remove(series);
		}

		private void ClearSeriesFromVisualTree()
		{
			if (ZoombarPanel == null)
				return;

			// Goes backwards so RemoveAt does not shift the indexes still to be visited; children
			// other than series, such as the zoombar, are kept.
			for (int i = ZoombarPanel.Children.Count - 1; i >= 0; i--)
			{
				TimelineSeries series = ZoombarPanel.Children[i] as TimelineSeries;
				if (series != null)
					ZoombarPanel.Children.RemoveAt(i);
			}
		}
		#endregion //Series

		#region Title

		/// <summary>
		///	Gets or sets the XamTimeline title element
		/// </summary>
		///	<remarks>
		///	<para class="textindent">
		/// The <b>Title</b> property value can be set to either a UIElement, or to arbitrary content. When a UIElement is set as the <b>Title</b>
		/// property's value, the title is displayed as is without any styling. When non-UIElement content is set as the <b>Title</b>
		/// property's value, the title is "wrapped" with an instance of the ContentControl class. The ContentControl instance
		/// is used to display the non-UIElement content, the Content property of the ContentControl instance is set to
		/// the value of the Title property and the DataContext property of the ContentControl is set to reference the XamTimeline instance.
		/// </para>
		///	</remarks>
		/// <value>
		/// This property accepts and returns an <see cref="UIElement"/> or an arbitrary content.
		/// </value>
		[TypeConverter(typeof(Synetors.ObjectConverter))]
		public object Title
		{
			get
			{
				return this.GetValue(TitleProperty);
			}
			set
			{
				this.SetValue(TitleProperty, value);
			}
		}
		#endregion // Title
		#region TitleStyle

		/// <summary>
		///	Gets or sets the value of the <see cref="Title"/>'s <see cref="System.Windows.Style"/>.
		/// </summary>
		/// <value>
		/// This property accepts and returns a value of type <see cref="System.Windows.Style"/>.
		/// </value>
		/// <seealso cref="Title"/>
		/// <remarks>
		/// The valid TargetType for the Style is <see cref="Title"/>
		/// </remarks>
		public Style TitleStyle
		{
			get
			{
				return (Style)this.GetValue(TitleStyleProperty);
			}
			set
			{
				this.SetValue(TitleStyleProperty, value);
			}
		}
		#endregion // TitleStyle
		#region LegendStyle
		/// <summary>
		/// Gets or sets the Style used to display the <see cref="TimelineLegend"/>.
		/// </summary>
		/// <value>
		/// The style applied to the <see cref="TimelineLegend"/> contained with the <see cref="XamTimeline"/>.
		/// </value>
		public Style LegendStyle
		{
			get
			{
				return (Style)this.GetValue(LegendStyleProperty);
			}
			set
			{
				this.SetValue(LegendStyleProperty, value);
			}
		}

		private static void OnLegendStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamTimeline)d).OnLegendStyleChanged((System.Windows.Style)e.OldValue, (System.Windows.Style)e.NewValue);
		}

		private void OnLegendStyleChanged(System.Windows.Style oldValue, System.Windows.Style newValue)
		{
			if (this.Legend != null)
			{
				if (newValue != null)
					this.Legend.Style = newValue;
				else
					this.Legend.ClearValue(FrameworkElement.StyleProperty);
			}
		}
		#endregion
		#region LegendTitle
		/// <summary>
		/// Gets or sets the Title used to describe series.
		/// </summary>
		/// <value>
		/// The content used as the title of the legend of the <see cref="XamTimeline"/>.
		/// </value>
		[TypeConverter(typeof(Synetors.ObjectConverter))]
		public object LegendTitle
		{
			get
			{
				return this.GetValue(LegendTitleProperty);
			}
			set
			{
				this.SetValue(LegendTitleProperty, value);
			}
		}
		#endregion // LegendTitle
		#region ZoombarStyle
		/// <summary>
		/// Gets or sets the Style used to display the <see cref="XamZoombar"/>
		/// </summary>
		/// <value>
		/// The style applied to the <see cref="XamZoombar"/> contained with the <see cref="XamTimeline"/>.
		/// </value>
		public Style ZoombarStyle
		{
			get
			{
				return (Style)this.GetValue(ZoombarStyleProperty);
			}
			set
			{
				this.SetValue(ZoombarStyleProperty, value);
			}
		}

		private static void OnZoombarStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamTimeline)d).OnZoombarStyleChanged((System.Windows.Style)e.OldValue, (System.Windows.Style)e.NewValue);
		}

		private void OnZoombarStyleChanged(System.Windows.Style oldValue, System.Windows.Style newValue)
		{
			if (this.Zoombar != null)
			{
				//Clear the preview content while the Style changes and restore it afterwards.
				this.Zoombar.HorizontalPreviewContent = null;
				if (ZoombarStyle != null)
					Zoombar.Style = this.ZoombarStyle;
				else
					Zoombar.ClearValue(FrameworkElement.StyleProperty);
				this.Zoombar.HorizontalPreviewContent = this.PreviewAxis;
					
				ZoombarPanel.Visibility = Zoombar.Visibility;
				// Falls back to 70 because the zoombar's Height defaults to NaN, which would not
				// size the panel.
				ZoombarPanel.Height = DefaultZoombarHeight;
				// With no explicit height, AddZoombar leaves the panel as it is, while this path
				// always resets it to the default first.
				if (! Double.IsNaN(Zoombar.Height))
					ZoombarPanel.Height = Zoombar.Height;
			}
		}
		#endregion //ZoombarStyle
		#region SceneStyle
		/// <summary>
		/// Gets or sets the Style used to display the <see cref="Scene"/>.
		/// </summary>
		/// <value>
		/// The style applied to the <see cref="Scene"/> contained with the <see cref="XamTimeline"/>.
		/// </value>
		public Style SceneStyle
		{
			get
			{
				return (Style)this.GetValue(SceneStyleProperty);
			}
			set
			{
				this.SetValue(SceneStyleProperty, value);
			}
		}
		#endregion
		#region MessageControlStyle
		/// <summary>
		/// Gets or sets the Style used to display the <see cref="MessageControl"/>.
		/// </summary>
		/// <value>
		/// The style applied to the <see cref="MessageControl"/> contained with the <see cref="XamTimeline"/>.
		/// </value>
		public Style MessageControlStyle
		{
			get
			{
				return (Style)this.GetValue(MessageControlStyleProperty);
			}
			set
			{
				this.SetValue(MessageControlStyleProperty, value);
			}
		}

		#endregion
		#region EventTitleTopStyle
		/// <summary>
		/// Gets or sets the Style used to display the Top <see cref="TimelineSeries"/> that are of type <see cref="EventTitle"/>.
		/// </summary>
		/// <value>
		/// The style applied to an instance of type <see cref="EventTitle"/>.
		/// </value>
		public Style EventTitleTopStyle
		{
			get
			{
				return (Style)this.GetValue(EventTitleTopStyleProperty);
			}
			set
			{
				this.SetValue(EventTitleTopStyleProperty, value);
			}
		}
		#endregion
		#region EventTitleBottomStyle
		/// <summary>
		/// Gets or sets the Style used to display the Bottom <see cref="TimelineSeries"/> that are of type <see cref="EventTitle"/>.
		/// </summary>
		/// <value>
		/// The style applied to an instance of type <see cref="EventTitle"/>.
		/// </value>
		public Style EventTitleBottomStyle
		{
			get
			{
				return (Style)this.GetValue(EventTitleBottomStyleProperty);
			}
			set
			{
				this.SetValue(EventTitleBottomStyleProperty, value);
			}
		}
		#endregion
		#region EventSpanTopStyle
		/// <summary>
		/// Gets or sets the Style used to display the Top <see cref="TimelineSeries"/> that are of type <see cref="EventSpan"/>.
		/// </summary>
		/// <value>
		/// The style applied to an instance of type <see cref="EventSpan"/>.
		/// </value>
		public Style EventSpanTopStyle
		{
			get
			{
				return (Style)this.GetValue(EventSpanTopStyleProperty);
			}
			set
			{
				this.SetValue(EventSpanTopStyleProperty, value);
			}
		}
		#endregion
		#region EventSpanBottomStyle
		/// <summary>
		/// Gets or sets the Style used to display the Bottom <see cref="TimelineSeries"/> that are of type <see cref="EventSpan"/>.
		/// </summary>
		/// <value>
		/// The style applied to an instance of type <see cref="EventSpan"/>.
		/// </value>
		public Style EventSpanBottomStyle
		{
			get
			{
				return (Style)this.GetValue(EventSpanBottomStyleProperty);
			}
			set
			{
				this.SetValue(EventSpanBottomStyleProperty, value);
			}
		}
		#endregion
		#region EventDetailsBottomStyle
		/// <summary>
		/// Gets or sets the Style used to display the Bottom <see cref="TimelineSeries"/> <see cref="EventDetails"/>.
		/// </summary>
		/// <value>
		/// The style applied to an instance of type <see cref="EventDetails"/>.
		/// </value>
		public Style EventDetailsBottomStyle
		{
			get
			{
				return (Style)this.GetValue(EventDetailsBottomStyleProperty);
			}
			set
			{
				this.SetValue(EventDetailsBottomStyleProperty, value);
			}
		}
		#endregion
		#region EventDetailsTopStyle
		/// <summary>
		/// Gets or sets the Style used to display the Top <see cref="TimelineSeries"/> <see cref="EventDetails"/>.
		/// </summary>
		/// <value>
		/// The style applied to an instance of type <see cref="EventDetails"/>.
		/// </value>
		public Style EventDetailsTopStyle
		{
			get
			{
				return (Style)this.GetValue(EventDetailsTopStyleProperty);
			}
			set
			{
				this.SetValue(EventDetailsTopStyleProperty, value);
			}
		}
		#endregion
		#region EventPointStyle
		/// <summary>
		/// Gets or sets the Style used to display the <see cref="TimelineSeries"/> that are of type <see cref="EventPoint"/>.
		/// </summary>
		/// <value>
		/// The style applied to an instance of type <see cref="EventPoint"/>.
		/// </value>
		public Style EventPointStyle
		{
			get
			{
				return (Style)this.GetValue(EventPointStyleProperty);
			}
			set
			{
				this.SetValue(EventPointStyleProperty, value);
			}
		}
		#endregion

		#region EventTitleLayoutSettings
		/// <summary>
		/// Gets or sets the layout settings used by the <see cref="EventTitle"/> and the <see cref="EventDetails"/>.
		/// </summary>
		/// <seealso cref="EventDetails.PreferredPosition"/>
		/// <seealso cref="EventDetails.Offset"/>
		/// <seealso cref="EventTitle.PreferredPosition"/>
		/// <seealso cref="EventTitle.VisibilityMode"/>
		/// <seealso cref="EventTitle.CollisionSeparation"/>
		public EventTitleLayoutSettings EventTitleLayoutSettings
		{
			get
			{
				return (EventTitleLayoutSettings)this.GetValue(EventTitleLayoutSettingsProperty);
			}
			set
			{
				this.SetValue(EventTitleLayoutSettingsProperty, value);
			}
		}

		private static void OnEventTitleLayoutSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamTimeline)d).OnEventTitleLayoutSettingsChanged((EventTitleLayoutSettings)e.OldValue, (EventTitleLayoutSettings)e.NewValue);
		}

		private void OnEventTitleLayoutSettingsChanged(EventTitleLayoutSettings oldValue, EventTitleLayoutSettings newValue)
		{
			if (newValue != null)
				newValue.Timeline = this;

			// Before the template is applied the Scene may not exist, so layout waits for
			// initialization.
			if (Initialized)
				this.Scene.ArrangeElements();
		}
		#endregion //EventTitleLayoutSettings

		#region Zoombar
		/// <summary>
		/// Gets the <see cref="XamZoombar"/> used to zoom and scroll the <see cref="XamTimeline"/>.
		/// </summary>
		public XamZoombar Zoombar
		{
			get
			{
				return _zoombar;
			}
			private set
			{
				_zoombar = value;
			}
		}
		#endregion //Zoombar
		#endregion //Public Properties

		#region Internal Properties
		// Initialized is a nesting counter rather than a flag: setting false increments it and
		// setting true decrements it, and the control counts as initialized only when the counter
		// is back at zero. Every false must be paired with exactly one true, or a nested
		// false/true pair (as in OnAxisPropertyChanged) would leave it uninitialized for good. The
		// constructor sets false once, so the counter starts at 1, and OnApplyTemplate brings it
		// to 0.
		internal bool Initialized
		{
			get
			{
				return _initialized == 0;
			}
			set
			{
				if (value == true)
					_initialized--;
				else
					_initialized++;
			}
		}
		internal Scene Scene
		{
			get
			{
				return _scene;
			}
			private set
			{
				_scene = value;
			}
		}
		internal Canvas DetailsCanvas
		{
			get
			{
				return _detailsCanvas;
			}
			private set
			{
				_detailsCanvas = value;
			}
		}
		internal TimelineLegend Legend
		{
			get
			{
				return _legend;
			}
			set
			{
				_legend = value;
			}
		}
		internal Panel ZoombarPanel
		{
			get
			{
				return _zoombarPanel;
			}
			set
			{
				_zoombarPanel = value;
			}
		}

		internal DataType SeriesDataType
		{
			get
			{
				// Only the first series decides; ValidateData reports mismatches in the others.
				foreach (TimelineSeries timelineSeries in this.Series)
					return timelineSeries.DataType;

				return DataType.Numeric;
			}
		}
		private MessageControl MessageControl
		{
			get
			{
				return _messageControl;
			}
			set
			{
				_messageControl = value;
			}
		}
		internal bool ExceptionOccured
		{
			get
			{
				return _exceptionOccurred;
			}
			set
			{
				_exceptionOccurred = value;
			}
		}
		#endregion //Internal Properties

		#region Overiden Methods
		// Sets the flag even without a message control, so layout is still suppressed when the
		// template has no place to show the warning.
		internal void ErrorMessage(Exception e)
		{
			ExceptionOccured = true;
			if (this.MessageControl != null)
			{
				this.MessageControl.Visibility = Visibility.Visible;
				this.MessageControl.Content = SR.GetString("WarningString") + e.Message;
			}
		}
		internal void ClearWarnings()
		{
			ExceptionOccured = false;
			if (this.MessageControl != null)
			{
				this.MessageControl.Visibility = Visibility.Collapsed;
			}
		}
		internal void SetCanvas(Canvas canvas)
		{
			this.Canvas = canvas;
		}
		internal void ArrangeDetails()
		{
			// Details are not arranged while a data error is shown.
			if (ExceptionOccured)
				return;

			IList<EventEntry> list = GetEntries(Axis.SelectedTimeValue);
			this.Scene.ArrangeDetailses(list);
		}
		internal void ArrangeElements()
		{
			// Active entries are released even when layout is skipped, so the pool never keeps
			// entries from the previous state.
			if (Series != null)
			{
				foreach (TimelineSeries series in Series)
					Series.Pool.ClearActiveEntries(series);
			}

			if (!Initialized || this.Axis == null || this.Scene == null)
				return;

			ValidateData();
			if (ExceptionOccured)
				return;

			SeriesChanged();
			if (Legend != null)
				Legend.ArrangeElements();
		}
		// Lighter than ArrangeElements: it re-lays the scene and preview axis without validating
		// or touching the legend.
		internal void SeriesChanged()
		{
			if (!Initialized || this.Axis == null || this.Scene == null)
				return;

			this.Scene.ArrangeElements();
			if (this.PreviewAxis != null)
				this.PreviewAxis.ArrangeElements();
		}
		// Any single entry change re-lays the whole scene.
		internal void EntryChanged(EventEntry entry)
		{
			SeriesChanged();
		}

		private void InitAxis()
		{
			if (Axis == null)
			{
				switch (SeriesDataType)
				{
					case DataType.Numeric:
						Axis = new NumericTimeAxis();
						break;
					case DataType.DateTime:
						Axis = new DateTimeAxis();
						break;
				}
			}

			if (Zoombar != null)
			{
				Zoombar.Range.FromScaleScroll(Axis.ScrollScale, Axis.ScrollPosition);
			}
		}
		/// <summary>
		/// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			if (Series != null)
			{
				// Pooled and previously added entries belong to the old template's visuals and are
				// discarded before the new parts are wired.
				Series.Pool.Clear();
				Series.CleanAddedEntries();
			}

			if (this.Scene != null)
			{
				this.Scene.ClearElements();
			}

			this.Scene = GetTemplateChild(SceneElementName) as Scene;
			if (this.Scene != null)
			{
				this.Scene.Timeline = this;
			}

			Legend = GetTemplateChild(LegendElementName) as TimelineLegend;
			if (Legend != null)
			{
				Legend.Timeline = this;
				if (LegendStyle != null)
					Legend.Style = LegendStyle;
			}

			// Tears down the zoombar from the previous template before taking the new parts:
			// unhooking ZoomChanged stops the old zoombar from driving the axis, and releasing
			// HorizontalPreviewContent lets the same PreviewAxis be parented by the new zoombar.
			if (ZoombarPanel != null)
			{
				if (Zoombar != null)
				{
					Zoombar.ZoomChanged -= Zoombar_ZoomChanged;
					Zoombar.HorizontalPreviewContent = null;
					Zoombar = null;
					// Entries the preview axis placed for the old zoombar are dropped so they are
					// rebuilt against the new one.
					this.PreviewAxis.AxisPane.AxisEventsPanel.Children.Clear();
				}
				ZoombarPanel.Children.Clear();
			}
			ZoombarPanel = GetTemplateChild(ZoombarPanelElementName) as Panel;
			MessageControl = GetTemplateChild(MessageControlElementName) as MessageControl;
			DetailsCanvas = GetTemplateChild(DetailsPaneElementName) as Canvas;

			// Order matters here. The zoombar must exist before InitAxis copies the axis scale
			// into it, and series are added to the panel only after the zoombar, so they follow it
			// among the panel's children.
			AddZoombar();
			AddSeriesToVisualTree(Series);
			InitAxis();
			ValidateData();
			// Guarded so that re-applying a template does not decrement past zero; a counter at -1
			// would read as uninitialized, since only exactly zero counts.
			if (!Initialized)
				Initialized = true;
		}

		/// <summary>
		/// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> implementations for the automation infrastructure.
		/// </summary>
		/// <returns>
		/// The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> that is used for the automation infrastructure.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new XamTimelineAutomationPeer(this);
		}

		/// <summary>
		/// Override for method that is called to measure and return the desired width and height subject to any constraints that are caused by the available space in the layout.
		/// </summary>
		/// <param name="availableSize">
		///	Size available for this element.
		/// </param>
		/// <returns>
		///	The desired <see cref="Size"/>.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			Size desiredSize = base.MeasureOverride(availableSize);
			// An unbounded dimension takes the content's desired size, because a control cannot
			// return infinity from measure. Bounded dimensions fill all of the available space.
			if (double.IsInfinity(availableSize.Width))
				availableSize.Width = desiredSize.Width;
			if (double.IsInfinity(availableSize.Height))
				availableSize.Height = desiredSize.Height;

			return availableSize;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Gets a list of <see cref="EventEntry"/> for those <see cref="TimelineSeries"/> that are visible and that cover the time <paramref name="time"/>.
		/// </summary>
		/// <param name="time">The time</param>
		/// <returns>A list of intervals</returns>
		public IList<EventEntry> GetEntries(double time)
		{
			List<EventEntry> list = new List<EventEntry>();
			IList<EventEntry> series;
			foreach (TimelineSeries timelineSeries in Series)
			{
				// Only visible series contribute; entries are concatenated in series order,
				// without removing duplicates.
				if (timelineSeries.Visibility == Visibility.Visible)
				{
					series = timelineSeries.GetEntries(time);
					list.AddRange(series);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Gets a list of <see cref="EventEntry"/> for those <see cref="TimelineSeries"/> that are visible and that cover the time <paramref name="time"/>.
		/// </summary>
		/// <param name="time">The time</param>
		/// <returns>A list of intervals</returns>
		public IList<EventEntry> GetEntries(DateTime time)
		{
			return GetEntries(DateTimeHelper.ToDouble(time));
		}
		/// <summary>
		/// Gets the visible <see cref="EventEntry"/> that is closest to the time <paramref name="time"/>.
		/// </summary>
		/// <param name="time">The time</param>
		/// <returns>The closest entry, or null if there is none</returns>
		public EventEntry GetClosestEntry(double time)
		{
			EventEntry closest = null;
			double minDistance = double.MaxValue;
			double distance;
			// Ties keep the earliest entry, because the comparison is strict. The result is null
			// when no entries are visible.
			foreach (EventEntry entry in Axis.VisibleEntries)
			{
				distance = time - entry.TimeValue;
				if (distance < 0)
					distance = -distance;
				if (minDistance > distance)
				{
					minDistance = distance;
					closest = entry;
				}
			}
			return closest;
		}
		/// <summary>
		/// Gets the visible <see cref="EventEntry"/> that is closest to the time <paramref name="time"/>.
		/// </summary>
		/// <param name="time">The time</param>
		/// <returns>The closest entry, or null if there is none</returns>
		public EventEntry GetClosestEntry(DateTime time)
		{
			return GetClosestEntry(DateTimeHelper.ToDouble(time));
		}
		#endregion

		#region Private methods
		private void AddZoombar()
		{
			try
			{
				if (ZoombarPanel == null)
					return;

				Zoombar = new XamZoombar();
				if (ZoombarStyle != null)
					Zoombar.Style = ZoombarStyle;
				ZoombarPanel.Children.Add(Zoombar);
				if (Zoombar.Visibility == Visibility.Collapsed)
					ZoombarPanel.Visibility = Visibility.Collapsed;

				if (!double.IsNaN(Zoombar.Height))
					ZoombarPanel.Height = Zoombar.Height;

				Zoombar.HorizontalPreviewContent = this.PreviewAxis;
				Zoombar.ZoomChanged += Zoombar_ZoomChanged;
			}
			catch
			{
				TextBlock block = new TextBlock();
				block.Text = SR.GetString("Error_Zoombar_Reference");
				block.TextWrapping = TextWrapping.Wrap;
				block.VerticalAlignment = VerticalAlignment.Center;
				ZoombarPanel.Children.Add(block);
			}
		}

		// Reports the first series whose data type differs from the axis and stops. ClearWarnings
		// runs only when every type matches and the axis range validates, so a failed range leaves
		// any earlier warning in place. Axis and Series must not be null here.
		internal void ValidateData()
		{
			DataType dtype = Axis.DataType;
			foreach (TimelineSeries series in Series)
			{
				if (dtype != series.DataType)
				{
					string error = SR.GetString("Error_DifferentDataTypes");
					ErrorMessage(new ArgumentException(error));
					return;
				}
			}
			if (Axis.ValidateRange())
			{
				ClearWarnings();
			}
		}
		private void Zoombar_ZoomChanged(object sender, ZoomChangedEventArgs e)
		{
			// Skips zoom events raised while the template is being built or while
			// OnAxisPropertyChanged is syncing the range.
			if (!Initialized)
				return;
			// Scroll and scale are set as a pair with updates suspended, so the axis never reacts
			// to a position that belongs to the old scale.
			Axis.SuspendPropertyUpdates = true;
			Axis.ScrollPosition = e.NewRange.Scroll;
			Axis.ScrollScale = e.NewRange.Scale;
			Axis.SuspendPropertyUpdates = false;
			// The axis pane is cleared before the scene re-arranges, so elements from the previous
			// range are not left behind.
			Axis.AxisPane.Clear();
			if (this.Scene != null && Initialized)
				this.Scene.ArrangeElements();
		}

		private static void OnEntryStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Every event style change re-runs the full layout, including validation.
			XamTimeline tl = d as XamTimeline;
			tl.ArrangeElements();
		}
		#endregion //Private methods

		#region Protected Methods

		/// <summary>
		/// Registers a specified assembly as a resource for XamTimeline
		/// </summary>
		/// <param name="name">resource key</param>
		/// <param name="assembly">assembly to register the assembly</param>
		public static void RegisterResources(string name, System.Reflection.Assembly assembly)
		{
			SR.AddResource(name, assembly);
		}
		/// <summary>
		/// Unregisters a resource for XamTimeline
		/// </summary>
		/// <param name="name">key to the resource to remove</param>
		public static void UnregisterResources(string name)
		{
			SR.RemoveResource(name);
		}
		#endregion
	}
	#endregion //XamTimeline Class

	#region DataType Enum
	internal enum DataType
	{
		/// <summary>
		/// ValidateData compares these values between the axis and each series; mixed types are
		/// reported as an error.
		/// </summary>
		Numeric,
		DateTime
	}
	#endregion //DataType Enum
}
