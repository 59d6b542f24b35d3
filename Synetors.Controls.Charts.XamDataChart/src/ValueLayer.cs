using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Documents;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A data chart annotation layer that marks a value such as the maximum, minimum or average of the data.
	/// </summary>
	public class ValueLayer : AnnotationLayer
	{
		private Synetors.FontInfo _OverlayTextStyle;
		#region DependencyProperties

		#region ValueMode
		/// <summary>
		/// Identifies the ValueMode dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueModeProperty = 
			DependencyProperty.Register("ValueMode", typeof(ValueLayerValueMode), typeof(ValueLayer), new PropertyMetadata(ValueLayerValueMode.Maximum, (sender, e) =>
            {
                ((ValueLayer)sender).RaisePropertyChanged(ValueModePropertyName, e.OldValue, e.NewValue);
            }));
		/// <summary>
		/// Gets or sets the value mode that this value layer uses to calculate a line.
		/// </summary>
		[WidgetDefaultString("default")]
		public ValueLayerValueMode ValueMode
		{
			get
			{
				return (ValueLayerValueMode)GetValue(ValueModeProperty);
			}
			set
			{
				SetValue(ValueModeProperty, value);
			}
		}

		private const string ValueModePropertyName = "ValueMode";
		#endregion
		#region HorizontalLineStroke
		/// <summary>
		/// Identifies the HorizontalLineStroke dependency property.
		/// </summary>
		public static readonly DependencyProperty HorizontalLineStrokeProperty =
			DependencyProperty.Register("HorizontalLineStroke", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(HorizontalLineStrokePropertyName, e.OldValue, e.NewValue);
			}));					
		/// <summary>
		/// Gets or sets the stroke of the horizontal lines in this value layer.
		/// </summary>		
		public Brush HorizontalLineStroke
		{
			get
			{
				return (Brush)GetValue(HorizontalLineStrokeProperty);
			}
			set
			{
				SetValue(HorizontalLineStrokeProperty, value);
			}
		}

		internal const string HorizontalLineStrokePropertyName = "HorizontalLineStroke";
		#endregion
		#region VerticalLineStroke
		/// <summary>
		/// Identifies the VerticalLineStroke dependency property.
		/// </summary>
		public static readonly DependencyProperty VerticalLineStrokeProperty =
			DependencyProperty.Register("VerticalLineStroke", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(VerticalLineStrokePropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Slot 0 holds the X-axis value and slot 1 the Y-axis value. NaN means no value was
		/// computed. The cache is replaced on every prepare.
		/// </summary>
		private double[] _cachedValues = new double[] { double.NaN, double.NaN };	

		/// <summary>
		/// Gets or sets the stroke of the vertical lines in this value layer.
		/// </summary>
		public Brush VerticalLineStroke
		{
			get
			{
				return (Brush)GetValue(VerticalLineStrokeProperty);
			}
			set
			{
				SetValue(VerticalLineStrokeProperty, value);
			}
		}

		internal const string VerticalLineStrokePropertyName = "VerticalLineStroke";
		#endregion

		/// <summary>
		/// Determines whether this layer targets the given series.
		/// </summary>
		/// <param name="series">The series to be examined.</param>
		/// <returns>True if no target series is set or the series is the target series.</returns>
		internal override bool Targets(Series series)
		{
			// A null TargetSeries means the layer responds to every series.
			if (this.TargetSeries == null)
				return true;
			if (this.TargetSeries == series)
				return true;
			return false;
		}

		#region TargetSeries
		/// <summary>
		/// Identifies the TargetSeries dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetSeriesProperty =
			DependencyProperty.Register("TargetSeries", typeof(Series), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(TargetSeriesPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the series link that this layer targets.
		/// </summary>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding("bindSeries:series:Ig*SeriesComponent")]
		public Series TargetSeries
		{
			get
			{
				return (Series)GetValue(TargetSeriesProperty);
			}
			set
			{
				SetValue(TargetSeriesProperty, value);
			}
		}

		internal const string TargetSeriesPropertyName = "TargetSeries";
		#endregion
		#region TargetAxis
		/// <summary>
		/// Identifies the TargetAxis dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetAxisProperty =
			DependencyProperty.Register("TargetAxis", typeof(Axis), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(TargetAxisPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the axis link that this layer targets.
		/// </summary>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
		public Axis TargetAxis
		{
			get
			{
				return (Axis)GetValue(TargetAxisProperty);
			}
			set
			{
				SetValue(TargetAxisProperty, value);
			}
		}

		internal const string TargetAxisPropertyName = "TargetAxis";
		#endregion
		#region UseInterpolation
		/// <summary>
		/// Identifies the UseInterpolation dependency property.
		/// </summary>
		public static readonly DependencyProperty UseInterpolationProperty =
			DependencyProperty.Register("UseInterpolation", typeof(bool), typeof(ValueLayer), new PropertyMetadata(true, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(UseInterpolationPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets whether interpolated values are used as minimum and maximum values.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool UseInterpolation
		{
			get
			{
				return (bool)GetValue(UseInterpolationProperty);
			}
			set
			{
				SetValue(UseInterpolationProperty, value);
			}
		}

		internal const string UseInterpolationPropertyName = "UseInterpolation";
		#endregion
		#region IsAxisAnnotationEnabled

		/// <summary>
		/// Identifies the IsAxisAnnotationEnabled dependency property.
		/// </summary>
		public static readonly DependencyProperty IsAxisAnnotationEnabledProperty =
			DependencyProperty.Register("IsAxisAnnotationEnabled", typeof(bool), typeof(ValueLayer), new PropertyMetadata(false, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(IsAxisAnnotationEnabledPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets whether to show axis labels that indicate the position of the data layer.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool IsAxisAnnotationEnabled
		{
			get
			{
				return (bool)GetValue(IsAxisAnnotationEnabledProperty);
			}
			set
			{
				SetValue(IsAxisAnnotationEnabledProperty, value);
			}
		}

		internal const string IsAxisAnnotationEnabledPropertyName = "IsAxisAnnotationEnabled";

		#endregion
		#region XAxisAnnotationFormatLabel
		/// <summary>
		/// Occurs when the label of the X coordinate axis annotation is formatted.
		/// </summary>
		public event AxisFormatLabelEventHandler XAxisAnnotationFormatLabel;

		internal bool HasXAxisAnnotationFormatLabel()
		{
			return XAxisAnnotationFormatLabel != null;
		}

		internal string RaiseXAxisAnnotationFormatLabel(object item)
		{
			if (XAxisAnnotationFormatLabel != null)
			{
				return XAxisAnnotationFormatLabel(this, item);
			}
			return null;
		}

		internal const string XAxisAnnotationFormatLabelPropertyName = "XAxisAnnotationFormatLabel";
		#endregion

		#region YAxisAnnotationFormatLabel
		/// <summary>
		/// Occurs when the label of the Y coordinate axis annotation is formatted.
		/// </summary>
		public event AxisFormatLabelEventHandler YAxisAnnotationFormatLabel;

		internal bool HasYAxisAnnotationFormatLabel()
		{
			return YAxisAnnotationFormatLabel != null;
		}

		internal string RaiseYAxisAnnotationFormatLabel(object item)
		{
			if (YAxisAnnotationFormatLabel != null)
			{
				return YAxisAnnotationFormatLabel(this, item);
			}
			return null;
		}

		internal const string YAxisAnnotationFormatLabelPropertyName = "YAxisAnnotationFormatLabel";
		#endregion
		#region XAxisAnnotationTextColor
		/// <summary>
		/// Identifies the XAxisAnnotationTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisAnnotationTextColorProperty =
			DependencyProperty.Register("XAxisAnnotationTextColor", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(XAxisAnnotationTextColorPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the color of the annotation text.
		/// </summary>
		public Brush XAxisAnnotationTextColor
		{
			get
			{
				return (Brush)GetValue(XAxisAnnotationTextColorProperty);
			}
			set
			{
				SetValue(XAxisAnnotationTextColorProperty, value);
			}
		}

		internal const string XAxisAnnotationTextColorPropertyName = "XAxisAnnotationTextColor";
		#endregion
		#region XAxisAnnotationBackground
		/// <summary>
		/// Identifies the XAxisAnnotationBackground dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisAnnotationBackgroundProperty =
			DependencyProperty.Register("XAxisAnnotationBackground", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(XAxisAnnotationBackgroundPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the color for the background of the annotation.
		/// </summary>
		public Brush XAxisAnnotationBackground
		{
			get
			{
				return (Brush)GetValue(XAxisAnnotationBackgroundProperty);
			}
			set
			{
				SetValue(XAxisAnnotationBackgroundProperty, value);
			}
		}

		internal const string XAxisAnnotationBackgroundPropertyName = "XAxisAnnotationBackground";
		#endregion
		#region XAxisAnnotationBackgroundCornerRadius
		/// <summary>
		/// Identifies the XAxisAnnotationBackgroundCornerRadius dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisAnnotationBackgroundCornerRadiusProperty =
			DependencyProperty.Register("XAxisAnnotationBackgroundCornerRadius", typeof(double), typeof(ValueLayer), new PropertyMetadata(DeviceUtils.ToPixelUnits(3), (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(XAxisAnnotationBackgroundCornerRadiusPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the corner radius of the background of the annotation.
		/// </summary>
		[WidgetDefaultNumber(3)]
		public double XAxisAnnotationBackgroundCornerRadius
		{
			get
			{
				return (double)GetValue(XAxisAnnotationBackgroundCornerRadiusProperty);
			}
			set
			{
				SetValue(XAxisAnnotationBackgroundCornerRadiusProperty, value);
			}
		}

		internal const string XAxisAnnotationBackgroundCornerRadiusPropertyName = "XAxisAnnotationBackgroundCornerRadius";
		#endregion
		#region XAxisAnnotationInterpolatedValuePrecision
		/// <summary>
		/// Identifies the XAxisAnnotationInterpolatedValuePrecision dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisAnnotationInterpolatedValuePrecisionProperty =
			DependencyProperty.Register("XAxisAnnotationInterpolatedValuePrecision", typeof(int), typeof(ValueLayer), new PropertyMetadata(-1, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(XAxisAnnotationInterpolatedValuePrecisionPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the maximum number of digits to be displayed after the decimal point in the annotation. Use this property to set-up value mode annotations with imperfect estimates for the actual underlying value on a series.
		/// </summary>		
		public int XAxisAnnotationInterpolatedValuePrecision
		{
			get
			{
				return (int)GetValue(XAxisAnnotationInterpolatedValuePrecisionProperty);
			}
			set
			{
				SetValue(XAxisAnnotationInterpolatedValuePrecisionProperty, value);
			}
		}

		internal const string XAxisAnnotationInterpolatedValuePrecisionPropertyName = "XAxisAnnotationInterpolatedValuePrecision";

		#endregion
		#region XAxisAnnotationOutline
		/// <summary>
		/// Identifies the XAxisAnnotationOutline dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisAnnotationOutlineProperty =
			DependencyProperty.Register("XAxisAnnotationOutline", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(XAxisAnnotationOutlinePropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the outline color of the background of the annotation.
		/// </summary>
		public Brush XAxisAnnotationOutline
		{
			get
			{
				return (Brush)GetValue(XAxisAnnotationOutlineProperty);
			}
			set
			{
				SetValue(XAxisAnnotationOutlineProperty, value);
			}
		}

		internal const string XAxisAnnotationOutlinePropertyName = "XAxisAnnotationOutline";
		#endregion
		#region XAxisAnnotationPadding
		/// <summary>
		/// Identifies the XAxisAnnotationPadding dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisAnnotationPaddingProperty =
			DependencyProperty.Register("XAxisAnnotationPadding", typeof(Thickness), typeof(ValueLayer), new PropertyMetadata(new Thickness(double.NaN), (sender, e) =>
			{
				(sender as ValueLayer).RaisePropertyChanged(XAxisAnnotationPaddingPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the internal padding of the X coordinate axis annotation.
		/// </summary>
		public Thickness XAxisAnnotationPadding
		{
			get
			{
				return (Thickness)GetValue(XAxisAnnotationPaddingProperty);
			}
			set
			{
				SetValue(XAxisAnnotationPaddingProperty, value);
			}
		}

		internal const string XAxisAnnotationPaddingPropertyName = "XAxisAnnotationPadding";
		#endregion
		#region YAxisAnnotationPadding
		/// <summary>
		/// Identifies the YAxisAnnotationPadding dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisAnnotationPaddingProperty =
			DependencyProperty.Register("YAxisAnnotationPadding", typeof(Thickness), typeof(ValueLayer), new PropertyMetadata(new Thickness(double.NaN), (sender, e) =>
			{
				(sender as ValueLayer).RaisePropertyChanged(YAxisAnnotationPaddingPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the internal padding of the Y coordinate axis annotation.
		/// </summary>
		public Thickness YAxisAnnotationPadding
		{
			get
			{
				return (Thickness)GetValue(YAxisAnnotationPaddingProperty);
			}
			set
			{
				SetValue(YAxisAnnotationPaddingProperty, value);
			}
		}

		internal const string YAxisAnnotationPaddingPropertyName = "YAxisAnnotationPadding";
		#endregion
		#region XAxisAnnotationStrokeThickness
		/// <summary>
		/// Identifies the XAxisAnnotationStrokeThickness dependency property.
		/// </summary>
		public static readonly DependencyProperty XAxisAnnotationStrokeThicknessProperty =
			DependencyProperty.Register("XAxisAnnotationStrokeThickness", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(XAxisAnnotationStrokeThicknessPropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the thickness of the X coordinate axis annotation.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double XAxisAnnotationStrokeThickness
		{
			get
			{
				return (double)GetValue(XAxisAnnotationStrokeThicknessProperty);
			}
			set
			{
				SetValue(XAxisAnnotationStrokeThicknessProperty, value);
			}
		}

		internal const string XAxisAnnotationStrokeThicknessPropertyName = "XAxisAnnotationStrokeThickness";
		#endregion
		#region YAxisAnnotationTextColor
		/// <summary>
		/// Identifies the YAxisAnnotationTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisAnnotationTextColorProperty =
			DependencyProperty.Register("YAxisAnnotationTextColor", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(YAxisAnnotationTextColorPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the color of the Y coordinate axis annotation.
		/// </summary>	
		public Brush YAxisAnnotationTextColor
		{
			get
			{
				return (Brush)GetValue(YAxisAnnotationTextColorProperty);
			}
			set
			{
				SetValue(YAxisAnnotationTextColorProperty, value);
			}
		}

		internal const string YAxisAnnotationTextColorPropertyName = "YAxisAnnotationTextColor";
		#endregion
		#region YAxisAnnotationBackground
		/// <summary>
		/// Identifies the YAxisAnnotationBackground dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisAnnotationBackgroundProperty =
			DependencyProperty.Register("YAxisAnnotationBackground", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(YAxisAnnotationBackgroundPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the background color of the Y coordinate axis annotation.
		/// </summary>	
		public Brush YAxisAnnotationBackground
		{
			get
			{
				return (Brush)GetValue(YAxisAnnotationBackgroundProperty);
			}
			set
			{
				SetValue(YAxisAnnotationBackgroundProperty, value);
			}
		}

		internal const string YAxisAnnotationBackgroundPropertyName = "YAxisAnnotationBackground";
		#endregion
		#region YAxisAnnotationBackgroundCornerRadius
		/// <summary>
		/// Identifies the YAxisAnnotationBackgroundCornerRadius dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisAnnotationBackgroundCornerRadiusProperty =
			DependencyProperty.Register("YAxisAnnotationBackgroundCornerRadius", typeof(double), typeof(ValueLayer), new PropertyMetadata(DeviceUtils.ToPixelUnits(3), (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(YAxisAnnotationBackgroundCornerRadiusPropertyName, e.OldValue, e.NewValue);
			}));	
		/// <summary>
		/// Gets or sets the corner radius of the background of the Y coordinate axis annotation.
		/// </summary>
		[WidgetDefaultNumber(3)]
		public double YAxisAnnotationBackgroundCornerRadius
		{
			get
			{
				return (double)GetValue(YAxisAnnotationBackgroundCornerRadiusProperty);
			}
			set
			{
				SetValue(YAxisAnnotationBackgroundCornerRadiusProperty, value);
			}
		}

		internal const string YAxisAnnotationBackgroundCornerRadiusPropertyName = "YAxisAnnotationBackgroundCornerRadius";
		#endregion
		#region YAxisAnnotationInterpolatedValuePrecision
		/// <summary>
		/// Identifies the YAxisAnnotationInterpolatedValuePrecision dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisAnnotationInterpolatedValuePrecisionProperty =
			DependencyProperty.Register("YAxisAnnotationInterpolatedValuePrecision", typeof(int), typeof(ValueLayer), new PropertyMetadata(-1, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(YAxisAnnotationInterpolatedValuePrecisionPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the maximum number of digits to be displayed after the decimal point in the annotation. Use this property to set-up value mode annotations with imperfect estimates for the actual underlying value on a series.
		/// </summary>		
		public int YAxisAnnotationInterpolatedValuePrecision
		{
			get
			{
				return (int)GetValue(YAxisAnnotationInterpolatedValuePrecisionProperty);
			}
			set
			{
				SetValue(YAxisAnnotationInterpolatedValuePrecisionProperty, value);
			}
		}

		internal const string YAxisAnnotationInterpolatedValuePrecisionPropertyName = "YAxisAnnotationInterpolatedValuePrecision";
		#endregion
		#region YAxisAnnotationOutline
		/// <summary>
		/// Identifies the YAxisAnnotationOutline dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisAnnotationOutlineProperty =
			DependencyProperty.Register("YAxisAnnotationOutline", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(YAxisAnnotationOutlinePropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the outline color of the background of the Y coordinate axis annotation.
		/// </summary>
		public Brush YAxisAnnotationOutline
		{
			get
			{
				return (Brush)GetValue(YAxisAnnotationOutlineProperty);
			}
			set
			{
				SetValue(YAxisAnnotationOutlineProperty, value);
			}
		}

		internal const string YAxisAnnotationOutlinePropertyName = "YAxisAnnotationOutline";
		#endregion
		#region YAxisAnnotationStrokeThickness
		/// <summary>
		/// Identifies the YAxisAnnotationStrokeThickness dependency property.
		/// </summary>
		public static readonly DependencyProperty YAxisAnnotationStrokeThicknessProperty =
			DependencyProperty.Register("YAxisAnnotationStrokeThickness", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(YAxisAnnotationStrokeThicknessPropertyName, e.OldValue, e.NewValue);
			}));	
		/// <summary>
		/// Gets or sets the thickness of the Y coordinate axis annotation.
		/// </summary>	
		[WidgetDefaultNumber(double.NaN)]
		public double YAxisAnnotationStrokeThickness
		{
			get
			{
				return (double)GetValue(YAxisAnnotationStrokeThicknessProperty);
			}
			set
			{
				SetValue(YAxisAnnotationStrokeThicknessProperty, value);
			}
		}

		internal const string YAxisAnnotationStrokeThicknessPropertyName = "YAxisAnnotationStrokeThickness";
		#endregion		

		#region VerticalLineVisibility
		/// <summary>
		/// Identifies the VerticalLineVisibility dependency property.
		/// </summary>
		internal static readonly DependencyProperty VerticalLineVisibilityProperty =
			DependencyProperty.Register("VerticalLineVisibility", typeof(Visibility), typeof(ValueLayer), new PropertyMetadata(Visibility.Visible, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(VerticalLineVisibilityPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the visibility of the vertical line.
		/// </summary>
		[WidgetDefaultString("visible")]
		internal Visibility VerticalLineVisibility
		{
			get
			{
				return (Visibility)GetValue(VerticalLineVisibilityProperty);
			}
			set
			{
				SetValue(VerticalLineVisibilityProperty, value);
			}
		}

		internal const string VerticalLineVisibilityPropertyName = "VerticalLineVisibility";
		#endregion
		#region HorizontalLineVisibility
		/// <summary>
		/// Identifies the HorizontalLineVisibility dependency property.
		/// </summary>
		internal static readonly DependencyProperty HorizontalLineVisibilityProperty =
			DependencyProperty.Register("HorizontalLineVisibility", typeof(Visibility), typeof(ValueLayer), new PropertyMetadata(Visibility.Visible, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(HorizontalLineVisibilityPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the visibility of the horizontal lines.
		/// </summary>
		[WidgetDefaultString("visible")]
		internal Visibility HorizontalLineVisibility
		{
			get
			{
				return (Visibility)GetValue(HorizontalLineVisibilityProperty);
			}
			set
			{
				SetValue(HorizontalLineVisibilityProperty, value);
			}
		}

		internal const string HorizontalLineVisibilityPropertyName = "HorizontalLineVisibility";
		
		#endregion
		#region SkipUnknownValues
		/// <summary>
		/// Identifies the SkipUnknownValues dependency property.
		/// </summary>
		public static readonly DependencyProperty SkipUnknownValuesProperty =
			DependencyProperty.Register("SkipUnknownValues", typeof(bool), typeof(ValueLayer), new PropertyMetadata(true, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(SkipUnknownValuesPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets a value indicating whether annotations should skip unknown values (NaN and null).
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool SkipUnknownValues
		{
			get
			{
				return (bool)GetValue(SkipUnknownValuesProperty);
			}
			set
			{
				SetValue(SkipUnknownValuesProperty, value);
			}
		}

		internal const string SkipUnknownValuesPropertyName = "SkipUnknownValues";
		#endregion

		#region OverlayTextLocation
		/// <summary>
		/// Identifies the OverlayTextLocation dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextLocationProperty =
			DependencyProperty.Register("OverlayTextLocation", typeof(OverlayTextLocation), typeof(ValueLayer), new PropertyMetadata(OverlayTextLocation.Auto, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextLocationPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the location where the overlay text should be placed.
		/// </summary>
		[WidgetDefaultString("auto")]
		public OverlayTextLocation OverlayTextLocation
		{
			get
			{
				return (OverlayTextLocation)GetValue(OverlayTextLocationProperty);
			}
			set
			{
				SetValue(OverlayTextLocationProperty, value);
			}
		}

		internal const string OverlayTextLocationPropertyName = "OverlayTextLocation";
		#endregion
		#region OverlayTextHorizontalMargin
		/// <summary>
		/// Identifies the OverlayTextHorizontalMargin dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextHorizontalMarginProperty =
			DependencyProperty.Register("OverlayTextHorizontalMargin", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextHorizontalMarginPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the horizontal distance that overlay text is placed away from the edge of the center of the overlay target (or the chart in the case when the overlay target is the layer).
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextHorizontalMargin
		{
			get
			{
				return (double)GetValue(OverlayTextHorizontalMarginProperty);
			}
			set
			{
				SetValue(OverlayTextHorizontalMarginProperty, value);
			}
		}

		internal const string OverlayTextHorizontalMarginPropertyName = "OverlayTextHorizontalMargin";
		#endregion
		#region OverlayTextVerticalMargin
		/// <summary>
		/// Identifies the OverlayTextVerticalMargin dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVerticalMarginProperty =
			DependencyProperty.Register("OverlayTextVerticalMargin", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextVerticalMarginPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the vertical distance that overlay text is placed away from the edge of the center of the overlay target (or the chart in the case when the overlay target is the layer).
		/// </summary>	
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextVerticalMargin
		{
			get
			{
				return (double)GetValue(OverlayTextVerticalMarginProperty);
			}
			set
			{
				SetValue(OverlayTextVerticalMarginProperty, value);
			}
		}

		internal const string OverlayTextVerticalMarginPropertyName = "OverlayTextVerticalMargin";
		#endregion
		#region OverlayTextHorizontalPadding
		/// <summary>
		/// Identifies the OverlayTextHorizontalPadding dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextHorizontalPaddingProperty =
			DependencyProperty.Register("OverlayTextHorizontalPadding", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextHorizontalPaddingPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the horizontal distance the background for the overlay text extends away from the edge of the overlay text.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextHorizontalPadding
		{
			get
			{
				return (double)GetValue(OverlayTextHorizontalPaddingProperty);
			}
			set
			{
				SetValue(OverlayTextHorizontalPaddingProperty, value);
			}
		}

		internal const string OverlayTextHorizontalPaddingPropertyName = "OverlayTextHorizontalPadding";
		#endregion
		#region OverlayTextVerticalPadding
		/// <summary>
		/// Identifies the OverlayTextVerticalPadding dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVerticalPaddingProperty =
			DependencyProperty.Register("OverlayTextVerticalPadding", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextVerticalPaddingPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the vertical distance the background for the overlay text extends away from the edge of the overlay text.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextVerticalPadding
		{
			get
			{
				return (double)GetValue(OverlayTextVerticalPaddingProperty);
			}
			set
			{
				SetValue(OverlayTextVerticalPaddingProperty, value);
			}
		}

		internal const string OverlayTextVerticalPaddingPropertyName = "OverlayTextVerticalPadding";
		#endregion
		#region OverlayTextAngle
		/// <summary>
		/// Identifies the OverlayTextAngle dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextAngleProperty =
			DependencyProperty.Register("OverlayTextAngle", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextAnglePropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the angle of the overlay text.
		/// </summary>		
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextAngle
		{
			get
			{
				return (double)GetValue(OverlayTextAngleProperty);
			}
			set
			{
				SetValue(OverlayTextAngleProperty, value);
			}
		}

		internal const string OverlayTextAnglePropertyName = "OverlayTextAngle";
		#endregion
		#region OverlayTextColor
		/// <summary>
		/// Identifies the OverlayTextColor dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorProperty =
			DependencyProperty.Register("OverlayTextColor", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextColorPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the color of the overlay text.
		/// </summary>		
		public Brush OverlayTextColor
		{
			get
			{
				return (Brush)GetValue(OverlayTextColorProperty);
			}
			set
			{
				SetValue(OverlayTextColorProperty, value);
			}
		}

		internal const string OverlayTextColorPropertyName = "OverlayTextColor";
		#endregion
		#region OverlayTextBackground
		/// <summary>
		/// Identifies the OverlayTextBackground dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundProperty =
			DependencyProperty.Register("OverlayTextBackground", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBackgroundPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the background color of the overlay text.
		/// </summary>
		public Brush OverlayTextBackground
		{
			get
			{
				return (Brush)GetValue(OverlayTextBackgroundProperty);
			}
			set
			{
				SetValue(OverlayTextBackgroundProperty, value);
			}
		}

		internal const string OverlayTextBackgroundPropertyName = "OverlayTextBackground";
		#endregion
		#region OverlayTextBorderColor
		/// <summary>
		/// Identifies the OverlayTextBorderColor dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderColorProperty =
			DependencyProperty.Register("OverlayTextBorderColor", typeof(Brush), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBorderColorPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the border color of the overlay text.
		/// </summary>
		public Brush OverlayTextBorderColor
		{
			get
			{
				return (Brush)GetValue(OverlayTextBorderColorProperty);
			}
			set
			{
				SetValue(OverlayTextBorderColorProperty, value);
			}
		}

		internal const string OverlayTextBorderColorPropertyName = "OverlayTextBorderColor";
		#endregion
		#region OverlayTextBorderRadius
		/// <summary>
		/// Identifies the OverlayTextBorderRadius dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderRadiusProperty =
			DependencyProperty.Register("OverlayTextBorderRadius", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBorderRadiusPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the corner radius of the overlay text border.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextBorderRadius
		{
			get
			{
				return (double)GetValue(OverlayTextBorderRadiusProperty);
			}
			set
			{
				SetValue(OverlayTextBorderRadiusProperty, value);
			}
		}

		internal const string OverlayTextBorderRadiusPropertyName = "OverlayTextBorderRadius";
		#endregion
		#region OverlayTextBorderThickness
		/// <summary>
		/// Identifies the OverlayTextBorderThickness dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderThicknessProperty =
			DependencyProperty.Register("OverlayTextBorderThickness", typeof(double), typeof(ValueLayer), new PropertyMetadata(1d, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBorderThicknessPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the stroke thickness of the overlay text border.
		/// </summary>
		[WidgetDefaultNumber(1)]
		public double OverlayTextBorderThickness
		{
			get
			{
				return (double)GetValue(OverlayTextBorderThicknessProperty);
			}
			set
			{
				SetValue(OverlayTextBorderThicknessProperty, value);
			}
		}

		internal const string OverlayTextBorderThicknessPropertyName = "OverlayTextBorderThickness";
		#endregion
		#region OverlayTextVisible
		/// <summary>
		/// Identifies the OverlayTextVisible dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVisibleProperty =
			DependencyProperty.Register("OverlayTextVisible", typeof(bool), typeof(ValueLayer), new PropertyMetadata(true, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextVisiblePropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets whether the overlay text is visible.
		/// </summary>		
		[WidgetDefaultBoolean(true)]
		public bool OverlayTextVisible
		{
			get
			{
				return (bool)GetValue(OverlayTextVisibleProperty);
			}
			set
			{
				SetValue(OverlayTextVisibleProperty, value);
			}
		}

		internal const string OverlayTextVisiblePropertyName = "OverlayTextVisible";
		#endregion
		#region OverlayText
		/// <summary>
		/// Identifies the OverlayText dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextProperty =
			DependencyProperty.Register("OverlayText", typeof(string), typeof(ValueLayer), new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextPropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the text that overlays the value layer.
		/// </summary>
		[WidgetDefaultString("null")]
		[XamTwoWayProperty(true)]
		public string OverlayText
		{
			get
			{
				return (string)GetValue(OverlayTextProperty);
			}
			set
			{
				SetValue(OverlayTextProperty, value);
			}
		}

		internal const string OverlayTextPropertyName = "OverlayText";
		#endregion
		#region OverlayTextColorShift
		/// <summary>
		/// Identifies the OverlayTextColorShift dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorShiftProperty =
			DependencyProperty.Register("OverlayTextColorShift", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextColorShiftPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the amount of the shift to be applied to the underlying value layers line brush.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextColorShift
		{
			get
			{
				return (double)GetValue(OverlayTextColorShiftProperty);
			}
			set
			{
				SetValue(OverlayTextColorShiftProperty, value);
			}
		}

		internal const string OverlayTextColorShiftPropertyName = "OverlayTextColorShift";
		#endregion
		#region OverlayTextColorMode
		/// <summary>
		/// Identifies the OverlayTextColorMode dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorModeProperty =
			DependencyProperty.Register("OverlayTextColorMode", typeof(AnnotationAppearanceMode), typeof(ValueLayer), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextColorModePropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the color mode of the overlay text.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode OverlayTextColorMode
		{
			get
			{
				return (AnnotationAppearanceMode)GetValue(OverlayTextColorModeProperty);
			}
			set
			{
				SetValue(OverlayTextColorModeProperty, value);
			}
		}

		internal const string OverlayTextColorModePropertyName = "OverlayTextColorMode";
		#endregion
		#region OverlayTextColorMatchLayer
		/// <summary>
		/// Identifies the OverlayTextColorMatchLayer dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorMatchLayerProperty =
			DependencyProperty.Register("OverlayTextColorMatchLayer", typeof(bool), typeof(ValueLayer), new PropertyMetadata(true, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextColorMatchLayerPropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets whether the overlay text color is calculated from the same brush as the underlying annotation layer.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool OverlayTextColorMatchLayer
		{
			get
			{
				return (bool)GetValue(OverlayTextColorMatchLayerProperty);
			}
			set
			{
				SetValue(OverlayTextColorMatchLayerProperty, value);
			}
		}

		internal const string OverlayTextColorMatchLayerPropertyName = "OverlayTextColorMatchLayer";
		#endregion
		#region OverlayTextBackgroundShift
		/// <summary>
		/// Identifies the OverlayTextBackgroundShift dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundShiftProperty =
			DependencyProperty.Register("OverlayTextBackgroundShift", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBackgroundShiftPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the amount of the shift to be applied to the underlying overlay text layers background brush.
		/// </summary>		
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextBackgroundShift
		{
			get
			{
				return (double)GetValue(OverlayTextBackgroundShiftProperty);
			}
			set
			{
				SetValue(OverlayTextBackgroundShiftProperty, value);
			}
		}

		internal const string OverlayTextBackgroundShiftPropertyName = "OverlayTextBackgroundShift";
		#endregion
		#region OverlayTextBackgroundMode
		/// <summary>
		/// Identifies the OverlayTextBackgroundMode dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundModeProperty =
			DependencyProperty.Register("OverlayTextBackgroundMode", typeof(AnnotationAppearanceMode), typeof(ValueLayer), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBackgroundModePropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the background color mode of the overlay text.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode OverlayTextBackgroundMode
		{
			get
			{
				return (AnnotationAppearanceMode)GetValue(OverlayTextBackgroundModeProperty);
			}
			set
			{
				SetValue(OverlayTextBackgroundModeProperty, value);
			}
		}

		internal const string OverlayTextBackgroundModePropertyName = "OverlayTextBackgroundMode";
		#endregion
		#region OverlayTextBackgroundMatchLayer
		/// <summary>
		/// Identifies the OverlayTextBackgroundMatchLayer dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundMatchLayerProperty =
			DependencyProperty.Register("OverlayTextBackgroundMatchLayer", typeof(bool), typeof(ValueLayer), new PropertyMetadata(false, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBackgroundMatchLayerPropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets whether the overlay text background color is calculated from the same brush as the underlying annotation layer.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool OverlayTextBackgroundMatchLayer
		{
			get
			{
				return (bool)GetValue(OverlayTextBackgroundMatchLayerProperty);
			}
			set
			{
				SetValue(OverlayTextBackgroundMatchLayerProperty, value);
			}
		}

		internal const string OverlayTextBackgroundMatchLayerPropertyName = "OverlayTextBackgroundMatchLayer";
		#endregion
		#region OverlayTextBorderShift
		/// <summary>
		/// Identifies the OverlayTextBorderShift dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderShiftProperty =
			DependencyProperty.Register("OverlayTextBorderShift", typeof(double), typeof(ValueLayer), new PropertyMetadata(double.NaN, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBorderShiftPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the amount of the shift to be applied to the underlying overlay text layers border brush.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OverlayTextBorderShift
		{
			get
			{
				return (double)GetValue(OverlayTextBorderShiftProperty);
			}
			set
			{
				SetValue(OverlayTextBorderShiftProperty, value);
			}
		}

		internal const string OverlayTextBorderShiftPropertyName = "OverlayTextBorderShift";
		#endregion
		#region OverlayTextBorderMode
		/// <summary>
		/// Identifies the OverlayTextBorderMode dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderModeProperty =
			DependencyProperty.Register("OverlayTextBorderMode", typeof(AnnotationAppearanceMode), typeof(ValueLayer), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBorderModePropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the border mode of the overlay text.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode OverlayTextBorderMode
		{
			get
			{
				return (AnnotationAppearanceMode)GetValue(OverlayTextBorderModeProperty);
			}
			set
			{
				SetValue(OverlayTextBorderModeProperty, value);
			}
		}

		internal const string OverlayTextBorderModePropertyName = "OverlayTextBorderMode";
		#endregion
		#region OverlayTextBorderMatchLayer
		/// <summary>
		/// Identifies the OverlayTextBorderMatchLayer dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderMatchLayerProperty =
			DependencyProperty.Register("OverlayTextBorderMatchLayer", typeof(bool), typeof(ValueLayer), new PropertyMetadata(false, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(OverlayTextBorderMatchLayerPropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets whether the overlay text border color is calculated from the same brush as the underlying annotation layer.
		/// </summary>		
		[WidgetDefaultBoolean(false)]
		public bool OverlayTextBorderMatchLayer
		{
			get
			{
				return (bool)GetValue(OverlayTextBorderMatchLayerProperty);
			}
			set
			{
				SetValue(OverlayTextBorderMatchLayerProperty, value);
			}
		}

		internal const string OverlayTextBorderMatchLayerPropertyName = "OverlayTextBorderMatchLayer";
		#endregion
		#region OverlayTextFontFamily
		/// <summary>
		/// Identifies the OverlayTextFontFamily dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontFamilyProperty =
			DependencyProperty.Register("OverlayTextFontFamily", typeof(FontFamily), typeof(ValueLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontFamily, (s, e) =>
			{
				((ValueLayer)s).RaisePropertyChanged(OverlayTextFontFamilyPropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the font family of the overlay text.
		/// </summary>				
		public FontFamily OverlayTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(OverlayTextFontFamilyProperty);
			}
			set
			{
				SetValue(OverlayTextFontFamilyProperty, value);
			}
		}

		internal const string OverlayTextFontFamilyPropertyName = "OverlayTextFontFamily";
		#endregion
		#region OverlayTextFontSize
		/// <summary>
		/// Identifies the OverlayTextFontSize dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontSizeProperty =
			DependencyProperty.Register("OverlayTextFontSize", typeof(double), typeof(ValueLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontSize, (s, e) =>
			{
				((ValueLayer)s).RaisePropertyChanged(OverlayTextFontSizePropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the font size of the overlay text.
		/// </summary>				
		public double OverlayTextFontSize
		{
			get
			{
				return (double)GetValue(OverlayTextFontSizeProperty);
			}
			set
			{
				SetValue(OverlayTextFontSizeProperty, value);
			}
		}

		internal const string OverlayTextFontSizePropertyName = "OverlayTextFontSize";
		#endregion
		#region OverlayTextFontStretch
		/// <summary>
		/// Identifies the OverlayTextFontStretch dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontStretchProperty =
			DependencyProperty.Register("OverlayTextFontStretch", typeof(FontStretch), typeof(ValueLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontStretch, (s, e) =>
			{
				((ValueLayer)s).RaisePropertyChanged(OverlayTextFontStretchPropertyName, e.OldValue, e.NewValue);
			}));
		/// <summary>
		/// Gets or sets the font stretching of the overlay text.
		/// </summary>
		public FontStretch OverlayTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(OverlayTextFontStretchProperty);
			}
			set
			{
				SetValue(OverlayTextFontStretchProperty, value);
			}
		}

		internal const string OverlayTextFontStretchPropertyName = "OverlayTextFontStretch";
		#endregion
		#region OverlayTextFontStyle
		/// <summary>
		/// Identifies the OverlayTextFontStyle dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontStyleProperty =
			DependencyProperty.Register("OverlayTextFontStyle", typeof(FontStyle), typeof(ValueLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontStyle, (s, e) =>
			{
				((ValueLayer)s).RaisePropertyChanged(OverlayTextFontStylePropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the font style of the overlay text.
		/// </summary>		
		public FontStyle OverlayTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(OverlayTextFontStyleProperty);
			}
			set
			{
				SetValue(OverlayTextFontStyleProperty, value);
			}
		}

		internal const string OverlayTextFontStylePropertyName = "OverlayTextFontStyle";
		#endregion
		#region OverlayTextFontWeight
		/// <summary>
		/// Identifies the OverlayTextFontWeight dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontWeightProperty =
			DependencyProperty.Register("OverlayTextFontWeight", typeof(FontWeight), typeof(ValueLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontWeight, (s, e) =>
			{
				((ValueLayer)s).RaisePropertyChanged(OverlayTextFontWeightPropertyName, e.OldValue, e.NewValue);
			}));		
		/// <summary>
		/// Gets or sets the font weight of the overlay text.
		/// </summary>
		public FontWeight OverlayTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(OverlayTextFontWeightProperty);
			}
			set
			{
				SetValue(OverlayTextFontWeightProperty, value);
			}
		}

		internal const string OverlayTextFontWeightPropertyName = "OverlayTextFontWeight";
		#endregion

		internal FontInfo OverlayTextStyle
		{
			get
			{
				return _OverlayTextStyle;
			}
			set
			{
				_OverlayTextStyle = value;
			}
		}


		#region ActualValueLayerBrush
		/// <summary>
		/// The name of the ActualValueLayerBrush property.
		/// </summary>
		protected internal const string ActualValueLayerBrushPropertyName = "ActualValueLayerBrush";
		#endregion // ActualValueLayerBrush

		/// <summary>
		/// Identifies the ActualValueLayerBrush dependency property
		/// </summary>
		public static readonly DependencyProperty ActualValueLayerBrushProperty =
			DependencyProperty.Register("ActualValueLayerBrush", typeof(Brush), typeof(Series),
			new PropertyMetadata(null, (sender, e) =>
			{
				((ValueLayer)sender).RaisePropertyChanged(ActualValueLayerBrushPropertyName, e.OldValue, e.NewValue);
            }));

		/// <summary>
		    /// Gets the brush that is to be used for the value layer.
		/// </summary>
		/// <remarks>This property is resolved from the Brush of the Series.</remarks>
		public Brush ActualValueLayerBrush
		{
			get
			{
				return (Brush)GetValue(ActualValueLayerBrushProperty);
			}
			protected internal set
			{
				SetValue(ActualValueLayerBrushProperty, value);
			}
		}
		#endregion

        /// <summary>
        /// Gets a series family name that can be used to cluster/group for legend display purposes.
        /// </summary>
		[SuppressWidgetMember]
		public override string GetDataLegendSeriesFamily()
		{
			return "Value Layer";
		}

		/// <summary>
		/// The layer's value is computed from whole series rather than per point, so it cannot be
		/// summarized.
		/// </summary>
		public override bool IsSummarizationSupported
		{
			get
			{
				// the value layer cannot be summarized, 
				// because it does not translate to a function on the underlying series
				return false;
			}
		}

		/// <summary>
		/// Index 0 of the cache holds the value for the horizontal (X) axis and index 1 the value
		/// for the vertical (Y) axis. When both are NaN, nothing was computed for this frame and
		/// the base lookup answers. Otherwise the X value wins whenever it is set, and the Y value
		/// is returned only when X is NaN.
		/// </summary>
		public override double GetSeriesValue(Point world, bool useInterpolation, bool skipUnknowns)
		{
			// special case for global minimum or global maximum
			if (double.IsNaN(_cachedValues[0]) && double.IsNaN(_cachedValues[1]))
			{
				return base.GetSeriesValue(world, useInterpolation, skipUnknowns);
			}

			// if the primary is not set, return the secondary
			if (!double.IsNaN(_cachedValues[0]))
				return _cachedValues[0];
			
			return _cachedValues[1];
		}
		#region Members


        /// <summary>
        /// Gets an object containing series info, when this layer is rendered in a legend.
        /// </summary>
		[SuppressWidgetMember]
		public override object GetDataLegendSeriesContextAt(double worldPositionX, double worldPositionY)
		{
			// This check is stricter than the one in GetSeriesValue. The legend falls back to the
			// base context when either slot is NaN, so a layer that marks only one axis reports
			// through the base path.
			if (double.IsNaN(_cachedValues[0]) || double.IsNaN(_cachedValues[1]))
			{
				return base.GetDataLegendSeriesContextAt(worldPositionX, worldPositionY);
			}

			// no target series, report the cached values
			if (null == TargetSeries)
			{
				// Without a target series, there is no series context to reuse, so both cached
				// values are listed directly under a generic label.
				System.Collections.Generic.List<DataLegendSeriesValueInfo> legendseriesvalueinfos = new System.Collections.Generic.List<DataLegendSeriesValueInfo>() { 
					new DataLegendSeriesValueInfo { Value = this._cachedValues[0], ValueType = DataLegendSeriesValueType.Number, MemberLabel = "Value", MemberPath = "Value", MemberSymbol = "" },
					new DataLegendSeriesValueInfo { Value = this._cachedValues[1], ValueType = DataLegendSeriesValueType.Number, MemberLabel = "Value", MemberPath = "Value", MemberSymbol = "" }
				};

				return new DataLegendSeriesContext()
				{
					InternalSeriesDetails = legendseriesvalueinfos,
					SeriesFamily = this.GetDataLegendSeriesFamily(),
				};
			}
			else
			{
				DataLegendSeriesContext seriescontext = TargetSeries.GetDataLegendSeriesContextAt(worldPositionX, worldPositionY) as DataLegendSeriesContext;

				// The base context is used when the target series supplies no details.
				if (null == seriescontext || null == seriescontext.InternalSeriesDetails)
				{
					return base.GetDataLegendSeriesContextAt(worldPositionX, worldPositionY);
				}

				// update display from values
                if (seriescontext.InternalSeriesDetails.Count == 1)
                {
                    // A series that reports a single value shows whichever cached slot is set,
                    // with X taking priority, as in GetSeriesValue.
                    seriescontext.InternalSeriesDetails[0].Value =
					    double.IsNaN(this._cachedValues[0]) ? this._cachedValues[1] : this._cachedValues[0];
                }
                else if (seriescontext.InternalSeriesDetails.Count > 1)
                {
                    // With two or more details, the first two receive the X and Y values in that
                    // order. Any further details are left as the series supplied them.
                    seriescontext.InternalSeriesDetails[0].Value = this._cachedValues[0];
                    seriescontext.InternalSeriesDetails[1].Value = this._cachedValues[1];
                }

				return seriescontext;
			}
        }

        /// <summary>
        /// Notifies the series that a dependent series has re-rendered it's content.
        /// </summary>
        /// <param name="series">The dependent series.</param>
        /// <param name="animate">Whether to animate the rendering process or not.</param>
		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
			// A render of the target series, or of any series when no target is set, pulls this
			// layer along.
			if (this.TargetSeries == null || this.TargetSeries == series)
			{
				// When the content is already dirty, a full refresh is pending, so rendering now
				// would be wasted work.
				if (!this.ContentInfo.IsDirty)
				{
					this.RenderSeries(animate);
				}
			}
		}

        /// <summary>
        /// Calculates series pertient information prior to rendering.
        /// </summary>
        /// <param name="frame">The frame to be rendered.</param>
        /// <param name="view">The current series view.</param>
		protected override void PrepareFrame(Frame frame, SeriesView view)
		{
			base.PrepareFrame(frame, view);
			ValueLayerFrame f = (ValueLayerFrame)frame;
			bool useInterpolation = this.UseInterpolation;
			bool skipUnknowns = this.SkipUnknownValues;

			f.LineHeights.Clear();
			f.LineWidths.Clear();
			f.HorizontalLineBrushes.Clear();
			f.VerticalLineBrushes.Clear();

			AxisAnnotationFrameManager.Clear(f);

			// The cache is reset on every prepare so that values from a previous mode or target
			// never leak into this frame. Each branch below sets it again only if it computes
			// something.
			this._cachedValues = new double[] { double.NaN, double.NaN };
			this._cachedSeriesX = null;
			this._cachedSeriesY = null;

			this.ValueLayerView.ClearOverlayText();
			ValueLayerValueMode mode = this.GetResolvedValueMode();

			// for series specified cases, set that accordingly
			if(IsSeriesValid(this.TargetSeries))
			{
				// With a valid target series, the series itself supplies the cached values for the
				// resolved mode. The global branches are skipped even when a global mode is
				// selected.
				double[] valueType = this.TargetSeries.GetSeriesValueType(mode);
				this._cachedValues = valueType;

				this.HandleSeries(f, useInterpolation, skipUnknowns, this.TargetSeries);
				return;
			}

			// function over all series, compare extremum per axis response
			if (mode == ValueLayerValueMode.GlobalMaximum || 
				mode == ValueLayerValueMode.GlobalMinimum ||
				mode == ValueLayerValueMode.GlobalAverage)
			{
				Series seriesX = null;
				Series seriesY = null;

				double[] values = new double[] { double.NaN, double.NaN };
				int[] valueCounts = new int[] { 0, 0 };

				foreach(var s in this.SeriesViewer.FullSeries)
				{
					// is this a valid series?
					if (IsSeriesValid(s))
					{
						foreach(var axis in s.GetAxes())
						{
							// is this a valid axis?
							if (IsAxisValid(axis))
							{
								// Slot 0 collects values from horizontal axes and slot 1 from
								// vertical axes. This matches the layout of _cachedValues, which
								// is assigned from this array below.
								int axisIndex = axis.IsVertical ? 1 : 0;
								double previousValue = values[axisIndex];
								Series preferred = null;

								if(mode == ValueLayerValueMode.GlobalMaximum)
								{
									double curValue = s.GetSeriesValueTypeFromAxis(ValueLayerValueMode.Maximum, axis);
									if(!double.IsNaN(curValue))
									{
										// A NaN previous value means no series has contributed
										// yet, so the first non-NaN value becomes preferred. Ties
										// keep the earlier series, because only a strictly greater
										// value replaces it.
										if(curValue > previousValue || double.IsNaN(previousValue))
										{
											preferred = s;
										}
									}
									
									previousValue = double.IsNaN(previousValue) ? curValue : double.IsNaN(curValue) ? previousValue : Math.Max(curValue, previousValue);
								}
								else if(mode == ValueLayerValueMode.GlobalMinimum)
								{
									double curValue = s.GetSeriesValueTypeFromAxis(ValueLayerValueMode.Minimum, axis);
									if(!double.IsNaN(curValue))
									{
										// Mirror of the maximum branch: only a strictly smaller
										// value moves the preferred series, and the first real
										// value is always accepted.
										if(curValue < previousValue || double.IsNaN(previousValue))
										{
											preferred = s;
										}
									}
									previousValue = double.IsNaN(previousValue) ? curValue : double.IsNaN(curValue) ? previousValue : Math.Min(curValue, previousValue);
								}
								else if(mode == ValueLayerValueMode.GlobalAverage)
								{
									double curValue = s.GetSeriesValueTypeFromAxis(ValueLayerValueMode.Average, axis);
									preferred = s;
									// For the average, every series' per-axis average is summed
									// into the slot and the last valid series becomes preferred.
									// The sum is divided after the loop.
									previousValue = double.IsNaN(previousValue) ? curValue : double.IsNaN(curValue) ? previousValue : previousValue + curValue;
									if (!double.IsNaN(curValue))
										valueCounts[axisIndex]++;
								}

								if(axis.IsVertical)
								{
									seriesY = preferred != null ? preferred : seriesY;
								}
								else
								{
									seriesX = preferred != null ? preferred : seriesX;
								}

								values[axisIndex] = previousValue;
							}
						}
					}
				}

				// average postprocessing
				if(mode == ValueLayerValueMode.GlobalAverage)
				{
					// The divisor for each slot is the number of series that contributed to it.
					// Example: two contributing series with averages 10 and 20 give
					// (10 + 20) / 2 = 15.
					values[0] = !double.IsNaN(values[0]) ? values[0] / (double)valueCounts[0] : double.NaN;
					values[1] = !double.IsNaN(values[1]) ? values[1] / (double)valueCounts[1] : double.NaN;
				}

				// prepare series
				if(seriesX != null && !double.IsNaN(values[0]))
				{
					// The series converts the aggregated values back to a pixel position. Only X
					// is kept here, with a NaN Y, so this call produces a vertical line and the
					// Y-axis mark is left to the block below.
					Point p = seriesX.GetSeriesValueTypePositionFromValue(values);
					PrepareSeries(seriesX, new Point(p.X, double.NaN), f, useInterpolation, skipUnknowns);
				}

				if(seriesY != null && !double.IsNaN(values[1]))
				{
					// Keeps only the pixel Y, producing a horizontal line for the vertical-axis
					// aggregate.
					Point p = seriesY.GetSeriesValueTypePositionFromValue(values);
					PrepareSeries(seriesY, new Point(double.NaN, p.Y), f, useInterpolation, skipUnknowns);
				}

				// bound cached values
				this._cachedValues = values;
				this._cachedSeriesX = seriesX;
				this._cachedSeriesY = seriesY;
				
				return;
			}
			
			// unspecified case, handle all series
			foreach (var series in this.SeriesViewer.FullSeries)
			{
				this.HandleSeries(f, useInterpolation, skipUnknowns, series);
			}
		}

		private void HandleSeries(ValueLayerFrame f, bool useInterpolation, bool skipUnknowns, Series series)
		{
			// The series itself is prepared only if valid, but its fragments and layers are still
			// visited, because each of them is checked on its own.
			if (IsSeriesValid(series))
				this.PrepareSeries(series, f, useInterpolation, skipUnknowns);

			// Stacked series draw through fragments, and fragments can have layers of their own,
			// so each level is checked and prepared separately. Returning true keeps the iteration
			// going.
			if (series.IsStacked)
			{
				series.ForSubVisualSeries(s =>
				{
					if (IsSeriesValid(s))
						PrepareSeries(s, f, useInterpolation, skipUnknowns);

					if (s.HasLayers)
					{
						s.ForLayers(s2 =>
						{
							if (IsSeriesValid(s2))
								PrepareSeries(s2, f, useInterpolation, skipUnknowns);
							return true;
						});
					}
					return true;
				});
			}
			// Layers of the top-level series are visited after any stacked fragments.
			if (series.HasLayers)
			{
				series.ForLayers(s =>
				{
					if (IsSeriesValid(s))
						PrepareSeries(s, f, useInterpolation, skipUnknowns);
					return true;
				});
			}
		}

        /// <summary>
        /// Verifies if a series is appropriate for generating value layer annotations.
        /// </summary>
        /// <param name="series">The series to be examined.</param>
        /// <returns>True if the series is valid.  False if not.</returns>
        protected override bool IsSeriesValid(Series series)
		{
			if (!base.IsSeriesValid(series))
				return false;
			return true;
		}

        /// <summary>
        /// Verifies if an axis is appropriate for generating value layer annotations.
        /// </summary>
        /// <param name="axis">The axis to be examined.</param>
        /// <returns>True if the axis is valid.  False if not.</returns>
        protected bool IsAxisValid(Axis axis)
		{
			// Only numeric axes can hold a computed value. A set TargetAxis restricts output to
			// that single axis, and any other axis is ignored.
			if (!axis.IsNumeric)
				return false;
			if (this.TargetAxis != null && this.TargetAxis != axis)
				return false;
			return true;
		}

        /// <summary>
        /// Undertakes operations required till and through onContentRefresh.
        /// </summary>
		protected internal override void OnBeforeContentRefresh()
		{
			base.OnBeforeContentRefresh();

			// During an animation the transition frame is the one on screen, so its annotations
			// are updated. Otherwise the current frame is used.
			if (this.ContentInfo.IsDirty || this.AnimationActive())
			{
				if (this.AnimationActive())
					this.UpdateAnnotations((ValueLayerFrame)this.TransitionFrame, false);
				else this.UpdateAnnotations((ValueLayerFrame)this.CurrentFrame, false);
			}
		}

		private ValueLayerValueMode GetResolvedValueMode()
		{
			ValueLayerValueMode mode = this.ValueMode;

			// Auto behaves exactly like Maximum, both when computing values and when choosing
			// series positions.
			if (mode == ValueLayerValueMode.Auto)
				mode = ValueLayerValueMode.Maximum;
			return mode;
		}

		/// <summary>
		/// Gets the default value of the AnnotationAppearanceMode property for the ValueLayer object. 
		/// </summary>
		/// <returns>The AnnotationAppearanceMode to which the AnnotationAppearanceMode property is initialized</returns>
		protected override AnnotationAppearanceMode GetDefaultAppearanceMode()
		{
			return AnnotationAppearanceMode.DashPattern;
		}

		/// <summary>
		/// Gets the default value of the BrightnessShift property for the ValueLayer object
		/// </summary>
		/// <returns>The BrightnessShift to which the BrightnessShift property is initialized</returns>
		protected override double GetDefaultBrightnessShift() { return 0.3d; }

		/// <summary>
		/// Gets the default value of the SaturationShift property for the ValueLayer object
		/// </summary>
		/// <returns>The SaturationShift to which the SaturationShift property is initialized</returns>
		protected override double GetDefaultSaturationShift() { return -0.4d; }

		/// <summary>
		/// Gets the default value of the OpacityShift property for the ValueLayer object
		/// </summary>
		/// <returns>The OpacityShift to which the OpacityShift property is initialized</returns>
		protected override double GetDefaultOpacityShift() { return 0.5d; }

		/// <summary>
		/// Gets the default value of the HorizontalDashArray property for the ValueLayer object. 
		/// </summary>
		/// <returns>The HorizontalDashArray to which the HorizontalDashArray property is initialized</returns>
		/// <remarks>The value is set in the range of [5, 5] when the <see cref="ValueLayer.HorizontalAppearanceMode"/> is set to <see cref="AnnotationAppearanceMode.DashPattern"/></remarks>
		protected override DoubleCollection GetDefaultHorizontalDashArray()
		{
			// Only the DashPattern mode has a default dash. Every other mode draws solid lines.
			if (this.ActualHorizontalAppearanceMode != AnnotationAppearanceMode.DashPattern)
			{
				return null;
			}

			return this.GetDefaultDashPattern();
		}

		/// <summary>
		/// Gets the default value of the VerticalDashArray property for the ValueLayer object. 
		/// </summary>
		/// <returns>The VerticalDashArray to which the VerticalDashArray property is initialized</returns>
		/// <remarks>The value is set in the range of [5, 5] when the <see cref="ValueLayer.VerticalAppearanceMode"/> is set to <see cref="AnnotationAppearanceMode.DashPattern"/></remarks>
		protected override DoubleCollection GetDefaultVerticalDashArray()
		{
			if (this.ActualVerticalAppearanceMode != AnnotationAppearanceMode.DashPattern)
			{
				return null;
			}

			return this.GetDefaultDashPattern();
		}

		private DoubleCollection GetDefaultDashPattern()
		{
			// Built once and reused: a 5-on, 5-off pattern converted to device pixels. FetchPath
			// copies it for each path, so the shared instance is never attached to a shape.
			if (this._defaultDashPattern == null)
			{
				this._defaultDashPattern = new DoubleCollection();
				this._defaultDashPattern.Add(DeviceUtils.ToPixelUnits(5));
				this._defaultDashPattern.Add(DeviceUtils.ToPixelUnits(5));
			}

			return this._defaultDashPattern;
		}

		/// <summary>
		/// The series that supplied the global X and Y values. They are reset on every prepare and
		/// set only in the global branches.
		/// </summary>
		private Series _cachedSeriesX;
		private Series _cachedSeriesY;
		DoubleCollection _defaultDashPattern;
        List<Axis> _annotatedAxes;
        Dictionary<Axis, Pool<AxisAnnotation>> _annotations;

		private void PrepareFont()
		{
			// Makes sure a usable font exists before measuring, even if no font property was ever
			// set.
			if (OverlayTextUtil.IsUnset(this._OverlayTextStyle))
			{
				this._OverlayTextStyle = OverlayTextUtil.GetDefaultOverlayTextFont();
			}
		}

		#region StylingOverlayText
		/// <summary>
		/// Triggers after the overlay text has been generated, but prior to actual rendering.
		/// </summary>
		/// <remarks> Use this event to override any annotation overlay given a supplied context. This event is useful if further control is needed given information specific to each location </remarks>
		public event OverlayTextUpdatingEventHandler StylingOverlayText;
		#endregion // StylingOverlayText

        private void PrepareSeries(Series series, Point pos, ValueLayerFrame f, bool useInterpolation, bool skipUnknowns)
		{
			bool ownLayer = false;
			Brush layerBrush = this.ActualValueLayerBrush;
            
            // ownLayer records that the line brush came from the series rather than from the
            // layer. Only in that case are the appearance-mode shifts below applied, and an
            // explicit or mode-derived layer brush is used unchanged.
            if (layerBrush == null)
			{
				layerBrush = series.ActualBrush;
				ownLayer = true;
			}
			
			bool ownAxisX = false;
			Brush brushX = this.XAxisAnnotationBackground;
			// Order of precedence for the X-axis label background: the explicit property, then the
			// layer brush, then the series brush. Only the last one is marked for shifting.
			if(brushX == null)
			{
				if(this.ActualValueLayerBrush != null)
				{
					brushX = this.ActualValueLayerBrush;
				}
				else
				{
					brushX = series.ActualBrush;
					ownAxisX = true;
				}
			}

			bool ownAxisY = false;
			Brush brushY = this.YAxisAnnotationBackground;
			if(brushY == null)
			{
				if(this.ActualValueLayerBrush != null)
				{
					brushY = this.ActualValueLayerBrush;
				}
				else
				{
					brushY = series.ActualBrush;
					ownAxisY = true;
				}
			}

			Brush lineBrushX = layerBrush;
			Brush lineBrushY = layerBrush;
			Brush brushAxisX = brushX;
			Brush brushAxisY = brushY;

			// An explicit HorizontalLineStroke always wins and is never shifted.
			if (this.HorizontalLineStroke != null)
			{
				lineBrushX = this.HorizontalLineStroke;
			}
			else if (ownLayer)
			{
				// DashPattern and any other mode not listed leave the brush unchanged here,
				// because that mode is applied later as a dash array in FetchPath.
				switch (ActualHorizontalAppearanceMode)
				{
                    case AnnotationAppearanceMode.BrightnessShift:
                        {
                            lineBrushX = this.ValueLayerView.GetBrightenedBrush(lineBrushX, this.ActualHorizontalShiftAmount);
                        }
						break;
                    case AnnotationAppearanceMode.SaturationShift:
                        {
							lineBrushX = this.ValueLayerView.GetSaturatedBrush(lineBrushX, this.ActualHorizontalShiftAmount);
                        }
						break;
                    case AnnotationAppearanceMode.OpacityShift:
                        {
							lineBrushX = this.ValueLayerView.GetOpacityShiftedBrush(lineBrushX, this.ActualHorizontalShiftAmount);
                        }
						break;					
				}
			}

			if (this.VerticalLineStroke != null)
			{
				lineBrushY = this.VerticalLineStroke;
			}
			else if (ownLayer)
			{
				switch (ActualVerticalAppearanceMode)
				{
                    case AnnotationAppearanceMode.BrightnessShift:
                        {
							lineBrushY = this.ValueLayerView.GetBrightenedBrush(lineBrushY, this.ActualVerticalShiftAmount);
                        }
						break;
                    case AnnotationAppearanceMode.SaturationShift:
                        {
							lineBrushY = this.ValueLayerView.GetSaturatedBrush(lineBrushY, this.ActualVerticalShiftAmount);
                        }
						break;
                    case AnnotationAppearanceMode.OpacityShift:
                        {
							lineBrushY = this.ValueLayerView.GetOpacityShiftedBrush(lineBrushY, this.ActualVerticalShiftAmount);
                        }
						break;						
				}
			}

			// axes prep
			if(ownAxisX)
			{
				// The X-axis label goes with the vertical line, so its background follows the
				// vertical appearance mode and shift amount. Only brightness and saturation shifts
				// apply to axis labels, never opacity.
				switch (ActualVerticalAppearanceMode)
				{
                    case AnnotationAppearanceMode.BrightnessShift:
                        {
							brushAxisX = this.ValueLayerView.GetBrightenedBrush(brushAxisX, this.ActualVerticalShiftAmount);
                        }
						break;
                    case AnnotationAppearanceMode.SaturationShift:
						brushAxisX = this.ValueLayerView.GetSaturatedBrush(brushAxisX, this.ActualVerticalShiftAmount);
						break;
				}
			}

			if(ownAxisY)
			{
				// The Y-axis label goes with the horizontal line, so it follows the horizontal
				// appearance mode and shift amount.
				switch (ActualHorizontalAppearanceMode)
				{
                    case AnnotationAppearanceMode.BrightnessShift:
                        {
							brushAxisY = this.ValueLayerView.GetBrightenedBrush(brushAxisY, this.ActualHorizontalShiftAmount);
                        }
						break;
                    case AnnotationAppearanceMode.SaturationShift:
						brushAxisY = this.ValueLayerView.GetSaturatedBrush(brushAxisY, this.ActualHorizontalShiftAmount);
						break;
				}
			}

			f.HorizontalLineBrushes.Add(lineBrushX);
			f.VerticalLineBrushes.Add(lineBrushY);

			// LineHeights, LineWidths, HorizontalLineBrushes and VerticalLineBrushes are parallel
			// lists. RenderFrame reads all four with the same index i, so every call must add
			// exactly one entry to each list, even when one coordinate is NaN.
			f.LineHeights.Add(pos.Y);
			f.LineWidths.Add(pos.X);

			// A NaN X means this call marks only a Y value, so the shape is a horizontal line. The
			// other caller passes a NaN Y for a vertical line. relevantCoord is the one coordinate
			// that is set.
			bool isHorizontalShape = double.IsNaN(pos.X);
			double relevantCoord = isHorizontalShape ? pos.Y : pos.X;

			this.PrepareFont();
			FontInfo fontInfo = OverlayTextStyle;
			bool textVisible = OverlayTextUtil.IsRenderable(fontInfo, this.OverlayTextVisible);
			// Hidden turns the caption off even when OverlayTextVisible is true and the font is
			// renderable.
			if (this.OverlayTextLocation == Synetors.Controls.Charts.OverlayTextLocation.Hidden)
			{
				textVisible = false;
			}

			if (textVisible && !string.IsNullOrEmpty(this.OverlayText))
			{
				Brush textColor = this.OverlayTextColor;
				if (textColor == null && OverlayTextColorMatchLayer)
				{
					textColor = layerBrush;
				}
				Brush overlayBackground = this.OverlayTextBackground;
				if (overlayBackground == null && OverlayTextBackgroundMatchLayer)
				{
					overlayBackground = layerBrush;
				}
				Brush borderColor = this.OverlayTextBorderColor;
				if (borderColor == null && OverlayTextBorderMatchLayer)
				{
					borderColor = layerBrush;
				}

				var updatingEventArgs = new OverlayTextUpdatingEventArgs();
				updatingEventArgs.TextLocation = this.OverlayTextLocation;
				updatingEventArgs.TextAngle = this.OverlayTextAngle;
				updatingEventArgs.TextVisible = this.OverlayTextVisible;

				updatingEventArgs.TextContent = this.OverlayText;

				updatingEventArgs.TextColorMode = this.OverlayTextColorMode;
				updatingEventArgs.TextColorShift = this.OverlayTextColorShift;
				updatingEventArgs.TextColor = textColor;

				updatingEventArgs.BackgroundMode = this.OverlayTextBackgroundMode;
				updatingEventArgs.BackgroundShift = this.OverlayTextBackgroundShift;
				updatingEventArgs.Background = overlayBackground;

				updatingEventArgs.BorderMode = this.OverlayTextBorderMode;
				updatingEventArgs.BorderShift = this.OverlayTextBorderShift;
				updatingEventArgs.BorderStroke = borderColor;
				updatingEventArgs.BorderRadius = this.OverlayTextBorderRadius;
				updatingEventArgs.BorderThickness = this.OverlayTextBorderThickness;

				updatingEventArgs.ShapeBrush = layerBrush;
				updatingEventArgs.ShapeOutline = layerBrush;

				updatingEventArgs.ShapeIsHorizontal = isHorizontalShape;

				updatingEventArgs.HorizontalMargin = this.OverlayTextHorizontalMargin;
				updatingEventArgs.VerticalPadding = this.OverlayTextVerticalPadding;
				updatingEventArgs.VerticalMargin = this.OverlayTextVerticalMargin;
				updatingEventArgs.HorizontalPadding = this.OverlayTextHorizontalPadding;

                // Handlers may change any field of the arguments, including visibility and text.
                // That is why validation and the visibility or empty-text test happen afterwards,
                // on the returned info.
                if (this.StylingOverlayText != null)
                {
				    this.StylingOverlayText(this, updatingEventArgs);
                }

				// Normalises whatever the handler left before it is turned into render info.
				OverlayTextUtil.ValidateEvent(updatingEventArgs);

				OverlayTextInfo updatedInfo = OverlayTextInfo.From(updatingEventArgs);

				if(updatedInfo.TextVisible && !updatedInfo.TextEmpty)
				{
					// Both overlay pools grow together, so one index addresses the text and its
					// matching background rectangle.
					ValueLayerView.OverlayTextPool.Count++;
					ValueLayerView.OverlayRectPool.Count++;
					int overlayIndex = ValueLayerView.OverlayTextPool.Count - 1;
					updatedInfo.TextFont = fontInfo;
					updatedInfo.TextSize = View.MeasureText(updatedInfo.TextContent, updatedInfo.TextFont);
					updatedInfo.TextElement = ValueLayerView.OverlayTextPool[overlayIndex];
					updatedInfo.RectElement = ValueLayerView.OverlayRectPool[overlayIndex];

					if(updatedInfo.ShapeIsHorizontal)
					{
						// The world X range 0 to 1 is converted to pixels to get the full visible
						// width, so the horizontal caption bounds span the chart. A height of 1 is
						// enough for a line.
						Point start = SeriesViewer.FromWorld(new Point(0, double.NaN));
						Point end = SeriesViewer.FromWorld(new Point(1, double.NaN));

						double visWidth = end.X - start.X;
						updatedInfo.ShapeBounds = new Rect(start.X, relevantCoord, visWidth, 1.0 );
					}
					else
					{
						// Same as above for a vertical line: world Y 0 to 1 gives the full pixel
						// height, and the width is 1.
						Point start = SeriesViewer.FromWorld(new Point(double.NaN, 0));
						Point end = SeriesViewer.FromWorld(new Point(double.NaN, 1));

						double visHeight = end.Y - start.Y;
						updatedInfo.ShapeBounds = new Rect(relevantCoord, start.Y, 1, visHeight);
					}

					OverlayTextUtil.UpdateOverlayText(updatedInfo);
					
					View.EnsureFont(updatedInfo.TextElement, updatedInfo.TextFont);
					View.EnsureMetrics(updatedInfo.TextElement, updatedInfo.TextFont);
				}
			}

			if (this.IsAxisAnnotationEnabled)
			{
				AxisAnnotationFramePrepareSettings settings = new AxisAnnotationFramePrepareSettings();
				settings.XAxisAnnotationBackground = brushAxisX;
				settings.XAxisAnnotationTextColor = this.XAxisAnnotationTextColor;
				settings.XAxisAnnotationOutline = this.XAxisAnnotationOutline;
				settings.XAxisAnnotationBackgroundCornerRadius = this.XAxisAnnotationBackgroundCornerRadius;
				settings.XAxisAnnotationPadding = this.XAxisAnnotationPadding;
				settings.XAxisAnnotationStrokeThickness = this.XAxisAnnotationStrokeThickness;
				// Each axis label is shown only when the line it belongs to is visible: the X
				// label with the vertical line, the Y label with the horizontal line.
				settings.ShowXAnnotation = this.VerticalLineVisibility == Visibility.Visible ? true : false;

				settings.YAxisAnnotationBackground = brushAxisY;
				settings.YAxisAnnotationTextColor = this.YAxisAnnotationTextColor;
				settings.YAxisAnnotationOutline = this.YAxisAnnotationOutline;
				settings.YAxisAnnotationBackgroundCornerRadius = this.YAxisAnnotationBackgroundCornerRadius;
				settings.YAxisAnnotationPadding = this.YAxisAnnotationPadding;
				settings.YAxisAnnotationStrokeThickness = this.YAxisAnnotationStrokeThickness;
				settings.ShowYAnnotation = this.HorizontalLineVisibility == Visibility.Visible ? true : false;

				// The same pos carries a NaN for the axis that is not marked, so each call adds at
				// most one axis annotation.
				AxisAnnotationFrameManager.Prepare(f, pos, series, this.SeriesViewer, GetEffectiveViewport(), layerBrush, settings);
			}
		}

		private void PrepareSeries(Series series, ValueLayerFrame f, bool useInterpolation, bool skipUnknowns)
		{
			// Starts as NaN in both coordinates, so a series that yields no position produces NaN
			// lines that RenderFrame skips.
			Point v90 = new Point(double.NaN, double.NaN);
			ValueLayerValueMode mode = this.GetResolvedValueMode();

			// With no valid target series, the global modes fall back to marking each series' own
			// maximum, minimum or average. The remaining modes are passed to the series unchanged.
			switch(mode)
			{
				case ValueLayerValueMode.GlobalMaximum:
					v90 = series.GetSeriesValueTypePosition(ValueLayerValueMode.Maximum);
					break;
				case ValueLayerValueMode.GlobalMinimum:
					v90 = series.GetSeriesValueTypePosition(ValueLayerValueMode.Minimum);
					break;
				case ValueLayerValueMode.GlobalAverage:
					v90 = series.GetSeriesValueTypePosition(ValueLayerValueMode.Average);
					break;
				default:
					v90 = series.GetSeriesValueTypePosition(mode);
					break;
			}
			
			// axis specific behaviors
			foreach (Axis axis in series.GetAxes())
			{
				if (this.IsAxisValid(axis))
				{
					if (axis.IsVertical)
					{
						PrepareSeries(series, new Point(double.NaN, v90.Y), f, useInterpolation, skipUnknowns);
					}
					else
					{
						PrepareSeries(series, new Point(v90.X, double.NaN), f, useInterpolation, skipUnknowns);
					}
				}
			}
		}

		protected void UpdateAnnotations(ValueLayerFrame frame, bool forceAxisUpdate)
		{
			bool isNew = false;
			// The annotation containers are created lazily. isNew tells the manager to set up from
			// scratch on the first call.
			if (this._annotations == null)
			{
				isNew = true;
				this._annotatedAxes = new List<Axis>();
				this._annotations = new Dictionary<Axis, Pool<AxisAnnotation>>();
			}
			AxisAnnotationFrameManager.UpdateAnnoations(this, 
				frame, 
				isNew, 
				this._annotations, 
				this._annotatedAxes, 
				forceAxisUpdate, 
				this.XAxisAnnotationInterpolatedValuePrecision, 
				this.YAxisAnnotationInterpolatedValuePrecision, 
				this.XAxisAnnotationFormatLabel, 
				this.YAxisAnnotationFormatLabel);
		}

        /// <summary>
        /// lineCount is passed by value, so the advanced count is handed back in the tuple. Callers
        /// must take Item2, or the next line would reuse the same pooled path.
        /// </summary>
        private Tuple<Path, int> FetchPath(Pool<Path> linePool, int lineCount, int i, ValueLayerFrame f, bool isVertical)
        {
            Path path = linePool[lineCount];
            lineCount++;

            if (isVertical)
            {
                path.Stroke = f.VerticalLineBrushes[i];
                path.Fill = f.VerticalLineBrushes[i];
            }
            else
            {
                path.Stroke = f.HorizontalLineBrushes[i];
                path.Fill = f.HorizontalLineBrushes[i];
            }

            path.StrokeThickness = this.ActualThickness;
            path.StrokeLineJoin = this.LineJoin;
            path.StrokeStartLineCap = this.StartCap;
            path.StrokeEndLineCap = this.EndCap;
            path.StrokeDashCap = this.DashCap;
            path.StrokeMiterLimit = this.MiterLimit;

            DoubleCollection arr = isVertical ? this.ActualVerticalDashArray : this.ActualHorizontalDashArray;

            if (arr != null)
            {
                // Each path gets its own copy of the dash array. The default pattern is one shared
                // instance, and the same collection is handed to every line.
                path.StrokeDashArray = ShapeUtil.Duplicate(arr);
            }
            else
            {
                path.StrokeDashArray = null;
            }

            return new Tuple<Path, int>(path, lineCount);
        }

		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			base.RenderFrame(frame, view);
            Pool<Path> linePool = this.ValueLayerView.LinePool;
			ValueLayerFrame f = (ValueLayerFrame)frame;
			// Each entry i describes one prepared position, and each entry can yield up to two
			// paths.
			int annotationCount = f.LineHeights.Count;
			int lineCount = 0;

			double xmin = view.Viewport.Left;
			double xmax = view.Viewport.Right;
			double ymin = view.Viewport.Top;
			double ymax = view.Viewport.Bottom;

			bool showVert = this.VerticalLineVisibility == Visibility.Visible;
			bool showHort = this.HorizontalLineVisibility == Visibility.Visible;

			// add the lines
			for (int i = 0; i < annotationCount; i++)
			{
				// LineHeights holds the pixel Y of a horizontal line and LineWidths the pixel X of
				// a vertical one, so xOrig is a Y coordinate and yOrig an X coordinate. Math.Floor
				// snaps each to a whole pixel, and NaN stays NaN, so the IsNaN checks below still
				// skip the axis that has no line.
				double xOrig = Math.Floor(f.LineHeights[i]);
				double yOrig = Math.Floor(f.LineWidths[i]);

				Path p = null;

				// An entry with a NaN X coordinate, or a hidden vertical line, produces no
				// vertical path.
				if (showVert && !double.IsNaN(yOrig))
				{
                    Tuple<Path, int> t = FetchPath(linePool, lineCount, i, f, true);
                    p = t.Item1;
                    lineCount = t.Item2;

					PathGeometry geometry = new PathGeometry();
					PathFigure figure = new PathFigure();
					figure.StartPoint = new Point(yOrig, ymin);

					LineSegment segment = new LineSegment();
					segment.Point = new Point(yOrig, ymax);
					figure.Segments.Add(segment);
					geometry.Figures.Add(figure);
					p.Data = geometry;
				}

				if (showHort && !double.IsNaN(xOrig))
				{
					Tuple<Path, int> t = FetchPath(linePool, lineCount, i, f, false);
					p = t.Item1;
					lineCount = t.Item2;

					PathGeometry geometry = new PathGeometry();
					PathFigure figure = new PathFigure();
					figure.StartPoint = new Point(xmin, xOrig);

					LineSegment segment = new LineSegment();
					segment.Point = new Point(xmax, xOrig);
					figure.Segments.Add(segment);
					geometry.Figures.Add(figure);
					p.Data = geometry;
				}
			}

			// Shrinking the pool to the number of paths used this frame drops lines left over from
			// a frame that drew more of them.
			linePool.Count = lineCount;

			// The axis update is forced while animating so that label positions follow the
			// interpolated frame.
			if (AnimationActive())
				UpdateAnnotations((ValueLayerFrame)this.TransitionFrame, true);
			else UpdateAnnotations((ValueLayerFrame)this.CurrentFrame, false);

		}

		/// <summary>
		/// Determines whether the value layer should render a prepare call when re-rendering.
		/// </summary>
		/// <returns>True</returns>
		protected override bool RequiresPrepare()
		{
			// Prepare must run on every render, because the marked values depend on the current
			// data and viewport.
			return true;
		}

		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case SeriesViewerPropertyName:
					// When the layer leaves its viewer, the frame's annotation data is cleared and
					// a forced update removes any axis labels already created. This runs only if
					// there were some.
					if (newValue == null && this._annotations != null && this._annotations.Count > 0)
					{
						ValueLayerFrame f;

						if (AnimationActive())
							f = (ValueLayerFrame)this.TransitionFrame;
						else f = (ValueLayerFrame)this.CurrentFrame;

						AxisAnnotationFrameManager.Clear(f);
						AxisAnnotationFrameManager.UpdateAnnoations(this, 
							f, 
							true, 
							this._annotations, 
							this._annotatedAxes, 
							true, 
							this.XAxisAnnotationInterpolatedValuePrecision, 
							this.YAxisAnnotationInterpolatedValuePrecision, 
							this.XAxisAnnotationFormatLabel, 
							this.YAxisAnnotationFormatLabel);
					}
					break;
				case HorizontalLineVisibilityPropertyName:
					this.RenderSeries(true);
					break;
				case VerticalLineVisibilityPropertyName:
					this.RenderSeries(true);
					break;
				case TargetSeriesPropertyName:
				case "Visibility":
				case XAxisAnnotationTextColorPropertyName:
				case XAxisAnnotationBackgroundPropertyName:
				case XAxisAnnotationBackgroundCornerRadiusPropertyName:
				case XAxisAnnotationOutlinePropertyName:
				case XAxisAnnotationPaddingPropertyName:
				case XAxisAnnotationStrokeThicknessPropertyName:
				case YAxisAnnotationTextColorPropertyName:
				case YAxisAnnotationBackgroundPropertyName:
				case YAxisAnnotationBackgroundCornerRadiusPropertyName:
				case YAxisAnnotationOutlinePropertyName:
				case YAxisAnnotationPaddingPropertyName:
				case YAxisAnnotationStrokeThicknessPropertyName:
				case IsAxisAnnotationEnabledPropertyName:
				case HorizontalLineStrokePropertyName:
				case VerticalLineStrokePropertyName:
				case UseInterpolationPropertyName:
					this.RenderSeries(true);
					break;
				case BrushPropertyName:
				// ValueMode shares this case because, without an explicit Brush, the mode decides
				// the layer colour.
				case ValueModePropertyName:
					// An explicit Brush always becomes the layer brush. Without one, each global
					// mode has a fixed colour. Other modes use the target series' brush, or null
					// with no target, in which case PrepareSeries falls back to each series' own
					// brush.
					if(Brush != null)
					{
						ActualValueLayerBrush = Brush;
					}
					else
					{
						switch(this.ValueMode)
						{
							case ValueLayerValueMode.GlobalAverage:
								ActualValueLayerBrush = Synetors.BrushUtil.FromArgb(255, 248, 173, 118);
								break;
							case ValueLayerValueMode.GlobalMinimum:
								ActualValueLayerBrush = Synetors.BrushUtil.FromArgb(255, 246, 93, 80);
								break;
							case ValueLayerValueMode.GlobalMaximum:
								ActualValueLayerBrush = Synetors.BrushUtil.FromArgb(255, 99, 208, 0);
								break;
							default:
								ActualValueLayerBrush = this.TargetSeries != null ? this.TargetSeries.ActualBrush : null;
								break;
						}
					}
					
					this.RenderSeries(true);
					break;
				case OverlayTextPropertyName:
				case OverlayTextVisiblePropertyName:
				case OverlayTextLocationPropertyName:
				case OverlayTextAnglePropertyName:
				case OverlayTextColorPropertyName:
				case OverlayTextColorMatchLayerPropertyName:
				case OverlayTextColorModePropertyName:
				case OverlayTextColorShiftPropertyName:
				case OverlayTextBackgroundPropertyName:
				case OverlayTextBackgroundMatchLayerPropertyName:
				case OverlayTextBackgroundModePropertyName:
				case OverlayTextBackgroundShiftPropertyName:
				case OverlayTextBorderMatchLayerPropertyName:
				case OverlayTextBorderModePropertyName:
				case OverlayTextBorderShiftPropertyName:
				case OverlayTextBorderColorPropertyName:
				case OverlayTextBorderRadiusPropertyName:
				case OverlayTextBorderThicknessPropertyName:
				case OverlayTextHorizontalMarginPropertyName:
				case OverlayTextHorizontalPaddingPropertyName:
				case OverlayTextVerticalPaddingPropertyName:
				case OverlayTextVerticalMarginPropertyName:
					this.RenderSeries(true);
					break;
				case OverlayTextFontFamilyPropertyName:
				case OverlayTextFontSizePropertyName:
				case OverlayTextFontStretchPropertyName:
				case OverlayTextFontWeightPropertyName:
				case OverlayTextFontStylePropertyName:
					// The cached font is rebuilt only when a font property changes. PrepareFont
					// supplies the default while no font has been set.
					this._OverlayTextStyle = OverlayTextUtil.ResolveFont(
						this.OverlayTextFontSize, 
						this.OverlayTextFontFamily, 
						this.OverlayTextFontWeight, 
						this.OverlayTextFontStyle, 
						this.OverlayTextFontStretch);
					this.RenderSeries(true);
					break;
			}
		}


		/// <summary>
		/// Clears the rendering of the series.
		/// </summary>
		/// <param name="wipeClean">Whether to fully clear all visuals.</param>
        /// <param name="view">The view against which to clear.</param>
		protected internal override void ClearRendering(bool wipeClean, SeriesView view)
		{
			base.ClearRendering(wipeClean, view);
			if (wipeClean)
			{
				AxisAnnotationFrameManager.Clear((ValueLayerFrame)this.CurrentFrame);
				// After the frame data is cleared, this update removes the existing axis labels.
				UpdateAnnotations((ValueLayerFrame)this.CurrentFrame, false);
			}
		}

		/// <summary>
		/// Creates a copy of this annotation layer.
		/// </summary>
		/// <returns>A copy of this annotation layer.</returns>
		protected override Series CreateCloneInstance()
		{
			return new ValueLayer();
		}

		/// <summary>
		/// Gets whether this layer is a value layer annotation.
		/// </summary>
		public override bool IsAnnotationValueLayer
		{
			get
			{
				return true;
			}
		}


		#endregion


		/// <summary>
		/// Initializes a new instance of the ValueLayer class.
		/// </summary>
		public ValueLayer()
		{
			// Previous, current and transition frames must all be ValueLayerFrame instances,
			// because prepare and render cast to that type.
			ValueLayerFrame f1 = new ValueLayerFrame();
			ValueLayerFrame f2 = new ValueLayerFrame();
			ValueLayerFrame f3 = new ValueLayerFrame();
			
			this.PreviousFrame = f1;
			this.CurrentFrame = f2;
			this.TransitionFrame = f3;
			
			this.DefaultStyleKey = typeof(ValueLayer);			
			// A default font is set up front so that measuring works before any font property
			// changes.
			this._OverlayTextStyle = OverlayTextUtil.GetDefaultOverlayTextFont();
		}

		protected override SeriesView CreateView()
		{
			return new ValueLayerView(this);
		}
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The typed view is kept for the overlay pools, line pool and brush-shift helpers used
			// during prepare and render.
			this.ValueLayerView = (ValueLayerView)view;
		}
		[TSSuppressSynthesizedInitializer]
		protected ValueLayerView ValueLayerView { get; set; }
	}
}
