using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.ComponentModel;
using Synetors.Controls.Gauges.VisualData;
using System.Runtime.CompilerServices;
using Synetors.Windows;
using System.Windows.Input;
using Synetors.Themes;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// A Gauge component for displaying a value within a range.
	/// </summary>
	[WidgetModule("LinearGauge")]
	[WidgetAttribute("LinearGauge")]
	[MainWidgetAttribute("LinearGauge")]
	[TemplatePart(Name = "RootCanvas", Type = typeof(Canvas))]
	[TemplatePart(Name = "Root", Type = typeof(UIElement))]
	[UltraLicense("XamLinearGauge", UltraLicenseAttribute.WpfProductType.Other)]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[XamiOSTreatAsDouble]
	public class XamLinearGauge : Control
	{
		internal const string TransitionProgressPropertyName = "TransitionProgress";
		internal const string OrientationPropertyName = "Orientation";
		internal const string RangesPropertyName = "Ranges";
		internal const string RangeBrushesPropertyName = "RangeBrushes";
		internal const string RangeOutlinesPropertyName = "RangeOutlines";
		internal const string MinimumValuePropertyName = "MinimumValue";
		internal const string MaximumValuePropertyName = "MaximumValue";
		internal const string ValuePropertyName = "Value";
		internal const string NeedleShapePropertyName = "NeedleShape";
		internal const string NeedleNamePropertyName = "NeedleName";
		internal const string RangeInnerExtentPropertyName = "RangeInnerExtent";
		internal const string ScaleInnerExtentPropertyName = "ScaleInnerExtent";
		internal const string RangeOuterExtentPropertyName = "RangeOuterExtent";
		internal const string ScaleOuterExtentPropertyName = "ScaleOuterExtent";
		internal const string NeedleInnerExtentPropertyName = "NeedleInnerExtent";
		internal const string NeedleOuterExtentPropertyName = "NeedleOuterExtent";
		internal const string NeedleInnerBaseWidthPropertyName = "NeedleInnerBaseWidth";
		internal const string NeedleOuterBaseWidthPropertyName = "NeedleOuterBaseWidth";
		internal const string NeedleInnerPointWidthPropertyName = "NeedleInnerPointWidth";
		internal const string NeedleOuterPointWidthPropertyName = "NeedleOuterPointWidth";
		internal const string NeedleInnerPointExtentPropertyName = "NeedleInnerPointExtent";
		internal const string NeedleOuterPointExtentPropertyName = "NeedleOuterPointExtent";
		internal const string IntervalPropertyName = "Interval";
		internal const string TicksPostInitialPropertyName = "TicksPostInitial";
		internal const string TicksPreTerminalPropertyName = "TicksPreTerminal";
		internal const string LabelIntervalPropertyName = "LabelInterval";
		internal const string LabelExtentPropertyName = "LabelExtent";
		internal const string LabelsPostInitialPropertyName = "LabelsPostInitial";
		internal const string LabelsPreTerminalPropertyName = "LabelsPreTerminal";
		internal const string MinorTickCountPropertyName = "MinorTickCount";
		internal const string TickStartExtentPropertyName = "TickStartExtent";
		internal const string TickEndExtentPropertyName = "TickEndExtent";
		internal const string TickStrokeThicknessPropertyName = "TickStrokeThickness";
		internal const string TickBrushPropertyName = "TickBrush";
		internal const string FontBrushPropertyName = "FontBrush";
		internal const string NeedleBreadthPropertyName = "NeedleBreadth";
		internal const string NeedleBrushPropertyName = "NeedleBrush";
		internal const string NeedleOutlinePropertyName = "NeedleOutline";
		internal const string NeedleStrokeThicknessPropertyName = "NeedleStrokeThickness";
		internal const string MinorTickStartExtentPropertyName = "MinorTickStartExtent";
		internal const string MinorTickEndExtentPropertyName = "MinorTickEndExtent";
		internal const string MinorTickStrokeThicknessPropertyName = "MinorTickStrokeThickness";
		internal const string MinorTickBrushPropertyName = "MinorTickBrush";
		internal const string IsScaleInvertedPropertyName = "IsScaleInverted";
		internal const string BackingBrushPropertyName = "BackingBrush";
		internal const string BackingOutlinePropertyName = "BackingOutline";
		internal const string BackingStrokeThicknessPropertyName = "BackingStrokeThickness";
		internal const string BackingInnerExtentPropertyName = "BackingInnerExtent";
		internal const string BackingOuterExtentPropertyName = "BackingOuterExtent";
		internal const string ScaleStartExtentPropertyName = "ScaleStartExtent";
		internal const string ScaleEndExtentPropertyName = "ScaleEndExtent";
		internal const string ScaleBrushPropertyName = "ScaleBrush";
		internal const string ScaleOutlinePropertyName = "ScaleOutline";
		internal const string ScaleStrokeThicknessPropertyName = "ScaleStrokeThickness";
		internal const string MergeViewPortsPropertyName = "MergeViewPorts";
		internal const string LabelFormatPropertyName = "LabelFormat";
		internal const string TitlePropertyName = "Title";
		internal const string SubtitlePropertyName = "Subtitle";
		internal const string TitlesPositionPropertyName = "TitlesPosition";
		internal const string TitleStylePropertyName = "TitleStyle";
		internal const string SubtitleStylePropertyName = "SubtitleStyle";
		internal const string TitlesHorizontalRatioPropertyName = "TitlesHorizontalRatio";
		internal const string TransitionDurationPropertyName = "TransitionDuration";
		internal const string ShowToolTipTimeoutPropertyName = "ShowToolTipTimeout";
		internal const string RangeToolTipPropertyName = "RangeToolTip";
		internal const string NeedleToolTipPropertyName = "NeedleToolTip";

		#region Dependency Properties

		static PropertyMetadata CreatePropertyMetadata(string propertyName, object defaultValue)
		{
			return new PropertyMetadata(defaultValue, (o, e) => ((XamLinearGauge)o).OnPropertyChanged(propertyName, e.OldValue, e.NewValue));
		}

		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(OrientationPropertyName, typeof(LinearScaleOrientation), typeof(XamLinearGauge), CreatePropertyMetadata(OrientationPropertyName, LinearScaleOrientation.Horizontal));
		public static readonly DependencyProperty RangesProperty = DependencyProperty.Register(RangesPropertyName, typeof(LinearGraphRangeCollection), typeof(XamLinearGauge), CreatePropertyMetadata(RangesPropertyName, null));
		public static readonly DependencyProperty RangeBrushesProperty = DependencyProperty.Register(RangeBrushesPropertyName, typeof(BrushCollection), typeof(XamLinearGauge), CreatePropertyMetadata(RangeBrushesPropertyName, null));
		public static readonly DependencyProperty RangeOutlinesProperty = DependencyProperty.Register(RangeOutlinesPropertyName, typeof(BrushCollection), typeof(XamLinearGauge), CreatePropertyMetadata(RangeOutlinesPropertyName, null));
		public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.Register(MinimumValuePropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(MinimumValuePropertyName, 0d));
		public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register(MaximumValuePropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(MaximumValuePropertyName, 100d));
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(ValuePropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(ValuePropertyName, double.NaN));
		public static readonly DependencyProperty NeedleShapeProperty = DependencyProperty.Register(NeedleShapePropertyName, typeof(LinearGraphNeedleShape), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleShapePropertyName, LinearGraphNeedleShape.Needle));
		public static readonly DependencyProperty NeedleNameProperty = DependencyProperty.Register(NeedleNamePropertyName, typeof(string), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleNamePropertyName, null));
		public static readonly DependencyProperty RangeInnerExtentProperty = DependencyProperty.Register(RangeInnerExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(RangeInnerExtentPropertyName, 0.05));
		public static readonly DependencyProperty ScaleInnerExtentProperty = DependencyProperty.Register(ScaleInnerExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(ScaleInnerExtentPropertyName, double.NaN));
		public static readonly DependencyProperty RangeOuterExtentProperty = DependencyProperty.Register(RangeOuterExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(RangeOuterExtentPropertyName, 0.65));
		public static readonly DependencyProperty ScaleOuterExtentProperty = DependencyProperty.Register(ScaleOuterExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(ScaleOuterExtentPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleInnerExtentProperty = DependencyProperty.Register(NeedleInnerExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleInnerExtentPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleOuterExtentProperty = DependencyProperty.Register(NeedleOuterExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleOuterExtentPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleInnerBaseWidthProperty = DependencyProperty.Register(NeedleInnerBaseWidthPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleInnerBaseWidthPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleOuterBaseWidthProperty = DependencyProperty.Register(NeedleOuterBaseWidthPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleOuterBaseWidthPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleInnerPointWidthProperty = DependencyProperty.Register(NeedleInnerPointWidthPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleInnerPointWidthPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleOuterPointWidthProperty = DependencyProperty.Register(NeedleOuterPointWidthPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleOuterPointWidthPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleInnerPointExtentProperty = DependencyProperty.Register(NeedleInnerPointExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleInnerPointExtentPropertyName, double.NaN));
		public static readonly DependencyProperty NeedleOuterPointExtentProperty = DependencyProperty.Register(NeedleOuterPointExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleOuterPointExtentPropertyName, double.NaN));
		public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(IntervalPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(IntervalPropertyName, double.NaN));
		public static readonly DependencyProperty TicksPostInitialProperty = DependencyProperty.Register(TicksPostInitialPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(TicksPostInitialPropertyName, 0d));
		public static readonly DependencyProperty TicksPreTerminalProperty = DependencyProperty.Register(TicksPreTerminalPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(TicksPreTerminalPropertyName, 0d));
		public static readonly DependencyProperty LabelIntervalProperty = DependencyProperty.Register(LabelIntervalPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(LabelIntervalPropertyName, double.NaN));
		public static readonly DependencyProperty LabelExtentProperty = DependencyProperty.Register(LabelExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(LabelExtentPropertyName, 0d));
		public static readonly DependencyProperty LabelsPostInitialProperty = DependencyProperty.Register(LabelsPostInitialPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(LabelsPostInitialPropertyName, 0d));
		public static readonly DependencyProperty LabelsPreTerminalProperty = DependencyProperty.Register(LabelsPreTerminalPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(LabelsPreTerminalPropertyName, 0d));
		public static readonly DependencyProperty MinorTickCountProperty = DependencyProperty.Register(MinorTickCountPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(MinorTickCountPropertyName, 4d));
		public static readonly DependencyProperty TickStartExtentProperty = DependencyProperty.Register(TickStartExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(TickStartExtentPropertyName, 0.05));
		public static readonly DependencyProperty TickEndExtentProperty = DependencyProperty.Register(TickEndExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(TickEndExtentPropertyName, 0.65));
		public static readonly DependencyProperty TickStrokeThicknessProperty = DependencyProperty.Register(TickStrokeThicknessPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(TickStrokeThicknessPropertyName, 2d));
		public static readonly DependencyProperty TickBrushProperty = DependencyProperty.Register(TickBrushPropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(TickBrushPropertyName, null));
		public static readonly DependencyProperty FontBrushProperty = DependencyProperty.Register(FontBrushPropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(FontBrushPropertyName, null));
		public static readonly DependencyProperty NeedleBreadthProperty = DependencyProperty.Register(NeedleBreadthPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleBreadthPropertyName, 6d));
		public static readonly DependencyProperty NeedleBrushProperty = DependencyProperty.Register(NeedleBrushPropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleBrushPropertyName, null));
		public static readonly DependencyProperty NeedleOutlineProperty = DependencyProperty.Register(NeedleOutlinePropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleOutlinePropertyName, null));
		public static readonly DependencyProperty NeedleStrokeThicknessProperty = DependencyProperty.Register(NeedleStrokeThicknessPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleStrokeThicknessPropertyName, 1d));
		public static readonly DependencyProperty MinorTickStartExtentProperty = DependencyProperty.Register(MinorTickStartExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(MinorTickStartExtentPropertyName, 0.05));
		public static readonly DependencyProperty MinorTickEndExtentProperty = DependencyProperty.Register(MinorTickEndExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(MinorTickEndExtentPropertyName, 0.35));
		public static readonly DependencyProperty MinorTickStrokeThicknessProperty = DependencyProperty.Register(MinorTickStrokeThicknessPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(MinorTickStrokeThicknessPropertyName, 1d));
		public static readonly DependencyProperty MinorTickBrushProperty = DependencyProperty.Register(MinorTickBrushPropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(MinorTickBrushPropertyName, null));
		public static readonly DependencyProperty IsScaleInvertedProperty = DependencyProperty.Register(IsScaleInvertedPropertyName, typeof(bool), typeof(XamLinearGauge), CreatePropertyMetadata(IsScaleInvertedPropertyName, false));
		public static readonly DependencyProperty BackingBrushProperty = DependencyProperty.Register(BackingBrushPropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(BackingBrushPropertyName, null));
		public static readonly DependencyProperty BackingOutlineProperty = DependencyProperty.Register(BackingOutlinePropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(BackingOutlinePropertyName, null));
		public static readonly DependencyProperty BackingStrokeThicknessProperty = DependencyProperty.Register(BackingStrokeThicknessPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(BackingStrokeThicknessPropertyName, 2d));
		public static readonly DependencyProperty BackingInnerExtentProperty = DependencyProperty.Register(BackingInnerExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(BackingInnerExtentPropertyName, 0d));
		public static readonly DependencyProperty BackingOuterExtentProperty = DependencyProperty.Register(BackingOuterExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(BackingOuterExtentPropertyName, 1d));
		public static readonly DependencyProperty ScaleStartExtentProperty = DependencyProperty.Register(ScaleStartExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(ScaleStartExtentPropertyName, 0.05));
		public static readonly DependencyProperty ScaleEndExtentProperty = DependencyProperty.Register(ScaleEndExtentPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(ScaleEndExtentPropertyName, 0.95));
		public static readonly DependencyProperty ScaleBrushProperty = DependencyProperty.Register(ScaleBrushPropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(ScaleBrushPropertyName, null));
		public static readonly DependencyProperty ScaleOutlineProperty = DependencyProperty.Register(ScaleOutlinePropertyName, typeof(Brush), typeof(XamLinearGauge), CreatePropertyMetadata(ScaleOutlinePropertyName, null));
		public static readonly DependencyProperty ScaleStrokeThicknessProperty = DependencyProperty.Register(ScaleStrokeThicknessPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(ScaleStrokeThicknessPropertyName, 1d));
		static readonly DependencyProperty MergeViewPortsProperty = DependencyProperty.Register(MergeViewPortsPropertyName, typeof(bool), typeof(XamLinearGauge), CreatePropertyMetadata(MergeViewPortsPropertyName, false));
		public static readonly DependencyProperty LabelFormatProperty = DependencyProperty.Register(LabelFormatPropertyName, typeof(string), typeof(XamLinearGauge), CreatePropertyMetadata(LabelFormatPropertyName, null));
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(TitlePropertyName, typeof(string), typeof(XamLinearGauge), CreatePropertyMetadata(TitlePropertyName, null));
		public static readonly DependencyProperty SubtitleProperty = DependencyProperty.Register(SubtitlePropertyName, typeof(string), typeof(XamLinearGauge), CreatePropertyMetadata(SubtitlePropertyName, null));
		public static readonly DependencyProperty TitlesPositionProperty = DependencyProperty.Register(TitlesPositionPropertyName, typeof(TitlesPosition), typeof(XamLinearGauge), CreatePropertyMetadata(TitlesPositionPropertyName, TitlesPosition.ScaleStart));
		public static readonly DependencyProperty TitleStyleProperty = DependencyProperty.Register(TitleStylePropertyName, typeof(Style), typeof(XamLinearGauge), CreatePropertyMetadata(TitleStylePropertyName, null));
		public static readonly DependencyProperty SubtitleStyleProperty = DependencyProperty.Register(SubtitleStylePropertyName, typeof(Style), typeof(XamLinearGauge), CreatePropertyMetadata(SubtitleStylePropertyName, null));
		public static readonly DependencyProperty TitlesHorizontalRatioProperty = DependencyProperty.Register(TitlesHorizontalRatioPropertyName, typeof(double), typeof(XamLinearGauge), CreatePropertyMetadata(TitlesHorizontalRatioPropertyName, double.NaN));
		public static readonly DependencyProperty TransitionDurationProperty = DependencyProperty.Register(TransitionDurationPropertyName, typeof(int), typeof(XamLinearGauge), CreatePropertyMetadata(TransitionDurationPropertyName, 0));
		public static readonly DependencyProperty ShowToolTipTimeoutProperty = DependencyProperty.Register(ShowToolTipTimeoutPropertyName, typeof(int), typeof(XamLinearGauge), CreatePropertyMetadata(ShowToolTipTimeoutPropertyName, 500));
		public static readonly DependencyProperty RangeToolTipProperty = DependencyProperty.Register(RangeToolTipPropertyName, typeof(object), typeof(XamLinearGauge), CreatePropertyMetadata(RangeToolTipPropertyName, null));
		public static readonly DependencyProperty NeedleToolTipProperty = DependencyProperty.Register(NeedleToolTipPropertyName, typeof(object), typeof(XamLinearGauge), CreatePropertyMetadata(NeedleToolTipPropertyName, null));

		#endregion

		static XamLinearGauge()
		{
			ThemeManager.RegisterControl(typeof(XamLinearGauge));
		}

		/// <summary>
		/// Creates a new linear gauge.
		/// </summary>
		public XamLinearGauge()
		{
			this.View = new XamLinearGaugeView(this);
			this.View.OnInit();

			this._viewport = Rect.Empty;
			this._scaleViewport = Rect.Empty;
			this._backingViewport = Rect.Empty;

			this.PreviousFrame = new LinearGaugeFrame();
			this.NextFrame = new LinearGaugeFrame();
			this.CurrentFrame = new LinearGaugeFrame();

			this.Ranges = new LinearGraphRangeCollection();
			this.IsDirty = true;

			this.Animator = new DoubleAnimator(0.0, 1.0, this.TransitionDuration);
			this.Animator.PropertyChanged += this.Animator_PropertyChanged;

			this.DefaultStyleKey = typeof(XamLinearGauge);
			Synetors.Windows.Utilities.ValidateLicense(typeof(XamLinearGauge), this);

			this.RangeShapes = new StackPool<Path>()
			{
				Activate = this.View.RangePathActivate,
				Deactivate = this.View.RangePathDeactivate,
				Destroy = this.View.RangePathDestroy,
				Create = this.View.RangePathCreate
			};

			this.Ticks = new StackPool<Path>()
			{
				Activate = this.View.PathActivate,
				Deactivate = this.View.PathDeactivate,
				Destroy = this.View.PathDestroy,
				Create = this.View.PathCreate
			};

			this.MinorTicks = new StackPool<Path>()
			{
				Activate = this.View.PathActivate,
				Deactivate = this.View.PathDeactivate,
				Destroy = this.View.PathDestroy,
				Create = this.View.PathCreate
			};

			this.Labels = new StackPool<TextBlock>()
			{
				Activate = this.View.LabelActivate,
				Deactivate = this.View.LabelDeactivate,
				Destroy = this.View.LabelDestroy,
				Create = this.View.LabelCreate
			};

			this.Titles = new StackPool<TextBlock>()
			{
				Activate = this.View.TitleActivate,
				Deactivate = this.View.TitleDeactivate,
				Destroy = this.View.TitleDestroy,
				Create = this.View.TitleCreate
			};
		}

		double _transitionProgress;
		/// <summary>
		/// Gets the progress of the transition animation. A value of 1.0 indicates no animation is active.
		/// </summary>
		[XamSuppressWidgetMember]
		public double TransitionProgress
		{
			get { return this._transitionProgress; }
			private set
			{
				var oldValue = _transitionProgress;
				this._transitionProgress = value;
				this.OnPropertyChanged(TransitionProgressPropertyName, oldValue, this._transitionProgress);
			}
		}

		protected internal DoubleAnimator Animator { get; set; }

		void Animator_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			TransitionProgress = this.Animator.TransitionProgress;
		}

		/// <summary>
		/// Returns a value indicating whether the gauge has a transition animation active.
		/// </summary>
		[XamSuppressWidgetMember]
		public bool Animating { get { return this.Animator.AnimationActive(); } }

		void StartAnimation()
		{
			this._transitionProgress = 0;
			this.Animator.Stop();
			this.Animator.Start();
		}

		bool ShouldAnimate
		{
			get { return this.TransitionDuration > 0; }
		}

		/// <summary>
		/// An event that fires at render time for every label. The LabelString of each argument object can be set to modify the text of each corresponding label.
		/// </summary>
		public event FormatLinearGraphLabelHandler FormatLabel;

		/// <summary>
		/// An event that fires at render time for every label. The sender, X, Y, and GaugeVisibility properties of each argument object can be set to modify the label position and visibility.
		/// </summary>
		public event AlignLinearGraphLabelHandler AlignLabel;

		/// <summary>
		/// Gets or sets the direction that the scale extends in.
		/// </summary>
		[WidgetDefaultString("horizontal")]
		[XamiOSEnumName("IGLinearScaleOrientation")]
		public LinearScaleOrientation Orientation
		{
			get { return (LinearScaleOrientation)this.GetValue(OrientationProperty); }
			set { this.SetValue(OrientationProperty, value); }
		}

		#region Range Properties
		[SuppressWidgetMember]
		/// <summary>
		/// Gets or sets a collection of ranges that can display colored bands along the scale.
		/// </summary>
		public LinearGraphRangeCollection Ranges
		{
			get { return (LinearGraphRangeCollection)this.GetValue(RangesProperty); }
			set { this.SetValue(RangesProperty, value); }
		}

		[WFSuppressWidgetMember]
		/// <summary>
		/// Gets or sets a collection of brush values to use for gauge ranges that do not have a brush value specified. Each gauge range with no specified brush value will be assigned a brush from this collection. If this collection has n brushes, the first n ranges with no brush value specified will be given the first n brushes, the next n ranges with no brush value specified will be given the next n brushes, and so on.
		/// </summary>
		public BrushCollection RangeBrushes
		{
			get { return (BrushCollection)this.GetValue(RangeBrushesProperty); }
			set { this.SetValue(RangeBrushesProperty, value); }
		}

		[WFSuppressWidgetMember]
		/// <summary>
		/// Gets or sets a collection of outline values to use for gauge ranges that do not have an outline value specified. See the RangeBrushes property for additional details.
		/// </summary>
		public BrushCollection RangeOutlines
		{
			get { return (BrushCollection)this.GetValue(RangeOutlinesProperty); }
			set { this.SetValue(RangeOutlinesProperty, value); }
		}

		/// <summary>
		/// Specifies the value will correspond to the beginning of the scale.
		/// </summary>
		public double MinimumValue
		{
			get { return (double)this.GetValue(MinimumValueProperty); }
			set { this.SetValue(MinimumValueProperty, value); }
		}

		double _actualMinimumValue;
		/// <summary>
		/// Gets the actual, normalized value that corresponds to the beginning of the scale. This value may differ from the MinimumValue if the MaximumValue is specified as less than MinimumValue.
		/// </summary>
		[XamSuppressWidgetMember]
		public double ActualMinimumValue
		{
			get { return this._actualMinimumValue; }
			internal set { this._actualMinimumValue = value; }
		}


		[WidgetDefaultNumber(100)]
		/// <summary>
		/// Specifies the value will correspond to the end of the scale.
		/// </summary>
		public double MaximumValue
		{
			get { return (double)this.GetValue(MaximumValueProperty); }
			set { this.SetValue(MaximumValueProperty, value); }
		}

		double _actualMaximumValue = 100.0;
		/// <summary>
		/// Gets the normalized value that corresponds to the end of the scale. This value may differ from the MaximumValue if the MinimumValue is specified as greater than MaximumValue.
		/// </summary>
		[XamSuppressWidgetMember]
		public double ActualMaximumValue
		{
			get { return this._actualMaximumValue; }
			internal set { this._actualMaximumValue = value; }
		}

		/// <summary>
		/// Gets or sets the value that the needle should point to on the rendered scale.
		/// </summary>
		public double Value
		{
			get { return (double)this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		#endregion
		#region Needle Properties

		/// <summary>
		/// Gets or sets the style of the gauge needle.
		/// </summary>
		public LinearGraphNeedleShape NeedleShape
		{
			get { return (LinearGraphNeedleShape)this.GetValue(NeedleShapeProperty); }
			set { this.SetValue(NeedleShapeProperty, value); }
		}

		[XamiOSSuppressWidgetMember]
		/// <summary>
		/// Gets or sets the name of the needle, which can be used to identify it in the NeedleToolTip and RangeToolTip formatters.
		/// </summary>
		public string NeedleName
		{
			get { return (string)this.GetValue(NeedleNameProperty); }
			set { this.SetValue(NeedleNameProperty, value); }
		}

		#endregion
		#region Scale Properties

		[WidgetDefaultNumber(0.05)]
		/// <summary>
		/// Defines the distance that ranges start outward from the beginning of the scale backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double RangeInnerExtent
		{
			get { return (double)this.GetValue(RangeInnerExtentProperty); }
			set { this.SetValue(RangeInnerExtentProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the scale starts outward from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double ScaleInnerExtent
		{
			get { return (double)this.GetValue(ScaleInnerExtentProperty); }
			set { this.SetValue(ScaleInnerExtentProperty, value); }
		}

		[WidgetDefaultNumber(0.65)]
		/// <summary>
		/// Defines the distance that ranges extend away from the beginning of the scale backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double RangeOuterExtent
		{
			get { return (double)this.GetValue(RangeOuterExtentProperty); }
			set { this.SetValue(RangeOuterExtentProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the scale extends away from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double ScaleOuterExtent
		{
			get { return (double)this.GetValue(ScaleOuterExtentProperty); }
			set { this.SetValue(ScaleOuterExtentProperty, value); }
		}
		#endregion
		#region Needle Properties
		/// <summary>
		/// Defines the distance that the needle shape starts outward from the beginning of the scale backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleInnerExtent
		{
			get { return (double)this.GetValue(NeedleInnerExtentProperty); }
			set { this.SetValue(NeedleInnerExtentProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the needle shape extends away from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleOuterExtent
		{
			get { return (double)this.GetValue(NeedleOuterExtentProperty); }
			set { this.SetValue(NeedleOuterExtentProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the needle base is extended away from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleInnerBaseWidth
		{
			get { return (double)this.GetValue(NeedleInnerBaseWidthProperty); }
			set { this.SetValue(NeedleInnerBaseWidthProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the needle base is extended away from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleOuterBaseWidth
		{
			get { return (double)this.GetValue(NeedleOuterBaseWidthProperty); }
			set { this.SetValue(NeedleOuterBaseWidthProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the needle point starts outward from the beginning of the scale backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleInnerPointWidth
		{
			get { return (double)this.GetValue(NeedleInnerPointWidthProperty); }
			set { this.SetValue(NeedleInnerPointWidthProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the needle point extends away from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleOuterPointWidth
		{
			get { return (double)this.GetValue(NeedleOuterPointWidthProperty); }
			set { this.SetValue(NeedleOuterPointWidthProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the needle point starts outward from the beginning of the scale backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleInnerPointExtent
		{
			get { return (double)this.GetValue(NeedleInnerPointExtentProperty); }
			set { this.SetValue(NeedleInnerPointExtentProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the needle point extends away from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double NeedleOuterPointExtent
		{
			get { return (double)this.GetValue(NeedleOuterPointExtentProperty); }
			set { this.SetValue(NeedleOuterPointExtentProperty, value); }
		}
		#endregion

		/// <summary>
		/// Gets or sets the value interval between ticks on the scale. May be NaN to specify equal intervals forming 10 ticks that span the entire scale length.
		/// </summary>
		public double Interval
		{
			get { return (double)this.GetValue(IntervalProperty); }
			set { this.SetValue(IntervalProperty, value); }
		}

		/// <summary>
		/// Gets or sets units to shift initial tick outward from MinimumValue; default is 0.
		/// </summary>
		public double TicksPostInitial
		{
			get { return (double)this.GetValue(TicksPostInitialProperty); }
			set { this.SetValue(TicksPostInitialProperty, value); }
		}

		/// <summary>
		/// Gets or sets units to shift final tick inward from MaximumValue; default is 0.
		/// </summary>
		public double TicksPreTerminal
		{
			get { return (double)this.GetValue(TicksPreTerminalProperty); }
			set { this.SetValue(TicksPreTerminalProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value interval between labels on the scale. May be NaN to specify labels are displayed for each tick.
		/// </summary>
		public double LabelInterval
		{
			get { return (double)this.GetValue(LabelIntervalProperty); }
			set { this.SetValue(LabelIntervalProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the scale labels are spaced outward from the beginning of the backing, as a ratio of the total backing width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double LabelExtent
		{
			get { return (double)this.GetValue(LabelExtentProperty); }
			set { this.SetValue(LabelExtentProperty, value); }
		}

		/// <summary>
		/// Gets or sets the units to shift initial label outward from MinimumValue; default is 0.
		/// </summary>
		public double LabelsPostInitial
		{
			get { return (double)this.GetValue(LabelsPostInitialProperty); }
			set { this.SetValue(LabelsPostInitialProperty, value); }
		}

		/// <summary>
		/// Gets or sets the units to shift final label inward from MaximumValue; default is 0.
		/// </summary>
		public double LabelsPreTerminal
		{
			get { return (double)this.GetValue(LabelsPreTerminalProperty); }
			set { this.SetValue(LabelsPreTerminalProperty, value); }
		}
		#region Tick Properties
		[WidgetDefaultNumber(3)]
		/// <summary>
		/// Gets or sets the number of minor tick marks inserted between each range.
		/// </summary>
		public double MinorTickCount
		{
			get { return (double)this.GetValue(MinorTickCountProperty); }
			set { this.SetValue(MinorTickCountProperty, value); }
		}

		[WidgetDefaultNumber(0.05)]
		/// <summary>
		/// Gets or sets the outward offset of the beginning of normal tick marks, as a ratio of the total viewport length where 0.0 is at the innermost point and 1.0 is at the outermost point.
		/// </summary>
		public double TickStartExtent
		{
			get { return (double)this.GetValue(TickStartExtentProperty); }
			set { this.SetValue(TickStartExtentProperty, value); }
		}

		[WidgetDefaultNumber(0.65)]
		/// <summary>
		/// Gets or sets the outward offset of the end of normal tick marks, as a ratio of the total viewport length where 0.0 is at the innermost point and 1.0 is at the outermost point.
		/// </summary>
		public double TickEndExtent
		{
			get { return (double)this.GetValue(TickEndExtentProperty); }
			set { this.SetValue(TickEndExtentProperty, value); }
		}

		[WidgetDefaultNumber(2)] [JAVASuppressWidgetMember]
		/// <summary>
		/// Gets or sets the stroke thickness for normal ticks along the scale.
		/// </summary>
		public double TickStrokeThickness
		{
			get { return (double)this.GetValue(TickStrokeThicknessProperty); }
			set { this.SetValue(TickStrokeThicknessProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to fill normal tick marks on the linear gauge.
		/// </summary>
		public Brush TickBrush
		{
			get { return (Brush)this.GetValue(TickBrushProperty); }
			set { this.SetValue(TickBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to fill the text labels on the gauge scale.
		/// </summary>
		public Brush FontBrush
		{
			get { return (Brush)this.GetValue(FontBrushProperty); }
			set { this.SetValue(FontBrushProperty, value); }
		}
		#endregion Tick Properties
		#region Needle Properties

		[WidgetDefaultNumber(6)] [XamiOSSuppressWidgetMember] [JAVASuppressWidgetMember]
		/// <summary>
		/// Defines the breadth of the gauge needle at the widest point. Note that this property is deprecated in favor of the NeedleOuterBaseWidth, NeedleInnerBaseWidth, NeedleOuterPointWidth, and NeedleInnerPointWidth properties.
		/// </summary>
		public double NeedleBreadth
		{
			get { return (double)this.GetValue(NeedleBreadthProperty); }
			set { this.SetValue(NeedleBreadthProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to fill the gauge needle.
		/// </summary>
		public Brush NeedleBrush
		{
			get { return (Brush)this.GetValue(NeedleBrushProperty); }
			set { this.SetValue(NeedleBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to outline the gauge needle.
		/// </summary>
		public Brush NeedleOutline
		{
			get { return (Brush)this.GetValue(NeedleOutlineProperty); }
			set { this.SetValue(NeedleOutlineProperty, value); }
		}

		[WidgetDefaultNumber(1)] [JAVASuppressWidgetMember]
		/// <summary>
		/// Gets or sets the thickness of the needle outline.
		/// </summary>
		public double NeedleStrokeThickness
		{
			get { return (double)this.GetValue(NeedleStrokeThicknessProperty); }
			set { this.SetValue(NeedleStrokeThicknessProperty, value); }
		}

		#endregion
		#region Tick Properties

		[WidgetDefaultNumber(0.05)]
		/// <summary>
		/// Gets or sets the outward offset of the beginning of short tick marks, as a ratio of the total viewport breadth where 0.0 is at the innermost point and 1.0 is at the outermost point.
		/// </summary>
		public double MinorTickStartExtent
		{
			get { return (double)this.GetValue(MinorTickStartExtentProperty); }
			set { this.SetValue(MinorTickStartExtentProperty, value); }
		}

		[WidgetDefaultNumber(0.35)]
		/// <summary>
		/// Gets or sets the outward offset of the end of short tick marks, as a ratio of the total viewport breadth where 0.0 is at the innermost point and 1.0 is at the outermost point.
		/// </summary>
		public double MinorTickEndExtent
		{
			get { return (double)this.GetValue(MinorTickEndExtentProperty); }
			set { this.SetValue(MinorTickEndExtentProperty, value); }
		}

		[WidgetDefaultNumber(1)] [JAVASuppressWidgetMember]
		/// <summary>
		/// Gets or sets the stroke thickness for short ticks along the scale.
		/// </summary>
		public double MinorTickStrokeThickness
		{
			get { return (double)this.GetValue(MinorTickStrokeThicknessProperty); }
			set { this.SetValue(MinorTickStrokeThicknessProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to fill short tick marks on the linear gauge.
		/// </summary>
		public Brush MinorTickBrush
		{
			get { return (Brush)this.GetValue(MinorTickBrushProperty); }
			set { this.SetValue(MinorTickBrushProperty, value); }
		}
		#endregion Tick Properties

		#region Scale Properties
		/// <summary>
		/// Specifies if the gauge scale will be inverted.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool IsScaleInverted
		{
			get { return (bool)this.GetValue(IsScaleInvertedProperty); }
			set { this.SetValue(IsScaleInvertedProperty, value); }
		}
		/// <summary>
		/// Gets or sets the brush used to fill the scale backing.
		/// </summary>
		public Brush BackingBrush
		{
			get { return (Brush)this.GetValue(BackingBrushProperty); }
			set { this.SetValue(BackingBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to outline the scale backing.
		/// </summary>
		public Brush BackingOutline
		{
			get { return (Brush)this.GetValue(BackingOutlineProperty); }
			set { this.SetValue(BackingOutlineProperty, value); }
		}

		[JAVASuppressWidgetMember]
		[WidgetDefaultNumber(2)]
		/// <summary>
		/// Gets or sets the stroke thickness to use for the backing outline.
		/// </summary>
		public double BackingStrokeThickness
		{
			get { return (double)this.GetValue(BackingStrokeThicknessProperty); }
			set { this.SetValue(BackingStrokeThicknessProperty, value); }
		}

		/// <summary>
		/// Defines the distance that the scale backing starts outward from the beginning of the view port, as a ratio of the total viewport width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double BackingInnerExtent
		{
			get { return (double)this.GetValue(BackingInnerExtentProperty); }
			set { this.SetValue(BackingInnerExtentProperty, value); }
		}

		[WidgetDefaultNumber(1)]
		/// <summary>
		/// Defines the distance that the scale backing extends away from the beginning of the viewport, as a ratio of the total viewport width where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double BackingOuterExtent
		{
			get { return (double)this.GetValue(BackingOuterExtentProperty); }
			set { this.SetValue(BackingOuterExtentProperty, value); }
		}
		[WidgetDefaultNumber(0.05)]
		/// <summary>
		/// Defines the ratio offset outward from scale axis start that ranges start, as a ratio of the total viewport breadth where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double ScaleStartExtent
		{
			get { return (double)this.GetValue(ScaleStartExtentProperty); }
			set { this.SetValue(ScaleStartExtentProperty, value); }
		}
		[WidgetDefaultNumber(0.95)]
		/// <summary>
		/// Defines the ratio offset outward from scale axis start that ranges end, as a ratio of the total viewport breadth where 0.0 is the innermost point and 1.0 is the outermost point.
		/// </summary>
		public double ScaleEndExtent
		{
			get { return (double)this.GetValue(ScaleEndExtentProperty); }
			set { this.SetValue(ScaleEndExtentProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to fill the gauge scale.
		/// </summary>
		public Brush ScaleBrush
		{
			get { return (Brush)this.GetValue(ScaleBrushProperty); }
			set { this.SetValue(ScaleBrushProperty, value); }
		}
		/// <summary>
		/// Gets or sets the brush used to outline the gauge scale.
		/// </summary>
		public Brush ScaleOutline
		{
			get { return (Brush)this.GetValue(ScaleOutlineProperty); }
			set { this.SetValue(ScaleOutlineProperty, value); }
		}

		[JAVASuppressWidgetMember]
		/// <summary>
		/// Gets or sets the stroke thickness to use for the scale outline.
		/// </summary>
		public double ScaleStrokeThickness
		{
			get { return (double)this.GetValue(ScaleStrokeThicknessProperty); }
			set { this.SetValue(ScaleStrokeThicknessProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the scale uses the whole viewport instead of the scale viewport.
		/// </summary>
		bool MergeViewPorts
		{
			get { return (bool)this.GetValue(MergeViewPortsProperty); }
			set { this.SetValue(MergeViewPortsProperty, value); }
		}
		#endregion
		#region Label Properties
		/// <summary>
		/// Gets or sets the format used to display labels on the scale.
		/// </summary>
		public string LabelFormat
		{
			get { return (string)this.GetValue(LabelFormatProperty); }
			set { this.SetValue(LabelFormatProperty, value); }
		}
		#endregion
		#region Title Properties
		/// <summary>
		/// Gets or sets a Title to be displayed on the gauge.
		/// </summary>
		public string Title
		{
			get { return (string)this.GetValue(TitleProperty); }
			set { this.SetValue(TitleProperty, value); }
		}

		/// <summary>
		/// Gets or sets a Subtitle to be displayed on the gauge.
		/// </summary>
		public string Subtitle
		{
			get { return (string)this.GetValue(SubtitleProperty); }
			set { this.SetValue(SubtitleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the position of the titles relative to the start or end of the scale.
		/// </summary>
		public TitlesPosition TitlesPosition
		{
			get { return (TitlesPosition)this.GetValue(TitlesPositionProperty); }
			set { this.SetValue(TitlesPositionProperty, value); }
		}

		/// <summary>
		/// Gets or sets the Style used for the titles.
		/// </summary>
		public Style TitleStyle
		{
			get { return (Style)this.GetValue(TitleStyleProperty); }
			set { this.SetValue(TitleStyleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the Style used for the subtitle.
		/// </summary>
		public Style SubtitleStyle
		{
			get { return (Style)this.GetValue(SubtitleStyleProperty); }
			set { this.SetValue(SubtitleStyleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the horizontal ratio of width allocated to titles/labels in regards to the overall horizontal width of the gauge.
		/// </summary>
		public double TitlesHorizontalRatio
		{
			get { return (double)this.GetValue(TitlesHorizontalRatioProperty); }
			set { this.SetValue(TitlesHorizontalRatioProperty, value); }
		}
		#endregion
		#region Property: Animation
		/// <summary>
		/// Gets or sets a value indicating the length of time in milliseconds that the gauge should take to animate transitions between states.
		/// </summary>
		[XamiOSSuppressWidgetMember]
		public int TransitionDuration
		{
			get { return (int)this.GetValue(TransitionDurationProperty); }
			set { this.SetValue(TransitionDurationProperty, value); }
		}

		#endregion
		#region Property: Tooltip
		[XamiOSSuppressWidgetMember]
		/// <summary>
		/// Gets or sets a value indicating the length of time a tool tip will be displayed before being automatically removed.
		/// </summary>
		public int ShowToolTipTimeout
		{
			get { return (int)this.GetValue(ShowToolTipTimeoutProperty); }
			set { this.SetValue(ShowToolTipTimeoutProperty, value); }
		}

		public StringFormatter RangeToolTipFormatter { get; internal set; }
		public StringFormatter NeedleToolTipFormatter { get; internal set; }

		[TypeConverter(typeof(ObjectConverter))]
		/// <summary>
		/// Gets or sets a string value used to display tool tip information for gauge ranges as they are clicked or tapped. See NeedleToolTip property for additional customization.
		/// </summary>
		public object RangeToolTip
		{
			get { return this.GetValue(RangeToolTipProperty); }
			set { this.SetValue(RangeToolTipProperty, value); }
		}

		[TypeConverter(typeof(ObjectConverter))]
		/// <summary>
		/// Gets or sets the value used to display tool tip information for the gauge needle as it is clicked or tapped. See RangeToolTip property for additional customization.
		/// </summary>
		public object NeedleToolTip
		{
			get { return this.GetValue(NeedleToolTipProperty); }
			set { this.SetValue(NeedleToolTipProperty, value); }
		}

		[XamiOSSuppressWidgetMember]
		/// <summary>
		/// Gets or sets a value indicating whether tool tips should be shown as the mouse hovers over various parts of the gauge.
		/// </summary>
		public bool ShowToolTip { get; set; }
		#endregion
		#region Members

		/// <summary>
		/// A pool that recycles the static tick marks that correspond to the MajorTickmarks.
		/// </summary>
		internal StackPool<Path> Ticks { get; set; }

		/// <summary>
		/// A pool that recycles the static tick marks that correspond to the MinorTickmarks.
		/// </summary>
		internal StackPool<Path> MinorTicks { get; set; }

		/// <summary>
		/// A pool that recycles the TextBlocks that correspond to the Labels.
		/// </summary>
		internal StackPool<TextBlock> Labels { get; set; }

		/// <summary>
		/// A pool that recycles the TextBlocks that correspond to the Titles.
		/// </summary>
		internal StackPool<TextBlock> Titles { get; set; }

		/// <summary>
		/// A pool that recycles the shapes used to render the ranges of the control.
		/// </summary>
		internal StackPool<Path> RangeShapes { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Gets the value corresponding to a point on the gauge.
		/// </summary>
		/// <param name="point">Point to translate to a value from the UI.</param>
		/// <returns>Value of the point.</returns>
		public double GetValueForPoint(Point point)
		{
			// The point is first mapped into the drawing canvas, so the title panel's offset is
			// removed before the value is computed.
			GeneralTransform transform = this.TransformToVisual(this.View.DrawingCanvas);
			point = transform.Transform(point);
			double y = 0;
			double x = point.X;

			// Vertical values grow upward, so the distance is measured from the viewport's bottom
			// edge. For example, with a height of 200 and Y of 50, Unscale receives 150.
			if (this.Orientation == LinearScaleOrientation.Vertical)
			{
				y = point.Y;
				x = this.Viewport.Height;
			}

			return this.Scaler.Unscale(x - y);
		}

		List<Point> _needleBoundingPoints = null;

		/// <summary>
		/// Determines whether a point lies in contained within the needle.
		/// </summary>
		/// <param name="point">Point to check.</param>
		/// <returns>True if the point is contained by the needle; false if not.</returns>
		public bool NeedleContainsPoint(Point point)
		{
			// The needle polygon exists only after RenderNeedle has drawn a needle. If the value
			// is NaN or outside the actual range, there is nothing to hit.
			if (_needleBoundingPoints == null)
			{
				return false;
			}

			GeneralTransform transform = this.TransformToVisual(this.View.DrawingCanvas);
			point = transform.Transform(point);
			return PolygonUtil.PolygonContainsPoint(this._needleBoundingPoints, point);
		}

		/// <summary>
		/// Returns the visual data for the current gauge layout, which may be used for custom rendering or animations.
		/// </summary>
		/// <returns>Visual data object.</returns>
		public LinearGaugeVisualData ExportVisualData()
		{
			var data = new LinearGaugeVisualData();
			data.Viewport = this.Viewport; 
			data.ScaleLabels = new LinearGraphScaleLabelVisualDataList();
			data.ScaleTickmarks = new LinearGraphScaleTickmarkVisualDataList();
			data.Ranges = new LinearGraphRangeVisualDataList();
			data.Needle = new LinearNeedleVisualData() { Value = this.Value };
			this.View.ExportViewShapes(data);

			// The tooltip info's Index refers to positions in _displayedRanges, in the same order
			// as data.Ranges filled by ExportViewShapes.
			var infos = this.View.GetToolTipInfo();

			if (infos != null)
			{
				ToolTipItemVisualData item = null;
				switch (infos.Type)
				{
					case "range":
						item = data.Ranges[infos.Index];
						break;
					case "needle":
						item = data.Needle;
						break;
				}

				data.ToolTip =
					new LinearGraphToolTipVisualData()
					{
						Item = item,
						ItemBrush = AppearanceHelper.FromBrush(infos.DataContext.Brush),
						Outline = AppearanceHelper.FromBrush(infos.DataContext.Outline),
						Thickness = infos.DataContext.Thickness
					};
			}

			return data;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			this.View.OnTemplateProvided( (n) => this.GetTemplateChild(n) );
		}

		/// <summary>
		/// Handles the MouseMove event.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (this.ShowToolTip)
			{
				var p = this.View.PointToClient(e);
				this.ShowTooltips(p, e); 
			}
		}

		/// <summary>
		/// Handles the MouseLeave event.
		/// </summary>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);

			// A point far outside any shape makes ShowTooltips fall through to HideTooltip when
			// the mouse leaves.
			this.ShowTooltips(new Point(-10000, -10000), e);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			this._labelsSize = this.MeasureLabels();

			double titleWidthAvailableSize = availableSize.Width;

			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				if (!double.IsNaN(this.TitlesHorizontalRatio))
				{
					// The ratio is the title's share of the combined title and label width. Titles
					// get labelsWidth / (1 - r) * r. For example, with labels 300 wide and r =
					// 0.25, titles get 100, so titles take 25% of 400.
					var ratio = Math.Round( this.TitlesHorizontalRatio, 2);
					titleWidthAvailableSize = this._labelsSize.Width / (1 - ratio) * ratio;
				}
				else
				{
					// Without a ratio, titles get only what the labels leave over, never a
					// negative width.
					titleWidthAvailableSize -= this._labelsSize.Width;

					if (titleWidthAvailableSize < 0)
						titleWidthAvailableSize = 0;
				}
			}

			this._titlesSize = this.MeasureTitles(new Size(titleWidthAvailableSize, availableSize.Height));
			Size size0 = this._labelsSize;
			Size size01 = this._titlesSize;
			double num = 0;
			double num1 = 0;

			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				num = size0.Width + size01.Width;
				// A horizontal gauge asks for three label heights, so room is left for the scale
				// below the labels. A vertical gauge asks for twice the widest label.
				num1 = Math.Max(size0.Height * 3, size01.Height);
			}
			else
			{
				num = Math.Max(size0.Width * 2, size01.Width);
				num1 = size0.Height + size01.Height;
			}

			if (this.View.RootCanvas != this.View.LayoutRoot)
			{
				this.View.RootCanvas.Measure(availableSize);
			}

			if (this.View.LayoutRoot != null)
			{
				this.View.LayoutRoot.Measure(availableSize);
				num += this.View.LayoutRoot.DesiredSize.Width;
				num1 += this.View.LayoutRoot.DesiredSize.Height;
			}

			// The desired size is capped to availableSize. _drawingSize is the part left for
			// drawing once the template's LayoutRoot has taken its own desired size.
			var desiredSize = new Size(Math.Min(num, availableSize.Width), Math.Min(num1, availableSize.Height));

			if (this.View.LayoutRoot != null)
			{
				this._drawingSize = new Size(Math.Max(0, desiredSize.Width - this.View.LayoutRoot.DesiredSize.Width),
					Math.Max(0, desiredSize.Height - this.View.LayoutRoot.DesiredSize.Height));
			}

			return desiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			Size arrangeSize = base.ArrangeOverride(finalSize);

			// A collapsed arrange skips the layout pass entirely, so no viewport is set and the
			// frames stay as they are.
			if (arrangeSize.Width == 0 || arrangeSize.Height == 0)
				return arrangeSize;

			bool prevViewportEmpty = this.Viewport.IsEmpty;

			// This reads View.LayoutRoot without a null check, unlike MeasureOverride.
			double layoutRootActualWidth = Math.Max(arrangeSize.Width - this.View.LayoutRoot.DesiredSize.Width, this._drawingSize.Width);
			double layoutRootActualHeight = Math.Max(arrangeSize.Height - this.View.LayoutRoot.DesiredSize.Height, this._drawingSize.Height);
			double titleActualWidth = this._titlesSize.Width;

			if (titleActualWidth > 0)
			{
				if (this.Orientation == LinearScaleOrientation.Horizontal)
				{
					if (!double.IsNaN(this.TitlesHorizontalRatio))
					{
						// With a ratio, the title width is a fixed share of the drawing width
						// after arrange. For example, 0.3 of 500 gives 150.
						titleActualWidth = layoutRootActualWidth * Math.Round(this.TitlesHorizontalRatio, 2);
					}
					else
					{
						if (titleActualWidth + this._labelsSize.Width > layoutRootActualWidth)
						{
							titleActualWidth = layoutRootActualWidth - this._labelsSize.Width;
						}

						if (titleActualWidth < 0)
						{
							titleActualWidth = 0;
						}
					}
				}
				else
				{
					// A vertical gauge stacks titles above or below the scale, so they span the
					// full width.
					titleActualWidth = layoutRootActualWidth;
				}
			}

			Size gaugeSize = new Size(layoutRootActualWidth, layoutRootActualHeight);

			// Backing size is always the same as the gauge size.
			this.BackingViewport = new Rect(0, 0, gaugeSize.Width, gaugeSize.Height);

			double adjx = 0, adjy = 0;

			if (this.Orientation == LinearScaleOrientation.Horizontal)
				adjx = titleActualWidth;
			else
				adjy = this._titlesSize.Height;

			// Title space is taken out of the viewport only when it fits. Otherwise the whole
			// gauge size is kept, and the titles overlap.
			double viewportWidth = gaugeSize.Width >= adjx ? gaugeSize.Width - adjx : gaugeSize.Width;
			double viewportHeight = gaugeSize.Height >= adjy ? gaugeSize.Height - adjy : gaugeSize.Height;

			// set the scale viewport which will be updated when presenter is invalidated.
			// calculates the viewport which is the fixed areas around the scale
			// this is used during arrange to position presenter canvases
			this.Viewport = new Rect(0, 0, viewportWidth, viewportHeight);
			this._titlesSize = new Size(titleActualWidth, this._titlesSize.Height);
			this.View.TitlesPanel.Width = this._titlesSize.Width;
			this.View.TitlesPanel.Height = this._titlesSize.Height;

			// A size change alone forces a full rebuild. A repeat arrange at the same size keeps
			// earlier frames and only continues any animation.
			if (this._lastSize.Width != finalSize.Width || this._lastSize.Height != finalSize.Height)
				this.IsDirty = true;

			this._lastSize = finalSize;
			this.ArrangeGauge();

			return arrangeSize;
		}

		Size _titlesSize;
		Size _labelsSize;

		private Size MeasureTitles(Size availableSize)
		{
			int numLabels = 0;

			// A null title is skipped, but an empty string still counts and gets measured.
			if (this.Title != null)
				++numLabels;

			if (this.Subtitle != null)
				++numLabels;

			if (numLabels == 0)
				return default(Size);

			double availableWidth = availableSize.Width;
			double availableHeight = availableSize.Height;
			var labelSizes = new Size[numLabels];
			int labelIndex = 0;

			if (this.Title != null)
			{
				TextBlock tb = new TextBlock() { Text = this.Title };

				if (this.TitleStyle != null)
					tb.Style = this.TitleStyle;

				Size sz = new Size(availableWidth, availableHeight);
				Size measuredSize = this.View.GetLabelSize(tb, sz);

				labelSizes[labelIndex] = measuredSize;
				// The subtitle is measured against the height left over after the title.
				availableHeight -= measuredSize.Height;
				++labelIndex;
			}

			if (this.Subtitle != null)
			{
				TextBlock tb = new TextBlock() { Text = this.Subtitle };

				if (this.SubtitleStyle != null)
					tb.Style = this.SubtitleStyle;

				Size sz = new Size(availableWidth, availableHeight);
				Size measuredSize = this.View.GetLabelSize(tb, sz);

				labelSizes[labelIndex] = measuredSize;
			}

			double width = 0, height = 0;

			for (int i = 0; i < labelSizes.Length; i++)
			{
				Size sz = labelSizes[i];
				height += sz.Height;
				width = Math.Max(width, sz.Width);
			}

			return new Size(width, height);
		}

		private void RenderTitles(LinearGraphFrame frame)
		{
			var pool = this.Titles;
			// While deferred, elements pushed back can be popped again in this pass without being
			// deactivated and reactivated. Elements not reused are handled once the flag is reset.
			pool.DeferDisactivate = true;

			for (int i = 0; i < this._displayedTitles.Count; i++)
				pool.Push(this._displayedTitles[i]);

			this._displayedTitles.Clear();

			if (this.Title != null)
			{
				TextBlock tb = pool.Pop();
				this._displayedTitles.Add(tb);
				tb.Text = this.Title;
				if (this.TitleStyle != null)
				{
					// The style is cleared first so that reassigning the same Style instance still
					// reapplies it to a recycled TextBlock.
					tb.Style = null;
					tb.Style = this.TitleStyle;
				}
			}

			if (this.Subtitle != null)
			{
				TextBlock tb = pool.Pop();
				this._displayedTitles.Add(tb);
				tb.Text = this.Subtitle;
				if (this.SubtitleStyle != null)
				{
					tb.Style = null;
					tb.Style = this.SubtitleStyle;
				}
			}

			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				// The titles sit on the left when the titles position lands at the start of the
				// scale after inversion. Otherwise the drawing canvas comes first and the titles
				// follow the viewport.
				if ((!this.IsScaleInverted && this.TitlesPosition == TitlesPosition.ScaleStart) || (this.IsScaleInverted && this.TitlesPosition == TitlesPosition.ScaleEnd))
				{
					View.PositionTitlesCanvas(0, 0);
					View.PositionDrawingCanvas(this._titlesSize.Width, 0);
				}
				else
				{
					View.PositionDrawingCanvas(0, 0);
					View.PositionTitlesCanvas(this.Viewport.Width, 0);
				}
			}
			else
			{
				if ((!this.IsScaleInverted && this.TitlesPosition == TitlesPosition.ScaleStart) || (this.IsScaleInverted && this.TitlesPosition == TitlesPosition.ScaleEnd))
				{
					View.PositionDrawingCanvas(0, 0);
					View.PositionTitlesCanvas(0, this.Viewport.Height);
				}
				else
				{
					View.PositionDrawingCanvas(0, this._titlesSize.Height);
					View.PositionTitlesCanvas(0, 0);
				}
			}

			if (!string.IsNullOrEmpty(this.Title) || !string.IsNullOrEmpty(this.Subtitle))
			{
				int gridRowIdx = 0;

				// Grid rows put the title first unless vertical titles sit below the scale. In
				// that case the subtitle takes row 0, so the title ends up nearest the scale.
				if (this.Orientation == LinearScaleOrientation.Horizontal || (this.IsScaleInverted && this.TitlesPosition == TitlesPosition.ScaleStart) || (!this.IsScaleInverted && this.TitlesPosition == TitlesPosition.ScaleEnd))
				{
					if (!string.IsNullOrEmpty(this.Title))
					{
						TextBlock tb = this._displayedTitles[gridRowIdx];
						Grid.SetRow(tb, gridRowIdx++);
					}

					if (!string.IsNullOrEmpty(this.Subtitle))
					{
						TextBlock tb = this._displayedTitles[gridRowIdx];
						Grid.SetRow(tb, gridRowIdx);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(this.Subtitle))
					{
						// _displayedTitles holds the title before the subtitle, so counting from
						// the end picks the subtitle first.
						TextBlock tb = this._displayedTitles[this._displayedTitles.Count - gridRowIdx - 1];
						Grid.SetRow(tb, gridRowIdx++);
					}

					if (!string.IsNullOrEmpty(this.Title))
					{
						TextBlock tb = this._displayedTitles[this._displayedTitles.Count - gridRowIdx - 1];
						Grid.SetRow(tb, gridRowIdx);
					}
				}
			}

			pool.DeferDisactivate = false;
		}

		private void ShowTooltips(Point point, object data)
		{
			// The needle is tested before the ranges, so where they overlap the needle tooltip
			// wins.
			List<Point> points = this._needleBoundingPoints;
			if (points != null && points.Count > 0)
			{
				bool point_inside = PolygonUtil.PolygonContainsPoint(points, point);

				if (point_inside)
				{
					this.View.ShowTooltip(point, data, -1, "needle");
					return;
				}
			}

			for (int i = 0; i < this._displayedRanges.Count; i++)
			{
				var path = this._displayedRanges[i];
				PathVisualData pathData = new PathVisualData("range", path);
				var pts = pathData.GetPoints(new GetPointsSettings());

				if (pts.Count > 0)
				{
					// Only the first figure of each range path is tested.
					bool point_inside = PolygonUtil.PolygonContainsPoint(pts[0], point);

					if (point_inside)
					{
						this.View.ShowTooltip(point, data, i, "range");
						return;
					}
				}
			}

			//if we made it to this, point was not in any of the selection points

			this.View.HideTooltip();
		}

		private void RefreshViewport()
		{
			// The scale viewport changes only after labels have been re-prepared. Callers must run
			// PrepareLabels first.
			if (!this.IsDirty)
				return;

			LinearGraphScaleFrame scaleFrame = this.NextFrame.ScaleFrame;

			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				double maxHeight = 0;

				for (int i = 0; i < scaleFrame.LabelHeights.Length; i++)
					maxHeight = Math.Max(maxHeight, scaleFrame.LabelHeights[i]);

				// A horizontal scale gives up the height of its tallest label at the bottom. If
				// the labels are taller than the viewport, the full height is kept.
				double num = this.Viewport.Height >= maxHeight ? this.Viewport.Height - maxHeight : this.Viewport.Height;
				this.ScaleViewport = new Rect(0, 0, this.Viewport.Width, num);
			}
			else
			{
				double maxWidth = 0;

				for (int i = 0; i < scaleFrame.LabelWidths.Length; i++)
					maxWidth = Math.Max(maxWidth, scaleFrame.LabelWidths[i]);

				double num = this.Viewport.Width >= maxWidth ? this.Viewport.Width - maxWidth : this.Viewport.Width;
				// A vertical scale is shifted right by the widest label, so labels sit to its
				// left.
				this.ScaleViewport = new Rect(maxWidth, 0, num, this.Viewport.Height);
			}
		}

		/// <summary>
		/// Gets or sets the view in the MVC pattern.
		/// </summary>
		[DontObfuscate]
		protected XamLinearGaugeView View { get; set; }
		#endregion
		#region Members

		Size _lastSize = new Size(double.NaN, double.NaN);
		Size _drawingSize = new Size(double.NaN, double.NaN);

		/// <summary>
		/// The current viewport where this gauge is rendered within, including the area for the scale labels. (control-relative) - this value
		/// is updated when this gauge arranges its contents
		/// </summary>
		protected internal Rect Viewport
		{
			get { return this._viewport; }
			set
			{
				var oldValue = this._viewport;
				this._viewport = value;

				if (!oldValue.Equals(this._viewport))
				{ 
					this.OnViewportChanged(oldValue, this._viewport);
				}
			}
		}

		/// <summary>
		/// The viewport where the scale is rendered, excluding the area for the scale labels. (control-relative) - this value
		/// is updated when this gauge arranges its contents
		/// </summary>
		protected internal Rect ScaleViewport
		{
			get { return this._scaleViewport; }
			set { this._scaleViewport = value; }
		}

		/// <summary>
		/// Gets or sets the rectangle that represents the window where the gauge backing is rendered.
		/// </summary>
		protected internal Rect BackingViewport
		{
			get { return this._backingViewport; }
			set { this._backingViewport = value; }
		}

		Rect _viewport;
		Rect _scaleViewport;
		Rect _backingViewport;

		/// <summary>
		/// Gets or sets the previous frame of data that has been calculated for this gauge.
		/// </summary>
		/// <remarks>
		/// The previous frame of data is used when animating between one frame and another.
		/// </remarks>
		protected LinearGaugeFrame PreviousFrame { get; set; }

		/// <summary>
		/// Gets or sets the next frame of data that has been calculated for this gauge
		/// </summary>
		/// <remarks>
		/// The next frame of data is used when animating between one frame and another.
		/// </remarks>
		protected LinearGaugeFrame NextFrame { get; set; }

		/// <summary>
		/// Gets or sets the current frame of data that has been calculated for this gauge.
		/// </summary>
		/// <remarks>
		/// The current frame of data is used when animating between one frame and another.
		/// </remarks>
		protected LinearGaugeFrame CurrentFrame { get; set; }

		/// <summary>
		/// A strategy object used for scaling the value according to properties such as the Scale, IsInverted and Minimum/Maximum.
		/// </summary>
		protected LinearGraphScaler Scaler { get; set; }

		#endregion

		protected virtual bool IsValid()
		{
			// Actual bounds are computed only on a min, max, orientation or extent change. Before
			// then, only the field defaults apply.
			if (double.IsNaN(this.ActualMinimumValue) == false && double.IsNaN(this.ActualMaximumValue) == false)
				if (!this.Viewport.IsEmpty)
					return this.View.Ready();

			return false;
		}

		internal void ArrangeGauge()
		{
			if (!this.IsValid())
				return;

			double scaleStart = this.ScaleStart();
			// The scaler is rebuilt on every valid pass because ScaleStart and ScaleLength depend
			// on the Viewport just set by ArrangeOverride.
			this.Scaler = new LinearGraphScaler(this.ActualMinimumValue, this.ActualMaximumValue, scaleStart, scaleStart + this.ScaleLength(), this.IsScaleInverted);

			// A dirty pass mid-animation swaps CurrentFrame into PreviousFrame, so the new
			// transition starts from the on-screen interpolated state rather than the last target.
			// Otherwise NextFrame becomes PreviousFrame and the old PreviousFrame buffer is reused
			// as the NextFrame to be filled.
			if (this.IsDirty)
			{
				if (this.Animating)
				{
					// The animator may not have been able to animate even though it is still
					// animating, since only TransitionProgress and/or state transitions would
					// cause the animation to start.  Here we artificially flush the animation
					// (which won't really do anything) so that any buffered worker thread code
					// can have a chance to run on the UI thread.
					if (this.Animator.NeedsFlush)
						this.Animator.Flush();

					LinearGaugeFrame tmp = this.PreviousFrame;
					this.PreviousFrame = this.CurrentFrame;
					this.CurrentFrame = tmp;
				}
				else
				{
					LinearGaugeFrame tmp = this.PreviousFrame;
					this.PreviousFrame = this.NextFrame;
					this.NextFrame = tmp;
				}
			}
			else if (this.Animating)
			{
				// Nothing changed while animating, so render the frame interpolated between
				// the pre-calculated PreviousFrame and NextFrame.
				this.CurrentFrame.Interpolate(this.TransitionProgress, this.PreviousFrame, this.NextFrame);
				this.RenderBacking(this.CurrentFrame);
				this.RenderScale(this.CurrentFrame);
				this.RenderNeedle(this.CurrentFrame);
			}

			if (this.IsDirty)
			{
				// The order matters. Labels fill LabelWidths and LabelHeights, RefreshViewport
				// reads them to size ScaleViewport, and the needle and scale preparers then read
				// ScaleViewport through ScaleBreadth.
				this.PrepareLabels();

				// IMPORTANT: the viewport is needed to create render data, so we must first refresh it
				this.RefreshViewport();

				this.PrepareNeedle();
				this.PrepareScale();
				this.PrepareBacking();
			}

			// StartAnimation resets progress to 0, so the first interpolated frame drawn here
			// matches PreviousFrame. The needle then moves toward NextFrame as the animator raises
			// TransitionProgress.
			if (this.IsDirty && this.ShouldAnimate)
			{
				this.StartAnimation();

				// Render the current frame, which is some interpolated position between
				// the most recent and previous frames.  The most recent and previous frames
				// are already setup above.
				this.CurrentFrame.Interpolate(this.TransitionProgress, this.PreviousFrame, this.NextFrame);

				this.RenderTitles(this.CurrentFrame);
				this.RenderBacking(this.CurrentFrame);
				this.RenderScale(this.CurrentFrame);
				this.RenderNeedle(this.CurrentFrame);
				this.RenderTicks(this.CurrentFrame);
				this.RenderLabels(this.CurrentFrame);
			}
			else if (this.IsDirty)
			{
				// Otherwise, render the next non-transitioning frame
				this.RenderTitles(this.NextFrame);
				this.RenderBacking(this.NextFrame);
				this.RenderScale(this.NextFrame);
				this.RenderNeedle(this.NextFrame);
				this.RenderTicks(this.NextFrame);
				this.RenderLabels(this.NextFrame);
			}

			// IsDirty is cleared only after a pass that got past IsValid. A pass that returns
			// early keeps the gauge dirty, so the next arrange rebuilds everything.
			this.IsDirty = false;
			this.View.ArrangeComplete();
		}

		/// <summary>
		/// Builds the data for the scale range and tick positions so that they can be rendered in the scale panel.
		/// </summary>
		private void PrepareScale()
		{
			var nextFrame = this.NextFrame;

			LinearGraphScaleFrame scaleFrame = this.NextFrame.ScaleFrame;
			var scaler = this.Scaler;

			double minorTickCnt = this.MinorTickCount;
			var scaleRect = this.ScaleViewport;

			scaleFrame.ScaleStartExtent = this.ScaleStartExtent;
			scaleFrame.ScaleEndExtent = this.ScaleEndExtent;
			scaleFrame.ScaleInnerExtent = this.ScaleInnerExtent;
			scaleFrame.ScaleOuterExtent = this.ScaleOuterExtent;

			scaleFrame.Ranges.Clear();

			for (int i = 0; i < this.Ranges.Count; i++)
			{
				var range = this.Ranges[i];

				// Make sure that the range visually falls on the scale
				if (range.EndValue <= this.ActualMinimumValue || range.StartValue > this.ActualMaximumValue)
				{
					continue;
				}

				double startValue = range.StartValue;
				double endValue = range.EndValue;

				// If range is only partially on the scale, clamp it to within the scale value range
				if (startValue < this.ActualMinimumValue)
				{
					startValue = this.ActualMinimumValue;
				}
				if (endValue > this.ActualMaximumValue)
				{
					endValue = this.ActualMaximumValue;
				}

				var rangeFrame = new LinearGraphRectFrame();
				// A range without its own brush cycles through RangeBrushes by its index in
				// Ranges, so skipped ranges still use up a slot.
				rangeFrame.Brush = range.Brush != null ? range.Brush : this.GetBrushByIndex(i, this.RangeBrushes);
				rangeFrame.Outline = range.Outline != null ? range.Outline : this.GetBrushByIndex(i, this.RangeOutlines);
				rangeFrame.StrokeThickness = range.StrokeThickness;
				rangeFrame.StartValue = scaler.Scale(startValue);
				rangeFrame.EndValue = scaler.Scale(endValue);
				rangeFrame.StartInnerExtent = range.InnerStartExtent;
				rangeFrame.EndInnerExtent = range.InnerEndExtent;
				rangeFrame.StartOuterExtent = range.OuterStartExtent;
				rangeFrame.EndOuterExtent = range.OuterEndExtent;

				if (double.IsNaN(rangeFrame.StartInnerExtent))
				{
					rangeFrame.StartInnerExtent = this.RangeInnerExtent;
				}

				rangeFrame.EndInnerExtent = range.InnerEndExtent;
				if (double.IsNaN(rangeFrame.EndInnerExtent))
				{
					rangeFrame.EndInnerExtent = this.RangeInnerExtent;
				}

				rangeFrame.StartOuterExtent = range.OuterStartExtent;
				if (double.IsNaN(rangeFrame.StartOuterExtent))
				{
					rangeFrame.StartOuterExtent = this.RangeOuterExtent;
				}

				rangeFrame.EndOuterExtent = range.OuterEndExtent;
				if (double.IsNaN(rangeFrame.EndOuterExtent))
				{
					rangeFrame.EndOuterExtent = this.RangeOuterExtent;
				}

				scaleFrame.Ranges.Add(rangeFrame);
			}
			scaleFrame.FontBrush = this.FontBrush;
			scaleFrame.TickBrush = this.TickBrush;
			scaleFrame.TickStrokeThickness = this.TickStrokeThickness;
			scaleFrame.TickStartExtent = this.TickStartExtent;
			scaleFrame.TickEndExtent = this.TickEndExtent;
			scaleFrame.MinorTickBrush = this.MinorTickBrush;
			scaleFrame.MinorTickStrokeThickness = this.MinorTickStrokeThickness;
			scaleFrame.MinorTickStartExtent = this.MinorTickStartExtent;
			scaleFrame.MinorTickEndExtent = this.MinorTickEndExtent;

			double interval = this.Interval;
			if (double.IsNaN(interval))
			{
				// Show 10 major ticks over the range
				interval = (this.ActualMaximumValue - this.ActualMinimumValue) / 10;
			}
			// When min equals max, the interval is 0 here too, so no ticks are drawn because
			// interval must be positive.
			if (interval == 0)
			{
				// If interval is zero (min and max are same value) show a tick at start and end
				interval = this.ActualMaximumValue - this.ActualMinimumValue;
			}

			var tickValues = new List<double>();
			var minorTickValues = new List<double>();
			// Actual major tick calculations
			if (interval > 0)
			{
				double val = this.ActualMinimumValue + this.TicksPostInitial;
				// Rounding the step to two decimals keeps repeated addition of fractions from
				// drifting past the last tick. For example, 0.1 times 10 still reaches 1.0. An
				// interval that rounding would cancel, such as 0.004, is added unrounded.
				while (val <= this.ActualMaximumValue - this.TicksPreTerminal)
				{
					if (val > this.ActualMaximumValue - this.TicksPreTerminal)
					{
						break;
					}

					tickValues.Add(scaler.Scale(val));

					//Actual minor tick calculation
					for (int i = 0; i < minorTickCnt; i++)
					{
						// Minor ticks split each major interval evenly. With an interval of 10 and
						// a count of 4, they sit at +2, +4, +6 and +8. Any that pass the last
						// allowed value are dropped.
						var value = interval / (minorTickCnt + 1) * (i + 1);
						if (value + val <= this.ActualMaximumValue - this.TicksPreTerminal)
							minorTickValues.Add(scaler.Scale(value + val));
					}

					val = Math.Round(interval * 100) == 0 ? val + interval : Math.Round((val + interval) * 100) / 100;

				}
			}

			// The arrays are reallocated only when a count changes. Otherwise they are rewritten
			// in place, which also changes any frame that shares them.
			if (scaleFrame.Ticks.Length != tickValues.Count || scaleFrame.MinorTicks.Length != minorTickValues.Count)
			{
				scaleFrame.Ticks = new double[tickValues.Count];
				scaleFrame.MinorTicks = new double[minorTickValues.Count];
			}

			for (int i = 0; i < tickValues.Count; i++)
				scaleFrame.Ticks[i] = tickValues[i];

			for (int i = 0; i < minorTickValues.Count; i++)
				scaleFrame.MinorTicks[i] = minorTickValues[i];
		}

		private Size MeasureLabels()
		{
			double interval = this.Interval;
			double labelInterval = this.LabelInterval;

			if (double.IsNaN(interval))
			{
				// Show 10 major ticks over the range
				interval = (this.ActualMaximumValue - this.ActualMinimumValue) / 10;
			}
			if (double.IsNaN(labelInterval))
			{
				// Labels will all be the same as if there were no min/max label behavior
				labelInterval = interval;
			}
			if (labelInterval == 0)
			{
				// If interval is zero (min and max are same value) show a tick at start and end
				labelInterval = this.ActualMaximumValue - this.ActualMinimumValue;
			}

			var labelValues = new List<double>();

			// Actual major tick calculations
			if (labelInterval > 0)
			{
				double val = this.LabelsPostInitial + this.ActualMinimumValue;
				while (val <= this.ActualMaximumValue - this.LabelsPreTerminal)
				{
					if (val > this.ActualMaximumValue - this.LabelsPreTerminal)
						break;

					labelValues.Add(val);

					// Unlike PrepareLabels, this step is not rounded, so the measured label count
					// can differ from the rendered one for fractional intervals.
					val += labelInterval;
				}
			}

			var labelWidths = new double[labelValues.Count];
			var labelHeights = new double[labelValues.Count];

			for (int i = 0; i < labelValues.Count; i++)
			{
				double labelValue = labelValues[i];
				// Labels show values rounded to two decimals. For example, 33.333 is shown as
				// 33.33.
				labelValue = Math.Round(labelValue * 100) / 100;
				string label;

				// Use label format if specified
				if (!string.IsNullOrEmpty(this.LabelFormat))
				{
					label = string.Format(this.LabelFormat, labelValue);
				}
				else
				{
					label = labelValue.ToString();
				}

				var args = new FormatLinearGraphLabelEventArgs();
				args.Value = labelValue;
				args.Label = label;

				if (this.FormatLabel != null)
				{
					this.FormatLabel(this, args);
				}

				label = args.Label;

				var size = this.View.GetLabelSize(new TextBlock() { Text = label }, new Size());
				labelWidths[i] = size.Width;
				labelHeights[i] = size.Height;
			}


			double unscaledW = 0;
			double unscaledH = 0;

			// This is the share of the viewport length outside the scale. With default extents of
			// 0.05 and 0.95, it is 0.1.
			double unconstrainedRange = 1d - (this.ScaleEndExtent - this.ScaleStartExtent);
			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				for (int i = 0; i < labelHeights.Length; i++)
					unscaledH = Math.Max(unscaledH, labelHeights[i]);

				for (int i = 0; i < labelWidths.Length; i++)
					unscaledW += labelWidths[i];

				//use the center of the first and last labels so we don't waste
				//space in the middle for wide labels
				if (labelWidths.Length > 0)
					unscaledW += labelWidths[0] / 2;

				if (labelWidths.Length > 1)
					unscaledW += labelWidths[labelWidths.Length - 1] / 2;

				// Five pixels of spacing are added between adjacent labels.
				if (labelWidths.Length > 0)
					unscaledW += (labelWidths.Length - 1) * 5; //use spacing q

				// Labels occupy only the scale's share of the length, so the needed total is
				// scaled up. For example, 180 becomes 180 / 0.9 = 200.
				if (unconstrainedRange > 0)
					unscaledW = unscaledW / Math.Abs(1 - unconstrainedRange);
			}
			else
			{
				for (int i = 0; i < labelWidths.Length; i++)
					unscaledW = Math.Max(unscaledW, labelWidths[i]);

				for (int i = 0; i < labelHeights.Length; i++)
					unscaledH += labelHeights[i];

				//use the center of the first and last labels so we don't waste
				//space in the middle for wide labels
				if (labelHeights.Length > 0)
					unscaledH -= labelHeights[0] / 2;

				if (labelHeights.Length > 1)
					unscaledH -= labelHeights[labelHeights.Length - 1] / 2;

				if (unconstrainedRange > 0)
					unscaledH = unscaledH / Math.Abs(1 - unconstrainedRange);

				if (labelHeights.Length > 0)
					unscaledH += (labelHeights.Length - 1) * 5; //use spacing
			}

			return new Size(unscaledW, unscaledH);
		}

		/// <summary>
		/// Prepares the data for the scaled label positions and values that need to be rendered onto the scale.
		/// </summary>
		private void PrepareLabels()
		{
			// Build outline of labels
			LinearGaugeFrame nextFrame = this.NextFrame;
			LinearGraphScaleFrame scaleFrame = nextFrame.ScaleFrame;

			LinearGraphScaler scaler = this.Scaler;
			double interval = this.Interval;
			double labelInterval = this.LabelInterval;
			double minorTickCnt = this.MinorTickCount;

			if (double.IsNaN(interval))
			{
				// Show 10 major ticks over the range
				interval = (this.ActualMaximumValue - this.ActualMinimumValue) / 10;
			}
			if (double.IsNaN(labelInterval))
			{
				// Labels will all be the same as if there were no min/max label behavior
				labelInterval = interval;
			}
			if (labelInterval == 0)
			{
				// If interval is zero (min and max are same value) show a tick at start and end
				labelInterval = this.ActualMaximumValue - this.ActualMinimumValue;
			}

			var labelValues = new List<Tuple<double, double>>();

			// Actual major tick calculations
			if (labelInterval > 0)
			{
				double val = this.LabelsPostInitial + this.ActualMinimumValue;
				while (val <= this.ActualMaximumValue - this.LabelsPreTerminal)
				{
					if (val > this.ActualMaximumValue - this.LabelsPreTerminal)
						break;

					labelValues.Add(new Tuple<double, double>(val, scaler.Scale(val)));

					val = Math.Round(labelInterval * 100) == 0 ? val + labelInterval : Math.Round((val + labelInterval) * 100) / 100;
				}
			}

			// Only the Labels length is checked. All six arrays are reallocated together, so they
			// always share one length.
			if (scaleFrame.Labels.Length != labelValues.Count)
			{
				scaleFrame.LabelValues = new double[labelValues.Count];
				scaleFrame.Labels = new string[labelValues.Count];
				scaleFrame.LabelWidths = new double[labelValues.Count];
				scaleFrame.LabelHeights = new double[labelValues.Count];
				scaleFrame.LabelXOffsets = new double[labelValues.Count];
				scaleFrame.LabelYOffsets = new double[labelValues.Count];
			}

			scaleFrame.LabelExtent = this.LabelExtent;
			// One args object is reused for every label. Handlers must read it during the event
			// and not keep it.
			var args = new FormatLinearGraphLabelEventArgs();
			args.ActualMinimumValue = this.ActualMinimumValue;
			args.ActualMaximumValue = this.ActualMaximumValue;

			var alignArgs = new AlignLinearGraphLabelEventArgs();
			alignArgs.ActualMinimumValue = this.ActualMinimumValue;
			alignArgs.ActualMaximumValue = this.ActualMaximumValue;

			for (int i = 0; i < labelValues.Count; i++)
			{
				double labelValue = labelValues[i].Item1;
				labelValue = Math.Round(labelValue * 100) / 100;
				string label;

				// Use label format if specified
				if (!string.IsNullOrEmpty(this.LabelFormat))
				{
					label = string.Format(this.LabelFormat, labelValue);
				}
				else
				{
					label = labelValue.ToString();
				}

				args.Value = labelValue;
				alignArgs.Value = labelValue;
				args.Label = label;

				if (this.FormatLabel != null)
				{
					this.FormatLabel(this, args);
				}

				label = args.Label;
				alignArgs.Label = label;

				var size = this.View.GetLabelSize(new TextBlock() { Text = label }, new Size());
				alignArgs.Width = size.Width;
				alignArgs.Height = size.Height;

				if (this.Orientation == LinearScaleOrientation.Horizontal)
				{
					// The default offsets centre horizontal labels on the tick and put them above
					// the anchor. Vertical labels are placed left of the anchor and centred
					// vertically.
					alignArgs.OffsetX = -1d * (size.Width / 2);
					alignArgs.OffsetY = -1d * size.Height;
				}
				else
				{
					alignArgs.OffsetX = -1d * size.Width;
					alignArgs.OffsetY = -1d * (size.Height / 2);
				}

				if (this.AlignLabel != null)
				{
					this.AlignLabel(this, alignArgs);
				}

				scaleFrame.LabelWidths[i] = alignArgs.Width;
				scaleFrame.LabelHeights[i] = alignArgs.Height;
				scaleFrame.LabelXOffsets[i] = alignArgs.OffsetX;
				scaleFrame.LabelYOffsets[i] = alignArgs.OffsetY;
				scaleFrame.Labels[i] = label;
				// The stored value is the scaled pixel position, not the raw value the label
				// shows.
				scaleFrame.LabelValues[i] = labelValues[i].Item2;
			}
		}

		private void PrepareBacking()
		{
			LinearGaugeFrame nextFrame = this.NextFrame;
			LinearGraphBackingFrame backingFrame = nextFrame.BackingFrame;

			backingFrame.Brush = this.BackingBrush;
			backingFrame.Outline = this.BackingOutline;
			backingFrame.StrokeThickness = this.BackingStrokeThickness;
			backingFrame.InnerExtent = this.BackingInnerExtent;
			backingFrame.OuterExtent = this.BackingOuterExtent;
		}

		/// <summary>
		/// Prepares the data for the scaled value of the needle that needs to be updated in the scale panel.
		/// </summary>
		private void PrepareNeedle()
		{
			var value = this.Value;

			// Don't display needle when empty
			if (double.IsNaN(value))
			{
				return;
			}

			// Draw needle
			LinearGaugeScaleFrame scaleFrame = (LinearGaugeScaleFrame)this.NextFrame.ScaleFrame;
			LinearGraphScaler scaler = this.Scaler;

			// Create needle two-part parameters
			LinearGraphNeedleParameters parameters = new LinearGraphNeedleParameters();
			parameters.NeedleShape = this.NeedleShape;
			parameters.IsScaleInverted = this.IsScaleInverted;
			parameters.ScaleOrientation = this.Orientation;
			parameters.OuterExtent = this.NeedleOuterExtent;
			parameters.InnerExtent = this.NeedleInnerExtent;
			parameters.OuterPointExtent = this.NeedleOuterPointExtent;
			parameters.InnerPointExtent = this.NeedleInnerPointExtent;
			parameters.OuterBaseWidth = this.NeedleOuterBaseWidth;
			parameters.InnerBaseWidth = this.NeedleInnerBaseWidth;
			parameters.InnerPointWidth = this.NeedleInnerPointWidth;
			parameters.OuterPointWidth = this.NeedleOuterPointWidth;
			// The default width is half the needle breadth relative to the scale breadth. For
			// example, 6 pixels on a 60-pixel scale gives 0.05.
			parameters.DefaultWidth = (this.NeedleBreadth * 0.5) / this.ScaleBreadth();

			LinearGraphNeedleFrame needleFrame = new LinearGraphNeedleFrame();
			needleFrame.NeedleBrush = this.NeedleBrush;
			needleFrame.NeedleOutline = this.NeedleOutline;
			needleFrame.NeedleStrokeThickness = this.NeedleStrokeThickness;

			var needlePreparer = new LinearGraphNeedlePreparer();
			needlePreparer.Parameters = parameters;
			needlePreparer.PrepareNeedle(needleFrame);

			// Default value of needle angle to pull from LinearGraphNeedlePreparer
			needleFrame.NeedleAngle = -90;

			// Figure out scaler value
			double needleValue = scaler.Scale(value);
			needleFrame.NeedleValue = needleValue;

			scaleFrame.Needle = needleFrame;
		}

		internal Brush GetBrushByIndex(int index, BrushCollection brushes)
		{
			if (brushes != null && brushes.Count > 0)
			{
				// Brushes wrap by index. With three brushes, range 4 gets brush 1.
				return brushes[(index % brushes.Count)];
			}
			return null;
		}

		List<Path> _displayedTicks = new List<Path>();
		List<TextBlock> _displayedLabels = new List<TextBlock>();
		List<TextBlock> _displayedTitles = new List<TextBlock>();
		List<Path> _displayedRanges = new List<Path>();
		private void RenderTicks(LinearGraphFrame frame)
		{
			Rect scaleRect = this.ScaleViewport;
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;

			var pool = this.Ticks;
			double[] ticks = scaleFrame.Ticks;
			double tickStartExtent = scaleFrame.TickStartExtent;
			double tickEndExtent = scaleFrame.TickEndExtent;
			Brush tickBrush = scaleFrame.TickBrush;
			double tickStrokeThickness = scaleFrame.TickStrokeThickness;

			var minorPool = this.MinorTicks;
			double[] minorTicks = scaleFrame.MinorTicks;
			double minorTickStartExtent = scaleFrame.MinorTickStartExtent;
			double minorTickEndExtent = scaleFrame.MinorTickEndExtent;
			Brush minorTickBrush = scaleFrame.MinorTickBrush;
			double minorTickStrokeThickness = scaleFrame.MinorTickStrokeThickness;

			// Simple recycling approach that pops the existing and pushes them
			// back into the pool before promptly recreating them (and checking back out the same ones)
			pool.DeferDisactivate = true;
			// All previous tick paths go back to the pool before new ones are taken. With
			// deferral, unchanged paths are reused without churn.
			for (int i = 0; i < this._displayedTicks.Count; i++)
				pool.Push(this._displayedTicks[i]);

			this._displayedTicks.Clear();

			double breadth = this.ScaleBreadth();
			double length = this.ViewportLength();
			for (int i = 0; i < ticks.Length; i++)
			{
				double tickPosX, tickPosY, posX, posY;

				if(this.Orientation == LinearScaleOrientation.Vertical)
				{
					tickPosX = scaleRect.Left + breadth * tickStartExtent;
					// Vertical positions are measured from the bottom, so larger scaled values sit
					// higher.
					tickPosY = length - ticks[i];

					posX = scaleRect.Left + breadth * tickEndExtent;
					posY = tickPosY;
				}
				else
				{
					tickPosX =scaleRect.Left + ticks[i];
					// Horizontal tick extents count upward from the bottom edge of the breadth.
					tickPosY = breadth * (1 - tickStartExtent);

					posX = tickPosX;
					posY = breadth * (1 - tickEndExtent);
				}

				Path tickMark = pool.Pop();
				PathGeometry geom = new PathGeometry();
				PathFigure fig = new PathFigure();
				fig.StartPoint = new Point(tickPosX, tickPosY);
				fig.Segments.Add( new LineSegment() { Point = new Point(posX, posY) } );
				geom.Figures.Add(fig);

				tickMark.Data = geom;
				tickMark.Stroke = tickBrush;
				tickMark.StrokeThickness = tickStrokeThickness;

				this._displayedTicks.Add(tickMark);
			}

			for (int i = 0; i < minorTicks.Length; i++)
			{
				double tickPosX, tickPosY, posX, posY;

				if (this.Orientation == LinearScaleOrientation.Vertical)
				{
					tickPosX = scaleRect.Left + breadth * minorTickStartExtent;
					tickPosY = length - minorTicks[i];

					posX = scaleRect.Left + breadth * minorTickEndExtent;
					posY = tickPosY;
				}
				else
				{
					// Unlike major ticks, this position is not offset by scaleRect.Left.
					tickPosX = minorTicks[i];
					tickPosY = breadth * (1 - minorTickStartExtent);

					posX = tickPosX;
					posY = breadth * (1 - minorTickEndExtent);
				}

				// Minor ticks are drawn from the major-tick pool and tracked in the same list. The
				// MinorTicks pool is not used here.
				Path tickMark = pool.Pop();
				PathGeometry geom = new PathGeometry();
				PathFigure fig = new PathFigure();
				fig.StartPoint = new Point(tickPosX, tickPosY);
				fig.Segments.Add(new LineSegment() { Point = new Point(posX, posY) });
				geom.Figures.Add(fig);

				tickMark.Data = geom;
				tickMark.Stroke = minorTickBrush;
				tickMark.StrokeThickness = minorTickStrokeThickness;

				this._displayedTicks.Add(tickMark);
			}
			pool.DeferDisactivate = false;
		}

		private void RenderLabels(LinearGraphFrame frame)
		{
			Rect scaleRect = this.ScaleViewport;
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;

			double[] labels = scaleFrame.LabelValues;
			string[] strLabels = scaleFrame.Labels;
			double[] labelXOffsets = scaleFrame.LabelXOffsets;
			double[] labelYOffsets = scaleFrame.LabelYOffsets;
			double[] labelWidths = scaleFrame.LabelWidths;
			double[] labelHeights = scaleFrame.LabelHeights;
			double labelExtent = scaleFrame.LabelExtent;

			var pool = this.Labels;
			pool.DeferDisactivate = true;

			for (int i = 0; i < this._displayedLabels.Count; i++)
				pool.Push(this._displayedLabels[i]);

			this._displayedLabels.Clear();

			Brush fontBrush = scaleFrame.FontBrush;

			// Labels use the full viewport breadth, not the scale breadth, because they sit
			// outside the scale area.
			double breadth = this.ViewportBreadth();
			double length = this.ViewportLength();

			for (int i = 0; i < strLabels.Length; i++)
			{
				double tickPosX, tickPosY;

				if(this.Orientation == LinearScaleOrientation.Vertical)
				{
					tickPosX = scaleRect.Left + breadth * labelExtent;
					tickPosY = scaleRect.Top + length - labels[i];
				}
				else
				{
					tickPosX = scaleRect.Left + labels[i];
					tickPosY = scaleRect.Top + breadth * (1 - labelExtent);
				}

				TextBlock text = pool.Pop();
				text.Text = strLabels[i];
				View.SetTextBrush(text, fontBrush);

				double width = labelWidths[i];
				double height = labelHeights[i];
				double xOffset = labelXOffsets[i];
				double yOffset = labelYOffsets[i];

				View.PositionLabel(text, tickPosX + xOffset, tickPosY + yOffset);
				this._displayedLabels.Add(text);
			}
			pool.DeferDisactivate = false;
		}

		/// <summary>
		/// Renders the specified frame of data by populating the scale panel with UI paths
		/// according to the range data and value in the specified frame.
		/// </summary>
		/// <param name="frame">Frame of data to render.</param>
		private void RenderScale(LinearGraphFrame frame)
		{
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;

			var pool = this.RangeShapes;

			pool.DeferDisactivate = true;
			for (int i = 0; i < this._displayedRanges.Count; i++)
				pool.Push(this._displayedRanges[i]);
			this._displayedRanges.Clear();

			double breadth = this.ScaleBreadth();
			double length = this.ViewportLength();
			Point startPoint = this.ScaleStartPoint();

			Path scaleShape = this.View.GetScalePath();

			// IMPORTANT: we handle null gracefully (not throwing exception) because we call this while animating too,
			// and we could have ended up with data in the CurrentFrame.PrepareData that we don't want user code to throw exceptions for,
			// because user code is used for formatting labels.
			if (double.IsNaN(scaleFrame.ScaleInnerExtent) || double.IsNaN(scaleFrame.ScaleOuterExtent) || double.IsNaN(scaleFrame.ScaleStartExtent) || double.IsNaN(scaleFrame.ScaleEndExtent))
			{
				scaleShape.Data = null;

				// Do not exit here, we still need to loop through the ranges below and clear their Data.
			}
			else
			{
				double scaleLength = this.ScaleLength();

				scaleShape.Data = scaleFrame.GetPathGeometry(startPoint, breadth, scaleLength, this.Orientation);
				scaleShape.Fill = this.ScaleBrush;
				scaleShape.Stroke = this.ScaleOutline;
				scaleShape.StrokeThickness = this.ScaleStrokeThickness;
			}

			// Draw ranges
			for (int i = 0; i < scaleFrame.Ranges.Count; i++)
			{
				LinearGraphRectFrame range = scaleFrame.Ranges[i];
				Path rangeShape = pool.Pop();
				// Ranges are laid out against the full viewport length. The scale shape uses
				// ScaleLength.
				rangeShape.Data = range.GetPathGeometry(startPoint, breadth, length, this.Orientation);
				rangeShape.Fill = range.Brush;
				rangeShape.Stroke = range.Outline;
				rangeShape.StrokeThickness = range.StrokeThickness;
				this._displayedRanges.Add(rangeShape);
			}

			View.SetRangeRenderOrder(this._displayedRanges);
			pool.DeferDisactivate = false;
		}

		private void RenderBacking(LinearGraphFrame frame)
		{
			Rect backingRect = this.BackingViewport;
			Path backingShape = View.GetBackingPath();
			LinearGraphBackingFrame backingFrame = frame.BackingFrame;

			// "Length" here is the cross dimension passed to the backing geometry. Horizontal
			// passes height and then width.
			double backingLength = this.Orientation == LinearScaleOrientation.Horizontal ? backingRect.Height : backingRect.Width;
			double backingBreadth = this.Orientation == LinearScaleOrientation.Horizontal ? backingRect.Width : backingRect.Height;
			PathGeometry backingGeom = backingFrame.GetPathGeometry(backingLength, backingBreadth, this.Orientation);
			backingShape.Data = backingGeom;
			backingShape.Fill = backingFrame.Brush;
			backingShape.Stroke = backingFrame.Outline;
			backingShape.StrokeThickness = backingFrame.StrokeThickness;
		}

		/// <summary>
		/// Renders the specified needle frame of data by populating the needle panel with the path
		/// and setting its position.
		/// </summary>
		/// <param name="frame">Frame of data to render.</param>
		private void RenderNeedle(LinearGraphFrame frame)
		{
			// This is cleared first, so a hidden needle stops hit-testing and tooltips.
			this._needleBoundingPoints = null;

			Path needleShape = this.View.GetNeedlePath();
			double value = this.Value;

			// Exit if not set or out of range
			if (double.IsNaN(value) || value < this.ActualMinimumValue || value > this.ActualMaximumValue)
			{
				needleShape.Data = null;
				return;
			}

			// Draw needle
			LinearGaugeScaleFrame scaleFrame = (LinearGaugeScaleFrame)frame.ScaleFrame;

			// Create needle two-part parameters and frames
			LinearGraphNeedleFrame needleFrame = scaleFrame.Needle;
			double breadth = this.ScaleBreadth();
			double length = this.ViewportLength();
			double needleBreadth = breadth;

			double posX = needleFrame.NeedleValue;
			double posY = 0;
			if (this.Orientation == LinearScaleOrientation.Vertical)
			{
				// A vertical needle anchors at the scale's left edge, measured from the bottom.
				posX = this.ScaleViewport.Left;
				posY = length - needleFrame.NeedleValue;
			}

			needleShape.Data = needleFrame.GetPathGeometry(needleBreadth, posX, posY);
			needleShape.Fill = needleFrame.NeedleBrush;
			needleShape.Stroke = needleFrame.NeedleOutline;
			needleShape.StrokeThickness = needleFrame.NeedleStrokeThickness;

			var pd = new PathVisualData("needle", needleShape);
			var pts = pd.GetPoints(new GetPointsSettings());

			if (pts.Count > 0)
			{
				this._needleBoundingPoints = pts[0];
			}
		}

		void OnViewportChanged(Rect oldViewport, Rect newViewport)
		{
			this.IsDirty = true;
			this.View.ScheduleArrange();
		}

		void OnLabelsViewportChanged(Rect oldViewport, Rect newViewport)
		{
			this.IsDirty = true;
			this.View.ScheduleArrange();
		}

		/// <summary>
		/// Calculates the amount of breadth the scale takes up in the available space of the gauge.
		/// </summary>
		/// <returns>The amount of breadth the scale should consume in the available space of the gauge.</returns>
		double ScaleBreadth()
		{
			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				if (!this.MergeViewPorts)
				{
					return this.ScaleViewport.Height;
				}
				else
				{
					return this.Viewport.Height;
				}
			}
			else
			{
				if (!this.MergeViewPorts)
				{
					return this.ScaleViewport.Width;
				}
				else
				{
					return this.Viewport.Width;
				}
			}
		}

		/// <summary>
		/// Calculates the length of the scale in the available space of the gauge.
		/// </summary>
		/// <returns>length of the scale in the available space of the gauge.</returns>
		double ScaleLength()
		{
			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				return this.Viewport.Width * (this.ScaleEndExtent - this.ScaleStartExtent);
			}
			else
			{
				return this.Viewport.Height * (this.ScaleEndExtent - this.ScaleStartExtent);
			}
		}

		/// <summary>
		/// Calculates the amount of breadth the gauge takes up in the available space of the gauge.
		/// </summary>
		/// <returns>The amount of breadth the scale should consume in the available space of the gauge.</returns>
		double ViewportBreadth()
		{
			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				return this.Viewport.Height;
			}
			else
			{
				return this.Viewport.Width;
			}
		}

		/// <summary>
		/// Calculates the amount of length the gauge takes in the available space of the gauge.
		/// </summary>
		/// <returns>The amount of length the scale should consume in the available space of the gauge.</returns>
		double ViewportLength()
		{
			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				return this.Viewport.Width;
			}
			else
			{
				return this.Viewport.Height;
			}
		}

		/// <summary>
		/// Calculates the offset of which the scale should start on the gauge.
		/// </summary>
		/// <returns>amount from the edge the start of the scale should be.</returns>
		double ScaleStart()
		{
			double extent = this.ScaleStartExtent;
			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				if (this.IsScaleInverted)
				{
					// Inversion mirrors the start. For example, with an end extent of 0.95 on 400
					// pixels, the start is 20 pixels from the left.
					extent = 1 - this.ScaleEndExtent;
				}
				return this.Viewport.Left + this.Viewport.Width * extent;
			}
			else
			{
				if (this.IsScaleInverted)
				{
					extent = 1 - this.ScaleEndExtent;
				}
				return this.Viewport.Top + this.Viewport.Height * extent;
			}
		}
		/// <summary>
		/// Calculates the offset into the gauge based off of the original left and top of the gauge with the
		/// scale start extent modifier applied
		/// </summary>
		/// <returns>Point where the start of the scale should be.</returns>
		Point ScaleStartPoint()
		{
			double x = this.ScaleViewport.Left;

			if (this.MergeViewPorts)
			{
				// Merged viewports measure from the left edge of the whole viewport.
				x = 0;
			}
			double extent = this.ScaleStartExtent;

			if (this.Orientation == LinearScaleOrientation.Horizontal)
			{
				if (this.IsScaleInverted)
				{
					extent = 1 - this.ScaleEndExtent;
				}

				return new Point(x + this.ScaleViewport.Width * extent, this.ScaleViewport.Top);
			}
			else
			{
				// The vertical case is mirrored because vertical values grow upward. The
				// non-inverted scale starts at 1 minus ScaleEndExtent from the top.
				if (!this.IsScaleInverted)
				{
					extent = 1 - this.ScaleEndExtent;
				}

				return new Point(x, this.ScaleViewport.Top + this.ScaleViewport.Height * extent);
			}
		}

		void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				// This first switch only forwards brush changes to the view. The second switch
				// below still marks the gauge dirty for the same names, so one change can hit both
				// switches.
				case BackingBrushPropertyName:
				case BackingOutlinePropertyName:
				case ScaleBrushPropertyName:
				case ScaleOutlinePropertyName:
				case TickBrushPropertyName:
				case MinorTickBrushPropertyName:
				case NeedleBrushPropertyName:
				case NeedleOutlinePropertyName:
					this.View.OnBrushChanged(propertyName, oldValue, newValue);
					break;

				case RangeBrushesPropertyName:
					this.View.OnRangeBrushesChanged((BrushCollection)oldValue, (BrushCollection)newValue);
					break;

				case RangeOutlinesPropertyName:
					this.View.OnRangeOutlinesChanged((BrushCollection)oldValue, (BrushCollection)newValue);
					break;
			}

			switch (propertyName)
			{
				case TransitionDurationPropertyName:
					this.Animator.IntervalMilliseconds = this.TransitionDuration;
					this.View.ScheduleArrange();
					break;

				// On the animator's final tick, NextFrame and PreviousFrame are swapped back, so
				// the freshly prepared data lands in the NextFrame buffer. Everything is then
				// rebuilt from the current property values and drawn without interpolation.
				case TransitionProgressPropertyName:
					if (this.TransitionProgress >= 1)
					{
						this.Animator.Stop();

						// Simply swap the frames since we already calculated them
						LinearGaugeFrame tmp = this.NextFrame;
						this.NextFrame = this.PreviousFrame;
						this.PreviousFrame = tmp;

						// Need to have ActualMinimum and ActualMaximum correct here
						// since the animator triggered some kind of property change and
						// was the last operation in the pipeline
						this.PrepareLabels();
						this.PrepareNeedle();
						this.PrepareScale();
						this.PrepareBacking();
						this.RenderTitles(this.NextFrame);
						this.RenderBacking(this.NextFrame);
						this.RenderScale(this.NextFrame);
						this.RenderNeedle(this.NextFrame);
						this.RenderTicks(this.NextFrame);
						this.RenderLabels(this.NextFrame);
					}

					// This runs on every progress tick, including the final one. By that point the
					// frames have been swapped and re-prepared, so this interpolation redraws once
					// more with progress at or above 1.
					this.CurrentFrame.Interpolate(this.TransitionProgress, this.PreviousFrame, this.NextFrame);
					this.RenderTitles(this.CurrentFrame);
					this.RenderBacking(this.CurrentFrame);
					this.RenderScale(this.CurrentFrame);
					this.RenderNeedle(this.CurrentFrame);
					this.RenderTicks(this.CurrentFrame);
					this.RenderLabels(this.CurrentFrame);

					this.View.ArrangeComplete();
					break;
				case LabelFormatPropertyName:
				case FontBrushPropertyName:
				case TitlesPositionPropertyName:
				case TitlePropertyName:
				case SubtitlePropertyName:
				case TitlesHorizontalRatioPropertyName:
				case TitleStylePropertyName:
				case SubtitleStylePropertyName:
				case BackingBrushPropertyName:
				case BackingOutlinePropertyName:
				case BackingStrokeThicknessPropertyName:
				case BackingInnerExtentPropertyName:
				case BackingOuterExtentPropertyName:
				case ScaleBrushPropertyName:
				case ScaleOutlinePropertyName:
				case ScaleStrokeThicknessPropertyName:
				case ScaleInnerExtentPropertyName:
				case ScaleOuterExtentPropertyName:
				case TickBrushPropertyName:
				case MinorTickBrushPropertyName:
				case RangeBrushesPropertyName:
				case RangeOutlinesPropertyName:
				case RangeInnerExtentPropertyName:
				case RangeOuterExtentPropertyName:
				{
					this.IsDirty = true;
					this.View.ScheduleArrange();
					break;
				}

				case NeedleBrushPropertyName:
				case NeedleNamePropertyName:
				case NeedleBreadthPropertyName:
				case ValuePropertyName:
				case NeedleShapePropertyName:
				case NeedleInnerExtentPropertyName:
				case NeedleOuterExtentPropertyName:
				case NeedleInnerPointExtentPropertyName:
				case NeedleOuterPointExtentPropertyName:
				case NeedleInnerBaseWidthPropertyName:
				case NeedleOuterBaseWidthPropertyName:
				case NeedleInnerPointWidthPropertyName:
				case NeedleOuterPointWidthPropertyName:
				case NeedleStrokeThicknessPropertyName:
				case NeedleOutlinePropertyName:
				case IntervalPropertyName:
				case LabelIntervalPropertyName:
				case LabelExtentPropertyName:
				case LabelsPostInitialPropertyName:
				case LabelsPreTerminalPropertyName:
				case TicksPostInitialPropertyName:
				case TicksPreTerminalPropertyName:
				case TickStartExtentPropertyName:
				case TickEndExtentPropertyName:
				case TickStrokeThicknessPropertyName:
				case MinorTickStartExtentPropertyName:
				case MinorTickEndExtentPropertyName:
				case MinorTickCountPropertyName:
				case MinorTickStrokeThicknessPropertyName:
					this.IsDirty = true;
					this.View.ScheduleArrange();
					break;

				// The collection handler is moved from the old Ranges to the new one. Without
				// this, edits to a replaced collection would keep scheduling arranges while edits
				// to the new one would be ignored.
				case RangesPropertyName:
					var oldRanges = oldValue as LinearGraphRangeCollection;
					var newRanges = newValue as LinearGraphRangeCollection;

					if (oldRanges != null)
						oldRanges.CollectionChanged -= Ranges_CollectionChanged;

					if (newRanges != null)
						newRanges.CollectionChanged += Ranges_CollectionChanged;

					this.IsDirty = true;
					this.View.ScheduleArrange();
					break;

				case OrientationPropertyName:
				case IsScaleInvertedPropertyName:
				case MinimumValuePropertyName:
				case MaximumValuePropertyName:
				case ScaleEndExtentPropertyName:
				case ScaleStartExtentPropertyName:
					// When MinimumValue is greater than MaximumValue, the two are swapped here, so
					// the actual range is always ascending. For example, min 100 and max 0 give an
					// actual range of 0 to 100.
					this.ActualMinimumValue = Math.Min(this.MinimumValue, this.MaximumValue);
					this.ActualMaximumValue = Math.Max(this.MinimumValue, this.MaximumValue);

					double scaleStart = this.ScaleStart();
					// The scaler is rebuilt here because a change of orientation, inversion or
					// extents moves the pixel span the values map onto. ArrangeGauge rebuilds it
					// again on each valid pass.
					this.Scaler = new LinearGraphScaler(this.ActualMinimumValue, this.ActualMaximumValue, scaleStart, scaleStart + this.ScaleLength(), this.IsScaleInverted);

					this.IsDirty = true;
					this.View.ScheduleArrange();
					break;
			}
		}

		/// <summary>
		/// Handles the CollectionChanged event of the Ranges collection.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Change arguments.</param>
		[Weak]
		void Ranges_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				// A range removed from the collection is unhooked here, so later changes to it no
				// longer dirty the gauge.
				foreach (XamLinearGraphRange range in e.OldItems)
				{
					range.PropertyChanged -= Range_PropertyChanged;
				}
			}

			if (e.NewItems != null)
			{
				foreach (XamLinearGraphRange range in e.NewItems)
				{
					range.PropertyChanged += Range_PropertyChanged;
				}
			}

			this.IsDirty = true;
			this.View.ScheduleArrange();
		}

		/// <summary>
		/// Handles the PropertyChanged event of range property values in the gauge.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Change arguments.</param>
		[Weak]
		void Range_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.IsDirty = true;
			this.View.ScheduleArrange();
		}

		/// <summary>
		/// Handles the PropertyChanged event of needle property values in the gauge.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Change arguments.</param>
		[Weak]
		void Needle_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.IsDirty = true;
			this.View.ScheduleArrange();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the gauge is dirty and needs refreshing as initiated by MVC control notifications.
		/// </summary>
		protected bool IsDirty { get; set; }

		[DontObfuscate]
		internal void Refresh()
		{
			this.IsDirty = true;
			this.View.ScheduleArrange();
		}
	}
}
