using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Synetors.Controls.Gauges.Primitives;
using Synetors.Controls.Gauges.VisualData;
using Synetors.DataVisualization;

namespace Synetors.Controls.Gauges
{
	[WidgetModule("RadialGauge")]
	[Widget("RadialGauge")]
	[MainWidget("RadialGauge")]
	[LicenseProvider(typeof(Synetors.Windows.Licensing.UltraLicenseProvider))]
	[Synetors.Windows.Licensing.UltraLicense("XamRadialGauge", Synetors.Windows.Licensing.UltraLicenseAttribute.WpfProductType.DataVisualization)]
	public partial class XamRadialGauge : Control
	{
		#region Constant

		#region RangeBrushes

		internal const string RangeBrushesPropertyName = "RangeBrushes";
		#endregion //RangeBrushes

		#region RangeOutlines

		internal const string RangeOutlinesPropertyName = "RangeOutlines";
		#endregion //RangeOutlines

		#region MinimumValue

		/// <summary>
		/// The default value for MinimumValue.
		/// </summary>
		public const double MinimumValueDefaultValue = 0.0;

		internal const string MinimumValuePropertyName = "MinimumValue";
		#endregion //MinimumValue

		#region MaximumValue

		/// <summary>
		/// The default value for MaximumValue.
		/// </summary>
		public const double MaximumValueDefaultValue = 100.0;

		internal const string MaximumValuePropertyName = "MaximumValue";
		#endregion //MaximumValue

		#region Interval

		internal const string IntervalPropertyName = "Interval";
		#endregion //Interval

		#region CenterX

		internal const string CenterXPropertyName = "CenterX";
		#endregion //CenterX

		#region CenterY

		internal const string CenterYPropertyName = "CenterY";
		#endregion //CenterY

		#region Value

		internal const string ValuePropertyName = "Value";
		#endregion //Value

		#region ScaleStartAngle
		
		internal const string ScaleStartAnglePropertyName = "ScaleStartAngle";
		#endregion //ScaleStartAngle

		#region ScaleEndAngle

		internal const string ScaleEndAnglePropertyName = "ScaleEndAngle";
		#endregion //ScaleEndAngle

		#region ScaleSweepDirection

		internal const string ScaleSweepDirectionPropertyName = "ScaleSweepDirection";
		#endregion //ScaleSweepDirection

		#region TransitionDuration

		internal const string TransitionDurationPropertyName = "TransitionDuration";
		#endregion //TransitionDuration

		#region TransitionEasingFunction

		internal const string TransitionEasingFunctionPropertyName = "TransitionEasingFunction";
		#endregion //TransitionEasingFunction

		#region NeedleBrush

		internal const string NeedleBrushPropertyName = "NeedleBrush";
		#endregion //NeedleBrush

		#region NeedleOutline

		internal const string NeedleOutlinePropertyName = "NeedleOutline";
		#endregion //NeedleOutline

		#region NeedleStartExtent

		internal const string NeedleStartExtentPropertyName = "NeedleStartExtent";
		#endregion //NeedleStartExtent

		#region NeedleEndExtent

		internal const string NeedleEndExtentPropertyName = "NeedleEndExtent";
		#endregion //NeedleEndExtent

		#region NeedleShape

		internal const string NeedleShapePropertyName = "NeedleShape";
		#endregion //NeedleShape

		#region NeedleStartWidthRatio

		internal const string NeedleStartWidthRatioPropertyName = "NeedleStartWidth";
		#endregion //NeedleStartWidthRatio

		#region NeedleEndWidthRatio

		internal const string NeedleEndWidthRatioPropertyName = "NeedleEndWidthRatio";
		#endregion //NeedleEndWidthRatio

		#region NeedleBaseFeatureWidthRatio

		internal const string NeedleBaseFeatureWidthRatioPropertyName = "NeedleBaseFeatureWidthRatio";
		#endregion //NeedleBaseFeatureWidthRatio

		#region NeedleBaseFeatureExtent

		internal const string NeedleBaseFeatureExtentPropertyName = "NeedleBaseFeatureExtent";
		#endregion //NeedleBaseFeatureExtent

		#region NeedlePointFeatureWidthRatio

		internal const string NeedlePointFeatureWidthRatioPropertyName = "NeedlePointFeatureWidthRatio";
		#endregion //NeedlePointFeatureWidthRatio

		#region NeedlePointFeatureExtent

		internal const string NeedlePointFeatureExtentPropertyName = "NeedlePointFeatureExtent";
		#endregion //NeedlePointFeatureExtent

		#region NeedlePivotWidthRatio

		internal const string NeedlePivotWidthRatioPropertyName = "NeedlePivotWidthRatio";
		#endregion //NeedlePivotWidthRatio

		#region NeedlePivotInnerWidthRatio

		internal const string NeedlePivotInnerWidthRatioPropertyName = "NeedlePivotInnerWidthRatio";
		#endregion // NeedlePivotInnerWidthRatio

		#region NeedlePivotShape

		internal const string NeedlePivotShapePropertyName = "NeedlePivotShape";
		#endregion // NeedlePivotShape

		#region NeedlePivotBrush

		internal const string NeedlePivotBrushPropertyName = "NeedlePivotBrush";
		#endregion //NeedlePivotBrush

		#region NeedlePivotOutline

		internal const string NeedlePivotOutlinePropertyName = "NeedlePivotOutline";
		#endregion //NeedlePivotOutline

		#region NeedleStrokeThickness

		internal const string NeedleStrokeThicknessPropertyName = "NeedleStrokeThickness";
		#endregion //NeedleStrokeThickness

		#region NeedlePivotStrokeThickness

		internal const string NeedlePivotStrokeThicknessPropertyName = "NeedlePivotStrokeThickness";
		#endregion //NeedlePivotStrokeThickness

		#region ScaleStartExtent

		/// <summary>
		/// The default values for ScaleStartExtent.
		/// </summary>
		public const double ScaleStartExtentDefaultValue = 0.5;

		internal const string ScaleStartExtentPropertyName = "ScaleStartExtent";
		#endregion //ScaleStartExtent

		#region ScaleEndExtent

		/// <summary>
		/// The default values for ScaleEndExtent.
		/// </summary>
		public const double ScaleEndExtentDefaultValue = 0.57;

		internal const string ScaleEndExtentPropertyName = "ScaleEndExtent";
		#endregion //ScaleEndExtent

		#region LabelExtent

		/// <summary>
		/// The default values for LabelExtent.
		/// </summary>
		public const double LabelExtentDefaultValue = 0.65;

		internal const string LabelExtentPropertyName = "LabelExtent";
		#endregion //LabelExtent

		#region LabelInterval

		internal const string LabelIntervalPropertyName = "LabelInterval";
		#endregion //LabelInterval

		#region TickStartExtent
		/// <summary>
		/// The default value for TickStartExtent.
		/// </summary>
		public const double TickStartExtentDefaultValue = 0.5;

		internal const string TickStartExtentPropertyName = "TickStartExtent";
		#endregion //TickStartExtent

		#region TickEndExtent
		/// <summary>
		/// The default value for TickEndExtent.
		/// </summary>
		public const double TickEndExtentDefaultValue = 0.57;

		internal const string TickEndExtentPropertyName = "TickEndExtent";
		#endregion //TickEndExtent

		#region TickStrokeThickness
		/// <summary>
		/// The default value for TickStrokeThickness.
		/// </summary>
		public const double TickStrokeThicknessDefaultValue = 3.0;

		internal const string TickStrokeThicknessPropertyName = "TickStrokeThickness";
		#endregion //TickStrokeThickness

		#region TickBrush
		internal const string TickBrushPropertyName = "TickBrush";
		#endregion //TickBrush

		#region FontBrush
		internal const string FontBrushPropertyName = "FontBrush";
		#endregion //FontBrush

		#region MinorTickStartExtent
		/// <summary>
		/// The default values for MinorTickStartExtent.
		/// </summary>
		public const double  MinorTickStartExtentDefaultValue   = 0.54;

		internal const string MinorTickStartExtentPropertyName = "MinorTickStartExtent";
		#endregion //MinorTickStartExtent

		#region MinorTickEndExtent
		/// <summary>
		/// The default values for MinorTickEndExtent.
		/// </summary>
		public const double MinorTickEndExtentDefaultValue = 0.57;

		internal const string MinorTickEndExtentPropertyName = "MinorTickEndExtent";
		#endregion //MinorTickEndExtent

		#region MinorTickStrokeThickness
		/// <summary>
		/// The default value for MinorTickStrokeThickness.
		/// </summary>
		public const double MinorTickStrokeThicknessDefaultValue = 2.0;

		internal const string MinorTickStrokeThicknessPropertyName = "MinorTickStrokeThickness";
		#endregion //MinorTickStrokeThickness

		#region MinorTickBrush
		internal const string MinorTickBrushPropertyName = "MinorTickBrush";
		#endregion //MinorTickBrush

		#region MinorTickCount
		internal const string MinorTickCountPropertyName = "MinorTickCount";
		#endregion //MinorTickCount

		#region ScaleBrush
		internal const string ScaleBrushPropertyName = "ScaleBrush";
		#endregion //ScaleBrush

		#region BackingBrush
		internal const string BackingBrushPropertyName = "BackingBrush";
		#endregion //BackingBrush

		#region BackingOutline
		internal const string BackingOutlinePropertyName = "BackingOutline";
		#endregion //BackingOutline

		#region BackingStrokeThickness
		internal const string BackingStrokeThicknessPropertyName = "BackingStrokeThickness";
		#endregion //BackingStrokeThickness

		#region BackingOuterExtent
		/// <summary>
		/// The default values for BackingOuterExtent.
		/// </summary>
		public const double BackingOuterExtentDefaultValue = 0.82;

		internal const string BackingOuterExtentPropertyName = "BackingOuterExtent";
		#endregion //BackingOuterExtent

		#region BackingOversweep
		internal const string BackingOversweepPropertyName = "BackingOversweep";
		#endregion //BackingOversweep

		#region ScaleOversweep
		internal const double ScaleOversweepDefaultValue = 2.8;
		internal const string ScaleOversweepPropertyName = "ScaleOversweep";
		#endregion //ScaleOversweep

		#region ScaleOversweepShape
		internal const string ScaleOversweepShapePropertyName = "ScaleOversweepShape";
		#endregion //ScaleOversweepShape

		#region BackingCornerRadius
		/// <summary>
		/// The default values for BackingCornerRadius.
		/// </summary>
		public const double BackingCornerRadiusDefaultValue = 4;

		internal const string BackingCornerRadiusPropertyName = "BackingCornerRadius";
		#endregion //BackingCornerRadius

		#region BackingInnerExtent
		/// <summary>
		/// The default values for BackingInnerExtent.
		/// </summary>
		public const double BackingInnerExtentDefaultValue = 0.12;

		internal const string  BackingInnerExtentPropertyName = "BackingInnerExtent";
		#endregion //BackingInnerExtent

		#region BackingShape
		internal const string BackingShapePropertyName = "BackingShape";
		#endregion //BackingShape

		#region Ranges

		internal const string RangesPropertyName = "Ranges";
		#endregion //Ranges 

		#region RadiusMultiplier
		internal const string RadiusMultiplierPropertyName = "RadiusMultiplier";
		#endregion //RadiusMultiplier

		#region DuplicateLabelOmissionStrategy
		internal const string DuplicateLabelOmissionStrategyPropertyName = "DuplicateLabelOmissionStrategy";
		#endregion //DuplicateLabelOmissionStrategy

		#region TransitionProgress
		internal const string TransitionProgressPropertyName = "TransitionProgress";
		#endregion //TransitionProgress

		#endregion // Constant

		#region Fields

		private double _actualMinimumValue;
		private double _actualMaximumValue = MaximumValueDefaultValue;
		private Rect _viewport;
		private List<Point> _needleBoundingPoints;
		private double _transitionProgress;
		private Size _lastSize = new Size(double.NaN, double.NaN);
		private List<TextBlock> _displayedLabels = new List<TextBlock>();
		private List<Path> _displayedTicks = new List<Path>();
		private List<Path> _displayedRanges = new List<Path>();
		private List<Path> _displayedMinorTicks = new List<Path>();

		#endregion // Fields

		#region Pools

		#region Ticks
		internal StackPool<Path> Ticks { get; set; }
		#endregion // Ticks

		#region MinorTicks
		internal StackPool<Path> MinorTicks { get; set; }
		#endregion // MinorTicks

		#region Labels
		internal StackPool<TextBlock> Labels { get; set; }
		#endregion // Labels

		#region RangeShapes
		internal StackPool<Path> RangeShapes { get; set; }
		#endregion // RangeShapes

		#endregion // Pools

		#region Events

		#region AlignLabel
		/// <summary>
		/// Event that occurs when a label is being aligned, before it is displayed in the view.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This event allows the calling container to change the size, offsets and text of a label before it is hung off the gauge.
		/// </para>
		/// </remarks>
		public event AlignRadialGaugeLabelHangler AlignLabel;
		#endregion // AlignLabel

		#region FormatLabel
		/// <summary>
		/// Event that occurs when a label is being formatted
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This event allows consuming containers to customize and prepare labels before they are aligned, so they are ready to display.
		/// </para>
		/// </remarks>
		public event FormatRadialGaugeLabelHandler FormatLabel;
		#endregion // FormatLabel

		#endregion // Events

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="XamRadialGauge"/> class.
		/// </summary>
		public XamRadialGauge()
		{
			// The view is created first because the pools below bind to its create, activate,
			// deactivate and destroy delegates.
			this.View = new XamRadialGaugeView(this);
			this.View.OnInit();
			this._viewport = Rect.Empty;
			// Three frames rotate roles: PreviousFrame is where a transition starts, NextFrame is
			// where it ends, and CurrentFrame holds the blend drawn while animating.
			this.PreviousFrame = new RadialGaugeFrame();
			this.NextFrame = new RadialGaugeFrame();
			this.CurrentFrame = new RadialGaugeFrame();
			this.Ranges = new RadialGaugeRangeCollection();
			// Starts dirty so the first arrange prepares every frame before anything is drawn.
			this.IsDirty = true;
			// The animator runs progress from 0 to 1 over TransitionDuration milliseconds. With
			// the default of 0, ShouldAnimate is false and changes are drawn at once.
			this.Animator = new DoubleAnimator(0.0, 1.0, this.TransitionDuration);
			this.Animator.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Animator_PropertyChanged);

			this.DefaultStyleKey = typeof(XamRadialGauge);
			Synetors.Windows.Utilities.ValidateLicense(typeof(XamRadialGauge), this);
			this.Labels = new StackPool<TextBlock>()
			{
				Activate = this.View.LabelActivate,
				Deactivate = this.View.LabelDeactivate,
				Destroy = this.View.LabelDestroy,
				Create = this.View.LabelCreate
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

			this.RangeShapes = new StackPool<Path>()
			{
				Activate = this.View.RangePathActivate,
				Deactivate = this.View.RangePathDeactivate,
				Destroy = this.View.RangePathDestroy,
				Create = this.View.RangePathCreate
			};

			// The scaler is built from the actual bounds. The maximum field starts at
			// MaximumValueDefaultValue, so this scaler spans 0 to 100 before any MinimumValue or
			// MaximumValue change arrives.
			this.Scaler = new RadialGaugeScaler(this.ActualMinimumValue, this.ActualMaximumValue, this.ScaleStartAngle, this.ScaleEndAngle, this.ScaleSweepDirection);

		}
		#endregion // Constructor

		#region Static Constructor
		static XamRadialGauge()
		{
            #region Prop Meta Data
            // Every property callback sends the change to OnPropertyChanged, which decides what to
            // rebuild and schedules an arrange.
            RangeBrushesProperty = DependencyProperty.Register(RangeBrushesPropertyName,
				typeof(BrushCollection), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.RangeBrushesPropertyName, e.OldValue, e.NewValue);
					}));

			RangeOutlinesProperty = DependencyProperty.Register(RangeOutlinesPropertyName,
				typeof(BrushCollection), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.RangeOutlinesPropertyName, e.OldValue, e.NewValue);
					}));

			MinimumValueProperty = DependencyProperty.Register(MinimumValuePropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(MinimumValueDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.MinimumValuePropertyName, e.OldValue, e.NewValue);
					}));
			
			MaximumValueProperty = DependencyProperty.Register(MaximumValuePropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(MaximumValueDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.MaximumValuePropertyName, e.OldValue, e.NewValue);
					}));
			
			// NaN means no interval is set. PrepareScale then uses a tenth of the actual range.
			IntervalProperty = DependencyProperty.Register(IntervalPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.IntervalPropertyName, e.OldValue, e.NewValue);
					}));
			
			CenterXProperty = DependencyProperty.Register(CenterXPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(0.5, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.CenterXPropertyName, e.OldValue, e.NewValue);
					}));
			
			CenterYProperty = DependencyProperty.Register(CenterYPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(0.5, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.CenterYPropertyName, e.OldValue, e.NewValue);
					}));

			ValueProperty = DependencyProperty.Register(ValuePropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(0.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ValuePropertyName, e.OldValue, e.NewValue);
					}));
			
			ScaleStartAngleProperty = DependencyProperty.Register(ScaleStartAnglePropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(135.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleStartAnglePropertyName, e.OldValue, e.NewValue);
					}));
			
			ScaleEndAngleProperty = DependencyProperty.Register(ScaleEndAnglePropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(45.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleEndAnglePropertyName, e.OldValue, e.NewValue);
					}));

			ScaleSweepDirectionProperty = DependencyProperty.Register(ScaleSweepDirectionPropertyName,
				typeof(SweepDirection), typeof(XamRadialGauge),
				new PropertyMetadata(SweepDirection.Clockwise, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleSweepDirectionPropertyName, e.OldValue, e.NewValue);
					}));
			
			TransitionDurationProperty = DependencyProperty.Register(TransitionDurationPropertyName,
				typeof(Int32), typeof(XamRadialGauge),
				new PropertyMetadata(0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.TransitionDurationPropertyName, e.OldValue, e.NewValue);
					}));

			TransitionEasingFunctionProperty = DependencyProperty.Register(TransitionEasingFunctionPropertyName,
				typeof(EasingFunctionBase), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
					{
						(sender as XamRadialGauge).OnPropertyChanged(XamRadialGauge.TransitionEasingFunctionPropertyName, e.OldValue, e.NewValue);
					}));

			NeedleBrushProperty = DependencyProperty.Register(NeedleBrushPropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleBrushPropertyName, e.OldValue, e.NewValue);
					}));
			
			NeedleOutlineProperty = DependencyProperty.Register(NeedleOutlinePropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleOutlinePropertyName, e.OldValue, e.NewValue);
					}));
			
			// The needle geometry settings default to NaN. SanitizeNeedleSetting passes NaN
			// through unchanged, and the needle preparer receives it as an unset value.
			NeedleStartExtentProperty = DependencyProperty.Register(NeedleStartExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleStartExtentPropertyName, e.OldValue, e.NewValue);
					}));
			
			NeedleEndExtentProperty = DependencyProperty.Register(NeedleEndExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleEndExtentPropertyName, e.OldValue, e.NewValue);
					}));

			NeedleShapeProperty = DependencyProperty.Register(NeedleShapePropertyName, 
				typeof(RadialGaugeNeedleShape), typeof(XamRadialGauge), 
				new PropertyMetadata(RadialGaugeNeedleShape.Needle, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleShapePropertyName, e.OldValue, e.NewValue);
				}));

			NeedleStartWidthRatioProperty = DependencyProperty.Register(NeedleStartWidthRatioPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleStartWidthRatioPropertyName, e.OldValue, e.NewValue);
					}));

			NeedleEndWidthRatioProperty = DependencyProperty.Register(NeedleEndWidthRatioPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleEndWidthRatioPropertyName, e.OldValue, e.NewValue);
					}));

			NeedleBaseFeatureWidthRatioProperty = DependencyProperty.Register(NeedleBaseFeatureWidthRatioPropertyName, 
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleBaseFeatureWidthRatioPropertyName, e.OldValue, e.NewValue);
					}));

			NeedleBaseFeatureExtentProperty = DependencyProperty.Register(NeedleBaseFeatureExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleBaseFeatureExtentPropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePointFeatureWidthRatioProperty = DependencyProperty.Register(NeedlePointFeatureWidthRatioPropertyName, 
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePointFeatureWidthRatioPropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePointFeatureExtentProperty = DependencyProperty.Register(NeedlePointFeatureExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePointFeatureExtentPropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePivotWidthRatioProperty = DependencyProperty.Register(NeedlePivotWidthRatioPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePivotWidthRatioPropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePivotInnerWidthRatioProperty = DependencyProperty.Register(NeedlePivotInnerWidthRatioPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePivotInnerWidthRatioPropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePivotShapeProperty = DependencyProperty.Register(NeedlePivotShapePropertyName,
				typeof(RadialGaugePivotShape), typeof(XamRadialGauge),
				new PropertyMetadata(RadialGaugePivotShape.CircleOverlay, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePivotShapePropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePivotBrushProperty = DependencyProperty.Register(NeedlePivotBrushPropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePivotBrushPropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePivotOutlineProperty = DependencyProperty.Register(NeedlePivotOutlinePropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePivotOutlinePropertyName, e.OldValue, e.NewValue);
					}));

			NeedleStrokeThicknessProperty = DependencyProperty.Register(NeedleStrokeThicknessPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(1.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedleStrokeThicknessPropertyName, e.OldValue, e.NewValue);
					}));

			NeedlePivotStrokeThicknessProperty = DependencyProperty.Register(NeedlePivotStrokeThicknessPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(1.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.NeedlePivotStrokeThicknessPropertyName, e.OldValue, e.NewValue);
					}));

			ScaleStartExtentProperty = DependencyProperty.Register(ScaleStartExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(ScaleStartExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleStartExtentPropertyName, e.OldValue, e.NewValue);
					}));
			
			ScaleEndExtentProperty = DependencyProperty.Register(ScaleEndExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(ScaleEndExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleEndExtentPropertyName, e.OldValue, e.NewValue);
					}));
			
			LabelExtentProperty = DependencyProperty.Register(LabelExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(LabelExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.LabelExtentPropertyName, e.OldValue, e.NewValue);
					}));

			LabelIntervalProperty = DependencyProperty.Register(LabelIntervalPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(Double.NaN, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.LabelIntervalPropertyName, e.OldValue, e.NewValue);
					}));

			TickStartExtentProperty = DependencyProperty.Register(TickStartExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(TickStartExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.TickStartExtentPropertyName, e.OldValue, e.NewValue);
					}));

			TickEndExtentProperty = DependencyProperty.Register(TickEndExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(TickEndExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.TickEndExtentPropertyName, e.OldValue, e.NewValue);
					}));

			TickStrokeThicknessProperty = DependencyProperty.Register(TickStrokeThicknessPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(TickStrokeThicknessDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.TickStrokeThicknessPropertyName, e.OldValue, e.NewValue);
					}));

			TickBrushProperty = DependencyProperty.Register(TickBrushPropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.TickBrushPropertyName, e.OldValue, e.NewValue);
					}));

			FontBrushProperty = DependencyProperty.Register(FontBrushPropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.FontBrushPropertyName, e.OldValue, e.NewValue);
					}));

			MinorTickStartExtentProperty = DependencyProperty.Register(MinorTickStartExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(MinorTickStartExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.MinorTickStartExtentPropertyName, e.OldValue, e.NewValue);
					}));

			MinorTickEndExtentProperty = DependencyProperty.Register(MinorTickEndExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(MinorTickEndExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.MinorTickEndExtentPropertyName, e.OldValue, e.NewValue);
					}));

			MinorTickStrokeThicknessProperty = DependencyProperty.Register(MinorTickStrokeThicknessPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(MinorTickStrokeThicknessDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.MinorTickStrokeThicknessPropertyName, e.OldValue, e.NewValue);
					}));

			MinorTickBrushProperty = DependencyProperty.Register(MinorTickBrushPropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.MinorTickBrushPropertyName, e.OldValue, e.NewValue);
					}));

			// MinorTickCount is a double, so a fractional count is possible. The minor tick loop
			// in PrepareScale runs while i < count, so 2.5 produces 3 minor ticks.
			MinorTickCountProperty = DependencyProperty.Register(MinorTickCountPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(3.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.MinorTickCountPropertyName, e.OldValue, e.NewValue);
					}));

			ScaleBrushProperty = DependencyProperty.Register(ScaleBrushPropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleBrushPropertyName, e.OldValue, e.NewValue);
					}));
			
			BackingBrushProperty = DependencyProperty.Register(BackingBrushPropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingBrushPropertyName, e.OldValue, e.NewValue);
					}));

			BackingOutlineProperty = DependencyProperty.Register(BackingOutlinePropertyName,
				typeof(Brush), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingOutlinePropertyName, e.OldValue, e.NewValue);
					}));
			
			BackingStrokeThicknessProperty = DependencyProperty.Register(BackingStrokeThicknessPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(12.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingStrokeThicknessPropertyName, e.OldValue, e.NewValue);
					}));
			
			BackingOuterExtentProperty = DependencyProperty.Register(BackingOuterExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(BackingOuterExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingOuterExtentPropertyName, e.OldValue, e.NewValue);
					}));
			
			BackingOversweepProperty = DependencyProperty.Register(BackingOversweepPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(3.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingOversweepPropertyName, e.OldValue, e.NewValue);
					}));

			ScaleOversweepProperty = DependencyProperty.Register(ScaleOversweepPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(ScaleOversweepDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleOversweepPropertyName, e.OldValue, e.NewValue);
				}));

			ScaleOversweepShapeProperty = DependencyProperty.Register(ScaleOversweepShapePropertyName,
				typeof(RadialGaugeScaleOversweepShape), typeof(XamRadialGauge),
				new PropertyMetadata(RadialGaugeScaleOversweepShape.Auto, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.ScaleOversweepShapePropertyName, e.OldValue, e.NewValue);
				}));

			BackingCornerRadiusProperty = DependencyProperty.Register(BackingCornerRadiusPropertyName, 
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(4.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingCornerRadiusPropertyName, e.OldValue, e.NewValue);
					}));
			
			BackingInnerExtentProperty = DependencyProperty.Register(BackingInnerExtentPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(BackingInnerExtentDefaultValue, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingInnerExtentPropertyName, e.OldValue, e.NewValue);
					}));

			BackingShapeProperty = DependencyProperty.Register(BackingShapePropertyName,
				typeof(RadialGaugeBackingShape), typeof(XamRadialGauge),
				new PropertyMetadata(RadialGaugeBackingShape.Circular, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.BackingShapePropertyName, e.OldValue, e.NewValue);
					}));

			RangesProperty = DependencyProperty.Register(RangesPropertyName,
				typeof(RadialGaugeRangeCollection), typeof(XamRadialGauge),
				new PropertyMetadata(null, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.RangesPropertyName, e.OldValue, e.NewValue);
					}));

			RadiusMultiplierProperty = DependencyProperty.Register(RadiusMultiplierPropertyName,
				typeof(Double), typeof(XamRadialGauge),
				new PropertyMetadata(1.0, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.RadiusMultiplierPropertyName, e.OldValue, e.NewValue);
					}));

			DuplicateLabelOmissionStrategyProperty = DependencyProperty.Register(DuplicateLabelOmissionStrategyPropertyName,
				typeof(RadialGaugeDuplicateLabelOmissionStrategy), typeof(XamRadialGauge),
				new PropertyMetadata(RadialGaugeDuplicateLabelOmissionStrategy.OmitLast, (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
					{
						((XamRadialGauge)o).OnPropertyChanged(XamRadialGauge.DuplicateLabelOmissionStrategyPropertyName, e.OldValue, e.NewValue);
					}));
            #endregion // Prop Meta Data

            // Need to register the theme for design time support.
            Themes.ThemeManager.RegisterControl(typeof(XamRadialGauge));
		}

        #endregion // Static Constructor

        #region Methods

        #region Public Methods

        #region ScaleValue
		/// <summary>
		/// Converts the specified value to an angle on the scale of the gauge based on the current scale settings.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This method is useful when an arbitrary angle is needed on the scale, such as for the placement of shapes or other UI elements that correspond to certain points on the scale.
		/// </para>
		/// <para class="note">
		/// <b>Note:</b> Values greater than MaximumValue or less than MinimumValue are extrapolated to follow the same progression as inside the scale boundaries.
		/// </para>
		/// </remarks>
		/// <param name="value">The value to convert to an angle on the scale.</param>
		/// <returns>The angle where the value is represented on the scale.</returns>
		/// <seealso cref="XamRadialGauge.UnscaleValue"/>
		/// <seealso cref="XamRadialGauge.MinimumValue"/>
		/// <seealso cref="XamRadialGauge.MaximumValue"/>
		public double ScaleValue(double value)
		{
			return this.Scaler.Scale(value);
		}
		#endregion // ScaleValue

		#region UnscaleValue
		/// <summary>
		/// Converts the specified angle to a value on the scale of the gauge based on the current scale settings.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> Angles outside the range of the scale are extrapolated to follow the same progression as inside the scale boundaries.
		/// </para>
		/// </remarks>
		/// <param name="angle">The angle to convert to a value on the scale.</param>
		/// <returns>The value represented by the specified angle.</returns>
		public double UnscaleValue(double angle)
		{
			return this.Scaler.Unscale(angle);
		}
		#endregion // UnscaleValue

		#region GetValueForPoint

		/// <summary>
		/// Returns the value corresponding to the specified point.
		/// </summary>
		/// <param name="point">A Point representation the point of interest.</param>
		/// <returns>The value at the point.</returns>
		/// <remarks>
		/// <para class="body">
		/// The GetValueForPoint method allows an application to translate between points on the control's surface to the values 
		/// represented by those points. Points corresponding to values greater than MaximumValue or less than MinimumValue 
		/// are extrapolated to follow the same progression as inside the scale boundaries.
		/// </para>
        /// <para class="note">
        /// <b>Note:</b> This method does not return the nearest snapped point of the gauge's needle.
        /// </para>
		/// </remarks>
		public double GetValueForPoint(Point point)
		{
			Rect viewport = this.Viewport;
			double radius = Math.Min(viewport.Width / 2, viewport.Height / 2);
			double multiplier = this.RadiusMultiplier;

			Point gaugeCenter = this.GetGaugeCenter();
			double centerX = gaugeCenter.X;
			double centerY = gaugeCenter.Y;
			
			// Brings the angle into the scale's span, from StartAngle to EndAngle, before
			// unscaling. For example, with a start of 2.36 rad, an angle of 0.5 rad becomes 0.5 +
			// 2π ≈ 6.78.
			double angle = GeometryUtil.GetAngleTo(new Point(centerX, centerY), point);

			// Only one wrap is applied in each direction. Angles more than a full turn outside the
			// span are extrapolated by the scaler.
			if (this.Scaler != null && angle < this.Scaler.StartAngle)
				angle += 2 * Math.PI;
			if (this.Scaler != null && angle > this.Scaler.EndAngle)
				angle -= 2 * Math.PI;

			double value = this.UnscaleValue(angle);

			return value;
		}

		#endregion // GetValueForPoint

		#region GetPointForValue

		/// <summary>
		/// Returns the point corresponding to the specified value.
		/// </summary>
		/// <param name="value">A Double representing a value within the gauge scale.</param>
		/// <param name="extent">A Double representing a given percentage between 0 and 1 the value lies between the gauge's scale extents.</param>
		/// <returns>The x and y coordinates of this gauge corresponding to the value.</returns>
		/// <remarks>
		/// <para class="body">
		/// The GetPointForValue method returns the point of this gauge where the given value falls onto the scale.
		/// It is also possible to hang UI off the gauge using this method.
		/// </para>
		/// <para class="note">
		/// <b>Note:</b> Values greater than MaximumValue or less than MinimumValue
		/// are extrapolated to follow the same progression as inside the scale boundaries.
		/// </para>
		/// </remarks>
		public Point GetPointForValue(double value, double extent)
		{
			// The point lies at extent × the usable radius from the gauge center, along the
			// value's angle. For example, a 200×100 viewport, multiplier 1 and extent 0.5 give a
			// radius of 50 × 0.5 = 25.
			double angle = this.ScaleValue(value);

			Rect viewport = this.Viewport;

			double radius = Math.Min(viewport.Width / 2, viewport.Height / 2) * this.RadiusMultiplier * extent;
			Point gaugeCenter = this.GetGaugeCenter();
			
			double centerX = gaugeCenter.X;
			double centerY = gaugeCenter.Y;

			double x = centerX + Math.Cos(angle) * radius;
			double y = centerY + Math.Sin(angle) * radius;

			return new Point(x, y);
		}

		#endregion // GetPointForValue

		#region NeedleContainsPoint
		/// <summary>
		/// Returns whether the specified point lies within the bounds of the needle.
		/// </summary>
		/// <param name="point">The point to test.</param>
		/// <returns>True if the point lies within the needle; otherwise false.</returns>
		public bool NeedleContainsPoint(Point point)
		{
			// The bounding points are only set once the needle has been rendered. Before that, no
			// point is inside the needle.
			if (this._needleBoundingPoints == null)
				return false;

			// The polygon is the rotated rectangle built in RenderNeedle. It covers only the
			// needle shaft between its start and end extents, not the pivot.
			return PolygonUtil.PolygonContainsPoint(this._needleBoundingPoints, point);
		}
		#endregion // NeedleContainsPoint

		#region ExportVisualData
		/// <summary>
		/// Exports the visual data of the gauge, describing the shapes currently displayed.
		/// </summary>
		/// <returns>The visual data of the gauge.</returns>
		public GaugeVisualData ExportVisualData()
		{
			GaugeVisualData visualData = new GaugeVisualData();
			visualData.Viewport = this.Viewport;
			visualData.ScaleLabels = new ScaleLabelVisualDataList();
			visualData.ScaleTickmarks = new ScaleTickmarkVisualDataList();
			visualData.Ranges = new RangeVisualDataList();
			visualData.Needle = new NeedleVisualData();
			// The view fills the empty lists with the shapes it is currently showing. If this is
			// called mid-transition, it captures the interpolated state.
			this.View.ExportViewShapes(visualData);
			return visualData;
		}
		#endregion // ExportVisualData

		#region OnApplyTemplate
		/// <summary>
		/// Provides the template parts to the view when the template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Template children are resolved lazily through this callback. The view can look parts
			// up by name after the template is applied.
			this.View.OnTemplateProvided((string name) => this.GetTemplateChild(name));
		}
		#endregion // OnApplyTemplate
        #endregion // Public Methods

		#region GetBrushByIndex
		/// <summary>
		/// Brushes cycle through the collection. For example, with 3 brushes, range index 5 gets
		/// brushes[2]. An empty or null collection yields null.
		/// </summary>
		private Brush GetBrushByIndex(int index, BrushCollection brushes)
		{
			// The Count check also prevents a modulo by zero.
			if (brushes != null && brushes.Count > 0)
				return brushes[index % brushes.Count];
			return null;
		}

		#endregion //GetBrushByIndex

		#region Internal Methods
		[DontObfuscate]
		internal void Refresh()
		{
			// Forces a full prepare on the next arrange, even though no property changed.
			this.IsDirty = true;
			this.View.ScheduleArrange();
		}
		#endregion // Internal Methods

		#region OnPropertyChanged
		private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			// This first switch only forwards brush changes to the view. The second switch below
			// runs for the same names too and handles invalidation, so a brush name can appear in
			// both.
			switch (propertyName)
			{
				case NeedleBrushPropertyName:
                case NeedleOutlinePropertyName:
                case NeedlePivotBrushPropertyName:
                case NeedlePivotOutlinePropertyName:
                case BackingBrushPropertyName:
                case BackingOutlinePropertyName:
                case ScaleBrushPropertyName:
                case TickBrushPropertyName:
                case MinorTickBrushPropertyName:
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
				case BackingBrushPropertyName:
				case BackingOutlinePropertyName:
				case BackingStrokeThicknessPropertyName:
				case BackingShapePropertyName:
				case BackingInnerExtentPropertyName:
				case BackingOuterExtentPropertyName:
                case BackingOversweepPropertyName:
                case BackingCornerRadiusPropertyName:
					this.IsDirty = true; this.View.ScheduleArrange();
					break;
				case ScaleSweepDirectionPropertyName:
				case ScaleStartAnglePropertyName:
				case ScaleEndAnglePropertyName:
                case ScaleOversweepPropertyName:
                case ScaleOversweepShapePropertyName:
					// Any angle or sweep change needs a new scaler, because every value-to-angle
					// conversion goes through it.
					this.Scaler = new RadialGaugeScaler(this.ActualMinimumValue, this.ActualMaximumValue, this.ScaleStartAngle, this.ScaleEndAngle, this.ScaleSweepDirection);
					this.IsDirty = true; this.View.ScheduleArrange();
					break;
				case MinimumValuePropertyName:
				case MaximumValuePropertyName:
					{
						double minimum = this.MinimumValue;
						double maximum = this.MaximumValue;

						// NaN or infinite bounds fall back to the defaults of 0 and 100. This
						// keeps the scaler finite.
						if (Double.IsInfinity(minimum) || Double.IsNaN(minimum))
							minimum = MinimumValueDefaultValue;
						if (Double.IsInfinity(maximum) || Double.IsNaN(maximum))
							maximum = MaximumValueDefaultValue;

						// The bounds are ordered so the actual minimum never exceeds the actual
						// maximum. For example, MinimumValue 80 with MaximumValue 20 gives an
						// actual range of 20 to 80.
						this.ActualMinimumValue = Math.Min(minimum, maximum);
                        this.ActualMaximumValue = Math.Max(minimum, maximum);

						this.Scaler = new RadialGaugeScaler(this.ActualMinimumValue, this.ActualMaximumValue, this.ScaleStartAngle, this.ScaleEndAngle, this.ScaleSweepDirection);
						this.IsDirty = true; this.View.ScheduleArrange();
						break;
					}
				case IntervalPropertyName:
				case ScaleStartExtentPropertyName:
				case ScaleEndExtentPropertyName:
				case LabelExtentPropertyName:
				case TickStartExtentPropertyName:
				case TickEndExtentPropertyName:
				case TickBrushPropertyName:
				case FontBrushPropertyName:
				case ScaleBrushPropertyName:
                case LabelIntervalPropertyName:
                case MinorTickCountPropertyName:
				case TickStrokeThicknessPropertyName:
				case MinorTickStrokeThicknessPropertyName:
				case MinorTickBrushPropertyName:
				case MinorTickStartExtentPropertyName:
				case MinorTickEndExtentPropertyName:
				case CenterXPropertyName:
				case CenterYPropertyName:
				case RadiusMultiplierPropertyName:
				case DuplicateLabelOmissionStrategyPropertyName:
					// The scaler is rebuilt here even though these settings do not change the
					// value-to-angle mapping. It still reflects the current bounds and angles.
					this.Scaler = new RadialGaugeScaler(this.ActualMinimumValue, this.ActualMaximumValue, this.ScaleStartAngle, this.ScaleEndAngle, this.ScaleSweepDirection);
					this.IsDirty = true; this.View.ScheduleArrange();
					break;
				case ValuePropertyName:
				case NeedleStartExtentPropertyName:
				case NeedleEndExtentPropertyName:
				case NeedleBrushPropertyName:
				case NeedleOutlinePropertyName:
				case NeedleStartWidthRatioPropertyName:
				case NeedleEndWidthRatioPropertyName:
				case NeedlePivotBrushPropertyName:
				case NeedlePivotOutlinePropertyName:
				case NeedleStrokeThicknessPropertyName:
				case NeedlePivotStrokeThicknessPropertyName:
                case NeedleBaseFeatureExtentPropertyName:
                case NeedleBaseFeatureWidthRatioPropertyName:
                case NeedlePointFeatureExtentPropertyName:
                case NeedlePointFeatureWidthRatioPropertyName:
                case NeedlePivotWidthRatioPropertyName:
                case NeedlePivotInnerWidthRatioPropertyName:
                case NeedlePivotShapePropertyName:
                case NeedleShapePropertyName:
					// Needle and Value changes only invalidate. The new needle angle is computed
					// in PrepareNeedle from the current scaler.
					this.IsDirty = true; this.View.ScheduleArrange();
					break;
				case TransitionDurationPropertyName:
					// The duration is applied to the animator so the next transition uses it. An
					// arrange is scheduled but nothing is marked dirty.
					this.Animator.IntervalMilliseconds = this.TransitionDuration;
					this.View.ScheduleArrange();
					break;
				case TransitionEasingFunctionPropertyName:
					this.Animator.EasingFunction = this.TransitionEasingFunction;
					break;
				case TransitionProgressPropertyName:
					// Progress of 1 or more ends the transition. Below that, each step redraws an
					// interpolated frame.
					if (this.TransitionProgress >= 1)
					{
						this.Animator.Stop();

						// After the swap, NextFrame is the old PreviousFrame. It is then prepared
						// from the current property values, so the final draw reflects any
						// settings changed mid-transition.
						RadialGaugeFrame temp = this.NextFrame;
						this.NextFrame = this.PreviousFrame;
						this.PreviousFrame = temp;
						
						// The backing, needle and scale are all prepared into NextFrame before any
						// of them is drawn from it.
						this.PrepareBacking(); this.PrepareNeedle(); this.PrepareScale();
						this.RenderBacking(this.NextFrame); this.RenderNeedle(this.NextFrame); this.RenderScale(this.NextFrame);

						this.View.ArrangeComplete();
					}
					else
					{
						// Blends PreviousFrame toward NextFrame by the progress fraction into
						// CurrentFrame. For example, at 0.25 the needle is a quarter of the way to
						// its target.
						this.CurrentFrame.Interpolate(this.TransitionProgress, this.PreviousFrame, this.NextFrame);
						this.RenderBacking(this.CurrentFrame); this.RenderNeedle(this.CurrentFrame); this.RenderScale(this.CurrentFrame);
						this.View.ArrangeComplete();
					}
					break;
				case RangesPropertyName:
					{
						RadialGaugeRangeCollection oldCollection = (RadialGaugeRangeCollection)oldValue;
						RadialGaugeRangeCollection newCollection = (RadialGaugeRangeCollection)newValue;
						// Handlers move from the old collection to the new one so that edits to a
						// detached collection no longer redraw this gauge.
						if (oldCollection != null)
							oldCollection.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.Ranges_CollectionChanged);
						if (newCollection != null)
							newCollection.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.Ranges_CollectionChanged);

						this.IsDirty = true;
						this.View.ScheduleArrange();
						break;
					}
				case RangeOutlinesPropertyName:
				case RangeBrushesPropertyName:
					this.IsDirty = true; this.View.ScheduleArrange();
					break;
			}
		}
		#endregion //OnPropertyChanged

		#region Ranges_CollectionChanged
		[Weak]
		private void Ranges_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Removed ranges are unhooked and added ranges are hooked, so property edits on any
			// range in the collection trigger a redraw.
			if (e.OldItems != null)
			{
				// A reset notification carries no OldItems. Ranges cleared that way keep their
				// PropertyChanged handler attached.
				foreach (XamRadialGaugeRange range in e.OldItems)
					range.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.Range_PropertyChanged);
			}

			if (e.NewItems != null)
			{
				foreach (XamRadialGaugeRange range in e.NewItems)
					range.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.Range_PropertyChanged);
			}

			this.IsDirty = true;
			this.View.ScheduleArrange();
		}
		#endregion // Ranges_CollectionChanged

		#region Range_PropertyChanged
		[Weak]
		private void Range_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.IsDirty = true; this.View.ScheduleArrange();
		}
		#endregion // Range_PropertyChanged

		#region OnViewportChanged
		private void OnViewportChanged(Rect oldViewport, Rect newViewport)
		{
			this.IsDirty = true;
			this.View.ScheduleArrange();
		}
		#endregion // OnViewportChanged

		#region Arrange

		#region ArrangeOverride
		/// <summary>
		/// Arranges the gauge and updates its viewport.
		/// </summary>
		/// <param name="finalSize">The final area available to the gauge.</param>
		/// <returns>The size actually used.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			Size arrangedSize = base.ArrangeOverride(finalSize);

			// The root canvas size is preferred once the template is available. Before that, the
			// arranged size stands in for the viewport.
			if (this.View.RootCanvas != null)
				this.Viewport = new Rect(0, 0, this.View.RootCanvas.ActualWidth, this.View.RootCanvas.ActualHeight);
			else
				this.Viewport = new Rect(0, 0, arrangedSize.Width, arrangedSize.Height);

			// A size change alone marks the gauge dirty, because every radius is derived from the
			// viewport.
			if (this._lastSize.Width != finalSize.Width || this._lastSize.Height != finalSize.Height)
				this.IsDirty = true;

			// The size is recorded before ArrangeGauge runs, so the next arrange at the same size
			// does not mark the gauge dirty again.
			this._lastSize = finalSize;
			this.ArrangeGauge();
			return arrangedSize;
		}
		#endregion // ArrangeOverride

		#region IsValid
		/// <summary>
		/// Returns whether the gauge is in a state in which it can be rendered.
		/// </summary>
		/// <returns>True if the gauge can be rendered; otherwise false.</returns>
		protected virtual bool IsValid()
		{
			// Rendering waits for finite bounds and Value, a non-empty viewport, and a ready view.
			// Otherwise the arrange is skipped and IsDirty stays set.
			if (!double.IsNaN(this.ActualMinimumValue) && !double.IsNaN(this.ActualMaximumValue) && !double.IsNaN(this.Value))
			{
				if (!this.Viewport.IsEmpty)
					return this.View.Ready();
			}
			return false;
		}
		#endregion // IsValid

		#region ArrangeGauge
		internal void ArrangeGauge()
		{
			if (!this.IsValid())
				return;

			if (this.IsDirty)
			{
				// When a transition is interrupted, the blend on screen becomes the new starting
				// frame. The needle then continues from where it is drawn rather than jumping.
				if (this.Animating)
				{
					// Pending animator work is flushed before the frames are reassigned.
					if (this.Animator.NeedsFlush)
						this.Animator.Flush();

					RadialGaugeFrame temp = this.PreviousFrame;
					this.PreviousFrame = this.CurrentFrame;
					this.CurrentFrame = temp;
				}
				else
				{
					// Without animation, the last target frame becomes PreviousFrame, and the old
					// PreviousFrame is reused as the next target.
					RadialGaugeFrame temp = this.PreviousFrame;
					this.PreviousFrame = this.NextFrame;
					this.NextFrame = temp;
				}
			}
			else if (this.Animating)
			{
				// A clean arrange during a transition redraws the current blend, for example after
				// a layout pass.
				this.CurrentFrame.Interpolate(this.TransitionProgress, this.PreviousFrame, this.NextFrame);
				this.RenderBacking(this.CurrentFrame); this.RenderNeedle(this.CurrentFrame); this.RenderScale(this.CurrentFrame);
			}

			if (this.IsDirty)
			{
				// Prepare must follow the frame swap above, because it always writes into whatever
				// NextFrame is now.
				this.PrepareBacking(); this.PrepareNeedle(); this.PrepareScale();
			}

			if (this.IsDirty && this.ShouldAnimate)
			{
				// Starting the animation resets progress to 0, so this first draw shows
				// PreviousFrame, the starting state.
				this.StartAnimation();
				this.CurrentFrame.Interpolate(this.TransitionProgress, this.PreviousFrame, this.NextFrame);
				this.RenderBacking(this.CurrentFrame); this.RenderNeedle(this.CurrentFrame); this.RenderScale(this.CurrentFrame);
			}
			else if (this.IsDirty)
			{
				this.RenderBacking(this.NextFrame); this.RenderNeedle(this.NextFrame); this.RenderScale(this.NextFrame);
			}

			// Cleared only after a successful prepare and draw. The early return above leaves
			// IsDirty set, so the next valid arrange still prepares.
			this.IsDirty = false;
			this.View.ArrangeComplete();
		}
		#endregion // ArrangeGauge

		#region StartAnimation
		private void StartAnimation()
		{
			// The field is set directly, not through the property. This avoids running the
			// end-of-transition branch in OnPropertyChanged.
			this._transitionProgress = 0;
			this.Animator.Stop();
			this.Animator.Start();
		}
		#endregion // StartAnimation

		#region GetGaugeCenter
		private Point GetGaugeCenter()
		{
			Rect viewport = this.Viewport;
			// CenterX and CenterY are fractions of the viewport, with NaN treated as 0.5. For
			// example, 0.25 on a 200-wide viewport at left 0 gives x = 50.
			double centerX = double.IsNaN(this.CenterX) ? 0.5 : this.CenterX;
			double centerY = double.IsNaN(this.CenterY) ? 0.5 : this.CenterY;
			double x = viewport.Left + centerX * viewport.Width;
			double y = viewport.Top + centerY * viewport.Height;
			return new Point(x, y);
		}
		#endregion // GetGaugeCenter

		#endregion // Arrange

		#region Backing

		#region RenderBacking
		private void RenderBacking(RadialGaugeFrame frame)
		{
			Rect viewport = this.Viewport;
			Path backingPath = this.View.GetBackingPath();
			BackingFrame backingFrame = frame.BackingFrame;
			// The radius is half the shorter viewport side times the frame's multiplier. All
			// extents are fractions of this radius.
			double radius = Math.Min(viewport.Width / 2, viewport.Height / 2) * frame.RadiusMultiplier;
			Point gaugeCenter = this.GetGaugeCenter();

			backingPath.Data = backingFrame.GetPathGeometry(radius, gaugeCenter.X, gaugeCenter.Y);
			backingPath.Fill = backingFrame.Brush;
			backingPath.Stroke = backingFrame.Outline;
			backingPath.StrokeThickness = backingFrame.StrokeThickness;
		}
		#endregion // RenderBacking

		#region PrepareBacking
		private void PrepareBacking()
		{
			// Preparation always targets NextFrame. The frame swap in ArrangeGauge or at
			// transition end decides what that frame is.
			RadialGaugeFrame frame = this.NextFrame;
			// Sets the same frame multiplier as PrepareNeedle and PrepareScale, without
			// sanitizing. PrepareScale replaces a NaN or infinite value with 1.0 afterwards.
			frame.RadiusMultiplier = this.RadiusMultiplier;
			BackingFrame backingFrame = frame.BackingFrame;

			Brush brush = this.BackingBrush;
			Brush outline = this.BackingOutline;
			double strokeThickness = this.BackingStrokeThickness;
			RadialGaugeBackingShape shape = this.BackingShape;
			double outerExtent = this.BackingOuterExtent;
			double innerExtent = this.BackingInnerExtent;

			// NaN or infinite extents fall back to the defaults of 0.12 inner and 0.82 outer.
			if (double.IsInfinity(innerExtent) || double.IsNaN(innerExtent))
				innerExtent = BackingInnerExtentDefaultValue;
			if (double.IsInfinity(outerExtent) || double.IsNaN(outerExtent))
				outerExtent = BackingOuterExtentDefaultValue;

			double cornerRadius = this.BackingCornerRadius;
			if (double.IsInfinity(cornerRadius) || double.IsNaN(cornerRadius))
				cornerRadius = BackingCornerRadiusDefaultValue;

			// Extents are ordered so the inner extent never exceeds the outer extent.
			if (innerExtent > outerExtent)
			{
				double temp = outerExtent;
				outerExtent = innerExtent;
				innerExtent = temp;
			}

			RadialGaugeScaler scaler = this.Scaler;
			double startAngle = scaler.StartAngle;
			double endAngle = scaler.EndAngle;

			backingFrame.Brush = brush;
			backingFrame.Outline = outline;
			backingFrame.StrokeThickness = strokeThickness;

			// A circular backing ignores angles, inner extent and corner radius. It is a disc out
			// to the outer extent.
			if (shape == RadialGaugeBackingShape.Circular)
			{
				backingFrame.CornerRadius = 0;
				backingFrame.StartAngle = 0;
				backingFrame.EndAngle = 0;
				backingFrame.InnerExtent = 0;
				backingFrame.OuterExtent = this.BackingOuterExtent;
				return;
			}

			backingFrame.CornerRadius = cornerRadius;

			// The oversweep is converted from degrees to radians. For example, the default 3° is
			// about 0.0524 rad. Negative values are treated as 0.
			double oversweep = this.BackingOversweep * Math.PI / 180;
			if (oversweep < 0)
				oversweep = 0;

			// If the gap left outside the scale is smaller than the oversweep, widening the
			// backing would close the circle, so a plain disc is used instead. For example, a 350°
			// scale with a 15° oversweep leaves a 10° gap.
			if (2 * Math.PI - (endAngle - startAngle) < oversweep)
			{
				backingFrame.Oversweep = 0;
				backingFrame.CornerRadius = 0;
				backingFrame.StartAngle = 0;
				backingFrame.EndAngle = 0;
				backingFrame.InnerExtent = 0;
				backingFrame.OuterExtent = outerExtent;
				return;
			}

			backingFrame.Oversweep = oversweep;
			backingFrame.StartAngle = startAngle;
			backingFrame.EndAngle = endAngle;
			backingFrame.CornerRadius = cornerRadius;
			backingFrame.InnerExtent = innerExtent;
			backingFrame.OuterExtent = outerExtent;
		}
		#endregion // PrepareBacking

		#endregion // Backing

		#region Needle

		#region RenderNeedle
		private void RenderNeedle(RadialGaugeFrame frame)
		{
			Rect viewport = this.Viewport;
			RadialGaugeNeedleFrame needleFrame = frame.NeedleFrame;
			double needleAngle = needleFrame.NeedleAngle;
			Brush needleBrush = needleFrame.NeedleBrush;
			Brush needleOutline = needleFrame.NeedleOutline;
			double needleStrokeThickness = needleFrame.NeedleStrokeThickness;
			Brush capBrush = needleFrame.CapBrush;
			Brush capOutline = needleFrame.CapOutline;
			double capStrokeThickness = needleFrame.CapStrokeThickness;

			Path needlePath = this.View.GetNeedlePath();
			Path underlayPath = this.View.GetUnderlayPath();
			Path overlayPath = this.View.GetOverlayPath();

			// The bounding rectangle and the geometries are built in unrotated local coordinates
			// and then turned by the needle angle.
			double radius = Math.Min(viewport.Width / 2, viewport.Height / 2) * frame.RadiusMultiplier;
			Point gaugeCenter = this.GetGaugeCenter();
			double centerX = gaugeCenter.X;
			double centerY = gaugeCenter.Y;

			PathGeometry needleGeometry = needleFrame.GetPathGeometry(radius, centerX, centerY);
			// RotateTransform takes degrees, while frame angles are radians. For example, π/2
			// becomes 90.
			double needleAngleDegrees = needleAngle * 180 / Math.PI;

			needlePath.Data = needleGeometry;
			// The transform rotates about the gauge center, so the needle pivots at the center
			// point.
			TransformGroup transform = new TransformGroup();
			transform.Children.Add(new RotateTransform() { CenterX = centerX, CenterY = centerY, Angle = needleAngleDegrees });
			needlePath.RenderTransform = transform;
			needlePath.Fill = needleBrush;
			needlePath.Stroke = needleOutline;
			needlePath.StrokeThickness = needleStrokeThickness;

			underlayPath.Data = needleFrame.GetUnderlayPathGeometry(radius, centerX, centerY);
			overlayPath.Data = needleFrame.GetOverlayPathGeometry(radius, centerX, centerY);
			// The underlay and overlay pivot paths share the same cap brush, outline and
			// thickness.
			underlayPath.Fill = capBrush;
			underlayPath.Stroke = capOutline;
			underlayPath.StrokeThickness = capStrokeThickness;
			overlayPath.Fill = capBrush;
			overlayPath.Stroke = capOutline;
			overlayPath.StrokeThickness = capStrokeThickness;

			double cos = Math.Cos(needleAngle);
			double sin = Math.Sin(needleAngle);
			double halfWidth = needleFrame.NeedleWidth / 2;

			// These corners are in local coordinates, with x along the needle from start extent to
			// end extent and y across half the width each side.
			Point[] corners = new Point[]
			{
				new Point(needleFrame.NeedleStartExtent * radius, halfWidth * radius),
				new Point(needleFrame.NeedleEndExtent * radius, halfWidth * radius),
				new Point(needleFrame.NeedleEndExtent * radius, -halfWidth * radius),
				new Point(needleFrame.NeedleStartExtent * radius, -halfWidth * radius)
			};

			List<Point> boundingPoints = new List<Point>();
			foreach (Point corner in corners)
			{
				// Applies the standard 2D rotation by the needle angle and then moves the result
				// to the center. At angle 0, the rectangle lies along +x from the center.
				boundingPoints.Add(new Point(
					corner.X * cos - corner.Y * sin + centerX,
					corner.Y * cos + corner.X * sin + centerY));
			}

			this._needleBoundingPoints = boundingPoints;
		}
		#endregion // RenderNeedle

		#region SanitizeNeedleSetting
		private double SanitizeNeedleSetting(double value)
		{
			// Infinity is turned into NaN, which the needle preparer treats as unset. NaN itself
			// passes through.
			if (double.IsInfinity(value))
				return double.NaN;
			return value;
		}
		#endregion // SanitizeNeedleSetting

		#region PrepareNeedle
		private void PrepareNeedle()
		{
			RadialGaugeFrame frame = this.NextFrame;
			frame.RadiusMultiplier = this.RadiusMultiplier;

			// A NaN or infinite Value is drawn at 0. IsValid still blocks rendering when Value is
			// NaN.
			double value = this.SanitizeScaleSettingToDefault(this.Value, 0);
			double angle = this.Scaler.Scale(value);

			// A fresh preparer and parameter set are built on each prepare, so no state carries
			// over between prepares.
			RadialGaugeNeedlePreparer preparer = new RadialGaugeNeedlePreparer();
			RadialGaugeNeedleParameters parameters = new RadialGaugeNeedleParameters();
			parameters.NeedleShape = this.NeedleShape;
			parameters.NeedleStrokeThickness = this.SanitizeNeedleSetting(this.NeedleStrokeThickness);
			parameters.NeedleBrush = this.NeedleBrush;
			parameters.NeedleOutline = this.NeedleOutline;
			parameters.MinExtent = this.SanitizeNeedleSetting(this.NeedleStartExtent);
			parameters.MaxExtent = this.SanitizeNeedleSetting(this.NeedleEndExtent);
			parameters.BaseFeatureExtent = this.SanitizeNeedleSetting(this.NeedleBaseFeatureExtent);
			parameters.BaseFeatureWidth = this.SanitizeNeedleSetting(this.NeedleBaseFeatureWidthRatio);
			parameters.PointFeatureExtent = this.SanitizeNeedleSetting(this.NeedlePointFeatureExtent);
			parameters.PointFeatureWidth = this.SanitizeNeedleSetting(this.NeedlePointFeatureWidthRatio);
			parameters.CapWidth = this.SanitizeNeedleSetting(this.NeedlePivotWidthRatio);
			parameters.CapInnerWidth = this.SanitizeNeedleSetting(this.NeedlePivotInnerWidthRatio);
			parameters.CapFill = this.NeedlePivotBrush;
			parameters.CapOutline = this.NeedlePivotOutline;
			parameters.CapShape = this.NeedlePivotShape;
			parameters.CapStrokeThickness = this.SanitizeNeedleSetting(this.NeedlePivotStrokeThickness);
			parameters.MinWidth = this.SanitizeNeedleSetting(this.NeedleStartWidthRatio);
			parameters.MaxWidth = this.SanitizeNeedleSetting(this.NeedleEndWidthRatio);

			preparer.Parameters = parameters;
			preparer.PrepareNeedle(frame.NeedleFrame);
			// The angle is set after PrepareNeedle, so the preparer cannot overwrite it.
			frame.NeedleFrame.NeedleAngle = angle;
		}
		#endregion // PrepareNeedle

		#endregion // Needle

		#region Scale

		#region RenderScale
		private void RenderScale(RadialGaugeFrame frame)
		{
			Rect viewport = this.Viewport;
			RadialGaugeScaleFrame scaleFrame = frame.ScaleFrame;
			double[] labelAngles = scaleFrame.LabelAngles;
			string[] labels = scaleFrame.Labels;
			double[] labelXOffsets = scaleFrame.LabelXOffsets;
			double[] labelYOffsets = scaleFrame.LabelYOffsets;
			double labelExtent = scaleFrame.LabelExtent;
			double scaleStartExtent = scaleFrame.ScaleStartExtent;
			double scaleEndExtent = scaleFrame.ScaleEndExtent;
			double[] tickAngles = scaleFrame.TickAngles;
			double[] minorTickAngles = scaleFrame.MinorTickAngles;
			double tickStartExtent = scaleFrame.TickStartExtent;
			double tickEndExtent = scaleFrame.TickEndExtent;
			double startAngle = scaleFrame.ScaleStartAngle;
			double endAngle = scaleFrame.ScaleEndAngle;
			Brush scaleBrush = scaleFrame.ScaleBrush;
			Brush tickBrush = scaleFrame.TickBrush;
			double tickStrokeThickness = scaleFrame.TickStrokeThickness;
			Brush minorTickBrush = scaleFrame.MinorTickBrush;
			double minorTickStartExtent = scaleFrame.MinorTickStartExtent;
			double minorTickEndExtent = scaleFrame.MinorTickEndExtent;
			double minorTickStrokeThickness = scaleFrame.MinorTickStrokeThickness;
			Path scalePath = this.View.GetScalePath();
			double oversweep = scaleFrame.ScaleOversweep;

			// Straight oversweep cuts the scale ends with lines. Circular oversweep simply extends
			// the arcs. Auto follows the backing, so a circular backing gets circular ends.
			bool straightOversweep = true;
			if (this.ScaleOversweepShape == RadialGaugeScaleOversweepShape.Circular ||
				(this.ScaleOversweepShape == RadialGaugeScaleOversweepShape.Auto && this.BackingShape == RadialGaugeBackingShape.Circular))
			{
				straightOversweep = false;
			}

			double radius = Math.Min(viewport.Width / 2, viewport.Height / 2) * frame.RadiusMultiplier;
			Point gaugeCenter = this.GetGaugeCenter();
			double centerX = gaugeCenter.X;
			double centerY = gaugeCenter.Y;

			double originalStartAngle = startAngle;
			double originalEndAngle = endAngle;
			// The scale band is widened by the oversweep at both ends. Ticks and labels keep the
			// unwidened angles.
			startAngle -= oversweep;
			endAngle += oversweep;

			bool fullCircle = false;
			// A band of 2π or more is drawn as a full ring. The angles 0 and π are the split
			// points for two half arcs.
			if (endAngle - startAngle >= 2 * Math.PI)
			{
				fullCircle = true;
				startAngle = 0;
				endAngle = Math.PI;
			}

			PathGeometry scaleGeometry = new PathGeometry();
			PathFigure scaleFigure = new PathFigure();

			double startCos = Math.Cos(startAngle);
			double startSin = Math.Sin(startAngle);
			double endCos = Math.Cos(endAngle);
			double endSin = Math.Sin(endAngle);
			double innerStartX = centerX + radius * scaleStartExtent * startCos;
			double innerStartY = centerY + radius * scaleStartExtent * startSin;
			double outerStartX = centerX + radius * scaleEndExtent * startCos;
			double outerStartY = centerY + radius * scaleEndExtent * startSin;
			double innerEndX = centerX + radius * scaleStartExtent * endCos;
			double innerEndY = centerY + radius * scaleStartExtent * endSin;
			double outerEndX = centerX + radius * scaleEndExtent * endCos;
			double outerEndY = centerY + radius * scaleEndExtent * endSin;
			// Records whether the full ring came from the sweep itself. If the oversweep tests
			// below choose the ring instead, the endpoints must be recomputed.
			bool wasFullCircle = fullCircle;

			if (oversweep != 0 && !fullCircle && straightOversweep)
			{
				double originalStartCos = Math.Cos(originalStartAngle);
				double originalStartSin = Math.Sin(originalStartAngle);
				double originalEndCos = Math.Cos(originalEndAngle);
				double originalEndSin = Math.Sin(originalEndAngle);
				double originalInnerStartX = centerX + radius * scaleStartExtent * originalStartCos;
				double originalInnerStartY = centerY + radius * scaleStartExtent * originalStartSin;
				double originalOuterStartX = centerX + radius * scaleEndExtent * originalStartCos;
				double originalOuterStartY = centerY + radius * scaleEndExtent * originalStartSin;
				double originalInnerEndX = centerX + radius * scaleStartExtent * originalEndCos;
				double originalInnerEndY = centerY + radius * scaleStartExtent * originalEndSin;
				double originalOuterEndX = centerX + radius * scaleEndExtent * originalEndCos;
				double originalOuterEndY = centerY + radius * scaleEndExtent * originalEndSin;

				// Each end line runs parallel to the original radial edge through the widened
				// outer point. Where it meets the inner circle, it gives a straight cut for the
				// band's end.
				double startLineY = innerStartY;
				double startLineX = outerStartX;
				// A vertical edge has no slope. In that case the fallback points are used to form
				// the line.
				if (originalOuterStartX - originalInnerStartX != 0)
				{
					startLineX = centerX;
					double slope = (originalOuterStartY - originalInnerStartY) / (originalOuterStartX - originalInnerStartX);
					startLineY = slope * (centerX - outerStartX) + outerStartY;
				}
				Tuple<Point, Point> startIntersections = GeometryUtil.GetCircleIntersection(
					new Point(startLineX, startLineY), new Point(outerStartX, outerStartY), new Point(centerX, centerY), radius * scaleStartExtent);

				double endLineY = innerEndY;
				double endLineX = outerEndX;
				if (originalOuterEndX - originalInnerEndX != 0)
				{
					endLineX = centerX;
					double slope = (originalOuterEndY - originalInnerEndY) / (originalOuterEndX - originalInnerEndX);
					endLineY = slope * (centerX - outerEndX) + outerEndY;
				}
				Tuple<Point, Point> endIntersections = GeometryUtil.GetCircleIntersection(
					new Point(endLineX, endLineY), new Point(outerEndX, outerEndY), new Point(centerX, centerY), radius * scaleStartExtent);

				// A NaN intersection means the line misses the inner circle. The ring shape is
				// used instead.
				if (double.IsNaN(startIntersections.Item1.X) || double.IsNaN(startIntersections.Item1.Y) ||
					double.IsNaN(startIntersections.Item2.X) || double.IsNaN(startIntersections.Item2.Y) ||
					double.IsNaN(endIntersections.Item1.X) || double.IsNaN(endIntersections.Item1.Y) ||
					double.IsNaN(endIntersections.Item2.X) || double.IsNaN(endIntersections.Item2.Y))
				{
					fullCircle = true;
					startAngle = 0;
					endAngle = Math.PI;
				}
				else
				{
					// Of the two intersections, the one nearer the outer endpoint is kept.
					Point startIntersection =
						Math.Pow(startIntersections.Item1.X - outerStartX, 2) + Math.Pow(startIntersections.Item1.Y - outerStartY, 2) <
						Math.Pow(startIntersections.Item2.X - outerStartX, 2) + Math.Pow(startIntersections.Item2.Y - outerStartY, 2)
						? startIntersections.Item1 : startIntersections.Item2;

					Point endIntersection =
						Math.Pow(endIntersections.Item1.X - outerEndX, 2) + Math.Pow(endIntersections.Item1.Y - outerEndY, 2) <
						Math.Pow(endIntersections.Item2.X - outerEndX, 2) + Math.Pow(endIntersections.Item2.Y - outerEndY, 2)
						? endIntersections.Item1 : endIntersections.Item2;

					// If the end cut reaches the start cut or passes it, the cut ends would
					// overlap, so the full ring is drawn instead.
					if (Math.Pow(endIntersection.X - outerStartX, 2) + Math.Pow(endIntersection.Y - outerStartY, 2) <=
						Math.Pow(startIntersection.X - outerStartX, 2) + Math.Pow(startIntersection.Y - outerStartY, 2))
					{
						fullCircle = true;
						startAngle = 0;
						endAngle = Math.PI;
					}
					else
					{
						double startIntersectionAngle = GeometryUtil.GetAngleTo(new Point(centerX, centerY), startIntersection);
						double endIntersectionAngle = GeometryUtil.GetAngleTo(new Point(centerX, centerY), endIntersection);
						double normalizedStartAngle = startAngle;
						double normalizedEndAngle = endAngle;
						while (normalizedStartAngle > 2 * Math.PI)
							normalizedStartAngle -= 2 * Math.PI;
						while (normalizedEndAngle > 2 * Math.PI)
							normalizedEndAngle -= 2 * Math.PI;

						double startDelta = Math.Min(Math.Abs(startIntersectionAngle - normalizedStartAngle), Math.Abs(2 * Math.PI - startIntersectionAngle - normalizedStartAngle));
						double endDelta = Math.Min(Math.Abs(endIntersectionAngle - normalizedEndAngle), Math.Abs(2 * Math.PI - endIntersectionAngle - normalizedEndAngle));

						// If the extra angle the cuts add closes the gap, the ring is drawn
						// instead.
						if (endAngle - startAngle + startDelta + endDelta >= 2 * Math.PI)
						{
							fullCircle = true;
							startAngle = 0;
							endAngle = Math.PI;
						}
						else
						{
							innerStartX = startIntersection.X;
							innerStartY = startIntersection.Y;
							innerEndX = endIntersection.X;
							innerEndY = endIntersection.Y;
						}
					}
				}
			}

			// The endpoints are recomputed only when the ring was chosen by the oversweep tests.
			// Otherwise the first set already used the angles 0 and π.
			if (fullCircle && !wasFullCircle)
			{
				startCos = Math.Cos(startAngle);
				startSin = Math.Sin(startAngle);
				endCos = Math.Cos(endAngle);
				endSin = Math.Sin(endAngle);
				innerStartX = centerX + radius * scaleStartExtent * startCos;
				innerStartY = centerY + radius * scaleStartExtent * startSin;
				outerStartX = centerX + radius * scaleEndExtent * startCos;
				outerStartY = centerY + radius * scaleEndExtent * startSin;
				innerEndX = centerX + radius * scaleStartExtent * endCos;
				innerEndY = centerY + radius * scaleStartExtent * endSin;
				outerEndX = centerX + radius * scaleEndExtent * endCos;
				outerEndY = centerY + radius * scaleEndExtent * endSin;
			}

			if (fullCircle)
			{
				// The outer circle is drawn clockwise and the inner circle counterclockwise. Under
				// Nonzero fill, this leaves the inner area as a hole.
				scaleGeometry.FillRule = FillRule.Nonzero;
				scaleFigure.StartPoint = new Point(outerStartX, outerStartY);
				// A single arc cannot close on its own start point, so each circle is drawn as two
				// half arcs.
				scaleFigure.Segments.Add(new ArcSegment() { Point = new Point(outerEndX, outerEndY), IsLargeArc = false, SweepDirection = SweepDirection.Clockwise, Size = new Size(radius * scaleEndExtent, radius * scaleEndExtent) });
				scaleFigure.Segments.Add(new ArcSegment() { Point = new Point(outerStartX, outerStartY), IsLargeArc = false, SweepDirection = SweepDirection.Clockwise, Size = new Size(radius * scaleEndExtent, radius * scaleEndExtent) });

				PathFigure innerFigure = new PathFigure();
				innerFigure.StartPoint = new Point(innerStartX, innerStartY);
				innerFigure.Segments.Add(new ArcSegment() { Point = new Point(innerEndX, innerEndY), IsLargeArc = false, SweepDirection = SweepDirection.Counterclockwise, Size = new Size(radius * scaleStartExtent, radius * scaleStartExtent) });
				innerFigure.Segments.Add(new ArcSegment() { Point = new Point(innerStartX, innerStartY), IsLargeArc = false, SweepDirection = SweepDirection.Counterclockwise, Size = new Size(radius * scaleStartExtent, radius * scaleStartExtent) });

				scaleGeometry.Figures.Add(scaleFigure);
				scaleGeometry.Figures.Add(innerFigure);
			}
			else
			{
				// The large-arc flag is needed once the band exceeds π. Without it, WPF would draw
				// the short way round.
				bool isLargeArc = endAngle - startAngle > Math.PI;
				scaleFigure.StartPoint = new Point(innerStartX, innerStartY);
				scaleFigure.Segments.Add(new LineSegment() { Point = new Point(outerStartX, outerStartY) });
				scaleFigure.Segments.Add(new ArcSegment() { Point = new Point(outerEndX, outerEndY), IsLargeArc = isLargeArc, SweepDirection = SweepDirection.Clockwise, Size = new Size(radius * scaleEndExtent, radius * scaleEndExtent) });
				scaleFigure.Segments.Add(new LineSegment() { Point = new Point(innerEndX, innerEndY) });
				scaleFigure.Segments.Add(new ArcSegment() { Point = new Point(innerStartX, innerStartY), IsLargeArc = isLargeArc, SweepDirection = SweepDirection.Counterclockwise, Size = new Size(radius * scaleStartExtent, radius * scaleStartExtent) });
				scaleGeometry.Figures.Add(scaleFigure);
			}

			scalePath.Data = scaleGeometry;
			scalePath.Fill = scaleBrush;

			StackPool<TextBlock> labelPool = this.Labels;
			// Popped elements are reused while deactivation is deferred. Elements not reused are
			// handled when the flag is cleared.
			labelPool.DeferDisactivate = true;
			// All previously displayed labels go back to the pool first. Each label is then popped
			// again, so the number shown matches the new frame exactly.
			for (int i = 0; i < this._displayedLabels.Count; i++)
				labelPool.Push(this._displayedLabels[i]);
			this._displayedLabels.Clear();

			Brush fontBrush = scaleFrame.FontBrush;
			for (int i = 0; i < labelAngles.Length; i++)
			{
				double x = centerX + radius * labelExtent * Math.Cos(labelAngles[i]);
				double y = centerY + radius * labelExtent * Math.Sin(labelAngles[i]);
				TextBlock label = labelPool.Pop();
				label.Text = labels[i];
				this.View.SetTextBrush(label, fontBrush);
				// The offsets come from PrepareScale, by default minus half the label size. This
				// centres the label on its anchor point.
				this.View.PositionLabel(label, x + labelXOffsets[i], y + labelYOffsets[i]);
				this._displayedLabels.Add(label);
			}
			labelPool.DeferDisactivate = false;

			StackPool<Path> tickPool = this.Ticks;
			tickPool.DeferDisactivate = true;
			for (int i = 0; i < this._displayedTicks.Count; i++)
				tickPool.Push(this._displayedTicks[i]);
			this._displayedTicks.Clear();

			for (int i = 0; i < tickAngles.Length; i++)
			{
				double startX = centerX + radius * tickStartExtent * Math.Cos(tickAngles[i]);
				double startY = centerY + radius * tickStartExtent * Math.Sin(tickAngles[i]);
				double endX = centerX + radius * tickEndExtent * Math.Cos(tickAngles[i]);
				double endY = centerY + radius * tickEndExtent * Math.Sin(tickAngles[i]);
				Path tick = tickPool.Pop();
				// A new geometry is built for each tick on each render. Only the Path elements are
				// pooled.
				PathGeometry tickGeometry = new PathGeometry();
				PathFigure tickFigure = new PathFigure();
				tickFigure.StartPoint = new Point(startX, startY);
				tickFigure.Segments.Add(new LineSegment() { Point = new Point(endX, endY) });
				tickGeometry.Figures.Add(tickFigure);
				tick.Data = tickGeometry;
				tick.Stroke = tickBrush;
				tick.StrokeThickness = tickStrokeThickness;
				this._displayedTicks.Add(tick);
			}
			tickPool.DeferDisactivate = false;

			StackPool<Path> minorTickPool = this.MinorTicks;
			minorTickPool.DeferDisactivate = true;
			for (int i = 0; i < this._displayedMinorTicks.Count; i++)
				minorTickPool.Push(this._displayedMinorTicks[i]);
			this._displayedMinorTicks.Clear();

			for (int i = 0; i < minorTickAngles.Length; i++)
			{
				double startX = centerX + radius * minorTickStartExtent * Math.Cos(minorTickAngles[i]);
				double startY = centerY + radius * minorTickStartExtent * Math.Sin(minorTickAngles[i]);
				double endX = centerX + radius * minorTickEndExtent * Math.Cos(minorTickAngles[i]);
				double endY = centerY + radius * minorTickEndExtent * Math.Sin(minorTickAngles[i]);
				Path minorTick = minorTickPool.Pop();
				PathGeometry minorTickGeometry = new PathGeometry();
				PathFigure minorTickFigure = new PathFigure();
				minorTickFigure.StartPoint = new Point(startX, startY);
				minorTickFigure.Segments.Add(new LineSegment() { Point = new Point(endX, endY) });
				minorTickGeometry.Figures.Add(minorTickFigure);
				minorTick.Data = minorTickGeometry;
				minorTick.Stroke = minorTickBrush;
				minorTick.StrokeThickness = minorTickStrokeThickness;
				this._displayedMinorTicks.Add(minorTick);
			}
			minorTickPool.DeferDisactivate = false;

			StackPool<Path> rangePool = this.RangeShapes;
			rangePool.DeferDisactivate = true;
			// Ranges are pushed in reverse so the stack pops them back in their previous order.
			// Each range then tends to get its old Path.
			for (int i = this._displayedRanges.Count - 1; i >= 0; i--)
				rangePool.Push(this._displayedRanges[i]);
			this._displayedRanges.Clear();

			for (int i = 0; i < scaleFrame.Ranges.Count; i++)
			{
				RadialGaugeRangeFrame rangeFrame = scaleFrame.Ranges[i];
				Path rangePath = rangePool.Pop();
				rangePath.Data = rangeFrame.GetPathGeometry(radius, centerX, centerY);
				rangePath.Fill = rangeFrame.Brush;
				rangePath.Stroke = rangeFrame.Outline;
				rangePath.StrokeThickness = rangeFrame.StrokeThickness;
				this._displayedRanges.Add(rangePath);
			}
			// The view orders ranges by collection order, so later ranges draw over earlier ones.
			this.View.SetRangeRenderOrder(this._displayedRanges);
			rangePool.DeferDisactivate = false;
		}
		#endregion // RenderScale

		#region ValueCloseEnough
		private bool ValueCloseEnough(double value1, double value2, double interval)
		{
			// The tolerance is one ten-thousandth of the step. For example, an interval of 10
			// gives 0.001. A NaN interval falls back to 0.00001.
			double tolerance = interval / 10000;
			if (double.IsNaN(tolerance))
				tolerance = 0.00001;

			return Math.Abs(value1 - value2) < tolerance;
		}
		#endregion // ValueCloseEnough

		#region SanitizeScaleSetting
		private double SanitizeScaleSetting(double value)
		{
			if (double.IsInfinity(value))
				return double.NaN;
			return value;
		}

		private double SanitizeScaleSettingToDefault(double value, double defaultValue)
		{
			if (double.IsInfinity(value) || double.IsNaN(value))
				return defaultValue;
			return value;
		}
		#endregion // SanitizeScaleSetting

		#region PrepareScale
		private void PrepareScale()
		{
			RadialGaugeFrame frame = this.NextFrame;
			// A NaN or infinite multiplier becomes 1.0 here. Because PrepareScale runs after
			// PrepareNeedle in ArrangeGauge, this overrides the unsanitized value set there.
			frame.RadiusMultiplier = this.SanitizeScaleSetting(this.RadiusMultiplier);
			if (double.IsNaN(frame.RadiusMultiplier))
				frame.RadiusMultiplier = 1.0;

			RadialGaugeScaler scaler = this.Scaler;
			double interval = this.SanitizeScaleSetting(this.Interval);
			double labelInterval = this.SanitizeScaleSetting(this.LabelInterval);
			double minorTickCount = this.SanitizeScaleSetting(this.MinorTickCount);

			if (double.IsNaN(interval))
				interval = (this.ActualMaximumValue - this.ActualMinimumValue) / 10;
			if (double.IsNaN(labelInterval))
				labelInterval = interval;
			if (double.IsNaN(minorTickCount))
				minorTickCount = 3;

			List<Tuple<double, double>> labelValues = new List<Tuple<double, double>>();
			double normalizedStartAngle = scaler.StartAngle;
			double normalizedEndAngle = scaler.EndAngle;
			// Angles are reduced below 2π only from above, to detect a start and end that
			// coincide, which means a full-circle scale.
			while (normalizedStartAngle >= 2 * Math.PI)
				normalizedStartAngle -= 2 * Math.PI;
			while (normalizedEndAngle >= 2 * Math.PI)
				normalizedEndAngle -= 2 * Math.PI;

			bool isFullCircle = Math.Abs(normalizedEndAngle - normalizedStartAngle) < 0.0001;
			bool omitFirst = this.DuplicateLabelOmissionStrategy == RadialGaugeDuplicateLabelOmissionStrategy.OmitFirst ||
				this.DuplicateLabelOmissionStrategy == RadialGaugeDuplicateLabelOmissionStrategy.OmitBoth;
			bool omitLast = this.DuplicateLabelOmissionStrategy == RadialGaugeDuplicateLabelOmissionStrategy.OmitLast ||
				this.DuplicateLabelOmissionStrategy == RadialGaugeDuplicateLabelOmissionStrategy.OmitBoth;

			// The closeness test lets floating-point drift still reach the maximum. For example,
			// 0.1 added ten times is just under 1, and the final label is still produced.
			for (double value = this.ActualMinimumValue;
				value <= this.ActualMaximumValue || this.ValueCloseEnough(value, this.ActualMaximumValue, labelInterval);
				value += labelInterval)
			{
				// On a full circle the minimum and maximum share an angle, so one label is dropped
				// according to DuplicateLabelOmissionStrategy.
				if (isFullCircle && omitFirst && this.ValueCloseEnough(value, this.ActualMinimumValue, labelInterval))
					continue;
				if (isFullCircle && omitLast && this.ValueCloseEnough(value, this.ActualMaximumValue, labelInterval))
					continue;

				labelValues.Add(new Tuple<double, double>(value, scaler.Scale(value)));
				// A zero step would never advance the loop, so only one label is produced.
				if (labelInterval == 0)
					break;
			}

			List<double> tickAngles = new List<double>();
			List<double> minorTickAngles = new List<double>();
			for (double value = this.ActualMinimumValue;
				value <= this.ActualMaximumValue || this.ValueCloseEnough(value, this.ActualMaximumValue, interval);
				value += interval)
			{
				tickAngles.Add(scaler.Scale(value));
				// Minor ticks are spread evenly inside each major step. For example, with an
				// interval of 10 and a count of 3, they fall at offsets 2.5, 5 and 7.5.
				for (int i = 0; i < minorTickCount; i++)
				{
					double minorOffset = interval / (minorTickCount + 1) * (i + 1);
					// Minor ticks past the maximum are skipped. The last major tick therefore has
					// no trailing minor ticks.
					if (!(minorOffset + value > this.ActualMaximumValue))
						minorTickAngles.Add(scaler.Scale(minorOffset + value));
				}

				// A zero interval would not advance the loop, so only one major tick is produced.
				if (interval == 0)
					break;
			}

			RadialGaugeScaleFrame scaleFrame = frame.ScaleFrame;
			// Arrays are reallocated only when the count changes. Otherwise they are overwritten
			// in place.
			if (scaleFrame.LabelAngles.Length != labelValues.Count)
			{
				scaleFrame.LabelAngles = new double[labelValues.Count];
				scaleFrame.Labels = new string[labelValues.Count];
				scaleFrame.LabelWidths = new double[labelValues.Count];
				scaleFrame.LabelHeights = new double[labelValues.Count];
				scaleFrame.LabelXOffsets = new double[labelValues.Count];
				scaleFrame.LabelYOffsets = new double[labelValues.Count];
			}

			if (scaleFrame.TickAngles.Length != tickAngles.Count || scaleFrame.MinorTickAngles.Length != minorTickAngles.Count)
			{
				scaleFrame.TickAngles = new double[tickAngles.Count];
				scaleFrame.MinorTickAngles = new double[minorTickAngles.Count];
			}

			// The same two argument objects are reused for every label. Handlers should not keep
			// references to them.
			FormatRadialGaugeLabelEventArgs formatArgs = new FormatRadialGaugeLabelEventArgs();
			formatArgs.StartAngle = this.Scaler.StartAngle;
			formatArgs.EndAngle = this.Scaler.EndAngle;
			formatArgs.ActualMinimumValue = this.ActualMinimumValue;
			formatArgs.ActualMaximumValue = this.ActualMaximumValue;

			AlignRadialGaugeLabelEventArgs alignArgs = new AlignRadialGaugeLabelEventArgs();
			alignArgs.StartAngle = formatArgs.StartAngle;
			alignArgs.EndAngle = formatArgs.EndAngle;
			alignArgs.ActualMinimumValue = formatArgs.ActualMinimumValue;
			alignArgs.ActualMaximumValue = formatArgs.ActualMaximumValue;

			for (int i = 0; i < labelValues.Count; i++)
			{
				formatArgs.Angle = labelValues[i].Item2;
				alignArgs.Angle = formatArgs.Angle;
				scaleFrame.LabelAngles[i] = labelValues[i].Item2;

				double value = labelValues[i].Item1;
				formatArgs.Value = value;
				// The default text is rounded to two decimals. For example, 3.14159 becomes
				// "3.14". FormatLabel may replace it.
				double roundedValue = Math.Round(value * 100.0) / 100.0;
				formatArgs.Label = roundedValue.ToString();

				if (this.FormatLabel != null)
					this.FormatLabel(this, formatArgs);

				alignArgs.Value = formatArgs.Value;
				alignArgs.Label = formatArgs.Label;

				// The size is measured from the formatted text so that the default offsets centre
				// the label. For example, a 20×10 label gets offsets of -10 and -5.
				Size labelSize = this.View.GetLabelSize(new TextBlock() { Text = formatArgs.Label });
				alignArgs.Width = labelSize.Width;
				alignArgs.Height = labelSize.Height;
				alignArgs.OffsetX = -1 * (labelSize.Width / 2);
				alignArgs.OffsetY = -1 * (labelSize.Height / 2);

				if (this.AlignLabel != null)
					this.AlignLabel(this, alignArgs);

				// The values from AlignLabel, including any changed text, are what get stored and
				// drawn.
				scaleFrame.LabelWidths[i] = alignArgs.Width;
				scaleFrame.LabelHeights[i] = alignArgs.Height;
				scaleFrame.LabelXOffsets[i] = alignArgs.OffsetX;
				scaleFrame.LabelYOffsets[i] = alignArgs.OffsetY;
				scaleFrame.Labels[i] = alignArgs.Label;
			}

			for (int i = 0; i < tickAngles.Count; i++)
				scaleFrame.TickAngles[i] = tickAngles[i];

			for (int i = 0; i < minorTickAngles.Count; i++)
				scaleFrame.MinorTickAngles[i] = minorTickAngles[i];

			// NaN or infinite extents fall back to their public defaults.
			scaleFrame.ScaleStartExtent = this.SanitizeScaleSettingToDefault(this.ScaleStartExtent, ScaleStartExtentDefaultValue);
			scaleFrame.ScaleEndExtent = this.SanitizeScaleSettingToDefault(this.ScaleEndExtent, ScaleEndExtentDefaultValue);
			scaleFrame.LabelExtent = this.SanitizeScaleSettingToDefault(this.LabelExtent, LabelExtentDefaultValue);
			scaleFrame.TickStartExtent = this.SanitizeScaleSettingToDefault(this.TickStartExtent, TickStartExtentDefaultValue);
			scaleFrame.TickEndExtent = this.SanitizeScaleSettingToDefault(this.TickEndExtent, TickEndExtentDefaultValue);
			scaleFrame.MinorTickStartExtent = this.SanitizeScaleSettingToDefault(this.MinorTickStartExtent, MinorTickStartExtentDefaultValue);
			scaleFrame.MinorTickEndExtent = this.SanitizeScaleSettingToDefault(this.MinorTickEndExtent, MinorTickEndExtentDefaultValue);
			scaleFrame.ScaleStartAngle = scaler.StartAngle;
			scaleFrame.ScaleEndAngle = scaler.EndAngle;

			double scaleOversweep = this.ScaleOversweep;
			// Only NaN is defaulted here. An infinite oversweep passes through.
			if (double.IsNaN(scaleOversweep))
				scaleOversweep = ScaleOversweepDefaultValue;

			double scaleOversweepRadians = scaleOversweep * Math.PI / 180;
			if (scaleOversweepRadians < 0)
				scaleOversweepRadians = 0;

			scaleFrame.ScaleOversweep = scaleOversweepRadians;
			scaleFrame.TickBrush = this.TickBrush;
			scaleFrame.FontBrush = this.FontBrush;
			scaleFrame.MinorTickBrush = this.MinorTickBrush;
			scaleFrame.ScaleBrush = this.ScaleBrush;
			scaleFrame.TickStrokeThickness = this.SanitizeScaleSetting(this.TickStrokeThickness);
			scaleFrame.MinorTickStrokeThickness = this.SanitizeScaleSetting(this.MinorTickStrokeThickness);

			if (double.IsNaN(scaleFrame.TickStrokeThickness))
				scaleFrame.TickStrokeThickness = TickStrokeThicknessDefaultValue;
			if (double.IsNaN(scaleFrame.MinorTickStrokeThickness))
				scaleFrame.MinorTickStrokeThickness = MinorTickStrokeThicknessDefaultValue;

			// Range frames are rebuilt from scratch on every prepare.
			scaleFrame.Ranges.Clear();
			for (int i = 0; i < this.Ranges.Count; i++)
			{
				XamRadialGaugeRange range = this.Ranges[i];
				// StartValue and EndValue are ordered. A range with a NaN or infinite end is
				// skipped, and its index still counts toward brush cycling.
				double rangeStart = this.SanitizeScaleSetting(Math.Min(range.StartValue, range.EndValue));
				double rangeEnd = this.SanitizeScaleSetting(Math.Max(range.StartValue, range.EndValue));
				if (double.IsNaN(rangeStart) || double.IsNaN(rangeEnd))
					continue;

				double rangeStartAngle = scaler.Scale(rangeStart);
				double rangeEndAngle = scaler.Scale(rangeEnd);
				// Normalizing makes the start and end angles follow the sweep direction, so the
				// range arc is drawn the right way round.
				Tuple<double, double> normalizedAngles = RadialGaugeScaler.NormalizeAngles(rangeStartAngle, rangeEndAngle, this.ScaleSweepDirection);
				rangeStartAngle = normalizedAngles.Item1;
				rangeEndAngle = normalizedAngles.Item2;

				RadialGaugeRangeFrame rangeFrame = new RadialGaugeRangeFrame();
				rangeFrame.StartAngle = rangeStartAngle;
				rangeFrame.EndAngle = rangeEndAngle;
				// A range's own brush or outline takes precedence. Otherwise the brush is picked
				// from the shared collections by position.
				rangeFrame.Brush = range.Brush != null ? range.Brush : this.GetBrushByIndex(i, this.RangeBrushes);
				rangeFrame.Outline = range.Outline != null ? range.Outline : this.GetBrushByIndex(i, this.RangeOutlines);
				rangeFrame.StrokeThickness = this.SanitizeScaleSetting(range.StrokeThickness);

				rangeFrame.StartInnerExtent = this.SanitizeScaleSetting(range.InnerStartExtent);
				// Unset range extents follow the scale band's inner and outer extents.
				if (double.IsNaN(rangeFrame.StartInnerExtent))
					rangeFrame.StartInnerExtent = this.ScaleStartExtent;

				rangeFrame.EndInnerExtent = this.SanitizeScaleSetting(range.InnerEndExtent);
				if (double.IsNaN(rangeFrame.EndInnerExtent))
					rangeFrame.EndInnerExtent = this.ScaleStartExtent;

				rangeFrame.StartOuterExtent = this.SanitizeScaleSetting(range.OuterStartExtent);
				if (double.IsNaN(rangeFrame.StartOuterExtent))
					rangeFrame.StartOuterExtent = this.ScaleEndExtent;

				rangeFrame.EndOuterExtent = this.SanitizeScaleSetting(range.OuterEndExtent);
				if (double.IsNaN(rangeFrame.EndOuterExtent))
					rangeFrame.EndOuterExtent = this.ScaleEndExtent;

				// A counterclockwise sweep swaps the ends of the normalized angles. The tapered
				// extents are swapped too, so each one stays at its own value.
				if (this.ScaleSweepDirection == SweepDirection.Counterclockwise)
				{
					double temp = rangeFrame.StartInnerExtent;
					rangeFrame.StartInnerExtent = rangeFrame.EndInnerExtent;
					rangeFrame.EndInnerExtent = temp;

					temp = rangeFrame.StartOuterExtent;
					rangeFrame.StartOuterExtent = rangeFrame.EndOuterExtent;
					rangeFrame.EndOuterExtent = temp;
				}

				scaleFrame.Ranges.Add(rangeFrame);
			}
		}
		#endregion // PrepareScale

		#endregion // Scale

        #endregion // Methods

        #region Properties

		#region Protected Properties

		/// <summary>
		/// View that handles rendering.
		/// </summary>
		[DontObfuscate]
		protected XamRadialGaugeView View { get; set; }

		/// <summary>
		/// Gets or sets whether the gauge needs to be prepared again before it is rendered.
		/// </summary>
		protected bool IsDirty { get; set; }

		/// <summary>
		/// Gets or sets the scaler that converts between values and angles.
		/// </summary>
		protected RadialGaugeScaler Scaler { get; set; }

		/// <summary>
		/// Gets or sets the frame rendered before the current transition.
		/// </summary>
		protected RadialGaugeFrame PreviousFrame { get; set; }

		/// <summary>
		/// Gets or sets the frame rendered at the end of the current transition.
		/// </summary>
		protected RadialGaugeFrame NextFrame { get; set; }

		/// <summary>
		/// Gets or sets the frame currently being rendered.
		/// </summary>
		protected RadialGaugeFrame CurrentFrame { get; set; }

		/// <summary>
		/// Gets or sets the area in which the gauge is drawn.
		/// </summary>
		protected internal Rect Viewport
		{
			get
			{
				return this._viewport;
			}
			set
			{
				Rect oldViewport = this._viewport;
				this._viewport = value;
				// Only a real change notifies, which marks the gauge dirty and schedules an
				// arrange.
				if (!oldViewport.Equals(this._viewport))
					this.OnViewportChanged(oldViewport, this._viewport);
			}
		}

		private bool ShouldAnimate
		{
			get
			{
				// Only a positive duration animates. Zero or a negative value draws the new state
				// at once.
				return this.TransitionDuration > 0;
			}
		}

		#endregion // Protected Properties

        #region Public Properties

        #region RangeBrushes

		/// <summary>
		/// Identifies the 'RangeBrushes' dependency property.
		/// </summary>
		public static readonly DependencyProperty RangeBrushesProperty;

		/// <summary>
		/// Returns or sets the colors of a range, similar to the background property.
		/// </summary>
		/// <seealso cref="XamRadialGauge.RangeBrushesProperty"/>
		[WFSuppressWidgetMember]
		public BrushCollection RangeBrushes
		{
			get
			{
				return (BrushCollection)this.GetValue(XamRadialGauge.RangeBrushesProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.RangeBrushesProperty, value);
			}
		}
		#endregion //RangeBrushes

		#region RangeOutlines

		/// <summary>
		/// Identifies the 'RangeOutlines' dependency property.
		/// </summary>
		public static readonly DependencyProperty RangeOutlinesProperty;

		/// <summary>
		/// Returns or sets the colors of a range, similar to the stroke property.
		/// </summary>
		/// <seealso cref="XamRadialGauge.RangeOutlinesProperty"/>
		[WFSuppressWidgetMember]
		public BrushCollection RangeOutlines
		{
			get
			{
				return (BrushCollection)this.GetValue(XamRadialGauge.RangeOutlinesProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.RangeOutlinesProperty, value);
			}
		}
		#endregion //RangeOutlines

		#region MinimumValue

		/// <summary>
		/// Identifies the 'MinimumValue' dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimumValueProperty;

		/// <summary>
		/// Returns or sets the value of the minimum on the scale of the gauge. 
		/// </summary>
		/// <seealso cref="XamRadialGauge.MinimumValueProperty"/>
		/// <remarks>
		/// MinimumValue does not need to correspond to the start angle of the gauge.
		/// </remarks>
		[WidgetDefaultNumber(0d)]
		public double MinimumValue
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.MinimumValueProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.MinimumValueProperty, value);
			}
		}
		#endregion //MinimumValue

		#region ActualMinimumValue

		/// <summary>
		/// Returns the actual minimum value of the scale of the gauge, calculated from the MinimumValue and MaximumValue.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property is different from MinimumValue, because MinimumValue could be greater than MaximumValue. ActualMinimumValue defines which value will be represented at the starting angle of the gauge.
		/// </para>
		/// </remarks>
		/// <seealso cref="XamRadialGauge.MinimumValueProperty"/>
		/// <seealso cref="XamRadialGauge.MaximumValueProperty"/>
		/// <seealso cref="XamRadialGauge.ActualMaximumValue"/>
		[XamSuppressWidgetMember]
		public double ActualMinimumValue
		{
			get
			{
				return _actualMinimumValue;
			}
			internal set
			{
				_actualMinimumValue = value;
			}
		}
		#endregion //ActualMinimumValue

		#region MaximumValue

		/// <summary>
		/// Identifies the 'MaximumValue' dependency property.
		/// </summary>
		public static readonly DependencyProperty MaximumValueProperty;

		/// <summary>
		/// Returns or sets the value of the maximum on the scale of the gauge. 
		/// </summary>
		/// <seealso cref="XamRadialGauge.MaximumValueProperty"/>
		/// <remarks>
		/// MaximumValue does not need to correspond to the end angle of the gauge.
		/// </remarks>
		[WidgetDefaultNumber(MaximumValueDefaultValue)]
		public double MaximumValue
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.MaximumValueProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.MaximumValueProperty, value);
			}
		}
		#endregion //MaximumValue

		#region ActualMaximumValue

		/// <summary>
		/// Returns the actual maximum value of the scale of the gauge, calculated from the MinimumValue and MaximumValue.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property is different from MaximumValue, because MaximumValue could be less than MinimumValue. ActualMaximumValue defines which value will be represented at the ending angle of the gauge.
		/// </para>
		/// </remarks>
		/// <seealso cref="XamRadialGauge.MaximumValueProperty"/>
		/// <seealso cref="XamRadialGauge.MinimumValueProperty"/>
		/// <seealso cref="XamRadialGauge.ActualMinimumValue"/>
		[XamSuppressWidgetMember]
		public double ActualMaximumValue
		{
			get
			{
				return _actualMaximumValue;
			}
			internal set
			{
				_actualMaximumValue = value;
			}
		}
		#endregion //ActualMaximumValue

		#region Interval

		/// <summary>
		/// Identifies the 'Interval' dependency property.
		/// </summary>
		public static readonly DependencyProperty IntervalProperty;

		/// <summary>
		/// Returns or sets the distance between ticks on the scale of the gauge.
		/// </summary>
		/// <seealso cref="XamRadialGauge.IntervalProperty"/>
		[WidgetDefaultNumber(Double.NaN)]
		public double Interval
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.IntervalProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.IntervalProperty, value);
			}
		}
		#endregion //Interval

		#region CenterX

		/// <summary>
		/// Identifies the 'CenterX' dependency property.
		/// </summary>
		public static readonly DependencyProperty CenterXProperty;

		/// <summary>
		/// Returns or sets the local X-coordinate of the center of this gauge.
		/// </summary>
		/// <seealso cref="XamRadialGauge.CenterXProperty"/>
		/// <remarks>
		/// <para class="body">
		/// A value of 0 represents the left edge of the gauge, while a value of 1 represents
		/// the right edge.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(0.5)]
		public double CenterX
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.CenterXProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.CenterXProperty, value);
			}
		}
		#endregion //CenterX

		#region CenterY

		/// <summary>
		/// Identifies the 'CenterY' dependency property.
		/// </summary>
		public static readonly DependencyProperty CenterYProperty;

		/// <summary>
		/// Returns or sets the local Y-coordinate of the center of this gauge.
		/// </summary>
		/// <seealso cref="XamRadialGauge.CenterYProperty"/>
		/// <remarks>
		/// <para class="body">
		/// A value of 0 represents the top edge of the gauge, while a value of 1 represents
		/// the bottom edge.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(0.5)]
		public double CenterY
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.CenterYProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.CenterYProperty, value);
			}
		}
		#endregion //CenterY

		#region Value

		/// <summary>
		/// Identifies the 'Value' dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueProperty;

		/// <summary>
		/// Returns or sets the value corresponding to the needle tip position.
		/// </summary>
		/// <seealso cref="XamRadialGauge.ValueProperty"/>
		/// <seealso cref="XamRadialGauge.ActualMinimumValue"/>
		/// <seealso cref="XamRadialGauge.ActualMaximumValue"/>
		[WidgetDefaultNumber(0d)]
		public double Value
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.ValueProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ValueProperty, value);
			}
		}
		#endregion //Value

		#region ScaleStartAngle

		/// <summary>
		/// Identifies the 'ScaleStartAngle' dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleStartAngleProperty;

		/// <summary>
		/// Returns or sets the angle where the gauge's scale starts, in degrees.
		/// </summary>
		/// <seealso cref="XamRadialGauge.ScaleStartAngleProperty"/>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> Values less than 0 or greater than 360 are normalized to the [0, 360] range.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(135d)]
		public double ScaleStartAngle
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.ScaleStartAngleProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ScaleStartAngleProperty, value);
			}
		}
		#endregion //ScaleStartAngle

		#region ScaleEndAngle

		/// <summary>
		/// Identifies the 'ScaleEndAngle' dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleEndAngleProperty;

		/// <summary>
		/// Returns or sets the angle where the gauge's scale ends, in degrees.
		/// </summary>
		/// <seealso cref="XamRadialGauge.ScaleEndAngleProperty"/>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> Values less than 0 or greater than 360 are normalized to the [0, 360] range.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(45d)]
		public double ScaleEndAngle
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.ScaleEndAngleProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ScaleEndAngleProperty, value);
			}
		}
		#endregion //ScaleEndAngle

		#region ScaleSweepDirection

		/// <summary>
		/// Identifies the <see cref="XamRadialGauge.ScaleSweepDirection"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleSweepDirectionProperty;

		/// <summary>
		/// Gets or sets the direction in which the scale values increase.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The sweep direction specifies whether angle measurements progress in 
		/// a clockwise or counterclockwise direction.
		/// </para>
		/// </remarks>
		/// <seealso cref="ScaleSweepDirectionProperty"/>
		public SweepDirection ScaleSweepDirection
		{
			get 
			{
				return (SweepDirection)this.GetValue(ScaleSweepDirectionProperty);
			}
			set 
			{
				this.SetValue(ScaleSweepDirectionProperty, value); 
			}
		}

		#endregion // ScaleSweepDirection

		#region TransitionDuration

		/// <summary>
		/// Identifies the 'TransitionDuration' dependency property.
		/// </summary>
		public static readonly DependencyProperty TransitionDurationProperty;

		/// <summary>
		/// Returns or sets the amount of time, in milliseconds, it takes for a value change and corresponding needle movement to occur.
		/// </summary>
		/// <seealso cref="XamRadialGauge.TransitionDurationProperty"/>
		[WidgetDefaultNumber(0)]
		[XamiOSSuppressWidgetMember]
		public int TransitionDuration
		{
			get
			{
				return (int)this.GetValue(XamRadialGauge.TransitionDurationProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.TransitionDurationProperty, value);
			}
		}
		#endregion //TransitionDuration

		#region TransitionEasingFunction

		/// <summary>
		/// Identifies the 'TransitionEasingFunction' dependency property.
		/// </summary>
		public static readonly DependencyProperty TransitionEasingFunctionProperty;

		/// <summary>
		/// Returns or sets the easing to use with TransitionDuration.
		/// </summary>
		/// <seealso cref="XamRadialGauge.TransitionEasingFunctionProperty"/>
		public EasingFunctionBase TransitionEasingFunction
		{
			get
			{
				return (EasingFunctionBase)this.GetValue(XamRadialGauge.TransitionEasingFunctionProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.TransitionEasingFunctionProperty, value);
			}
		}
		#endregion //TransitionEasingFunction

		#region NeedleBrush

		/// <summary>
		/// Identifies the 'NeedleBrush' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleBrushProperty;

		/// <summary>
		/// Returns or sets the foreground color of the needle.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedleBrushProperty"/>
		public Brush NeedleBrush
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.NeedleBrushProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleBrushProperty, value);
			}
		}
		#endregion //NeedleBrush

		#region NeedleOutline

		/// <summary>
		/// Identifies the 'NeedleOutline' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleOutlineProperty;

		/// <summary>
		/// Returns or sets the border color of the needle.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedleOutlineProperty"/>
		public Brush NeedleOutline
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.NeedleOutlineProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleOutlineProperty, value);
			}
		}
		#endregion //NeedleOutline

		#region NeedleStartExtent

		/// <summary>
		/// Identifies the 'NeedleStartExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleStartExtentProperty;

		/// <summary>
		/// Returns or sets the distance of the tail of the needle from the center of the gauge at the low end of the shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedleStartExtentProperty"/>
		/// <remarks>
		/// For base features, this value corresponds to the start of the base feature.
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedleStartExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedleStartExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleStartExtentProperty, value);
			}
		}
		#endregion //NeedleStartExtent

		#region NeedleEndExtent

		/// <summary>
		/// Identifies the 'NeedleEndExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleEndExtentProperty;

		/// <summary>
		/// Returns or sets the distance of the tip of the needle from the center of the gauge at the high end of the shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedleEndExtentProperty"/>
		/// <remarks>
		/// For point features, this value corresponds to the start of the point feature.
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedleEndExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedleEndExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleEndExtentProperty, value);
			}
		}
		#endregion //NeedleEndExtent

		#region NeedleShape
		/// <summary>
		/// Identifies the 'NeedleShape' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleShapeProperty;
		
		/// <summary>
		/// Returns or sets the style of the gauge's needle.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedleShapeProperty"/>
		public RadialGaugeNeedleShape NeedleShape
		{
			get
			{
				return (RadialGaugeNeedleShape)this.GetValue(XamRadialGauge.NeedleShapeProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleShapeProperty, value);
			}
		}
		#endregion // NeedleShape

		#region NeedleStartWidthRatio

		/// <summary>
		/// Identifies the 'NeedleStartWidthRatio' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleStartWidthRatioProperty;

		/// <summary>
		/// Returns or sets the width at the start of the needle's tail as a percentage of the gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedleStartWidthRatioProperty"/>
		/// <remarks>
		/// For arrow needles and above, this value corresponds to the start width of the underlay feature.
		/// This value has no effect on needles with a width determined by their base feature.
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedleStartWidthRatio
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedleStartWidthRatioProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleStartWidthRatioProperty, value);
			}
		}
		#endregion //NeedleStartWidthRatio

		#region NeedleEndWidthRatio

		/// <summary>
		/// Identifies the 'NeedleEndWidthRatio' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleEndWidthRatioProperty;

		/// <summary>
		/// Returns or sets the width at the end of the needle's tip as a percentage of the gauge's radius.
		/// </summary>
		/// <remarks>
		/// For arrow needles and above, this value corresponds to the end width of the overlay feature.
		/// This value has no effect on needles with a width determined by their point feature.
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedleEndWidthRatio
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedleEndWidthRatioProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleEndWidthRatioProperty, value);
			}
		}
		#endregion //NeedleEndWidthRatio

		#region NeedleBaseFeatureWidthRatio
		/// <summary>
		/// Identifies the 'NeedleBaseFeatureWidthRatio' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleBaseFeatureWidthRatioProperty;
		
		/// <summary>
		/// Returns or sets the width of the needle's base feature as a percentage of this gauge's radius.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedleBaseFeatureWidthRatio
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedleBaseFeatureWidthRatioProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleBaseFeatureWidthRatioProperty, value);
			}
		}
		#endregion // NeedleBaseFeatureWidthRatio

		#region NeedleBaseFeatureExtent
		/// <summary>
		/// Identifies the 'NeedleBaseFeatureExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleBaseFeatureExtentProperty;
		
		/// <summary>
		/// Returns or sets the length of the needle's base feature, measured in percentage of the gauge's radius.
		/// </summary>
		/// <remarks>
		/// For templates that make use of a base feature, the value of NeedleBaseFeatureExtent is equal to the base feature length shown for that template.
		/// The base feature must have a positive nonzero length for its width setting to influence the needle, and a width ratio of greater than zero for it to be visible.
		/// This value should never be set so high that the adjacent NeedleStartExtent or NeedlePointFeatureExtent values cause the feature to not be drawn.
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedleBaseFeatureExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedleBaseFeatureExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleBaseFeatureExtentProperty, value);
			}
		}
		#endregion // NeedleBaseFeatureExtent

		#region NeedlePointFeatureWidthRatio
		/// <summary>
		/// Identifies the 'NeedlePointFeatureWidthRatio' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePointFeatureWidthRatioProperty;
		
		/// <summary>
		/// Returns or sets the width of the needle's point feature as a percentage of this gauge's radius.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedlePointFeatureWidthRatio
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedlePointFeatureWidthRatioProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePointFeatureWidthRatioProperty, value);
			}
		}
		#endregion // NeedlePointFeatureWidthRatio

		#region NeedlePointFeatureExtent
		/// <summary>
		/// Identifies the 'NeedlePointFeatureExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePointFeatureExtentProperty;
		
		/// <summary>
		/// Returns or sets the length of the needle's point feature, measured in percentage of the gauge's radius.
		/// </summary>
		/// <remarks>
		/// For templates that make use of a tip feature, the value of NeedlePointFeatureExtent is equal to the tip feature length shown for that template.
		/// The tip feature must have a positive nonzero length for its width setting to influence the needle, and a width ratio of greater than zero for it to be visible.
		/// This value should never be set so high that the adjacent NeedleStartExtent or NeedleBaseFeatureExtent values cause the feature to not be drawn.
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedlePointFeatureExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedlePointFeatureExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePointFeatureExtentProperty, value);
			}
		}
		#endregion // NeedlePointFeatureExtent

		#region NeedlePivotWidthRatio
		/// <summary>
		/// Identifies the 'NeedlePivotWidthRatio' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePivotWidthRatioProperty;
		
		/// <summary>
		/// Returns or sets the width of the needle's pivot as a percentage of this gauge's radius.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedlePivotWidthRatio
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedlePivotWidthRatioProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePivotWidthRatioProperty, value);
			}
		}
		#endregion // NeedlePivotWidthRatio

		#region NeedlePivotInnerWidthRatio
		/// <summary>
		/// Identifies the 'NeedlePivotInnerWidthRatio' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePivotInnerWidthRatioProperty;
		
		/// <summary>
		/// Returns or sets the width of the needle's pivot inner ring as a percentage of this gauge's radius.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double NeedlePivotInnerWidthRatio
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedlePivotInnerWidthRatioProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePivotInnerWidthRatioProperty, value);
			}
		}
		#endregion // NeedlePivotInnerWidthRatio

		#region NeedlePivotShape
		/// <summary>
		/// Identifies the 'NeedlePivotShape' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePivotShapeProperty;
		
		/// <summary>
		/// Returns or sets the style of the gauge needle's pivot ornamentation.
		/// </summary>
		public RadialGaugePivotShape NeedlePivotShape
		{
			get
			{
				return (RadialGaugePivotShape)this.GetValue(XamRadialGauge.NeedlePivotShapeProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePivotShapeProperty, value);
			}
		}
		#endregion // NeedlePivotShape

		#region ScaleStartExtent

		/// <summary>
		/// Identifies the 'ScaleStartExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleStartExtentProperty;

		/// <summary>
		/// Returns or sets the distance of the scale ticks from the center of the gauge at the low end of the shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.ScaleStartExtentProperty"/>
		[WidgetDefaultNumber(ScaleStartExtentDefaultValue)]
		public double ScaleStartExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.ScaleStartExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ScaleStartExtentProperty, value);
			}
		}
		#endregion //ScaleStartExtent

		#region NeedlePivotBrush

		/// <summary>
		/// Identifies the 'NeedlePivotBrush' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePivotBrushProperty;

		/// <summary>
		/// Returns or sets the background color of the needle pivot at the center of the gauge.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedlePivotBrushProperty"/>
		public Brush NeedlePivotBrush
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.NeedlePivotBrushProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePivotBrushProperty, value);
			}
		}
		#endregion //NeedlePivotBrush

		#region NeedlePivotOutline

		/// <summary>
		/// Identifies the 'NeedlePivotOutline' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePivotOutlineProperty;

		/// <summary>
		/// Returns or sets the border color of the needle pivot at the center of the gauge.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedlePivotOutlineProperty"/>
		public Brush NeedlePivotOutline
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.NeedlePivotOutlineProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePivotOutlineProperty, value);
			}
		}
		#endregion //NeedlePivotOutline

		#region NeedleStrokeThickness

		/// <summary>
		/// Identifies the 'NeedleStrokeThickness' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedleStrokeThicknessProperty;

		/// <summary>
		/// Returns or sets the thickness of the needle outline.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedleStrokeThicknessProperty"/>
		/// <remarks>
		/// This property controls the width of the outline on the needle shaft itself, not the pivot.
		/// To control the outline's width on the pivot, use <see cref="XamRadialGauge.NeedlePivotStrokeThickness"/> instead.
		/// </remarks>
		[JAVASuppressWidgetMember]
		[WidgetDefaultNumber(1.0)]
		public double NeedleStrokeThickness
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedleStrokeThicknessProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedleStrokeThicknessProperty, value);
			}
		}
		#endregion //NeedleStrokeThickness

		#region NeedlePivotStrokeThickness

		/// <summary>
		/// Identifies the 'NeedlePivotStrokeThickness' dependency property.
		/// </summary>
		public static readonly DependencyProperty NeedlePivotStrokeThicknessProperty;

		/// <summary>
		/// Returns or sets the thickness of the pivot outline.
		/// </summary>
		/// <seealso cref="XamRadialGauge.NeedlePivotStrokeThicknessProperty"/>
		/// <remarks>
		/// This property controls the width of the outline on the needle pivot itself, not the shaft.
		/// To control the outline's width on the shaft, use <see cref="XamRadialGauge.NeedleStrokeThickness"/> instead.
		/// </remarks>
		[JAVASuppressWidgetMember]
		[WidgetDefaultNumber(1.0)]
		public double NeedlePivotStrokeThickness
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.NeedlePivotStrokeThicknessProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.NeedlePivotStrokeThicknessProperty, value);
			}
		}
		#endregion //NeedlePivotStrokeThickness

		#region ScaleEndExtent

		/// <summary>
		/// Identifies the 'ScaleEndExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleEndExtentProperty;

		/// <summary>
		/// Returns or sets the maximum distance of the scale ticks from the center of the gauge at the high end of the shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.ScaleEndExtentProperty"/>
		[WidgetDefaultNumber(ScaleEndExtentDefaultValue)]
		public double ScaleEndExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.ScaleEndExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ScaleEndExtentProperty, value);
			}
		}
		#endregion //ScaleEndExtent

		#region LabelExtent

		/// <summary>
		/// Identifies the 'LabelExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelExtentProperty;

		/// <summary>
		/// Returns or sets the distance of the scale labels from the center of the gauge at the high end of the shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.LabelExtentProperty"/>
		[WidgetDefaultNumber(LabelExtentDefaultValue)]
		public double LabelExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.LabelExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.LabelExtentProperty, value);
			}
		}
		#endregion //LabelExtent

		#region LabelInterval

		/// <summary>
		/// Identifies the 'LabelInterval' dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelIntervalProperty;

		/// <summary>
		/// Returns or sets the distance between labels on the scale.
		/// </summary>
		/// <seealso cref="XamRadialGauge.LabelIntervalProperty"/>
		/// <remarks>
		/// LabelInterval can allow labels to appear without ticks, or ticks to appear without labels.
		/// This is possible by setting LabelInterval's value to a primary number that differs from Interval, and larger or smaller than Interval respectively.
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double LabelInterval
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.LabelIntervalProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.LabelIntervalProperty, value);
			}
		}
		#endregion //LabelInterval

		#region TickStartExtent
		/// <summary>
		/// Identifies the 'TickStartExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty TickStartExtentProperty;

		/// <summary>
		/// Returns or sets the minimum distance of the scale ticks from the center of the gauge at the center of the shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.TickStartExtentProperty"/>
		///<remarks>
		/// <para class="body">
		/// TickStartExtent, TickEndExtent, and Interval work cooperatively. Interval defines the distance that major ticks appear along the scale. TickStartExtent and TickEndExtent define the length that each tick will span, measured in percentages of the gauge's radius, with 0 at the center, 0.5 at the edge of the scale, and 1 (or greater) at the edge of the gauge's radius.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(TickStartExtentDefaultValue)]
		public double TickStartExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.TickStartExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.TickStartExtentProperty, value);
			}
		}
		#endregion //TickStartExtent

		#region TickEndExtent
		/// <summary>
		/// Identifies the 'TickEndExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty TickEndExtentProperty;

		/// <summary>
		/// Returns or sets the maximum distance of  the scale ticks from the center of the gauge at the center of the gauge shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.TickEndExtentProperty"/>
		///<remarks>
		/// <para class="body">
		/// TickStartExtent, TickEndExtent, and Interval work cooperatively. Interval defines the distance that major ticks appear along the scale. TickStartExtent and TickEndExtent define the length that each tick will span, measured in percentages of the gauge's radius, with 0 at the center, 0.5 at the edge of the scale, and 1 (or greater) at the edge of the gauge's radius.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(TickEndExtentDefaultValue)]
		public double TickEndExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.TickEndExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.TickEndExtentProperty, value);
			}
		}
		#endregion //TickEndExtent

		#region TickStrokeThickness
		/// <summary>
		/// Identifies the 'TickStrokeThickness' dependency property.
		/// </summary>
		public static readonly DependencyProperty TickStrokeThicknessProperty;

		/// <summary>
		/// Returns or sets the width of this scale tick.
		/// </summary>
		/// <seealso cref="XamRadialGauge.TickStrokeThicknessProperty"/>
		[JAVASuppressWidgetMember]
		[WidgetDefaultNumber(TickStrokeThicknessDefaultValue)]
		public double TickStrokeThickness
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.TickStrokeThicknessProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.TickStrokeThicknessProperty, value);
			}
		}
		#endregion //TickStrokeThickness

		#region TickBrush
		/// <summary>
		/// Identifies the 'TickBrush' dependency property.
		/// </summary>
		public static readonly DependencyProperty TickBrushProperty;

		/// <summary>
		/// Returns or sets the color each scale tick has applied.
		/// </summary>
		/// <seealso cref="XamRadialGauge.TickBrushProperty"/>
		public Brush TickBrush
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.TickBrushProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.TickBrushProperty, value);
			}
		}
		#endregion //TickBrush

		#region FontBrush
		/// <summary>
		/// Identifies the 'FontBrush' dependency property.
		/// </summary>
		public static readonly DependencyProperty FontBrushProperty;

		/// <summary>
		/// Returns or sets the font color of scale labels.
		/// </summary>
		/// <seealso cref="XamRadialGauge.FontBrushProperty"/>
		public Brush FontBrush
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.FontBrushProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.FontBrushProperty, value);
			}
		}
		#endregion //FontBrush

		#region MinorTickStartExtent
		/// <summary>
		/// Identifies the 'MinorTickStartExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty MinorTickStartExtentProperty;

		/// <summary>
		/// Returns or sets the minimum distance of  the scale ticks from the center of the gauge at the center of the gauge shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.MinorTickStartExtentProperty"/>
		///<remarks>
		/// <para class="body">
		/// MinorTickStartExtent, MinorTickEndExtent, and MinorTickCount work cooperatively. MinorTickCount defines the 
		/// number of minor ticks shown between major intervals. MinorTickStartExtent and MinorTickEndExtent define the 
		/// length that each tick will span, measured in percentages of the gauge's radius, with 0 at the center, 0.5 at 
		/// the edge of the scale, and 1 (or greater) at the edge of the gauge's radius.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(MinorTickStartExtentDefaultValue)]
		public double MinorTickStartExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.MinorTickStartExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.MinorTickStartExtentProperty, value);
			}
		}
		#endregion //MinorTickStartExtent

		#region MinorTickEndExtent
		/// <summary>
		/// Identifies the 'MinorTickEndExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty MinorTickEndExtentProperty;

		/// <summary>
		/// Returns or sets the maximum distance of the scale ticks from the center of the gauge at the center of the gauge shaft as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.MinorTickEndExtentProperty"/>
		///<remarks>
		/// <para class="body">
		/// MinorTickStartExtent, MinorTickEndExtent, and MinorTickCount work cooperatively. MinorTickCount defines the 
		/// number of minor ticks shown between major intervals. MinorTickStartExtent and MinorTickEndExtent define the 
		/// length that each tick will span, measured in percentages of the gauge's radius, with 0 at the center, 0.5 at 
		/// the edge of the scale, and 1 (or greater) at the edge of the gauge's radius.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(MinorTickEndExtentDefaultValue)]
		public double MinorTickEndExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.MinorTickEndExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.MinorTickEndExtentProperty, value);
			}
		}
		#endregion //MinorTickEndExtent

		#region MinorTickStrokeThickness
		/// <summary>
		/// Identifies the 'MinorTickStrokeThickness' dependency property.
		/// </summary>
		public static readonly DependencyProperty MinorTickStrokeThicknessProperty;

		/// <summary>
		/// Returns or sets the width of the minor tick in device-independent units (1/96th inch per unit).
		/// </summary>
		/// <seealso cref="XamRadialGauge.MinorTickStrokeThicknessProperty"/>
		[JAVASuppressWidgetMember]
		[WidgetDefaultNumber(MinorTickStrokeThicknessDefaultValue)]
		public double MinorTickStrokeThickness
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.MinorTickStrokeThicknessProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.MinorTickStrokeThicknessProperty, value);
			}
		}
		#endregion //MinorTickStrokeThickness

		#region MinorTickBrush
		/// <summary>
		/// Identifies the 'MinorTickBrush' dependency property.
		/// </summary>
		public static readonly DependencyProperty MinorTickBrushProperty;

		/// <summary>
		/// Returns or sets the color each minor scale tick has applied.
		/// </summary>
		/// <seealso cref="XamRadialGauge.MinorTickBrushProperty"/>
		public Brush MinorTickBrush
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.MinorTickBrushProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.MinorTickBrushProperty, value);
			}
		}
		#endregion //MinorTickBrush

		#region MinorTickCount
		/// <summary>
		/// Identifies the 'MinorTickCount' dependency property.
		/// </summary>
		public static readonly DependencyProperty MinorTickCountProperty;

		/// <summary>
		/// Returns or sets the number of minor ticks to display between each major tick.
		/// </summary>
		/// <seealso cref="XamRadialGauge.MinorTickCountProperty"/>
		///<remarks>
		/// <para class="body">
		/// MinorTickStartExtent, MinorTickEndExtent, and MinorTickCount work cooperatively. MinorTickCount defines the 
		/// number of minor ticks shown between major intervals. MinorTickStartExtent and MinorTickEndExtent define the 
		/// length that each tick will span, measured in percentages of the gauge's radius, with 0 at the center, 0.5 at 
		/// the edge of the scale, and 1 (or greater) at the edge of the gauge's radius.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(3.0)]
		public double MinorTickCount
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.MinorTickCountProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.MinorTickCountProperty, value);
			}
		}
		#endregion //MinorTickCount

		#region ScaleBrush

		/// <summary>
		/// Identifies the 'ScaleBrush' dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleBrushProperty;

		/// <summary>
		/// Returns or sets the fill color of the scale itself. This is drawn between ScaleStartExtent and ScaleEndExtent.
		/// </summary>
		/// <seealso cref="XamRadialGauge.ScaleBrushProperty"/>
		public Brush ScaleBrush
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.ScaleBrushProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ScaleBrushProperty, value);
			}
		}
		#endregion //ScaleBrush

		#region BackingBrush

		/// <summary>
		/// Identifies the 'BackingBrush' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingBrushProperty;

		/// <summary>
		/// Returns or sets the color of the backing itself.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingBrushProperty"/>
		public Brush BackingBrush
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.BackingBrushProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingBrushProperty, value);
			}
		}
		#endregion //BackingBrush

		#region BackingOutline

		/// <summary>
		/// Identifies the 'BackingOutline' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingOutlineProperty;

		/// <summary>
		/// Returns or sets the border color of the backing.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingOutlineProperty"/>
		public Brush BackingOutline
		{
			get
			{
				return (Brush)this.GetValue(XamRadialGauge.BackingOutlineProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingOutlineProperty, value);
			}
		}
		#endregion //BackingOutline

		#region BackingStrokeThickness

		/// <summary>
		/// Identifies the 'BackingStrokeThickness' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingStrokeThicknessProperty;

		/// <summary>
		/// Returns or sets the width of the backing border.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingStrokeThicknessProperty"/>
		[JAVASuppressWidgetMember]
		[WidgetDefaultNumber(12d)]
		public double BackingStrokeThickness
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.BackingStrokeThicknessProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingStrokeThicknessProperty, value);
			}
		}
		#endregion //BackingStrokeThickness

		#region BackingOuterExtent

		/// <summary>
		/// Identifies the 'BackingOuterExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingOuterExtentProperty;

		/// <summary>
		/// Returns or sets the minimum distance between the center of the gauge and the widest part of the backing as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingOuterExtentProperty"/>
		[WidgetDefaultNumber(BackingOuterExtentDefaultValue)]
		public double BackingOuterExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.BackingOuterExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingOuterExtentProperty, value);
			}
		}
		#endregion //BackingOuterExtent

		#region BackingOversweep

		/// <summary>
		/// Identifies the 'BackingOversweep' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingOversweepProperty;

		/// <summary>
		/// Returns or sets the amount beyond the ScaleStartAngle to ScaleEndAngle, in degrees, where the backing begins.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingOversweepProperty"/>
		[WidgetDefaultNumber(3d)]
		public double BackingOversweep
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.BackingOversweepProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingOversweepProperty, value);
			}
		}
		#endregion //BackingOversweep

		#region ScaleOversweep

		/// <summary>
		/// Identifies the 'ScaleOversweep' dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleOversweepProperty;

		/// <summary>
		/// Returns or sets the amount beyond the ScaleStartAngle to ScaleEndAngle, in degrees, where the scale begins.
		/// </summary>
		/// <remarks>
		/// This setting has no effect on tick marks on the scale.
		/// </remarks>
		/// <seealso cref="XamRadialGauge.ScaleOversweepProperty"/>
		[WidgetDefaultNumber(ScaleOversweepDefaultValue)]
		public double ScaleOversweep
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.ScaleOversweepProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ScaleOversweepProperty, value);
			}
		}
		#endregion //ScaleOversweep

		#region ScaleOversweepShape
		/// <summary>
		/// Identifies the 'ScaleOversweepShape' dependency property.
		/// </summary>
		public static readonly DependencyProperty ScaleOversweepShapeProperty;
		
		/// <summary>
		/// Returns or sets the style of the scale outline past its start and end.
		/// </summary>
		/// <remarks>
		/// This setting controls whether the scale is outlined with an arc-shaped stroke or
		/// with straight radial lines.
		/// </remarks>
		public RadialGaugeScaleOversweepShape ScaleOversweepShape
		{
			get
			{
				return (RadialGaugeScaleOversweepShape)this.GetValue(XamRadialGauge.ScaleOversweepShapeProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.ScaleOversweepShapeProperty, value);
			}
		}
		#endregion // ScaleOversweepShape

		#region BackingCornerRadius

		/// <summary>
		/// Identifies the 'BackingCornerRadius' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingCornerRadiusProperty;

		/// <summary>
		/// Returns or sets the radius applied to the unit of this gauge with which corners are drawn on the backing.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingCornerRadiusProperty"/>
		/// <remarks>
		/// This setting controls how round the outer edge of the backing appears to be. It is not an arbitrary displacement value. 
		/// Radii that are too large may have additional rounding applied internally before rendering the result.
		/// </remarks>
		[WidgetDefaultNumber(4d)]
		public double BackingCornerRadius
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.BackingCornerRadiusProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingCornerRadiusProperty, value);
			}
		}
		#endregion //BackingCornerRadius

		#region BackingInnerExtent
		/// <summary>
		/// Identifies the 'BackingInnerExtent' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingInnerExtentProperty;

		/// <summary>
		/// Returns or sets the maximum distance between the center of the gauge and the narrowest part of the backing as a percentage of this gauge's radius.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingInnerExtentProperty"/>
		[WidgetDefaultNumber(BackingInnerExtentDefaultValue)]
		public double BackingInnerExtent
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.BackingInnerExtentProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingInnerExtentProperty, value);
			}
		}
		#endregion //BackingInnerExtent

		#region BackingShape
		/// <summary>
		/// Identifies the 'BackingShape' dependency property.
		/// </summary>
		public static readonly DependencyProperty BackingShapeProperty;
		
		/// <summary>
		/// Returns or sets the shape of this gauge's backing plate as it shows through beneath the scale.
		/// </summary>
		/// <seealso cref="XamRadialGauge.BackingShapeProperty"/>
		public RadialGaugeBackingShape BackingShape
		{
			get
			{
				return (RadialGaugeBackingShape)this.GetValue(XamRadialGauge.BackingShapeProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.BackingShapeProperty, value);
			}
		}
		#endregion // BackingShape

		#region Ranges

		/// <summary>
		/// Identifies the 'Ranges' dependency property.
		/// </summary>
		public static readonly DependencyProperty RangesProperty;

		/// <summary>
		/// Returns or sets the collection of RadialGaugeRange objects.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> The order in which the ranges are specified can be significant since ranges will be rendered in the order they appear in the collection.
		/// Ranges at the start of the collection will be rendered first and could then be obscured by ranges rendered afterwards.
		/// </para>
		/// </remarks>
		/// <seealso cref="XamRadialGauge.RangesProperty"/>
		[SuppressWidgetMember]
		public RadialGaugeRangeCollection Ranges
		{
			get
			{
				return (RadialGaugeRangeCollection)this.GetValue(XamRadialGauge.RangesProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.RangesProperty, value);
			}
		}
		#endregion //Ranges

		#region RadiusMultiplier

		/// <summary>
		/// Identifies the 'RadiusMultiplier' dependency property.
		/// </summary>
		public static readonly DependencyProperty RadiusMultiplierProperty;

		/// <summary>
		/// Returns or sets a value for enlarging or shrinking all drawn elements of the gauge without changing their positions relative to each other.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// RadiusMultiplier changes the size of everything drawn in the gauge. Unlike Height and Width, which enlarge the gauge 
		/// by adding a buffer of empty space around it, RadiusMultiplier maintains the empty buffer, but changes the space the 
		/// gauge is allowed to occupy. For instance, if the radius multiplier is set to 2, then the gauge will be only as big as 
		/// its parent container allows, but the needle will be double its normal size, labels and ticks will be twice as far from 
		/// the center, and the outline of the gauge will touch the edges of its container.
		/// </para>
		/// <para class="body">
		/// Setting RadiusMultiplier to a value less than 1 is just as valid, and causes the inverse behavior of the example above, 
		/// with the gauge's render size set to its original size and features within it all made smaller.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(1d)]
		public double RadiusMultiplier
		{
			get
			{
				return (double)this.GetValue(XamRadialGauge.RadiusMultiplierProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.RadiusMultiplierProperty, value);
			}
		}
		#endregion // RadiusMultiplier

		#region DuplicateLabelOmissionStrategy

		/// <summary>
		/// Identifies the 'DuplicateLabelOmissionStrategy' dependency property.
		/// </summary>
		public static readonly DependencyProperty DuplicateLabelOmissionStrategyProperty;

		/// <summary>
		/// Returns or sets which label at the scale endpoints will be omitted in full circle gauges.
		/// </summary>
		public RadialGaugeDuplicateLabelOmissionStrategy DuplicateLabelOmissionStrategy
		{
			get
			{
				return (RadialGaugeDuplicateLabelOmissionStrategy)this.GetValue(XamRadialGauge.DuplicateLabelOmissionStrategyProperty);
			}
			set
			{
				this.SetValue(XamRadialGauge.DuplicateLabelOmissionStrategyProperty, value);
			}
		}
		#endregion // DuplicateLabelOmissionStrategy

		#region TransitionProgress

		/// <summary>
		/// This property controls the transition from one state of rendering to the next state.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> For internal use only.
		/// </para>
		/// </remarks>
		[XamiOSSuppressWidgetMember]
		[XamSuppressWidgetMember]
		public double TransitionProgress
		{
			get
			{
				return this._transitionProgress;
			}
			set
			{
				double oldValue = this._transitionProgress;
				this._transitionProgress = value;
				// Each set runs the transition logic directly. Reaching 1 or more finalizes and
				// redraws the frames.
				this.OnPropertyChanged(TransitionProgressPropertyName, oldValue, this._transitionProgress);
			}
		}
		#endregion // TransitionProgress
        #endregion // Public Properties

        #endregion // Properties
    }
}
