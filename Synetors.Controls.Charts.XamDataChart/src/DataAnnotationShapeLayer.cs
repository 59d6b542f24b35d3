using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines the base class for a notation layer for visualizing annotation shapes over a chart.
	/// </summary>
	public abstract class DataAnnotationShapeLayer : DataAnnotationAxisLayer
	{
		#region Temporary overrides

		/// <summary>
		/// Filled shapes get the outline as stroke and a translucent fill. Unfilled ones stroke
		/// with the fill brush.
		/// </summary>
		internal virtual bool ShapeAnnotationIsFilled	// Overridden in derived
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region Dependency Properties

		#region Property Names
		internal const string AnnotationShapeVisiblePropertyName = "AnnotationShapeVisible";
		internal const string ItemsUseWorldCoordinatesPropertyName = "ItemsUseWorldCoordinates";
		internal const string OverlayTextLocationPropertyName = "OverlayTextLocation";
		internal const string OverlayTextHorizontalMarginPropertyName = "OverlayTextHorizontalMargin";
		internal const string OverlayTextVerticalMarginPropertyName = "OverlayTextVerticalMargin";
		internal const string OverlayTextHorizontalPaddingPropertyName = "OverlayTextHorizontalPadding";
		internal const string OverlayTextVerticalPaddingPropertyName = "OverlayTextVerticalPadding";
		internal const string OverlayTextAnglePropertyName = "OverlayTextAngle";
		internal const string OverlayTextColorPropertyName = "OverlayTextColor";
		internal const string OverlayTextBackgroundPropertyName = "OverlayTextBackground";
		internal const string OverlayTextBorderColorPropertyName = "OverlayTextBorderColor";
		internal const string OverlayTextBorderRadiusPropertyName = "OverlayTextBorderRadius";
		internal const string OverlayTextBorderThicknessPropertyName = "OverlayTextBorderThickness";
		internal const string OverlayTextVisiblePropertyName = "OverlayTextVisible";
		internal const string OverlayTextMemberPathPropertyName = "OverlayTextMemberPath";
		internal const string OverlayTextPropertyName = "OverlayText";
		internal const string OverlayTextColorShiftPropertyName = "OverlayTextColorShift";
		internal const string OverlayTextColorModePropertyName = "OverlayTextColorMode";
		internal const string OverlayTextColorMatchLayerPropertyName = "OverlayTextColorMatchLayer";
		internal const string OverlayTextBackgroundShiftPropertyName = "OverlayTextBackgroundShift";
		internal const string OverlayTextBackgroundModePropertyName = "OverlayTextBackgroundMode";
		internal const string OverlayTextBackgroundMatchLayerPropertyName = "OverlayTextBackgroundMatchLayer";
		internal const string OverlayTextBorderShiftPropertyName = "OverlayTextBorderShift";
		internal const string OverlayTextBorderModePropertyName = "OverlayTextBorderMode";
		internal const string OverlayTextBorderMatchLayerPropertyName = "OverlayTextBorderMatchLayer";
		internal const string OverlayTextFontFamilyPropertyName = "OverlayTextFontFamily";
		internal const string OverlayTextFontSizePropertyName = "OverlayTextFontSize";
		internal const string OverlayTextFontStretchPropertyName = "OverlayTextFontStretch";
		internal const string OverlayTextFontStylePropertyName = "OverlayTextFontStyle";
		internal const string OverlayTextFontWeightPropertyName = "OverlayTextFontWeight";
		#endregion

		/// <summary>
		/// Identifies the <see cref="AnnotationShapeVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationShapeVisibleProperty = DependencyProperty.Register("AnnotationShapeVisible", typeof(bool), typeof(DataAnnotationShapeLayer), new PropertyMetadata(true, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("AnnotationShapeVisible", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="ItemsUseWorldCoordinates"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemsUseWorldCoordinatesProperty = DependencyProperty.Register("ItemsUseWorldCoordinates", typeof(bool), typeof(DataAnnotationShapeLayer), new PropertyMetadata(false, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("ItemsUseWorldCoordinates", e.OldValue, e.NewValue)));
		
		/// <summary>
		/// Identifies the <see cref="OverlayTextLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextLocationProperty = DependencyProperty.Register("OverlayTextLocation", typeof(OverlayTextLocation), typeof(DataAnnotationShapeLayer), new PropertyMetadata(OverlayTextLocation.Auto, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextLocation", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextHorizontalMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextHorizontalMarginProperty = DependencyProperty.Register("OverlayTextHorizontalMargin", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextHorizontalMargin", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextVerticalMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVerticalMarginProperty = DependencyProperty.Register("OverlayTextVerticalMargin", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextVerticalMargin", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextHorizontalPadding"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextHorizontalPaddingProperty = DependencyProperty.Register("OverlayTextHorizontalPadding", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextHorizontalPadding", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextVerticalPadding"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVerticalPaddingProperty = DependencyProperty.Register("OverlayTextVerticalPadding", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextVerticalPadding", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextAngle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextAngleProperty = DependencyProperty.Register("OverlayTextAngle", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextAngle", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorProperty = DependencyProperty.Register("OverlayTextColor", typeof(Brush), typeof(DataAnnotationShapeLayer), new PropertyMetadata(null, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextColor", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundProperty = DependencyProperty.Register("OverlayTextBackground", typeof(Brush), typeof(DataAnnotationShapeLayer), new PropertyMetadata(null, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBackground", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderColorProperty = DependencyProperty.Register("OverlayTextBorderColor", typeof(Brush), typeof(DataAnnotationShapeLayer), new PropertyMetadata(null, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBorderColor", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderRadiusProperty = DependencyProperty.Register("OverlayTextBorderRadius", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBorderRadius", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderThicknessProperty = DependencyProperty.Register("OverlayTextBorderThickness", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(1.0, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBorderThickness", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextVisibleProperty = DependencyProperty.Register("OverlayTextVisible", typeof(bool), typeof(DataAnnotationShapeLayer), new PropertyMetadata(true, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextVisible", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextMemberPath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextMemberPathProperty = DependencyProperty.Register("OverlayTextMemberPath", typeof(string), typeof(DataAnnotationShapeLayer), new PropertyMetadata(null, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextMemberPath", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextProperty = DependencyProperty.Register("OverlayText", typeof(string), typeof(DataAnnotationShapeLayer), new PropertyMetadata(null, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayText", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextColorShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorShiftProperty = DependencyProperty.Register("OverlayTextColorShift", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextColorShift", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextColorMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorModeProperty = DependencyProperty.Register("OverlayTextColorMode", typeof(AnnotationAppearanceMode), typeof(DataAnnotationShapeLayer), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextColorMode", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextColorMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextColorMatchLayerProperty = DependencyProperty.Register("OverlayTextColorMatchLayer", typeof(bool), typeof(DataAnnotationShapeLayer), new PropertyMetadata(true, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextColorMatchLayer", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBackgroundShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundShiftProperty = DependencyProperty.Register("OverlayTextBackgroundShift", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBackgroundShift", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBackgroundMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundModeProperty = DependencyProperty.Register("OverlayTextBackgroundMode", typeof(AnnotationAppearanceMode), typeof(DataAnnotationShapeLayer), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBackgroundMode", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBackgroundMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBackgroundMatchLayerProperty = DependencyProperty.Register("OverlayTextBackgroundMatchLayer", typeof(bool), typeof(DataAnnotationShapeLayer), new PropertyMetadata(false, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBackgroundMatchLayer", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderShiftProperty = DependencyProperty.Register("OverlayTextBorderShift", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(double.NaN, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBorderShift", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderModeProperty = DependencyProperty.Register("OverlayTextBorderMode", typeof(AnnotationAppearanceMode), typeof(DataAnnotationShapeLayer), new PropertyMetadata(AnnotationAppearanceMode.Auto, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBorderMode", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextBorderMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextBorderMatchLayerProperty = DependencyProperty.Register("OverlayTextBorderMatchLayer", typeof(bool), typeof(DataAnnotationShapeLayer), new PropertyMetadata(false, (sender, e) => ((DataAnnotationShapeLayer)sender).RaisePropertyChanged("OverlayTextBorderMatchLayer", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontFamilyProperty = DependencyProperty.Register("OverlayTextFontFamily", typeof(FontFamily), typeof(DataAnnotationShapeLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontFamily, (s, e) => ((DataAnnotationShapeLayer)s).RaisePropertyChanged("OverlayTextFontFamily", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontSizeProperty = DependencyProperty.Register("OverlayTextFontSize", typeof(double), typeof(DataAnnotationShapeLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontSize, (s, e) => ((DataAnnotationShapeLayer)s).RaisePropertyChanged("OverlayTextFontSize", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontStretchProperty = DependencyProperty.Register("OverlayTextFontStretch", typeof(FontStretch), typeof(DataAnnotationShapeLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontStretch, (s, e) => ((DataAnnotationShapeLayer)s).RaisePropertyChanged("OverlayTextFontStretch", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontStyleProperty = DependencyProperty.Register("OverlayTextFontStyle", typeof(FontStyle), typeof(DataAnnotationShapeLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontStyle, (s, e) => ((DataAnnotationShapeLayer)s).RaisePropertyChanged("OverlayTextFontStyle", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the <see cref="OverlayTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OverlayTextFontWeightProperty = DependencyProperty.Register("OverlayTextFontWeight", typeof(FontWeight), typeof(DataAnnotationShapeLayer), new PropertyMetadata(Defaults.DataAnnotationOverlayFontWeight, (s, e) => ((DataAnnotationShapeLayer)s).RaisePropertyChanged("OverlayTextFontWeight", e.OldValue, e.NewValue)));


		#endregion 
		#region Events

		/// <summary>
		/// An event that is raised for each annotation label before it is prepared for rendering.
		/// </summary>
		public event OverlayTextUpdatingEventHandler StylingOverlayText;

		/// <summary>
		/// An event that is raised for each annotation shape before it is prepared for rendering.
		/// </summary>
		public event DataAnnotationShapeStyleEventHandler StylingShapeAnnotation;

		/// <summary>
		/// An event that is raised for each annotation data before it is prepared for rendering.
		/// </summary>
		public event DataAnnotationLabelStyleEventHandler StylingAxisAnnotation;

		#endregion
		#region Properties

		#region AnnotationShapeVisible Property
		/// <summary>
		/// Gets/sets whether annotation shapes are shown. If false then annotation shapes will remain hidden.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool AnnotationShapeVisible
		{
			get
			{
				return (bool)this.GetValue(DataAnnotationShapeLayer.AnnotationShapeVisibleProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.AnnotationShapeVisibleProperty, value);
			}
		}
		#endregion
		#region ItemsUseWorldCoordinates Property
		/// <summary>
		/// Gets/sets whether annotation coordinates will use the world rect instead of the actual coordinates. This makes it easier to extend shapes to the edges of the layer.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool ItemsUseWorldCoordinates
		{
			get
			{
				return (bool)this.GetValue(DataAnnotationShapeLayer.ItemsUseWorldCoordinatesProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.ItemsUseWorldCoordinatesProperty, value);
			}
		}
		#endregion
		#region OverlayTextLocation Property
		/// <summary>
		/// Gets/sets the location relative to the overlay ellipse where text will be placed.
		/// </summary>
		[WidgetDefaultString("auto")]
		public OverlayTextLocation OverlayTextLocation
		{
			get
			{
				return (OverlayTextLocation)this.GetValue(DataAnnotationShapeLayer.OverlayTextLocationProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextLocationProperty, value);
			}
		}
		#endregion
		#region OverlayTextHorizontalMargin Property
		/// <summary>
		/// Gets/sets the configured horizontal margin, in the native units of the chart.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextHorizontalMargin
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextHorizontalMarginProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextHorizontalMarginProperty, value);
			}
		}
		#endregion
		#region OverlayTextVerticalMargin Property
		/// <summary>
		/// Gets/sets the configured vertical margin, in the native units of the chart.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextVerticalMargin
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextVerticalMarginProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextVerticalMarginProperty, value);
			}
		}
		#endregion
		#region OverlayTextHorizontalPadding Property
		/// <summary>
		/// Gets/sets the configured horizontal padding, in the native units of the chart.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextHorizontalPadding
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextHorizontalPaddingProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextHorizontalPaddingProperty, value);
			}
		}
		#endregion
		#region OverlayTextVerticalPadding Property
		/// <summary>
		/// Gets/sets the configured vertical padding, in the native units of the chart.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextVerticalPadding
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextVerticalPaddingProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextVerticalPaddingProperty, value);
			}
		}
		#endregion
		#region OverlayTextAngle Property
		/// <summary>
		/// Gets/sets the angle of the overlay text, perpendicular to the screen.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The property's default value is NaN which means the angle will be acquired from the layer or from the Chart.
		/// </para>
		/// </remarks>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextAngle
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextAngleProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextAngleProperty, value);
			}
		}
		#endregion
		#region OverlayTextColor Property
		/// <summary>
		/// Gets/sets the text color of the overlay label.
		/// </summary>
		public Brush OverlayTextColor
		{
			get
			{
				return (Brush)this.GetValue(DataAnnotationShapeLayer.OverlayTextColorProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextColorProperty, value);
			}
		}
		#endregion
		#region OverlayTextBackground Property
		/// <summary>
		/// Gets/sets the rectangle background color of the overlay label.
		/// </summary>
		public Brush OverlayTextBackground
		{
			get
			{
				return (Brush)this.GetValue(DataAnnotationShapeLayer.OverlayTextBackgroundProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBackgroundProperty, value);
			}
		}
		#endregion
		#region OverlayTextBorderColor Property
		/// <summary>
		/// Gets/sets the border outline color of the overlay label.
		/// </summary>
		public Brush OverlayTextBorderColor
		{
			get
			{
				return (Brush)this.GetValue(DataAnnotationShapeLayer.OverlayTextBorderColorProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBorderColorProperty, value);
			}
		}
		#endregion
		#region OverlayTextBorderRadius Property
		/// <summary>
		/// Gets/sets the border outline curvature radius of the overlay label.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextBorderRadius
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextBorderRadiusProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBorderRadiusProperty, value);
			}
		}
		#endregion
		#region OverlayTextBorderThickness Property
		/// <summary>
		/// Gets/sets the border outline thickness of the overlay label.
		/// </summary>
		[WidgetDefaultNumber(1.0)]
		public double OverlayTextBorderThickness
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextBorderThicknessProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBorderThicknessProperty, value);
			}
		}
		#endregion
		#region OverlayTextVisible Property
		/// <summary>
		/// Gets/sets whether the overlay is visible. If false then the overlay will remain hidden.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool OverlayTextVisible
		{
			get
			{
				return (bool)this.GetValue(DataAnnotationShapeLayer.OverlayTextVisibleProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextVisibleProperty, value);
			}
		}
		#endregion
		#region OverlayTextMemberPath Property
		/// <summary>
		/// Gets/sets the path to the member behind the item in the ItemsSource used to generate item from. This value will be ignored if ItemsSource is null.
		/// </summary>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string OverlayTextMemberPath
		{
			get
			{
				return (string)this.GetValue(DataAnnotationShapeLayer.OverlayTextMemberPathProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Only null or empty paths are rejected; any other string is passed on for registration.
		/// </summary>
		internal bool IsValidMemberPath(string memberPath)
		{
			return !string.IsNullOrEmpty(memberPath);
		}

		/// <summary>
		/// Registers column based on <see cref="OverlayTextMemberPath"/>.
		/// </summary>
		/// <param name="memberPath"><see cref="OverlayTextMemberPath"/> which will be registered.</param>
		/// <returns>Column registered by member path given.</returns>
		protected override IFastItemColumn<double> RegisterDoubleColumn(string memberPath)
		{
			// Without an items source or with an empty path no column is registered, and null
			// means no column.
			if (this.FastItemsSource == null)
			{
				return null;
			}
			if (!this.IsValidMemberPath(memberPath))
			{
				return null;
			}
			return base.RegisterDoubleColumn(memberPath);
		}

		/// <summary>
		/// Registers column based on <see cref="OverlayTextMemberPath"/>.
		/// </summary>
		/// <param name="memberPath"><see cref="OverlayTextMemberPath"/> which will be registered.</param>
		/// <returns>Column registered by member path given.</returns>
		protected override IFastItemColumn<object> RegisterObjectColumn(string memberPath)
		{
			if (this.FastItemsSource == null)
			{
				return null;
			}
			if (!this.IsValidMemberPath(memberPath))
			{
				return null;
			}
			return base.RegisterObjectColumn(memberPath);
		}

		internal void DeregisterColumn(IFastItemColumnPropertyName column)
		{
			if (this.FastItemsSource != null)
			{
				this.FastItemsSource.DeregisterColumn( column );
			}
		}
		#endregion
		#region OverlayText Property
		/// <summary>
		/// Gets/sets the source to the member behind the item in the ItemsSource used to display as the overlay text. This value will be ignored if ItemsSource is null.
		/// </summary>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string OverlayText
		{
			get
			{
				return (string)this.GetValue(DataAnnotationShapeLayer.OverlayTextProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextProperty, value);
			}
		}
		#endregion
		#region OverlayTextColorShift Property
		/// <summary>
		/// Gets/sets the amount to shift color, relative to the layer's stroke color.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextColorShift
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextColorShiftProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextColorShiftProperty, value);
			}
		}
		#endregion
		#region OverlayTextColorMode Property
		/// <summary>
		/// Gets/sets the method by which color is shifted for annotation text.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode OverlayTextColorMode
		{
			get
			{
				return (AnnotationAppearanceMode)this.GetValue(DataAnnotationShapeLayer.OverlayTextColorModeProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextColorModeProperty, value);
			}
		}
		#endregion
		#region OverlayTextColorMatchLayer Property

		/// <summary>
		/// Gets/sets whether the text color matches the layer color.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This is processed before shifting of colors.
		/// </para>
		/// <para>
		/// The text color and layer color remain as separate brushes, but this property allows for easily toggling the text between using its own <see cref="OverlayTextColor"/> or using the layer's color.
		/// </para>
		/// </remarks>
		[WidgetDefaultBoolean(true)]
		public bool OverlayTextColorMatchLayer
		{
			get
			{
				return (bool)this.GetValue(DataAnnotationShapeLayer.OverlayTextColorMatchLayerProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextColorMatchLayerProperty, value);
			}
		}
		#endregion
		#region OverlayTextBackgroundShift Property
		/// <summary>
		/// Gets/sets the amount to shift color for the background of the overlay text.
		/// from the value set for <see cref="OverlayTextColorShift"/>.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextBackgroundShift
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextBackgroundShiftProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBackgroundShiftProperty, value);
			}
		}
		#endregion
		#region OverlayTextBackgroundMode Property
		/// <summary>
		/// Gets/sets the method by which color is shifted for the background of the overlay text.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode OverlayTextBackgroundMode
		{
			get
			{
				return (AnnotationAppearanceMode)this.GetValue(DataAnnotationShapeLayer.OverlayTextBackgroundModeProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBackgroundModeProperty, value);
			}
		}
		#endregion
		#region OverlayTextBackgroundMatchLayer Property

		/// <summary>
		/// Gets/sets whether the background color matches the layer color.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This is processed before shifting of colors.
		/// </para>
		/// <para>
		/// The background color and layer color remain as separate brushes, but this property allows for easily toggling the background between using its own <see cref="OverlayTextBackground"/> or using the layer's color.
		/// </para>
		/// </remarks>
		[WidgetDefaultBoolean(false)]
		public bool OverlayTextBackgroundMatchLayer
		{
			get
			{
				return (bool)this.GetValue(DataAnnotationShapeLayer.OverlayTextBackgroundMatchLayerProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBackgroundMatchLayerProperty, value);
			}
		}
		#endregion
		#region OverlayTextBorderShift Property
		/// <summary>
		/// Gets/sets the amount to shift color for the border of the overlay text.
		/// from the value set for <see cref="OverlayTextColorShift"/>.
		/// </summary>
		[WidgetDefaultNumber(Double.NaN)]
		public double OverlayTextBorderShift
		{
			get
			{
				return (double)this.GetValue(DataAnnotationShapeLayer.OverlayTextBorderShiftProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBorderShiftProperty, value);
			}
		}
		#endregion
		#region OverlayTextBorderMode Property
		/// <summary>
		/// Gets/sets the method by which color is shifted for the border of the overlay text.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode OverlayTextBorderMode
		{
			get
			{
				return (AnnotationAppearanceMode)this.GetValue(DataAnnotationShapeLayer.OverlayTextBorderModeProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBorderModeProperty, value);
			}
		}
		#endregion
		#region OverlayTextBorderMatchLayer Property

		/// <summary>
		/// Gets/sets whether the border color matches the layer color.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This is processed before shifting of colors.
		/// </para>
		/// <para>
		/// The border color and layer color remain as separate brushes, but this property allows for easily toggling the border between using its own <see cref="OverlayTextBorderColor"/> or using the layer's color.
		/// </para>
		/// </remarks>
		[WidgetDefaultBoolean(false)]
		public bool OverlayTextBorderMatchLayer
		{
			get
			{
				return (bool)this.GetValue(DataAnnotationShapeLayer.OverlayTextBorderMatchLayerProperty);
			}
			set
			{
				this.SetValue(DataAnnotationShapeLayer.OverlayTextBorderMatchLayerProperty, value);
			}
		}
		#endregion
		#region OverlayTextFontFamily Property
		/// <summary>
		/// Gets/sets the font family for the label
		/// </summary>
		public FontFamily OverlayTextFontFamily
		{
			get
			{
				return (FontFamily)this.GetValue(OverlayTextFontFamilyProperty);
			}
			set
			{
				this.SetValue(OverlayTextFontFamilyProperty, value);
			}
		}
		#endregion
		#region OverlayTextFontSize Property

		/// <summary>
		/// Gets/sets the font size between any labels displayed.
		/// </summary>
		public double OverlayTextFontSize
		{
			get
			{
				return (double)this.GetValue(OverlayTextFontSizeProperty);
			}
			set
			{
				this.SetValue(OverlayTextFontSizeProperty, value);
			}
		}
		#endregion
		#region OverlayTextFontStretch Property

		/// <summary>
		/// Gets/sets the font stretch between any labels displayed.
		/// </summary>
		public FontStretch OverlayTextFontStretch
		{
			get
			{
				return (FontStretch)this.GetValue(OverlayTextFontStretchProperty);
			}
			set
			{
				this.SetValue(OverlayTextFontStretchProperty, value);
			}
		}
		#endregion
		#region OverlayTextFontStyle Property
		/// <summary>
		/// Gets/sets the style for the font between any labels displayed.
		/// </summary>
		public FontStyle OverlayTextFontStyle
		{
			get
			{
				return (FontStyle)this.GetValue(OverlayTextFontStyleProperty);
			}
			set
			{
				this.SetValue(OverlayTextFontStyleProperty, value);
			}
		}
		#endregion
		#region OverlayTextFontWeight Property
		/// <summary>
		/// Gets/sets the font weight displayed.
		/// </summary>
		public FontWeight OverlayTextFontWeight
		{
			get
			{
				return (FontWeight)this.GetValue(OverlayTextFontWeightProperty);
			}
			set
			{
				this.SetValue(OverlayTextFontWeightProperty, value);
			}
		}
		#endregion
		#region Internal Properties
		#region OverlayTextColumn
		/// <summary>
		/// The column where text content has been applied, or null if no column is supplied.
		/// </summary>
		IFastItemColumn<object> _OverlayTextColumn = null;
        internal const string OverlayTextColumnPropertyName = "OverlayTextColumn";
		/// <summary>
		/// The column where text content has been applied, or null if no column is supplied.
		/// </summary>
		protected internal IFastItemColumn<object> OverlayTextColumn
		{
			get
			{
				return _OverlayTextColumn;
			}
			set 
			{
				// The change notification fires only when a different column is assigned, and
				// PropertyUpdatedOverride then marks annotations dirty.
				if (_OverlayTextColumn != value)
				{
					IFastItemColumn<object> oldValue = _OverlayTextColumn;
					_OverlayTextColumn = value;
					this.RaisePropertyChanged("OverlayTextColumn", oldValue, _OverlayTextColumn);
				}
			}
		}
		#endregion
		#region OverlayTextStyle
		/// <summary>
		/// The font being applied to the overlay text.
		/// </summary>
		FontInfo _OverlayTextStyle;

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
		#endregion
		#region UserAnnotation
		[Weak]
		internal UserBaseAnnotation UserAnnotation { get; set; }
		#endregion
		#endregion
		#endregion

		#region Members
		private List<Axis> _annotatedAxes = null;
		private Dictionary<Axis, Pool<AxisAnnotation>> _annotations = null;
		internal List<DataAnnotationItem> _dataAnnotations = new List<DataAnnotationItem>();

		private DoubleCollection _defaultDashPattern = null;

		#region Internal Members

		private int PrepareSeriesCount = 0;

		internal Axis XAxis;
		internal Axis YAxis;
		internal ScalerParams XParams;
		internal ScalerParams YParams;
		#endregion
		#endregion

		#region Methods

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="DataAnnotationShapeLayer"/> class.
		/// </summary>
		public DataAnnotationShapeLayer()
		{
			// Three separate frames are needed so previous, current and transition states never
			// share lists during animation.
			DataAnnotationShapeLayerFrame d1 = new DataAnnotationShapeLayerFrame();
			DataAnnotationShapeLayerFrame d2 = new DataAnnotationShapeLayerFrame();
			DataAnnotationShapeLayerFrame d3 = new DataAnnotationShapeLayerFrame();
			this.PreviousFrame = d1;
			this.CurrentFrame = d2;
			this.TransitionFrame = d3;

			this.DefaultStyleKey = typeof(DataAnnotationShapeLayer);
		}
		#endregion
		#region CreateView
		/// <summary>
		/// Creates the view for this layer.
		/// </summary>
		/// <returns>A view for the layer.</returns>
		protected override SeriesView CreateView()
		{
			return new DataAnnotationShapeLayerView(this);
		}
		#endregion
		#region OnViewCreated
		/// <summary>
		/// Called when the view for this series is created. Overridden by derived classes.
		/// </summary>
		/// <param name="view">The newly created view.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.DataAnnotationView = (DataAnnotationShapeLayerView)view;
		}
		#endregion

		#region DataAnnotationView
		/// <summary>
		/// Gets the view for this dataAnnotation layer.
		/// </summary>
		[TSSuppressSynthesizedInitializer]
		protected DataAnnotationShapeLayerView DataAnnotationView
		{
			get;
			set;
		}
		#endregion

		#region PropertyUpdatedOverride
		/// <summary>
		/// Called when a property of the layer has been updated.
		/// </summary>
		/// <param name="sender">The source of the change.</param>
		/// <param name="propertyName">The name of the updated property.</param>
		/// <param name="oldValue">The previous value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// CrosshairPoint changes return before the base class sees them, so pointer movement
			// never triggers the handling below.
			if (propertyName == "CrosshairPoint")
			{
				return;
			}
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case SeriesViewerPropertyName:
					// When the layer leaves its viewer, the active frame is cleared and
					// annotations are forced to update, so existing axis annotations are taken
					// down.
					if (newValue == null && _annotations != null && _annotations.Count > 0)
					{
						DataAnnotationShapeLayerFrame frame;
						if (AnimationActive())
						{
							frame = (DataAnnotationShapeLayerFrame)this.TransitionFrame;
						}
						else
						{
							frame = (DataAnnotationShapeLayerFrame)this.CurrentFrame;
						}
						frame.Clear();
						UpdateAnnotationOn(frame, true, true);
					}
					break;
				case AnnotationShapeVisiblePropertyName:
				case AreaFillOpacityPropertyName:
					this.RenderSeries(true);
					break;
				case ItemsUseWorldCoordinatesPropertyName:
				case OverlayTextColumnPropertyName:
				case OverlayTextVisiblePropertyName:
				case OverlayTextLocationPropertyName:
				case OverlayTextAnglePropertyName:
				case OverlayTextColorMatchLayerPropertyName:
				case OverlayTextColorModePropertyName:
				case OverlayTextColorShiftPropertyName:
				case OverlayTextColorPropertyName:
				case OverlayTextBackgroundMatchLayerPropertyName:
				case OverlayTextBackgroundModePropertyName:
				case OverlayTextBackgroundShiftPropertyName:
				case OverlayTextBackgroundPropertyName:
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
					this.DirtyAnnotation();
					break;
				// The source change must run first so the text column is registered before
				// annotations are generated from the new source.
				case FastItemsSourcePropertyName:
					this.OnItemsSourceChanged(oldValue, newValue);
					this.GenerateAnnotations();
					this.DirtyAnnotation();
					break;
				case OverlayTextFontFamilyPropertyName:
				case OverlayTextFontSizePropertyName:
				case OverlayTextFontStretchPropertyName:
				case OverlayTextFontWeightPropertyName:
				case OverlayTextFontStylePropertyName:
					// The font is resolved when any font property changes, and the cached style is
					// what PrepareSeries renders with.
					_OverlayTextStyle = OverlayTextUtil.ResolveFont(this.OverlayTextFontSize, this.OverlayTextFontFamily, this.OverlayTextFontWeight, this.OverlayTextFontStyle, this.OverlayTextFontStretch);
					this.DirtyAnnotation();
					break;
				case OverlayTextPropertyName:
				case OverlayTextMemberPathPropertyName:
					// Both properties re-register the column from OverlayTextMemberPath. The old
					// column is released first so it is not left registered.
					if (this.FastItemsSource != null)
					{
						this.FastItemsSource.DeregisterColumn((IFastItemColumnPropertyName)this.OverlayTextColumn);
						this.OverlayTextColumn = this.RegisterObjectColumn(this.OverlayTextMemberPath);
					}
					break;
			}
		}
		#endregion
		#region OnItemsSourceChanged
		/// <summary>
		/// Called when the items source of the layer has changed.
		/// </summary>
		/// <param name="oldValue">The previous items source.</param>
		/// <param name="newValue">The new items source.</param>
		protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
		{
			// Items cached for the old source are dropped, and the text column moves from the old
			// source to the new one.
			_dataAnnotations.Clear();
			if (oldValue is IFastItemsSource)
			{
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.OverlayTextColumn);
				this.OverlayTextColumn = null;
			}
			if (newValue is IFastItemsSource)
			{
				this.OverlayTextColumn = this.RegisterObjectColumn(this.OverlayTextMemberPath);
			}
		}
		#endregion
		#region DataUpdatedOverride
		/// <summary>
		/// Called when the data of the items source has been updated.
		/// </summary>
		/// <param name="action">The kind of change.</param>
		/// <param name="position">The index of the first changed item.</param>
		/// <param name="count">The number of changed items.</param>
		/// <param name="propertyName">The name of the changed property.</param>
		protected override void DataUpdatedOverride(FastItemsSourceEventAction action, int position, int count, string propertyName)
		{
			// The base class handles the data change first. Every change kind ends in a full
			// re-render below.
			base.DataUpdatedOverride(action, position, count, propertyName);
			switch (action)
			{
				case FastItemsSourceEventAction.Change:
					this.GenerateAnnotationShape(position);
					break;
				case FastItemsSourceEventAction.Insert:
					// Inserted items are added to the cache at positions inside it or at its end.
					// Items further past the end are left for the next full generation.
					for (int i = position; i < position + count; i++)
					{
						if (_dataAnnotations.Count >= i)
						{
							var dataAnnotation = new DataAnnotationItem();
							_dataAnnotations.Insert(i, dataAnnotation);
							this.GenerateAnnotationShape(i);
						}
					}
					break;
				case FastItemsSourceEventAction.Remove:
					// Removal drops the cached items in the same range as the source.
					_dataAnnotations.RemoveRange(position, count);
					break;
				case FastItemsSourceEventAction.Replace:
					for (int i = position; i < position + count; i++)
					{
						this.GenerateAnnotationShape(i);
					}
					break;
				case FastItemsSourceEventAction.Reset:
					this.GenerateAnnotations();
					break;
			}
			this.RenderSeries(true);
		}
		#endregion

		#region OnInitDefaults
		/// <summary>
		/// The three thickness values are set together so the cached and actual thickness agree
		/// before the first render.
		/// </summary>
		internal virtual void OnInitDefaults()
		{
			Thickness = Defaults.DataAnnotationShapeThickness;
			CachedActualThickness = Defaults.DataAnnotationShapeThickness;
			ActualThickness = Defaults.DataAnnotationShapeThickness;
			AreaFillOpacity = Defaults.DataAnnotationShapeFillOpacity;
			AnnotationBorderThickness = Defaults.DataAnnotationLabelThickness;
			_OverlayTextStyle = OverlayTextUtil.GetDefaultOverlayTextFont();
		}
		#endregion

		#region OnBeforeContentRefresh
		/// <summary>
		/// Method which is called before the content of the control or layer will be refreshed to update the resolvedbounds used when rendering.
		/// </summary>
		protected internal override void OnBeforeContentRefresh()
		{
			base.OnBeforeContentRefresh();
			// The refresh work is skipped unless content is dirty or an animation is running.
			if (!this.ContentInfo.IsDirty && 
				!this.AnimationActive())
			{
				return;
			}
			if (this._dataAnnotationDirty)
			{
				// The dirty flag is cleared before regenerating, so a change raised during
				// generation marks the layer dirty again.
				_dataAnnotationDirty = false;
				GenerateAnnotations();
			}
			// During animation the transition frame is the one drawn, so annotations are updated
			// on it instead of the current frame.
			if (AnimationActive())
			{
				UpdateAnnotations((DataAnnotationShapeLayerFrame)this.TransitionFrame, false);
			}
			else
			{
				UpdateAnnotations((DataAnnotationShapeLayerFrame)this.CurrentFrame, false);
			}
		}
		#endregion
		#region (GenerateAnnotations)
		/// <summary>
		/// Method which is called before a content refresh so that annotations can be updated when they are dirty.
		/// </summary>
		protected virtual void GenerateAnnotations()
		{
			// Always generate data from the FastItemsSource, not any internal cache
			_dataAnnotations.Clear();
			// If there is no FastItemsSource, do nothing.
			if (this.FastItemsSource != null && this.FastItemsSource.Count != 0)
			{
				// Populate all data instances with shapes.
				for (int i = 0; i < this.FastItemsSource.Count; i++) 
				{
					// The item is added before GenerateAnnotationShape runs, because that method
					// addresses the item by index.
					var dataAnnotation = new DataAnnotationItem();
					_dataAnnotations.Add(dataAnnotation);

					GenerateAnnotationShape(i);
				}
			}
		}

		/// <summary>
		/// Method which is called before a content refresh so that annotations can be updated when they are dirty or if the data has changed.
		/// </summary>
		/// <param name="index">The index of the item to refresh.</param>
		protected virtual void GenerateAnnotationShape(int index)
		{
		}
		#endregion
		#region (UpdateAnnotations)
		/// <summary>
		/// Method which is called before a content refresh so that annotations can be updated when they are dirty.
		/// </summary>
		/// <param name="frame">The Frame which is being updated.</param>
		/// <param name="forceAxisUpdate">When true will update changes to annotations even when no axes have been modified.</param>
		protected void UpdateAnnotations(DataAnnotationShapeLayerFrame frame, bool forceAxisUpdate)
		{
			bool modified = false;
			// The axis annotation maps are created lazily. The first call reports them as modified
			// so every axis gets its annotations built.
			if (_annotations == null)
			{
				modified = true;
				_annotatedAxes = new List<Axis>();
				_annotations = new Dictionary<Axis, Pool<AxisAnnotation>>();
			}
			UpdateAnnotationOn(frame, modified, forceAxisUpdate);
		}
		#endregion
		#region (UpdateAnnotationOn)
		void UpdateAnnotationOn(DataAnnotationShapeLayerFrame frame, bool modified, bool forceAxisUpdate)
		{
			DataAnnotationShapeFrameManager.UpdateAnnotations(this, frame, modified, _annotations, _annotatedAxes, forceAxisUpdate, AnnotationValueMinPrecision, AnnotationValueMaxPrecision);
		}
		#endregion
		#region (PrepareFrame)
		/// <summary>
		/// Method called to prepare data ahead of rendering.
		/// </summary>
		/// <param name="frame">The Frame which is being updated.</param>
		/// <param name="view">The view which is representing the frame.</param>
		protected override void PrepareFrame(Frame frame, SeriesView view)
		{
			base.PrepareFrame(frame, view);
			var dataAnnotationFrame = (DataAnnotationShapeLayerFrame)frame;

			// Every prepare forces axis interpolation for each axis it handles.
			const bool forceAxisUpdate = true;
			// The frame and overlay text are cleared before any axis is prepared, because
			// PrepareSeries only appends.
			dataAnnotationFrame.Clear();
			this.DataAnnotationView.ClearOverlayText();

			this.PrepareSeriesCount = 0;

			// An explicit TargetAxis limits the layer to that one axis. Otherwise every chart axis
			// matching TargetMode is prepared into the same frame.
			if (this.TargetAxis != null)
			{
				if (IsAxisValid(this.TargetAxis))
				{
					this.PrepareSeries(this.TargetAxis, dataAnnotationFrame, forceAxisUpdate);
				}
			}
			else if (this.SeriesViewer is XamDataChart)
			{
				var axes = ((XamDataChart)this.SeriesViewer).GetAxesWith(this.TargetMode);
				foreach (var axis in axes)
				{
					this.PrepareSeries(axis, dataAnnotationFrame, forceAxisUpdate);
				}
			}
		}
		#endregion
		#region (ResolveOverlayTextAngle)
		/// <summary>
		/// Resolves the angle the overlay text should take.
		/// </summary>
		/// <returns>Angle, in degrees.</returns>
		protected virtual double ResolveOverlayTextAngle(Axis targetAxis)
		{
			// NaN means no explicit angle, and this layer then uses 0 degrees. Derived layers may
			// resolve it from the axis instead.
			if (!double.IsNaN(this.OverlayTextAngle))
			{
				return this.OverlayTextAngle;
			}
			return 0.0;
		}
		#endregion
		#region (PrepareSeries)
		private void PrepareSeries(Axis axis, DataAnnotationShapeLayerFrame f, bool useInterpolation)
		{
			if (f == null)
			{
				return;
			}

			if (axis == null)
			{
				return;
			}

			// Hook up axis references
			{
				// Axis references are cleared first. An early return then leaves them null, and
				// IsValidAnnotationAt reports false for every index.
				this.XAxis = null;
				this.YAxis = null;
				this.XParams = null;
				this.YParams = null;
				Rect vr = GetEffectiveViewport();
				Rect vrActual = SeriesViewer.ActualWindowRect;

				if (axis.IsVertical)
				{
					this.YAxis = axis;
					// A crossing axis set on the target axis takes precedence over searching the
					// chart's axes.
					if (this.YAxis.CrossingAxis != null)
					{
						this.XAxis = this.YAxis.CrossingAxis;
					}
					else
					{
						this.XAxis = this.GetOppositeAxis(axis);
					}

					this.IsTargetingHorizontalAxis = false;
				}
				else
				{
					this.XAxis = axis;
					if (this.XAxis.CrossingAxis != null)
					{
						this.YAxis = this.XAxis.CrossingAxis;
					}
					else
					{
						this.YAxis = this.GetOppositeAxis(axis);
					}

					this.IsTargetingHorizontalAxis = true;
				}
				// Without both axes nothing is prepared and the frame stays empty for this axis.
				if (this.XAxis == null)
				{
					return;
				}
				if (this.YAxis == null)
				{
					return;
				}
				// we need a pixel/world ratio for our data, so create some scaler params
				this.YParams = new ScalerParams(vrActual, this.YAxis.ViewportRect, this.YAxis.IsInverted);
				this.XParams = new ScalerParams(vrActual, this.XAxis.ViewportRect, this.XAxis.IsInverted);
				this.XParams.EffectiveViewportRect = vr;
				this.YParams.EffectiveViewportRect = vr;
			}

			// Resolve colors and thickness.
			double thickness = this.ActualThickness;

			// With no layer brush the shape falls back to opaque black, so later shifting and
			// opacity code never gets null.
			Brush brush = this.GetBrush();
			if (brush == null)
			{
				brush = BrushUtil.FromArgb(0xff, 0, 0, 0);
			}

			// The outline chosen here also sets the default label border and the text colour for
			// unfilled shapes.
			Brush outline = ShapeAnnotationIsFilled? this.GetOutline() : brush; // Only fill attribute can provide visible fill. Brush fill for non-filled shapes is always "transparent". In these cases the brush color would show up through the strokes.
			if (outline == null)
			{
				outline = BrushUtil.FromArgb(0xff, 0, 0, 0);
			}
			// Adjust colors for the default.
			brush = OverlayTextUtil.Shift(brush, this.ActualShiftAmount, this.ActualAppearanceMode);
			outline = OverlayTextUtil.Shift(outline, this.ActualShiftAmount, this.ActualAppearanceMode);

			// Start Setup of dataAnnotations
			bool vert = this.IsTargetingHorizontalAxis;

			// Items are rebuilt from the items source on every prepare, so per-item state from a
			// previous frame does not carry over.
			this.GenerateAnnotations();

			this.PrepareFont();
			var frameFont = this.OverlayTextStyle;
			bool doDataLabels = OverlayTextUtil.IsRenderable(frameFont, this.OverlayTextVisible);
			// Hidden location turns data labels off even when the font is renderable and
			// OverlayTextVisible is true.
			if (this.OverlayTextLocation == OverlayTextLocation.Hidden)
			{
				doDataLabels = false;
			}

			if (doDataLabels)
			{
				// The text and rect pools are sized to the item count because RenderFrame indexes
				// them with the same item index i.
				this.DataAnnotationView.OverlayTextPool.Count = this._dataAnnotations.Count;
				this.DataAnnotationView.OverlayRectPool.Count = this._dataAnnotations.Count;
			}

			// Update resolved properties
			for (int index = 0; index < _dataAnnotations.Count; index++)
			{
				var dataAnnotation = _dataAnnotations[index];
				dataAnnotation.DataIndex = index;
				// A brush, outline or thickness already set on the item, for example by
				// GenerateAnnotationShape, wins over the layer-wide value.
				dataAnnotation.ShapeBrush = dataAnnotation.ShapeBrush != null ? dataAnnotation.ShapeBrush : brush;
				dataAnnotation.ShapeOutline = dataAnnotation.ShapeOutline != null ? dataAnnotation.ShapeOutline : outline;

				if (ShapeAnnotationIsFilled)
				{
					// Fill opacity is applied to the resolved fill each prepare, whether the brush
					// came from the item or the layer.
					dataAnnotation.ShapeBrush = BrushUtil.ModifyOpacity(dataAnnotation.ShapeBrush, this.AreaFillOpacity);
				}

				dataAnnotation.ShapeThickness = !Double.IsNaN(dataAnnotation.ShapeThickness) ? dataAnnotation.ShapeThickness : thickness;
				// Bounds start inverted (top/left at MaxValue, bottom/right at MinValue) so the
				// first point sets them. A shape with no points keeps these inverted values.
				dataAnnotation.ShapeBoundsT = Double.MaxValue;
				dataAnnotation.ShapeBoundsL = Double.MaxValue;
				dataAnnotation.ShapeBoundsR = Double.MinValue;
				dataAnnotation.ShapeBoundsB = Double.MinValue;

				var geometry = new List<Point>();

				// Deal with the top and bottom of the windows.
				for (int j = 0; j < dataAnnotation.ShapePoints.Count; ++j)
				{
					DataAnnotationInfo annotation = dataAnnotation.ShapePoints[j];
					Point p = ScaleToPixel(annotation.ShapePoint);
					geometry.Add(p);
					// Bounds use the window-clipped point, so infinite coordinates give bounds at
					// the visible edge. The drawn geometry uses the unclipped point.
					Point pWindow = ScaleToPixel(annotation.ShapePoint, true);
					dataAnnotation.ShapeBoundsT = Math.Min(pWindow.Y, dataAnnotation.ShapeBoundsT);
					dataAnnotation.ShapeBoundsB = Math.Max(pWindow.Y, dataAnnotation.ShapeBoundsB);
					dataAnnotation.ShapeBoundsL = Math.Min(pWindow.X, dataAnnotation.ShapeBoundsL);
					dataAnnotation.ShapeBoundsR = Math.Max(pWindow.X, dataAnnotation.ShapeBoundsR);
				}

				List<DataAnnotationInfo> annotationsToStyle = new List<DataAnnotationInfo>();
				annotationsToStyle = new List<DataAnnotationInfo>();
				annotationsToStyle.AddRange(dataAnnotation.ShapePoints);
				annotationsToStyle.AddRange(dataAnnotation.LabelPoints);

				// Event customization of annotations
				if (this.StylingShapeAnnotation != null)
				{
					this.StylingShapeAnnotation(this, dataAnnotation);
				}

				// Each frame list gets exactly one entry per item, in item order. RenderFrame
				// reads all of them by the same index, so every branch must keep adding.
				f.ShapePositions.Add(geometry);
				f.ShapeClosed.Add(dataAnnotation.IsShapeClosed);
				f.ShapeBrushes.Add(dataAnnotation.ShapeBrush);
				f.ShapeOutlines.Add(dataAnnotation.ShapeOutline);
				f.ShapeThickness.Add(dataAnnotation.ShapeThickness);
				f.ShapeVisible.Add(this.AnnotationShapeVisible);

				Brush background = this.AnnotationBackground;
				if (background == null)
				{
					// A null background falls back either to the shifted layer fill or to the
					// default label background, depending on AnnotationBackgroundMatchLayer.
					background = this.AnnotationBackgroundMatchLayer ? brush : Defaults.DataAnnotationLabelBackground;
				}
				Brush border = this.AnnotationBorderColor;
				if (border == null)
				{
					border = this.AnnotationBorderMatchLayer ? outline : Defaults.DataAnnotationLabelBorderStroke;
				}
				// For filled shapes the outline carries the layer colour, because the fill is made
				// translucent. For unfilled shapes the brush does.
				Brush layerColorAnnotation = this.ShapeAnnotationIsFilled ? dataAnnotation.ShapeOutline : dataAnnotation.ShapeBrush;
				Brush textColor = this.AnnotationTextColor;
				if (textColor == null)
				{
					// With MatchLayer off and no explicit colour, textColor stays null until
					// GetForeground resolves it from the background.
					textColor = this.AnnotationTextColorMatchLayer ? layerColorAnnotation : this.AnnotationTextColor;
				}
				double border_thickness = OverlayTextUtil.ResolveValue(this.AnnotationBorderThickness, Defaults.DataAnnotationLabelBorderThickness);
				double border_radius = OverlayTextUtil.ResolveValue(this.AnnotationBorderRadius, Defaults.DataAnnotationLabelBorderRadius);

				foreach (DataAnnotationInfo annotation in annotationsToStyle)
				{
					// Per-annotation colours are filled in only where null, but the shift below
					// always runs. A colour set by the caller is shifted too.
					if (annotation.BorderColor == null)
					{
						annotation.BorderColor = border;
					}
					if (annotation.Background == null)
					{
						annotation.Background = background;
					}
					if (annotation.TextColor == null)
					{
						annotation.TextColor = textColor;
					}
					annotation.BorderColor = OverlayTextUtil.Shift(annotation.BorderColor,
						this.AnnotationBorderShift,
						this.AnnotationBorderMode);
					annotation.Background = OverlayTextUtil.Shift(annotation.Background,
						this.AnnotationBackgroundShift,
						this.AnnotationBackgroundMode);
					// Text colour is derived against the already shifted background, so contrast
					// is judged on the colour that will actually show.
					annotation.TextColor = OverlayTextUtil.GetForeground(
						annotation.Background,
						annotation.TextColor,
						this.AnnotationTextColorShift,
						this.AnnotationTextColorMode);
					// NaN marks an unset thickness or radius per annotation. Only those take the
					// layer value resolved against its default.
					if (Double.IsNaN(annotation.BorderThickness))
					{
						annotation.BorderThickness = border_thickness;
					}
					if (Double.IsNaN(annotation.BorderRadius))
					{
						annotation.BorderRadius = border_radius;
					}
					Point pixel = this.ScaleToPixel(annotation.ShapePoint);
					annotation.XAxisPixel = pixel.X;
					annotation.YAxisPixel = pixel.Y;
					// The window values come from the scaled pixel, not from the raw point, so
					// they reflect any infinity clamping done in ScaleToPixel.
					annotation.XAxisWindow = ToWorldX(pixel.X);
					annotation.YAxisWindow = ToWorldY(pixel.Y);
					// An axis value is computed only for a visible label. Otherwise it stays NaN,
					// and Auto display mode then cannot pick AxisValue.
					annotation.XAxisValue = annotation.XAxisLabelVisible ? XAxis.GetUnscaledValue(pixel.X, XParams) : Double.NaN;
					annotation.YAxisValue = annotation.YAxisLabelVisible ? YAxis.GetUnscaledValue(pixel.Y, YParams) : Double.NaN;
					// The display modes are captured before the styling event, so a label is
					// reformatted only when the handler changed its mode.
					var xmode = annotation.XAxisDisplayMode;
					var ymode = annotation.YAxisDisplayMode;
					annotation.XAxisLabel = this.FormatAnnotation(XAxis, annotation, true);
					annotation.YAxisLabel = this.FormatAnnotation(YAxis, annotation, false);
					annotation.DataIndex = dataAnnotation.DataIndex;
					annotation.IsXAxisBadgeEnabled = this.GetBadgeEnabled(dataAnnotation.DataIndex,	false);
					annotation.IsYAxisBadgeEnabled = this.GetBadgeEnabled(dataAnnotation.DataIndex, true);
					annotation.XAxisBadgeBackground = this.GetBadgeColor(dataAnnotation.DataIndex, false, false, annotation.Background);
					annotation.YAxisBadgeBackground = this.GetBadgeColor(dataAnnotation.DataIndex, false, true, annotation.Background);
					annotation.XAxisBadgeOutline = this.GetBadgeColor(dataAnnotation.DataIndex, true, false, annotation.Background);
					annotation.YAxisBadgeOutline = this.GetBadgeColor(dataAnnotation.DataIndex, true, true, annotation.Background);
					annotation.XAxisBadgeImagePath = this.GetBadgeImagePath(dataAnnotation.DataIndex, false);
					annotation.YAxisBadgeImagePath = this.GetBadgeImagePath(dataAnnotation.DataIndex, true);
					annotation.XAxisBadgeOutlineThickness = this.AnnotationBadgeOutlineThickness;
					annotation.YAxisBadgeOutlineThickness = this.AnnotationBadgeOutlineThickness;
					annotation.XAxisBadgeRadius = this.AnnotationBadgeCornerRadius;
					annotation.YAxisBadgeRadius = this.AnnotationBadgeCornerRadius;
					annotation.XAxisBadgeSize = this.AnnotationBadgeSize;
					annotation.YAxisBadgeSize = this.AnnotationBadgeSize;
					annotation.XAxisBadgeMargin = this.AnnotationBadgeMargin;
					annotation.YAxisBadgeMargin = this.AnnotationBadgeMargin;
					annotation.XAxisUserAnnotation = UserAnnotation;
					annotation.YAxisUserAnnotation = UserAnnotation;
					// Event customization of annotations
					if (this.StylingAxisAnnotation != null)
					{
						this.StylingAxisAnnotation(this, annotation);
					}

					// If the user event modified a display mode then re-generate the corresponding label
					if (xmode != annotation.XAxisDisplayMode)
					{
						annotation.XAxisLabel = this.FormatAnnotation(XAxis, annotation, true);
					}

					if (ymode != annotation.YAxisDisplayMode)
					{
						annotation.YAxisLabel = this.FormatAnnotation(YAxis, annotation, false);
					}
				}
				
				// Axis labels are prepared only when AnnotationLabelVisible is true, but every
				// annotation is still styled above so its values are ready.
				if (this.AnnotationLabelVisible == true)
				{
					for (int i = 0; i < annotationsToStyle.Count; ++i)
					{
						DataAnnotationInfo annotation = annotationsToStyle[i];

						// Currently we only allow one of the axes to have annotations so only get a label when there is an annotation
						bool hasXValue = !string.IsNullOrEmpty(annotation.XAxisLabel);
						bool hasYValue = !string.IsNullOrEmpty(annotation.YAxisLabel);

						// An annotation whose two labels are both empty is still passed on, with
						// both flags false.
						DataAnnotationShapeFrameManager.Prepare(f,
						                                        annotation,
																this.AnnotationPadding,
                                                                hasXValue,
                                                                hasYValue,
						                                        XAxis,
						                                        YAxis,
						                                        XParams,
						                                        YParams);
					}
				}

				// Start generation of DataLabels
				string text = this.OverlayText;
				// A layer-wide OverlayText overrides the per-item column. The column is read only
				// when OverlayText is null or empty.
				if (string.IsNullOrEmpty(text))
				{
					text = this.GetLabelAt(index, this.OverlayTextColumn);
				}

				// Calculate the target position and size of the text
				Size size = new Size(0, 0);
				Point pos = new Point(Double.NaN, Double.NaN);

				// The angle is resolved per item but depends only on the layer and axis, so it is
				// the same for every item.
				double angle = this.ResolveOverlayTextAngle(axis);

				Brush textColor2 = this.OverlayTextColor;
				// With no explicit colour and MatchLayer off, the brush stays null and is handed
				// to the event and to validation as null.
				if (textColor2 == null && this.OverlayTextColorMatchLayer)
				{
					textColor2 = brush;
				}

				Brush background2 = this.OverlayTextBackground;
				if (background2 == null && this.OverlayTextBackgroundMatchLayer)
				{
					background2 = brush;
				}
				
				Brush border2 = this.OverlayTextBorderColor;
				if (border2 == null && this.OverlayTextBorderMatchLayer)
				{
					border2 = brush;
				}
				
				var args = new OverlayTextUpdatingEventArgs();
				args.DataIndex = index;
				args.BackgroundMode = this.OverlayTextBackgroundMode;
				args.BackgroundShift = this.OverlayTextBackgroundShift;
				args.Background = background2;
				args.BorderMode = this.OverlayTextBorderMode;
				args.BorderShift = this.OverlayTextBorderShift;
				args.BorderStroke = border2;
				args.BorderRadius = this.OverlayTextBorderRadius;
				args.BorderThickness = this.OverlayTextBorderThickness;
				args.TextLocation = this.OverlayTextLocation;
				args.TextAngle = angle;
				args.TextVisible = this.OverlayTextVisible;
				args.TextContent = text;
				args.TextColorMode = this.OverlayTextColorMode;
				args.TextColorShift = this.OverlayTextColorShift;
				args.TextColor = textColor2;
				args.ShapeBrush = brush;
				args.ShapeOutline = outline;
				// vert holds IsTargetingHorizontalAxis, so the shape counts as horizontal when a
				// vertical axis is targeted.
				args.ShapeIsHorizontal = !vert;
				args.HorizontalMargin = this.OverlayTextHorizontalMargin;
				args.VerticalPadding = this.OverlayTextVerticalPadding;
				args.VerticalMargin = this.OverlayTextVerticalMargin;
				args.HorizontalPadding = this.OverlayTextHorizontalPadding;

				// Event customization of labels
				if (this.StylingOverlayText != null && doDataLabels)
				{
					this.StylingOverlayText(this, args);
				}

				// Update all style properties and correct for errors.
				OverlayTextUtil.ValidateEvent(args);

				// Empty text, hidden text or disabled labels all leave size at zero and mark the
				// overlay not visible.
				if (doDataLabels && !args.TextEmpty && args.TextVisible)
				{
					size = this.View.MeasureText(args.TextContent, frameFont);
					pos = OverlayTextUtil.GetTextPosition(args.TextLocation,
						size,
						args.TextAngle,
						args.HorizontalMargin,
						args.VerticalMargin,
						args.HorizontalPadding,
						args.VerticalPadding,
						dataAnnotation.ShapeBounds,
						vert);
				}
				else
				{
					args.TextVisible = false;
				}

				// pos stays NaN when no text was measured, and GetTextPosition may also return a
				// non-plottable point. Either way the text is hidden rather than drawn at an
				// invalid spot.
				if (!pos.IsPlottable())
				{
					args.TextVisible = false;
				}

				// These overlay lists get one entry per item even when the text is hidden. This
				// keeps them aligned with ShapePositions.
				f.OverlayTextBorderThickness.Add(args.BorderThickness);
				f.OverlayTextBorderColor.Add(args.BorderStroke);
				f.OverlayTextBorderRadius.Add(args.BorderRadius);
				f.OverlayTextBackground.Add(args.Background);
				f.OverlayTextSize.Add(size);
				f.OverlayTextFont.Add(frameFont);
				f.OverlayTextColor.Add(args.TextColor);
				f.OverlayTextAngle.Add(args.TextAngle);
				f.OverlayTextContent.Add(args.TextContent);

				f.OverlayTextHorizontalPadding.Add(args.HorizontalPadding);
				f.OverlayTextVerticalPadding.Add(args.VerticalPadding);
				f.OverlayTextHorizontalMargin.Add(args.HorizontalMargin);
				f.OverlayTextVerticalMargin.Add(args.VerticalMargin);
				f.OverlayTextVisible.Add(args.TextVisible);
				f.OverlayTextPositionX.Add(pos.X);
				f.OverlayTextPositionY.Add(pos.Y);
				// End generation of DataLabels
			}// End of DataAnnotation prep loop
		}
		#endregion
		#region (PrepareFont)
		private void PrepareFont()
		{
			// A font left unset, for example when no font property ever changed, is replaced with
			// the default overlay font before measuring.
			if (OverlayTextUtil.IsUnset(this._OverlayTextStyle))
			{
				this._OverlayTextStyle = OverlayTextUtil.GetDefaultOverlayTextFont();
			}
		}
		#endregion
		#region (FormatValue)
		internal string FormatValue(Axis axis, double value, int minPrecision, int maxPrecision)
		{
			if (double.IsNaN(value))
			{
				return null;
			}
			// A negative minPrecision skips the number formatter. The digit count then comes from
			// maxPrecision, or else from the axis interval.
			if (minPrecision >= 0)
			{
				// we can use binding formatter
				NumberFormatSpecifier spec = new NumberFormatSpecifier();
				spec.MinimumFractionDigits = minPrecision;
				// A maxPrecision of zero or below means "same as minimum". For example, min 2 and
				// max 0 formats with exactly 2 fraction digits.
				spec.MaximumFractionDigits = maxPrecision > 0 ? maxPrecision : minPrecision;
				BindingFormatter f = new BindingFormatter();
				f.FormatString = "{0}";
				f.FormatSpecifiers = new object[] { spec };
				return f.Format(value);
			}

			// When the axis is not numeric and maxPrecision is negative, decs stays 0 and the
			// value is rounded to a whole number.
			int decs = 0;
			if (maxPrecision >= 0)
			{
				decs = maxPrecision;
			}
			else if (axis.IsNumeric)
			{
				// find out interval of axis
				double ivl = axis.ResolveActualInterval();
				// The decimal count follows the axis interval. For interval 0.25, -floor(log10
				// 0.25) = 1, and the increment makes it 2. For interval 10 the result is 0, then
				// 1. An interval of 0 gives 0, then 1.
				decs = ivl == 0.0 ? 0 : (int)Math.Max(-Math.Floor(Math.Log10(ivl)), 0.0);
				// give a little wiggle room
				decs++;
			}
			return MathUtil.NumberToMinDecimalsString(Math.Round(value, decs));
		}
		#endregion

		#region (FormatAnnotation)
		internal string FormatAnnotation(Axis axis, DataAnnotationInfo info, bool isXAxisLabel)
		{
			double dataValue = isXAxisLabel ? info.DataValueX : info.DataValueY;
			string dataLabel = isXAxisLabel ? info.DataLabelX : info.DataLabelY;
			double axisValue = isXAxisLabel ? info.XAxisValue : info.YAxisValue;
			double pixelValue = isXAxisLabel ? info.XAxisPixel : info.YAxisPixel;
			double windowValue = isXAxisLabel ? info.XAxisWindow : info.YAxisWindow;
			var mode = isXAxisLabel ? info.XAxisDisplayMode : info.YAxisDisplayMode;

			// Hidden always wins. An Auto item mode then takes the layer-wide mode, and if that is
			// also Auto the mode is picked from the available data.
			if (mode == DataAnnotationDisplayMode.Hidden)
			{
				return null;
			}
			// if local mode is auto and global is not then value becomes global mode
			if (AnnotationLabelDisplayMode != DataAnnotationDisplayMode.Auto && mode == DataAnnotationDisplayMode.Auto)
			{
				mode = AnnotationLabelDisplayMode;
			}
			// if mode is still auto, then resolve based on supplied values
			if (mode == DataAnnotationDisplayMode.Auto)
			{
				// In Auto mode, priority is data label, then axis value, then data value. If none
				// is present no label is produced.
				if (!string.IsNullOrEmpty(dataLabel))
				{
					mode = DataAnnotationDisplayMode.DataLabel;
				}
				else if (!double.IsNaN(axisValue))
				{
					mode = DataAnnotationDisplayMode.AxisValue;
				}
				else if (!double.IsNaN(dataValue))
				{
					mode = DataAnnotationDisplayMode.DataValue;
				}
			}

			if (mode == DataAnnotationDisplayMode.DataValue)
			{
				return this.FormatValue(axis, dataValue, this.AnnotationValueMinPrecision, this.AnnotationValueMaxPrecision);
			}
			else if (mode == DataAnnotationDisplayMode.DataLabel)
			{
				if (string.IsNullOrEmpty(dataLabel))
				{
					return null;
				}
				return dataLabel;
			}
			else if (mode == DataAnnotationDisplayMode.PixelValue)
			{
				// Pixel values clamp negative precision to 0, so they print as whole numbers by
				// default.
				int pmin = this.AnnotationValueMinPrecision;
				if (pmin < 0)
				{
					pmin = 0;
				}
				int pmax = this.AnnotationValueMinPrecision;
				if (pmax < 0)
				{
					pmax = 0;
				}
				return this.FormatValue(axis, pixelValue, pmin, pmax);
			}

			else if (mode == DataAnnotationDisplayMode.WindowValue)
			{
				int pmin = this.AnnotationValueMinPrecision;
				if (pmin < 0) // -1 indicates the use of MinDecimals which is default and T has no way of determining such when formatting a windowValue
				{
					pmin = 2;
				}
				int pmax = this.AnnotationValueMinPrecision;
				if (pmax < 0)
				{
					pmax = 2;
				}
				return this.FormatValue(axis, windowValue, pmin, pmax);
			}
			else if (mode == DataAnnotationDisplayMode.AxisValue)
			{
				// for numeric axes use the axisValue
				if (axis.IsNumeric)
				{
					return this.FormatValue(axis, axisValue, this.AnnotationValueMinPrecision, this.AnnotationValueMaxPrecision);
				}
				// use the binding to generate a label
				return axis.GetValueLabel(dataValue);
			}
			// PixelValue and any unmatched mode fall through to null, meaning no label.
			return null;
		}
		#endregion


		#region (GetBadgeEnabled)
		/// <summary>
		/// Gets whether the badge should be enabled or not.
		/// </summary>
		/// <param name="index">The data index into the FastItemsSource.</param>
		/// <param name="isVerticalAxis">Whether the given annotation is on the vertical axis.</param>
		/// <returns>True to enable the badge or false to disable it.</returns>
		protected virtual bool GetBadgeEnabled(int index, bool isVerticalAxis)
		{
			return this.AnnotationBadgeEnabled;
		}
		#endregion
		#region (GetBadgeColor)
		/// <summary>
		/// Gets the color of the badge.
		/// </summary>
		/// <param name="index">The data index into the FastItemsSource.</param>
		/// <param name="isOutline">True to get the outline color or false to get the inner fill color.</param>
		/// <param name="isVerticalAxis">Whether the given annotation is on the vertical axis.</param>
		/// <param name="annotationBackground">The brush used as the background of the annotation.</param>
		/// <returns></returns>
		protected virtual Brush GetBadgeColor(int index, bool isOutline, bool isVerticalAxis, Brush annotationBackground)
		{
			return this.AnnotationBadgeBackground;
		}
		#endregion
		#region (GetBadgeImagePath)
		/// <summary>
		/// Gets the image path to show within the badge as a child.
		/// </summary>
		/// <param name="index">The data index into the FastItemsSource.</param>
		/// <param name="isVerticalAxis">Whether the given annotation is on the vertical axis.</param>
		/// <returns></returns>
		protected virtual string GetBadgeImagePath(int index, bool isVerticalAxis)
		{
			return this.AnnotationBadgeImagePath;
		}
		#endregion

		#region (GetBrushOrContrast)
		/// <summary>
		/// A null brush is replaced by a colour contrasting with the given background.
		/// </summary>
		internal Brush GetBrushOrContrast(Brush brush, Brush contrastBackground)
		{
			if (brush == null)
			{
				return OverlayTextUtil.GetContrasting(contrastBackground);
			}
			else
			{
				return brush;
			}
		}
		#endregion
		#region (GetBrushFromColumn)
		internal Brush GetBrushFromColumn(int index, IFastItemColumn<object> column)
		{
			// Out-of-range indexes and a missing column give null. A string value is parsed as a
			// CSS colour, and other types give null.
			if (column == null || column.Count <= index)
			{
				return null;
			}

			object value = column[index];
			if (value is string)
			{
				return CSSColorUtil.StringToBrush((string)value);
			}
			else if (value is Brush)
			{
				return (Brush)value;
			}
			else
			{
				return null;
			}
		}
		#endregion

		#region RenderFrame
		/// <summary>
		/// Method called to render the layer based on a prepared Frame.
		/// </summary>
		/// <param name="frame">The Frame which is being rendered.</param>
		/// <param name="view">The view which is representing the frame.</param>
		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			base.RenderFrame(frame, view);

			Pool<Path> linePool = ((DataAnnotationShapeLayerView)view).LinePool;
			var shapeFrame = (DataAnnotationShapeLayerFrame)frame;
			int count = shapeFrame.ShapePositions.Count;
			int lineCount = 0;

			for (int i = 0; i < count; ++i)
			{
				// Hidden shapes take no path from the pool. lineCount only counts visible shapes,
				// and the pool is trimmed to it afterwards.
				if (shapeFrame.ShapeVisible[i])
				{
					Path line = null;
					Tuple<Path, int> t2
						= FetchPath(linePool, lineCount, i, shapeFrame);
					line = t2.Item1;
					lineCount = t2.Item2;

					// Generate clipped line
					bool discontinue = true;
					var figureList = new List<PathFigure>();
					PathFigure fig = null;

					// Each non-plottable point ends the current figure, and a figure is kept only
					// if it has at least one segment. For A, NaN, B, C only B-C is drawn, and the
					// lone A is dropped.
					foreach (Point point in shapeFrame.ShapePositions[i])
					{
						if (!point.IsPlottable())
						{
							discontinue = true;
							if (fig != null && fig.Segments.Count > 0)
							{
								figureList.Add(fig);
							}
						}
						else if (discontinue)
						{
							discontinue = false;
							fig = new PathFigure();
							fig.StartPoint = point;
						}
						else
						{
							var segment = new LineSegment { Point = point };
							fig.Segments.Add(segment);
						}
					}
					if (fig != null && fig.Segments.Count > 0)
					{
						figureList.Add(fig);
					}
					var pathGeometry = new PathGeometry();
					foreach (var figure in figureList)
					{
						// Closing applies to every figure of the shape, so a shape split by NaN
						// points yields several separately closed pieces.
						figure.IsClosed = shapeFrame.ShapeClosed[i];
						pathGeometry.Figures.Add(figure);
					}
					line.Data = pathGeometry;
				}

				// Render Overlay
				if (shapeFrame.OverlayTextVisible[i])
				{
					// The text and its background rect are always shown or hidden together, per
					// item.
					this.DataAnnotationView.OverlayTextPool[i].Visibility = Visibility.Visible;
					this.DataAnnotationView.OverlayRectPool[i].Visibility = Visibility.Visible;
				}
				else
				{
					this.DataAnnotationView.OverlayTextPool[i].Visibility = Visibility.Collapsed;
					this.DataAnnotationView.OverlayRectPool[i].Visibility = Visibility.Collapsed;
				}

				if (shapeFrame.OverlayTextVisible[i])
				{
					var info = new OverlayTextInfo();
					info.Background = shapeFrame.OverlayTextBackground[i];
					info.TextColor = shapeFrame.OverlayTextColor[i];
					info.VerticalPadding = shapeFrame.OverlayTextVerticalPadding[i];
					info.HorizontalPadding = shapeFrame.OverlayTextHorizontalPadding[i];
					info.HorizontalMargin = shapeFrame.OverlayTextHorizontalMargin[i];
					info.VerticalMargin = shapeFrame.OverlayTextVerticalMargin[i];
					info.BorderThickness = shapeFrame.OverlayTextBorderThickness[i];
					info.BorderStroke = shapeFrame.OverlayTextBorderColor[i];
					info.BorderRadius = shapeFrame.OverlayTextBorderRadius[i];
					info.TextLocation = this.OverlayTextLocation;
					info.TextAngle = shapeFrame.OverlayTextAngle[i];
					info.TextVisible = shapeFrame.OverlayTextVisible[i];
					info.TextContent = shapeFrame.OverlayTextContent[i];
					info.TextFont = shapeFrame.OverlayTextFont[i];
					info.TextSize = shapeFrame.OverlayTextSize[i];
					info.TextElement = this.DataAnnotationView.OverlayTextPool[i];
					info.RectElement = this.DataAnnotationView.OverlayRectPool[i];

					double posX = shapeFrame.OverlayTextPositionX[i];
					double posY = shapeFrame.OverlayTextPositionY[i];
					info.TextPosition = new Point(posX, posY);

					OverlayTextUtil.SetBackground(info.RectElement, info.Background, info.BorderStroke, info.BorderThickness, info.BorderRadius);
					OverlayTextUtil.SetForeground(info.TextElement, info.TextColor);

					OverlayTextUtil.RenderOverlayText(info);
					OverlayTextUtil.RenderOverlayRect(info);

					// Font and metrics are applied after positioning, on the same pooled element
					// the position was set on.
					this.View.EnsureFont(info.TextElement, info.TextFont);
					this.View.EnsureMetrics(info.TextElement, info.TextFont);
				}
			}
			// Paths beyond the last visible shape are released by shrinking the pool to the number
			// used.
			linePool.Count = lineCount;

			// During animation the axis annotations follow the transition frame and are forced to
			// update. Otherwise they follow the current frame and update only on change.
			if (AnimationActive())
			{
				UpdateAnnotations((DataAnnotationShapeLayerFrame)TransitionFrame, true);
			}
			else
			{
				UpdateAnnotations((DataAnnotationShapeLayerFrame)CurrentFrame, false);
			}
		}

		/// <summary>
		/// lineCount is passed by value, so the incremented count comes back in the tuple and the
		/// caller must store it.
		/// </summary>
		private Tuple<Path, int> FetchPath(Pool<Path> linePool,
			[MutableParameter]
			int lineCount, int i, DataAnnotationShapeLayerFrame f)
		{
			Path l = linePool[lineCount];
			lineCount++;
			l.StrokeThickness = f.ShapeThickness[i];
			l.Stroke = f.ShapeOutlines[i];
			l.Fill = f.ShapeBrushes[i];
			// Stroke style comes from the layer, while thickness, stroke and fill come from the
			// per-item frame entries.
			l.StrokeLineJoin = this.LineJoin;
			l.StrokeStartLineCap = this.StartCap;
			l.StrokeEndLineCap = this.EndCap;
			l.StrokeDashCap = this.DashCap;
			l.StrokeMiterLimit = this.MiterLimit;
			var dashArray = this.ActualDashArray;
			if (dashArray != null)
			{
				// Each path gets its own copy of the dash array rather than sharing one collection
				// across paths.
				l.StrokeDashArray = ShapeUtil.Duplicate<DoubleCollection>(dashArray);
			}
			else
			{
				l.StrokeDashArray = null;
			}
			return new Tuple<Path, int>(l, lineCount);
		}

		
		#endregion

		#region (GetDefaultAppearanceMode)
		/// <summary>
		/// Gets the default appearance mode of the layer.
		/// </summary>
		/// <returns></returns>
		protected override AnnotationAppearanceMode GetDefaultAppearanceMode()
		{
			return AnnotationAppearanceMode.DashPattern;
		}
		#endregion
		#region (GetDefaultBrightnessShift)
		/// <summary>
		/// Gets the default value to use for brightness shifting.
		/// </summary>
		/// <returns></returns>
		protected override double GetDefaultBrightnessShift()
		{
			return 0.1;
		}
		#endregion
		#region (GetDefaultSaturationShift)
		/// <summary>
		/// Gets the default value to use for saturation shifting.
		/// </summary>
		/// <returns></returns>
		protected override double GetDefaultSaturationShift()
		{
			return -0.4;
		}
		#endregion
		#region (GetDefaultOpacityShift)
		/// <summary>
		/// Gets the default value to use for opacity (transparency) shifting.
		/// </summary>
		/// <returns></returns>
		protected override double GetDefaultOpacityShift()
		{
			// Note that this value will actually be ignored in some cases,
			// because currently dash pattern is drawn with opacity shifts.
			return double.NaN;
		}
		#endregion
		#region (GetResolvedShiftAmount)
		/// <summary>
		/// Updates the appearance settings and resolves the amount of shifting for the current appearance mode.
		/// </summary>
		protected override void UpdateAppearanceSettings()
		{
			base.UpdateAppearanceSettings();
			// The resolved amount is cached here, and PrepareSeries reads it when shifting shape
			// colours.
			this.ActualShiftAmount = GetResolvedShiftAmount();
		}

		#region GetResolvedShiftAmount
		/// <summary>
		/// Resolve the amount of shifting based on current appearance mode and shift amount
		/// </summary>
		/// <returns></returns>
		protected override double GetResolvedShiftAmount()
		{
			// If ShiftAmount is not set, use a suitable default for the current appearance mode
			if (double.IsNaN(ShiftAmount))
			{
				// Only an unset ShiftAmount gets a mode default. Dash pattern shares the opacity
				// default, which is NaN. Modes not listed fall through and return the unset value.
				switch (ActualAppearanceMode)
				{
					case AnnotationAppearanceMode.BrightnessShift:
						return GetDefaultBrightnessShift();
					case AnnotationAppearanceMode.SaturationShift:
						return GetDefaultSaturationShift();
					case AnnotationAppearanceMode.DashPattern:
					case AnnotationAppearanceMode.OpacityShift:
						return GetDefaultOpacityShift();
				}
			}

			return ShiftAmount;
		}
		#endregion
		#endregion
		#region (GetDefaultDashArray)
		/// <summary>
		/// Gets the default dash pattern to use for <see cref="DataAnnotationShapeLayer.ActualDashArray"/>.
		/// </summary>
		/// <returns></returns>
		protected override DoubleCollection GetDefaultDashArray()
		{
			// The default dash pattern is built once and cached. Its 2-on, 4-off lengths are
			// converted to pixel units for the device.
			if (_defaultDashPattern == null)
			{
				_defaultDashPattern = new DoubleCollection();
				_defaultDashPattern.Add(DeviceUtils.ToPixelUnits(2.0));
				_defaultDashPattern.Add(DeviceUtils.ToPixelUnits(4.0));
			}
			return _defaultDashPattern;
		}
		#endregion

		#region GetLabelAt
		internal string GetLabelAt(int index, IFastItemColumn<object> column)
		{
			// A missing column, an index past its end or a null cell all give null text.
			if (column == null || column.Count <= index)
			{
				return null;
			}

			object o = column[index];
			if (o == null)
			{
				return null;
			}
			else
			{
				return o.ToString();
			}
		}
		#endregion
		#region GetValueAt
		internal double GetValueAt(int index, IFastItemColumn<double> column, Axis targetAxis)
		{
			// A missing column or out-of-range index gives NaN, which later code treats as no
			// value.
			if (column == null || column.Count <= index)
			{
				return Double.NaN;
			}
			else
			{
				double value = column[index];
				// Date-time category axes are excluded from the half-category shift.
				if (targetAxis != null && targetAxis.IsCategory && !targetAxis.IsDateTime)
				{
					if (targetAxis is CategoryAxisBase &&
						(targetAxis as CategoryAxisBase).CategoryMode != CategoryMode.Mode0)
					{
					// Category axes in any mode other than Mode0 get half a category added, so
					// index 3 becomes 3.5. The shape then lines up with the category centre rather
					// than its edge.
					double delta = 0.5;
						value += delta;
					}
				}
				return value;
			}
		}
		#endregion
		#region GetPointAt
		internal Point GetPointAt(int index, IFastItemColumn<object> column)
		{
			if (column == null || column.Count <= index) 
			{
				return new Point(Double.NaN, Double.NaN);
			}
			else 
			{
				object o = column[index]; 
				// Only an exact Point cell is accepted. Anything else yields a NaN point, which is
				// skipped when drawing.
				if (o == null || o.GetType() != typeof(Point)) 
				{
					return new Point(Double.NaN, Double.NaN);
				}
				else 
				{
					return (Point)column[index]; 
				}
			} 
		}
		#endregion
		#region ScaleToPixel
		// Convert a point in the Axis' scale to the Pixel scale of the viewport rect.
		// The layer's view will take us to another space from there. The series viewer
		// will take us to the Window Rect space.
		private Point ScaleToPixel(Point annotationPoint, bool clipToWorldRect = false)
		{
			// Clipped lookups use world range 0..1, the visible window. Unclipped lookups use
			// -1..2, so an infinite coordinate lands one full world width beyond the edge and the
			// drawn shape runs past the view.
			int worldMax = clipToWorldRect ? 1 : 2;
			int worldMin = clipToWorldRect ? 0 : -1;
			// In world-coordinate mode the point is read as a fraction of the world rect, and only
			// infinities are clamped. Finite values outside 0..1 are kept.
			if (this.ItemsUseWorldCoordinates)
			{
				double worldX = annotationPoint.X;
				double worldY = annotationPoint.Y;
				if (Double.IsInfinity(worldX) && worldX > 0)
				{
					worldX = worldMax;
				}
				if (Double.IsInfinity(worldX) && worldX < 0)
				{
					worldX = worldMin;
				}
				if (Double.IsInfinity(worldY) && worldY > 0)
				{
					worldY = worldMax;
				}
				if (Double.IsInfinity(worldY) && worldY < 0)
				{
					worldY = worldMin;
				}
				return this.SeriesViewer.FromWorld(new Point(worldX, worldY));
			}
			else
			{
				double axisX = annotationPoint.X;
				double axisY = annotationPoint.Y;
				bool skipX = false;
				bool skipY = false;

				// Use world rect for infinds so shape can exceed axis or view boundaries
				if (Double.IsInfinity(axisX) && axisX > 0)
				{
					// An infinite axis coordinate is turned straight into a pixel through the
					// world rect. skipX stops that pixel being scaled a second time as if it were
					// an axis value.
					axisX = Math.Floor(FromWorldX(worldMax));
					skipX = true;
				}
				if (Double.IsInfinity(axisX) && axisX < 0)
				{
					axisX = Math.Floor(FromWorldX(worldMin));
					skipX = true;
				}
				if (Double.IsInfinity(axisY) && axisY > 0)
				{
					axisY = Math.Floor(FromWorldY(worldMax));
					skipY = true;
				}
				if (Double.IsInfinity(axisY) && axisY < 0)
				{
					axisY = Math.Floor(FromWorldY(worldMin));
					skipY = true;
				}
				// NaN coordinates pass through unscaled. RenderFrame then treats the point as
				// non-plottable and breaks the figure there.
				if (!skipX && !Double.IsNaN(axisX))
				{
					axisX = XAxis.GetScaledValue(axisX, this.XParams);
				}
				if (!skipY && !Double.IsNaN(axisY))
				{
					axisY = YAxis.GetScaledValue(axisY, this.YParams);
				}
				return new Point(axisX, axisY);
			}
		}
		#region FromAxisX

		internal double FromAxisX(double value)
		{
			return XAxis.GetScaledValue(value, this.XParams);
		}

		#endregion // FromAxisX
		#region FromAxisY

		internal double FromAxisY(double value)
		{
			return YAxis.GetScaledValue(value, this.YParams);
		}

		#endregion // FromAxisY
		#endregion
		#region IsValidAnnotationAt
		/// <summary>
		/// An index is valid only after a successful prepare has set both axes and scalers, and
		/// only when it is inside both the source and the cache.
		/// </summary>
		internal virtual bool IsValidAnnotationAt(int index)
		{
			if (this.XAxis == null) return false;
			if (this.YAxis == null) return false;
			if (this.XParams == null) return false;
			if (this.YParams == null) return false;
			if (this.FastItemsSource == null) return false;
			if (index < 0 || index >= this.FastItemsSource.Count) return false;
			if (this._dataAnnotations == null) return false;
			if (index < 0 || index >= this._dataAnnotations.Count) return false;
			return true;
		}

		#endregion

		#region (GetOppositeAxis)
		/// <summary>
		/// This returns the first axis in FullAxes with the other orientation. Chart axis order
		/// decides which one is used.
		/// </summary>
		private Axis GetOppositeAxis(Axis targetAxis)
		{
			if (this.SeriesViewer is XamDataChart)
			{
				var axes = ((XamDataChart)this.SeriesViewer).FullAxes;

				foreach (var axis in axes)
				{
					if (axis.IsVertical && !targetAxis.IsVertical)
					{
						return axis;
					}
					else if (!axis.IsVertical && targetAxis.IsVertical)
					{
						return axis;
					}
				}
			}
			return null;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets whether the shape annotation is associated 
		/// with the horizontal (true) or vertical (false) axis.
		/// </summary>
		public bool IsTargetingHorizontalAxis
		{
			get;
			private set;
		} 
		#endregion

		#region Public methods

		#region FromWorld

		/// <summary>
		/// Changes the coordinate system of the given point from the projection space to the pixel space.
		/// </summary>
		/// <param name="world">The point expressed in the projection space.</param>
		/// <returns>The point converted to the pixel space.</returns>
		public Point FromWorld(
			[MutableParameter]
			Point world)
		{
			return this.SeriesViewer.FromWorld(world);
		}

		#endregion

		#region FromWorldX  
		/// <summary>
		/// Changes the coordinate system of a given x value from the projection space to the pixel space.
		/// </summary>
		/// <param name="x">The x value expressed in projection space.</param>
		/// <returns>The x value converted to the pixel space.</returns>
		public double FromWorldX(
			[MutableParameter]
			double x)
		{
			// The unused coordinate is NaN, so only the requested component of the result is
			// meaningful.
			Point temp = this.SeriesViewer.FromWorld(new Point(x, double.NaN));
			return temp.X;
		}
		#endregion //FromWorldX

		#region FromWorldY  
		/// <summary>
		/// Changes the coordinate system of a given y value from projection space to pixel space.
		/// </summary>
		/// <param name="y">The y value expressed in projection space.</param>
		/// <returns>The y value converted to the pixel space.</returns>
		public double FromWorldY(
			[MutableParameter]
			double y)
		{
			Point temp = this.SeriesViewer.FromWorld(new Point(double.NaN, y));
			return temp.Y;
		}
		#endregion //FromWorldY

		#region ToWorld
		/// <summary>
		/// Changes the coordinate system of the given point from the pixel space to the projection space.
		/// </summary>
		/// <param name="pixel">The point expressed in the pixel space.</param>
		/// <returns>The point converted to the projection space.</returns>
		public Point ToWorld(
			[MutableParameter]
			Point pixel)
		{
			return this.ToWorldPosition(pixel);
		}
		#endregion //ToWorld

		#region ToWorldX  
		/// <summary>
		/// Changes the coordinate system of a given x value from pixel space to projection space.
		/// </summary>
		/// <param name="x">The x value expressed in pixel space.</param>
		/// <returns>The x value converted to the projection space.</returns>
		public double ToWorldX(
			[MutableParameter]
			double x)
		{

			// The unused coordinate is NaN, and only X of the converted point is read.
			Point temp = this.ToWorldPosition(new Point(x, double.NaN));
			return temp.X;
		}
		#endregion //ToWorldX

		#region ToWorldY
		/// <summary>
		/// Changes the coordinate system of a given y value from pixel space to projection space.
		/// </summary>
		/// <param name="y">The y value expressed in pixel space.</param>
		/// <returns>The y value converted to the projection space.</returns>
		public double ToWorldY(
			[MutableParameter]
			double y)
		{
			Point temp = this.ToWorldPosition(new Point(double.NaN, y));
			return temp.Y;
		}
		#endregion //ToWorldY
		#endregion
		#endregion
	}
}
