using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Synetors.Controls.Toolbar;
using Synetors.Controls.Charts;
namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Implements a control which acts as the base class for domain specific chart types.
	/// </summary>
	public abstract partial class XamDomainChart
	{
		/// <summary>
		/// Gets or sets the horizontal alignment of the chart subtitle.
		/// </summary>
		public HorizontalAlignment SubtitleAlignment
		{
			get
			{
				// Like every accessor in this class, this casts the stored value straight to the
				// property type. It relies on the dependency property being registered with this
				// exact type; a mismatch would throw InvalidCastException on read, not on write.
				return (HorizontalAlignment)GetValue(SubtitleAlignmentProperty);
			}
			set
			{
				// Setting the value through SetValue lets WPF raise change callbacks, apply
				// coercion and validation, and give a local value priority over a style or
				// inherited value. Code that bypasses this accessor and sets the property by
				// identifier gets the same behavior.
				SetValue(SubtitleAlignmentProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font family of the chart subtitle.
		/// </summary>
		public FontFamily SubtitleFontFamily
		{
			get
			{
				return (FontFamily)GetValue(SubtitleFontFamilyProperty);
			}
			set
			{
				SetValue(SubtitleFontFamilyProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font size of the chart subtitle.
		/// </summary>
		public double SubtitleFontSize
		{
			get
			{
				return (double)GetValue(SubtitleFontSizeProperty);
			}
			set
			{
				SetValue(SubtitleFontSizeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font stretch of the chart subtitle.
		/// </summary>
		public FontStretch SubtitleFontStretch
		{
			get
			{
				return (FontStretch)GetValue(SubtitleFontStretchProperty);
			}
			set
			{
				SetValue(SubtitleFontStretchProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font style of the chart subtitle.
		/// </summary>
		public FontStyle SubtitleFontStyle
		{
			get
			{
				return (FontStyle)GetValue(SubtitleFontStyleProperty);
			}
			set
			{
				SetValue(SubtitleFontStyleProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font weight of the chart subtitle.
		/// </summary>
		public FontWeight SubtitleFontWeight
		{
			get
			{
				return (FontWeight)GetValue(SubtitleFontWeightProperty);
			}
			set
			{
				SetValue(SubtitleFontWeightProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> used to draw the chart subtitle text.
		/// </summary>
		public Brush SubtitleForeground
		{
			get
			{
				return (Brush)GetValue(SubtitleForegroundProperty);
			}
			set
			{
				SetValue(SubtitleForegroundProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the margin around the subtitle area of the control.
		/// </summary>
		public Thickness SubtitleMargin
		{
			get
			{
				return (Thickness)GetValue(SubtitleMarginProperty);
			}
			set
			{
				SetValue(SubtitleMarginProperty, value);
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="ChartSummaryDescription"/> instances which describe the summaries that should be visible around this chart.
		/// </summary>
		[JsonAPITreatAsCollection]
		public ChartSummaryDescriptionCollection SummaryDescriptions
		{
			get
			{
				// There is no dependency property for this collection; the getter hands back the
				// engine's own collection, so items added here act on the engine directly. There
				// is no setter, so the collection itself cannot be replaced through this control.
				return Implementation.SummaryDescriptions;
			}
		}

		/// <summary>
		/// Gets or sets the thickness.
		/// </summary>
		public double Thickness
		{
			get
			{
				return (double)GetValue(ThicknessProperty);
			}
			set
			{
				SetValue(ThicknessProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the title (i.e., heading) for the chart.
		/// </summary>
		[TSWidgetMemberName("chartTitle")]
		public string Title
		{
			get
			{
				return (string)GetValue(TitleProperty);
			}
			set
			{
				SetValue(TitleProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the horizontal alignment of the chart title.
		/// </summary>
		public HorizontalAlignment TitleAlignment
		{
			get
			{
				return (HorizontalAlignment)GetValue(TitleAlignmentProperty);
			}
			set
			{
				SetValue(TitleAlignmentProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font family of the chart title.
		/// </summary>
		public FontFamily TitleFontFamily
		{
			get
			{
				return (FontFamily)GetValue(TitleFontFamilyProperty);
			}
			set
			{
				SetValue(TitleFontFamilyProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font size of the chart title.
		/// </summary>
		public double TitleFontSize
		{
			get
			{
				return (double)GetValue(TitleFontSizeProperty);
			}
			set
			{
				SetValue(TitleFontSizeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font stretch of the chart title.
		/// </summary>
		public FontStretch TitleFontStretch
		{
			get
			{
				return (FontStretch)GetValue(TitleFontStretchProperty);
			}
			set
			{
				SetValue(TitleFontStretchProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font style of the chart title.
		/// </summary>
		public FontStyle TitleFontStyle
		{
			get
			{
				return (FontStyle)GetValue(TitleFontStyleProperty);
			}
			set
			{
				SetValue(TitleFontStyleProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the font weight of the chart title.
		/// </summary>
		public FontWeight TitleFontWeight
		{
			get
			{
				return (FontWeight)GetValue(TitleFontWeightProperty);
			}
			set
			{
				SetValue(TitleFontWeightProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> used to draw the chart title text.
		/// </summary>
		public Brush TitleForeground
		{
			get
			{
				return (Brush)GetValue(TitleForegroundProperty);
			}
			set
			{
				SetValue(TitleForegroundProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the margin around the title area of the control.
		/// </summary>
		public Thickness TitleMargin
		{
			get
			{
				return (Thickness)GetValue(TitleMarginProperty);
			}
			set
			{
				SetValue(TitleMarginProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the list of tooltips to be displayed in the chart.
		/// </summary>
		public IList ToolTips
		{
			get
			{
				// The getter returns the list object stored on the property, not a copy, so
				// changes made to it act on that stored list. Replacing the list through the
				// setter is a separate property change from editing its contents.
				return (IList)GetValue(ToolTipsProperty);
			}
			set
			{
				SetValue(ToolTipsProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="Style"/> that defines how all tooltips in a <see cref="ToolTips"/> collection will be displayed.
		/// </summary>
		public Style ToolTipStyle
		{
			get
			{
				return (Style)GetValue(ToolTipStyleProperty);
			}
			set
			{
				SetValue(ToolTipStyleProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the type of tooltips shown by the chart.
		/// </summary>
		public ToolTipType ToolTipType
		{
			get
			{
				return (ToolTipType)GetValue(ToolTipTypeProperty);
			}
			set
			{
				SetValue(ToolTipTypeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> value that defines the duration of transition animations.
		/// </summary>
		public TimeSpan TransitionDuration
		{
			get
			{
				// Transition durations are stored as TimeSpan values. What a zero or negative span
				// does depends on the engine's animation handling, which this accessor does not
				// check.
				return (TimeSpan)GetValue(TransitionDurationProperty);
			}
			set
			{
				SetValue(TransitionDurationProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets an <see cref="EasingFunctionBase"/> that defines the easing function used during chart transition animations.
		/// </summary>
		public EasingFunctionBase TransitionEasingFunction
		{
			get
			{
				return (EasingFunctionBase)GetValue(TransitionEasingFunctionProperty);
			}
			set
			{
				SetValue(TransitionEasingFunctionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> value that defines the duration for transitions into the current state.
		/// </summary>
		public TimeSpan TransitionInDuration
		{
			get
			{
				return (TimeSpan)GetValue(TransitionInDurationProperty);
			}
			set
			{
				SetValue(TransitionInDurationProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets an <see cref="EasingFunctionBase"/> that defines the easing function used during transitions into the current state.
		/// </summary>
		public EasingFunctionBase TransitionInEasingFunction
		{
			get
			{
				return (EasingFunctionBase)GetValue(TransitionInEasingFunctionProperty);
			}
			set
			{
				SetValue(TransitionInEasingFunctionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> value that defines the duration for transitions out of the current state.
		/// </summary>
		public TimeSpan TransitionOutDuration
		{
			get
			{
				return (TimeSpan)GetValue(TransitionOutDurationProperty);
			}
			set
			{
				SetValue(TransitionOutDurationProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets an <see cref="EasingFunctionBase"/> that defines the easing function used during transitions out of the current state.
		/// </summary>
		public EasingFunctionBase TransitionOutEasingFunction
		{
			get
			{
				return (EasingFunctionBase)GetValue(TransitionOutEasingFunctionProperty);
			}
			set
			{
				SetValue(TransitionOutEasingFunctionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BrushCollection"/> used for the trend lines of the series in this chart.
		/// </summary>
		public BrushCollection TrendLineBrushes
		{
			get
			{
				return (BrushCollection)GetValue(TrendLineBrushesProperty);
			}
			set
			{
				SetValue(TrendLineBrushesProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets a value to indicate whether trend line layers will be shown in the legend.
		/// </summary>
		public bool TrendLineLayerUseLegend
		{
			get
			{
				return (bool)GetValue(TrendLineLayerUseLegendProperty);
			}
			set
			{
				SetValue(TrendLineLayerUseLegendProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the period used for the trend lines of the series in this chart.
		/// </summary>
		public int TrendLinePeriod
		{
			get
			{
				// The period arrives as a raw int with no check in the accessor. Any limit on zero
				// or negative periods must come from the dependency property's registration or
				// from the engine.
				return (int)GetValue(TrendLinePeriodProperty);
			}
			set
			{
				SetValue(TrendLinePeriodProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the stroke thickness (i.e., the width of the trendline) used for the trend lines of the series in this chart.
		/// </summary>
		public double TrendLineThickness
		{
			get
			{
				return (double)GetValue(TrendLineThicknessProperty);
			}
			set
			{
				SetValue(TrendLineThicknessProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the type of trendline to be drawn for the series in this chart.
		/// </summary>
		public TrendLineType TrendLineType
		{
			get
			{
				return (TrendLineType)GetValue(TrendLineTypeProperty);
			}
			set
			{
				SetValue(TrendLineTypeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the collection of trend line types for the series in this chart.
		/// </summary>
		[JsonAPITreatAsCollection]
		public TrendLineTypeCollection TrendLineTypes
		{
			get
			{
				return (TrendLineTypeCollection)GetValue(TrendLineTypesProperty);
			}
			set
			{
				SetValue(TrendLineTypesProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets how unknown values are plotted.
		/// </summary>
		public UnknownValuePlotting UnknownValuePlotting
		{
			get
			{
				return (UnknownValuePlotting)GetValue(UnknownValuePlottingProperty);
			}
			set
			{
				SetValue(UnknownValuePlottingProperty, value);
			}
		}

		/// <summary>
		/// <para>Gets or sets whether to use the value path (instead of the item) for determining the contents of the label text auto-generated for the callouts of the series in this chart.</para>
		/// </summary>
		public bool UseValueForAutoCalloutLabels
		{
			get
			{
				return (bool)GetValue(UseValueForAutoCalloutLabelsProperty);
			}
			set
			{
				SetValue(UseValueForAutoCalloutLabelsProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the collection of <see cref="ValueMode"/> values for the value lines of this chart.
		/// </summary>
		[JsonAPITreatAsCollection]
		public ValueModeCollection ValueLines
		{
			get
			{
				return (ValueModeCollection)GetValue(ValueLinesProperty);
			}
			set
			{
				SetValue(ValueLinesProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BrushCollection"/> used for the value lines of this chart.
		/// </summary>
		public BrushCollection ValueLinesBrushes
		{
			get
			{
				return (BrushCollection)GetValue(ValueLinesBrushesProperty);
			}
			set
			{
				SetValue(ValueLinesBrushesProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the stroke thickness (i.e., the width of the value line) used for the value lines of this chart.
		/// </summary>
		public double ValueLinesThickness
		{
			get
			{
				return (double)GetValue(ValueLinesThicknessProperty);
			}
			set
			{
				SetValue(ValueLinesThicknessProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the radius for the corners of the scrollbar.
		/// </summary>
		public double VerticalViewScrollbarCornerRadius
		{
			get
			{
				return (double)GetValue(VerticalViewScrollbarCornerRadiusProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarCornerRadiusProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the brush to draw the scrollbar.
		/// </summary>
		public Brush VerticalViewScrollbarFill
		{
			get
			{
				return (Brush)GetValue(VerticalViewScrollbarFillProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarFillProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the inset of the scrollbar.
		/// </summary>
		public double VerticalViewScrollbarInset
		{
			get
			{
				return (double)GetValue(VerticalViewScrollbarInsetProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarInsetProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the maximum opacity of the vertical scrollbar.
		/// </summary>
		public double VerticalViewScrollbarMaxOpacity
		{
			get
			{
				return (double)GetValue(VerticalViewScrollbarMaxOpacityProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarMaxOpacityProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets whether or not to show the scrollbar.
		/// </summary>
		public SeriesViewerScrollbarMode VerticalViewScrollbarMode
		{
			get
			{
				return (SeriesViewerScrollbarMode)GetValue(VerticalViewScrollbarModeProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarModeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the brush used to outline the scrollbar.
		/// </summary>
		public Brush VerticalViewScrollbarOutline
		{
			get
			{
				return (Brush)GetValue(VerticalViewScrollbarOutlineProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarOutlineProperty, value);
			}
		}

		/// <summary>
		/// <para>Gets or sets whether the vertical scrollbar is oriented left or right.</para>
		/// </summary>
		public SeriesViewerVerticalScrollbarPosition VerticalViewScrollbarPosition
		{
			get
			{
				return (SeriesViewerVerticalScrollbarPosition)GetValue(VerticalViewScrollbarPositionProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarPositionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets whether the scrollbar automatically adds track insets in certain conditions.
		/// </summary>
		public bool VerticalViewScrollbarShouldAddAutoTrackInsets
		{
			get
			{
				return (bool)GetValue(VerticalViewScrollbarShouldAddAutoTrackInsetsProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarShouldAddAutoTrackInsetsProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the thickness of the outline of the scrollbar.
		/// </summary>
		public double VerticalViewScrollbarStrokeThickness
		{
			get
			{
				return (double)GetValue(VerticalViewScrollbarStrokeThicknessProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarStrokeThicknessProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the inset at the end edge of the scrollbar.
		/// </summary>
		public double VerticalViewScrollbarTrackEndInset
		{
			get
			{
				return (double)GetValue(VerticalViewScrollbarTrackEndInsetProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarTrackEndInsetProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the inset at the starting edge of the scrollbar.
		/// </summary>
		public double VerticalViewScrollbarTrackStartInset
		{
			get
			{
				return (double)GetValue(VerticalViewScrollbarTrackStartInsetProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarTrackStartInsetProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the width of the scrollbar.
		/// </summary>
		public double VerticalViewScrollbarWidth
		{
			get
			{
				return (double)GetValue(VerticalViewScrollbarWidthProperty);
			}
			set
			{
				SetValue(VerticalViewScrollbarWidthProperty, value);
			}
		}

		/// <summary>
		/// Gets the viewport <see cref="Rect"/> of the chart.
		/// </summary>
		public Rect Viewport
		{
			get
			{
				// The value is read through the public ViewportProperty identifier, while writes
				// need the key. Both must refer to the same registration or the getter would never
				// see what the setter stored.
				return (Rect)GetValue(ViewportProperty);
			}
			// The setter is private and writes through ViewportPropertyKey, which marks Viewport
			// as read-only outside this class. Setting ViewportProperty directly would throw,
			// because WPF only lets the holder of the key change a read-only dependency property.
			private set
			{
				SetValue(ViewportPropertyKey, value);
			}
		}

		/// <summary>
		/// Gets or sets the coordinate region displayed in the plot area.
		/// </summary>
		public Rect WindowRect
		{
			get
			{
				// WindowRect is the coordinate region shown in the plot area, kept apart from
				// Viewport, which is read-only. Callers change the visible data window through
				// this property, while Viewport is only updated internally.
				return (Rect)GetValue(WindowRectProperty);
			}
			set
			{
				SetValue(WindowRectProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the minimum height allowed for the <see cref="WindowRect"/> in the plot area.
		/// </summary>
		public double WindowRectMinHeight
		{
			get
			{
				// WindowRectMinHeight and WindowSizeMinHeight are separate dependency properties
				// even though both describe a minimum height of WindowRect. Each is read and
				// written on its own here, and nothing in this accessor keeps them in step.
				return (double)GetValue(WindowRectMinHeightProperty);
			}
			set
			{
				SetValue(WindowRectMinHeightProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the minimum width allowed for the <see cref="WindowRect"/> in the plot area.
		/// </summary>
		public double WindowRectMinWidth
		{
			get
			{
				// WindowRectMinWidth and WindowSizeMinWidth, like the height pair, are stored
				// independently. Any rule about which one wins lies outside this accessor.
				return (double)GetValue(WindowRectMinWidthProperty);
			}
			set
			{
				SetValue(WindowRectMinWidthProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the minimum height of the <see cref="WindowRect" /> in the plot area.
		/// </summary>
		public double WindowSizeMinHeight
		{
			get
			{
				return (double)GetValue(WindowSizeMinHeightProperty);
			}
			set
			{
				SetValue(WindowSizeMinHeightProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the minimum width of the <see cref="WindowRect" /> in the plot area.
		/// </summary>
		public double WindowSizeMinWidth
		{
			get
			{
				return (double)GetValue(WindowSizeMinWidthProperty);
			}
			set
			{
				SetValue(WindowSizeMinWidthProperty, value);
			}
		}

		/// <summary>
		/// Adds the specified listener to the list of listeners that observe availability changes for individual commands.
		/// </summary>
		/// <param name="listener">Listener to add for individual command availability changes</param>
		public void AddCommandAvailabilityListener(ICommandAvailabilityListener listener)
		{
			// Listener registration is passed straight to the engine, so the engine owns the
			// listener list and decides how duplicates and nulls are handled.
			this.Implementation.AddCommandAvailabilityListener(listener);
		}

		/// <summary>
		/// Adds the specified listener to the list of listeners that observe state changes for individual commands.
		/// </summary>
		/// <param name="listener">Listener to add for individual command state changes</param>
		public void AddCommandStateChangedListener(ICommandStateChangedListener listener)
		{
			this.Implementation.AddCommandStateChangedListener(listener);
		}

		/// <summary>
		/// Cancels the annotation flow with the given identifier.
		/// </summary>
		/// <param name="annotationFlowId">The unique flow identifier for this flow.</param>
		public void CancelAnnotationFlow(string annotationFlowId)
		{
			// Flow identifiers are passed through unchanged; what happens with an unknown or null
			// id is up to the engine.
			this.Implementation.CancelAnnotationFlow(annotationFlowId);
		}

		/// <summary>
		/// Informs this target that it should stop highlighting any element related to the given toolbar context accessor.
		/// </summary>
		/// <param name="accessor">The toolbar context accessor.</param>
		public void DismissContextAccessor(IToolbarContextAccessor accessor)
		{
			this.Implementation.DismissContextAccessor(accessor);
		}

		/// <summary>
		/// Exports a <see cref="XamDomainChartTestingInfo"/> object which provides testable information about this chart.
		/// </summary>
		/// <returns>The testing info.</returns>
		public XamDomainChartTestingInfo ExportDomainChartTestingInfo()
		{
			// The engine returns its internal testing-info object, and
			// WidgetUtilities.ToExternalObject wraps it as the public type. The cast assumes the
			// converter always yields a XamDomainChartTestingInfo for this input; any other result
			// would throw InvalidCastException here.
			return (XamDomainChartTestingInfo)System.Runtime.CompilerServices.WidgetUtilities.ToExternalObject(this.Implementation.ExportDomainChartTestingInfo());
		}

		/// <summary>
		/// Exports the visual data of a chart as serialized JSON.
		/// </summary>
		/// <returns>The <see cref="Synetors.Controls.Charts.VisualData.ChartVisualData" /> as serialized JSON.</returns>
		public string ExportSerializedVisualData()
		{
			// The JSON is produced entirely by the engine. This control adds no serialization of
			// its own, so the output format follows the engine's.
			return this.Implementation.ExportSerializedVisualData();
		}

		/// <summary>
		/// Exports the visual data of a chart.
		/// </summary>
		/// <returns>The <see cref="Synetors.Controls.Charts.VisualData.ChartVisualData" /> for a chart.</returns>
		public Synetors.Controls.Charts.VisualData.ChartVisualData ExportVisualData()
		{
			return this.Implementation.ExportVisualData();
		}

		/// <summary>
		/// Completes an annotation flow using the provided information.
		/// </summary>
		/// <param name="flowInformation">The <see cref="UserAnnotationInformation" /> which contains the data about this flow.</param>
		public void FinishAnnotationFlow(UserAnnotationInformation flowInformation)
		{
			this.Implementation.FinishAnnotationFlow(flowInformation);
		}

		/// <summary>
		/// Flushes the contents of the chart render queue allowing immediate refresh of the chart.
		/// </summary>
		public void Flush()
		{
			// Flush forces the engine's queued render work to run now instead of on its normal
			// schedule. It is meant for cases where an up-to-date rendering is needed immediately,
			// such as before exporting visual data.
			this.Implementation.Flush();
		}

		/// <summary>
		/// Returns the specific toolbar commands this target wishes to promote
		/// as first class actions supported by the toolbar infrastructure.
		/// </summary>
		/// <returns>This target's array of desired target toolbar actions to promote.</returns>
		public ToolActionInfo[] GetDesiredToolbarActions()
		{
			return this.Implementation.GetDesiredToolbarActions();
		}

		/// <summary>
		/// Hides the tooltip.
		/// </summary>
		public void HideToolTip()
		{
			this.Implementation.HideToolTip();
		}

		/// <summary>
		/// Loads a collection of annotation data.
		/// </summary>
		/// <param name="jsonString">A <see cref="string"/> that represents a serialized collection of annotation data.</param>
		public void LoadAnnotationsFromJson(string jsonString)
		{
			// The JSON string is handed to the engine without parsing here, so malformed input
			// fails or is accepted wherever the engine decides.
			this.Implementation.LoadAnnotationsFromJson(jsonString);
		}

		/// <summary>
		/// Notify the widget that it has been resized.
		/// </summary>
		public void NotifyResized()
		{
			// Resize, data-change and visual-change notifications are explicit calls into the
			// engine, meant for changes the engine cannot detect by itself.
			this.Implementation.NotifyResized();
		}

		/// <summary>
		/// Notify the widget that there has been a change to the data of its series.
		/// </summary>
		public void NotifySeriesDataChanged()
		{
			this.Implementation.NotifySeriesDataChanged();
		}

		/// <summary>
		/// Notify the widget that there has been a change to its visual properties.
		/// </summary>
		public void NotifyVisualPropertiesChanged()
		{
			this.Implementation.NotifyVisualPropertiesChanged();
		}

		/// <summary>
		/// Notifies this target that it is no longer the current target, providing it an opportunity to tidy up any visual usage.
		/// </summary>
		public void OnDetach()
		{
			// OnDetach tells the engine it is no longer the current toolbar target so it can
			// release any visuals it used. It should be paired with DismissContextAccessor where
			// highlights were shown.
			this.Implementation.OnDetach();
		}

		/// <summary>
		/// Relays property-change notifications raised by the inner chart engine to
		/// OnImplementation_PropertyChanged, except for the property this control is itself
		/// currently pushing down into the engine.
		/// </summary>
		private void OnImplementation_PropertyChangedImpl(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// When a property set on this control is forwarded to the engine, the engine reports
			// the change back. _innerPropertyBeingSet names that property while the forward is in
			// progress, so the echo is dropped here. Without this check the change would flow
			// engine → control → engine again, which could loop or overwrite the value with a
			// stale copy.
			if (e.PropertyName == this._innerPropertyBeingSet)
				return;

			// Only property names that differ from the one currently being forwarded reach this
			// point, so changes the engine makes on its own still update this control. A null
			// _innerPropertyBeingSet never matches a real property name, so nothing is dropped
			// when no forward is in progress.
			OnImplementation_PropertyChanged(e.PropertyName);
		}
	}
}
