using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents annotation markers that can be displayed on a data axis.
	/// </summary>
	public abstract class DataAnnotationAxisLayer : AnnotationLayer
	{

		#region DependencyProperties


		/// <summary>
		/// Identifies the <see cref="AnnotationLabelDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationLabelDisplayModeProperty = DependencyProperty.Register("AnnotationLabelDisplayMode", typeof(DataAnnotationDisplayMode), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(DataAnnotationDisplayMode.@Auto, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationLabelDisplayModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationLabelVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationLabelVisibleProperty = DependencyProperty.Register("AnnotationLabelVisible", typeof(bool), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(true, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationLabelVisiblePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationTextColorProperty = DependencyProperty.Register("AnnotationTextColor", typeof(Brush), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationTextColorPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationTextColorMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationTextColorModeProperty = DependencyProperty.Register("AnnotationTextColorMode", typeof(AnnotationAppearanceMode), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(AnnotationAppearanceMode.@Auto, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationTextColorModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationTextColorShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationTextColorShiftProperty = DependencyProperty.Register("AnnotationTextColorShift", typeof(double), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(double.NaN, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationTextColorShiftPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationTextColorMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationTextColorMatchLayerProperty = DependencyProperty.Register("AnnotationTextColorMatchLayer", typeof(bool), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(false, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationTextColorMatchLayerPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBackgroundProperty = DependencyProperty.Register("AnnotationBackground", typeof(Brush), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBackgroundPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBorderRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBorderRadiusProperty = DependencyProperty.Register("AnnotationBorderRadius", typeof(double), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(DeviceUtils.ToPixelUnits(3), delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBorderRadiusPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBackgroundMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBackgroundModeProperty = DependencyProperty.Register("AnnotationBackgroundMode", typeof(AnnotationAppearanceMode), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(AnnotationAppearanceMode.@Auto, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBackgroundModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBackgroundShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBackgroundShiftProperty = DependencyProperty.Register("AnnotationBackgroundShift", typeof(double), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(double.NaN, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBackgroundShiftPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBackgroundMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBackgroundMatchLayerProperty = DependencyProperty.Register("AnnotationBackgroundMatchLayer", typeof(bool), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(true, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBackgroundMatchLayerPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBorderMatchLayer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBorderMatchLayerProperty = DependencyProperty.Register("AnnotationBorderMatchLayer", typeof(bool), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(true, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBorderMatchLayerPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBorderColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBorderColorProperty = DependencyProperty.Register("AnnotationBorderColor", typeof(Brush), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBorderColorPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBorderMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBorderModeProperty = DependencyProperty.Register("AnnotationBorderMode", typeof(AnnotationAppearanceMode), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(AnnotationAppearanceMode.@Auto, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBorderModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBorderShift"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBorderShiftProperty = DependencyProperty.Register("AnnotationBorderShift", typeof(double), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(double.NaN, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBorderShiftPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationPadding"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationPaddingProperty = DependencyProperty.Register("AnnotationPadding", typeof(Thickness), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(new Thickness(double.NaN, double.NaN, double.NaN, double.NaN), delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
				{ DataAnnotationAxisLayer sender = (DataAnnotationAxisLayer)o;
				  // The padding default is NaN on all four sides, not zero. A NaN side means no
				  // padding was chosen for it.
				  sender.RaisePropertyChanged(AnnotationPaddingPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBorderThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBorderThicknessProperty = DependencyProperty.Register("AnnotationBorderThickness", typeof(double), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(double.NaN, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBorderThicknessPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationValueMaxPrecision"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationValueMaxPrecisionProperty = DependencyProperty.Register("AnnotationValueMaxPrecision", typeof(int), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(-1, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationValueMaxPrecisionPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationValueMinPrecision"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationValueMinPrecisionProperty = DependencyProperty.Register("AnnotationValueMinPrecision", typeof(int), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(-1, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationValueMinPrecisionPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="TargetAxis"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetAxisProperty = DependencyProperty.Register("TargetAxis", typeof(Axis), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(TargetAxisPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="TargetMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetModeProperty = DependencyProperty.Register("TargetMode", typeof(DataAnnotationTargetMode), typeof(DataAnnotationAxisLayer),
					new PropertyMetadata(DataAnnotationTargetMode.@Auto, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
					{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(TargetModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeEnabledProperty = DependencyProperty.Register("AnnotationBadgeEnabled", typeof(bool), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(false, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeEnabledPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeBackgroundProperty = DependencyProperty.Register("AnnotationBadgeBackground", typeof(Brush), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeBackgroundPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeOutline"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeOutlineProperty = DependencyProperty.Register("AnnotationBadgeOutline", typeof(Brush), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeOutlinePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeOutlineThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeOutlineThicknessProperty = DependencyProperty.Register("AnnotationBadgeOutlineThickness", typeof(double), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(0.0, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeOutlineThicknessPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeCornerRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeCornerRadiusProperty = DependencyProperty.Register("AnnotationBadgeCornerRadius", typeof(double), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(8.0, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeCornerRadiusPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeImagePath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeImagePathProperty = DependencyProperty.Register("AnnotationBadgeImagePath", typeof(string), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeImagePathPropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeSizeProperty = DependencyProperty.Register("AnnotationBadgeSize", typeof(double), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(16.0, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeSizePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AnnotationBadgeMarginProperty = DependencyProperty.Register("AnnotationBadgeMargin", typeof(double), typeof(DataAnnotationAxisLayer),
			new PropertyMetadata(5.0, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{ ((DataAnnotationAxisLayer)sender).RaisePropertyChanged(AnnotationBadgeMarginPropertyName, e.OldValue, e.NewValue); }));

		#endregion DependencyProperties

		#region Constructor

		/// <summary>
		/// These strings must stay identical to the names given to DependencyProperty.Register
		/// above. The change callbacks raise them and PropertyUpdatedOverride switches on them.
		/// </summary>
		internal const string AnnotationLabelDisplayModePropertyName = "AnnotationLabelDisplayMode";
		internal const string AnnotationLabelVisiblePropertyName = "AnnotationLabelVisible";
		internal const string AnnotationTextColorPropertyName = "AnnotationTextColor";
		internal const string AnnotationTextColorModePropertyName = "AnnotationTextColorMode";
		internal const string AnnotationTextColorShiftPropertyName = "AnnotationTextColorShift";
		internal const string AnnotationTextColorMatchLayerPropertyName = "AnnotationTextColorMatchLayer";
		internal const string AnnotationBackgroundPropertyName = "AnnotationBackground";
		internal const string AnnotationBorderRadiusPropertyName = "AnnotationBorderRadius";
		internal const string AnnotationBackgroundModePropertyName = "AnnotationBackgroundMode";
		internal const string AnnotationBackgroundShiftPropertyName = "AnnotationBackgroundShift";
		internal const string AnnotationBackgroundMatchLayerPropertyName = "AnnotationBackgroundMatchLayer";
		internal const string AnnotationBorderMatchLayerPropertyName = "AnnotationBorderMatchLayer";
		internal const string AnnotationBorderColorPropertyName = "AnnotationBorderColor";
		internal const string AnnotationBorderModePropertyName = "AnnotationBorderMode";
		internal const string AnnotationBorderShiftPropertyName = "AnnotationBorderShift";
		internal const string AnnotationPaddingPropertyName = "AnnotationPadding";
		internal const string AnnotationBorderThicknessPropertyName = "AnnotationBorderThickness";
		internal const string AnnotationValueMaxPrecisionPropertyName = "AnnotationValueMaxPrecision";
		internal const string AnnotationValueMinPrecisionPropertyName = "AnnotationValueMinPrecision";
		internal const string TargetAxisPropertyName = "TargetAxis";
		internal const string TargetModePropertyName = "TargetMode";
		internal const string AnnotationBadgeEnabledPropertyName = "AnnotationBadgeEnabled";
		internal const string AnnotationBadgeBackgroundPropertyName = "AnnotationBadgeBackground";
		internal const string AnnotationBadgeOutlinePropertyName = "AnnotationBadgeOutline";
		internal const string AnnotationBadgeOutlineThicknessPropertyName = "AnnotationBadgeOutlineThickness";
		internal const string AnnotationBadgeCornerRadiusPropertyName = "AnnotationBadgeCornerRadius";
		internal const string AnnotationBadgeImagePathPropertyName = "AnnotationBadgeImagePath";
		internal const string AnnotationBadgeSizePropertyName = "AnnotationBadgeSize";
		internal const string AnnotationBadgeMarginPropertyName = "AnnotationBadgeMargin";
		#endregion

		/// <summary>
		/// Starts true, so the first DirtyAnnotation call does nothing until some other code sets
		/// this back to false. Nothing in this class ever resets it.
		/// </summary>
		internal bool _dataAnnotationDirty = true;
		

		#region Properties

		/// <summary>
		/// Returns true, indicating that this layer's annotations are rooted in a data axis.
		/// </summary>
		public override bool IsAnnotationDataLayer
		{
			get
			{
				// Fixed at true for every subclass unless overridden again.
				return true;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Indicates that the axis layer needs absolute prepare.
		/// </summary>
		protected override bool RequiresPrepare()
		{
			// Always true, so this layer takes the prepare step on every pass regardless of what
			// changed.
			return true;
		}

		/// <summary>
		/// Marks the annotations as dirty and schedules an update.
		/// </summary>
		protected virtual void DirtyAnnotation()
		{
			// Render is requested only on the clean-to-dirty transition. Several annotation
			// property changes in a row then cost one RenderSeries call instead of one each, until
			// the flag is cleared again.
			if (!this._dataAnnotationDirty)
			{
				this._dataAnnotationDirty = true;
				// False is passed here, unlike the target axis and mode cases below, which pass
				// true. Styling changes go through the cheaper path.
				this.RenderSeries(false);
			}
		}

		/// <summary>
		/// Called when a property of this object has been modified.
		/// </summary>
		/// <param name="sender">The instance of object being changed.</param>
		/// <param name="propertyName">The name of the property that has been changed.</param>
		/// <param name="oldValue">The value of the property before the change.</param>
		/// <param name="newValue">The value of the property after the change.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// The base runs first so its own handling of shared properties is in place before this
			// layer marks its annotations dirty or re-renders.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			// Matching is on the string constants, so each case label must equal the name passed
			// to Register and to RaisePropertyChanged. A mismatch makes the change fall through
			// silently.
			switch (propertyName)
			{

				// Label, colour, padding, border and radius changes go through DirtyAnnotation.
				// Badge and precision properties are not listed, so their changes reach only the
				// base handler.
				case AnnotationPaddingPropertyName:
				case AnnotationBackgroundPropertyName:
				case AnnotationBackgroundModePropertyName:
				case AnnotationBackgroundShiftPropertyName:
				case AnnotationBackgroundMatchLayerPropertyName:
				case AnnotationBorderColorPropertyName:
				case AnnotationBorderModePropertyName:
				case AnnotationBorderShiftPropertyName:
				case AnnotationBorderMatchLayerPropertyName:
				case AnnotationBorderThicknessPropertyName:
				case AnnotationBorderRadiusPropertyName:
				case AnnotationTextColorPropertyName:
				case AnnotationTextColorModePropertyName:
				case AnnotationTextColorShiftPropertyName:
				case AnnotationTextColorMatchLayerPropertyName:
				case AnnotationLabelVisiblePropertyName:
				case AnnotationLabelDisplayModePropertyName:
					this.DirtyAnnotation();
					break;
				// Changing the axis or how it is chosen can move every marker. These cases skip
				// the dirty flag and always call RenderSeries(true), even while the flag is
				// already set.
				case TargetAxisPropertyName:
				case TargetModePropertyName:
					this.RenderSeries(true);
					break;

			}
		}


		#endregion

		#region Public API

		/// <summary>
		/// The display mode for data annotations.
		/// </summary>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopy()]
		public DataAnnotationDisplayMode AnnotationLabelDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)GetValue(DataAnnotationAxisLayer.AnnotationLabelDisplayModeProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationLabelDisplayModeProperty, value);
			}
		}


		/// <summary>
		/// Indicates whether or not to show data labels on the annotation markers.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool AnnotationLabelVisible
		{
			get
			{
				return (bool)GetValue(DataAnnotationAxisLayer.AnnotationLabelVisibleProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationLabelVisibleProperty, value);
			}
		}


		/// <summary>
		/// The base color used to render annotation text.
		/// </summary>
		public Brush AnnotationTextColor
		{
			get
			{
				return (Brush)GetValue(DataAnnotationAxisLayer.AnnotationTextColorProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationTextColorProperty, value);
			}
		}


		/// <summary>
		/// The mode that is used to render annotation text color when the value of the AnnotationTextColor property is not set.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode AnnotationTextColorMode
		{
			get
			{
				return (AnnotationAppearanceMode)GetValue(DataAnnotationAxisLayer.AnnotationTextColorModeProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationTextColorModeProperty, value);
			}
		}


		/// <summary>
		/// The amount that is relevant to the AnnotationTextColorMode in determining the color to render annotation text.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double AnnotationTextColorShift
		{
			get
			{
				return (double)GetValue(DataAnnotationAxisLayer.AnnotationTextColorShiftProperty);
			}
			set
			{
				// The default is NaN, and NaN never compares equal to itself, so code reading this
				// value must test it with double.IsNaN.
				SetValue(DataAnnotationAxisLayer.AnnotationTextColorShiftProperty, value);
			}
		}


		/// <summary>
		/// Whether or not annotation label text color should match series color.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool AnnotationTextColorMatchLayer
		{
			get
			{
				return (bool)GetValue(DataAnnotationAxisLayer.AnnotationTextColorMatchLayerProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationTextColorMatchLayerProperty, value);
			}
		}


		/// <summary>
		/// The base color used to render annotation backgrounds.
		/// </summary>
		public Brush AnnotationBackground
		{
			get
			{
				return (Brush)GetValue(DataAnnotationAxisLayer.AnnotationBackgroundProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBackgroundProperty, value);
			}
		}


		/// <summary>
		/// The corner radius applied to annotation backgrounds.
		/// </summary>
		[WidgetDefaultNumber(3)]
		public double AnnotationBorderRadius
		{
			get
			{
				// The default comes from DeviceUtils.ToPixelUnits(3), so the stored value may
				// differ from the 3 in the widget attribute.
				return (double)GetValue(DataAnnotationAxisLayer.AnnotationBorderRadiusProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBorderRadiusProperty, value);
			}
		}


		/// <summary>
		/// The mode that is used to render annotation background when the value of the AnnotationBackground property is not set.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode AnnotationBackgroundMode
		{
			get
			{
				return (AnnotationAppearanceMode)GetValue(DataAnnotationAxisLayer.AnnotationBackgroundModeProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBackgroundModeProperty, value);
			}
		}


		/// <summary>
		/// The amount that is relevant to the AnnotationBackgroundMode in determining the color to render annotation backgrounds.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double AnnotationBackgroundShift
		{
			get
			{
				return (double)GetValue(DataAnnotationAxisLayer.AnnotationBackgroundShiftProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBackgroundShiftProperty, value);
			}
		}


		/// <summary>
		/// Whether or not annotation background color should match series color.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool AnnotationBackgroundMatchLayer
		{
			get
			{
				return (bool)GetValue(DataAnnotationAxisLayer.AnnotationBackgroundMatchLayerProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBackgroundMatchLayerProperty, value);
			}
		}


		/// <summary>
		/// Whether or not annotation border color should match series color.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public bool AnnotationBorderMatchLayer
		{
			get
			{
				return (bool)GetValue(DataAnnotationAxisLayer.AnnotationBorderMatchLayerProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBorderMatchLayerProperty, value);
			}
		}


		/// <summary>
		/// The base color used to render annotation borders.
		/// </summary>
		public Brush AnnotationBorderColor
		{
			get
			{
				return (Brush)GetValue(DataAnnotationAxisLayer.AnnotationBorderColorProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBorderColorProperty, value);
			}
		}


		/// <summary>
		/// The mode that is used to render annotation border when the value of the AnnotationBorderColor property is not set.
		/// </summary>
		[WidgetDefaultString("auto")]
		public AnnotationAppearanceMode AnnotationBorderMode
		{
			get
			{
				return (AnnotationAppearanceMode)GetValue(DataAnnotationAxisLayer.AnnotationBorderModeProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBorderModeProperty, value);
			}
		}


		/// <summary>
		/// The amount that is relevant to the AnnotationBorderMode in determining the color to render annotation borders.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double AnnotationBorderShift
		{
			get
			{
				return (double)GetValue(DataAnnotationAxisLayer.AnnotationBorderShiftProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBorderShiftProperty, value);
			}
		}


		/// <summary>
		/// Padding to use around each annotation.
		/// </summary>
		[WidgetPropertyToFlatten("AnnotationPadding")]
		[JSSuppressWidgetMember]
		public Thickness AnnotationPadding
		{
			get
			{
				return (Thickness)GetValue(DataAnnotationAxisLayer.AnnotationPaddingProperty);
			}
			set
			{
				// Thickness is a struct, so the stored value is independent of the caller's
				// variable. To change one side, assign a whole new Thickness so the change
				// callback fires.
				SetValue(DataAnnotationAxisLayer.AnnotationPaddingProperty, value);
			}
		}


		/// <summary>
		/// The width of annotation borders.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double AnnotationBorderThickness
		{
			get
			{
				return (double)GetValue(DataAnnotationAxisLayer.AnnotationBorderThicknessProperty);
			}
			set
			{
				SetValue(DataAnnotationAxisLayer.AnnotationBorderThicknessProperty, value);
			}
		}


		/// <summary>
		/// The maximum number of fractional digits that will be used when an annotation displays generic values from the data source.
		/// </summary>
		[WidgetDefaultNumber(-1)]
		public int AnnotationValueMaxPrecision
		{
			get
			{
				return (int)GetValue(DataAnnotationAxisLayer.AnnotationValueMaxPrecisionProperty);
			}
			set
			{
				// The default of -1 is a sentinel distinct from any real digit count. A change to
				// this property does not appear in the switch in PropertyUpdatedOverride.
				SetValue(DataAnnotationAxisLayer.AnnotationValueMaxPrecisionProperty, value);
			}
		}


		/// <summary>
		/// The minimum number of fractional digits that will be used when an annotation displays generic values from the data source.
		/// </summary>
		[WidgetDefaultNumber(-1)]
		public int AnnotationValueMinPrecision
		{
			get
			{
				return (int)GetValue(DataAnnotationAxisLayer.AnnotationValueMinPrecisionProperty);
			}
			set
			{
				// The default is -1, matching AnnotationValueMaxPrecision. Nothing in this class
				// checks that min is at most max.
				SetValue(DataAnnotationAxisLayer.AnnotationValueMinPrecisionProperty, value);
			}
		}


		/// <summary>
		/// Axis that the current annotation layer will be rendered in.
		/// </summary>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
		public Axis TargetAxis
		{
			get
			{
				return (Axis)GetValue(DataAnnotationAxisLayer.TargetAxisProperty);
			}
			set
			{
				// Setting this raises TargetAxisPropertyName, which forces RenderSeries(true)
				// instead of the coalesced dirty path.
				SetValue(DataAnnotationAxisLayer.TargetAxisProperty, value);
			}
		}
		
		/// <summary>
		/// The mode to use to determine whether TargetAxis is XAxis or YAxis.
		/// </summary>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopy()]
		public DataAnnotationTargetMode TargetMode
		{
			get
			{
				return (DataAnnotationTargetMode)GetValue(DataAnnotationAxisLayer.TargetModeProperty);
			}
			set
			{
				// Like TargetAxis, any change here forces RenderSeries(true).
				SetValue(DataAnnotationAxisLayer.TargetModeProperty, value);
			}
		}


		/// <summary>
		/// Whether or not to show annotation badges.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool AnnotationBadgeEnabled
		{
			get { return (bool)GetValue(AnnotationBadgeEnabledProperty); }
			// Changing badge settings does not call DirtyAnnotation here. Any redraw for badges
			// depends on the base handler.
			set { SetValue(AnnotationBadgeEnabledProperty, value); }
		}


		/// <summary>
		/// The background brush used to fill annotation badges.
		/// </summary>
		public Brush AnnotationBadgeBackground
		{
			get { return (Brush)GetValue(AnnotationBadgeBackgroundProperty); }
			set { SetValue(AnnotationBadgeBackgroundProperty, value); }
		}


		/// <summary>
		/// The outline brush used to outline annotation badges.
		/// </summary>
		public Brush AnnotationBadgeOutline
		{
			get { return (Brush)GetValue(AnnotationBadgeOutlineProperty); }
			set { SetValue(AnnotationBadgeOutlineProperty, value); }
		}


		/// <summary>
		/// The thickness of the outline around the annotation badges.
		/// </summary>
		[WidgetDefaultNumber(0)]
		public double AnnotationBadgeOutlineThickness
		{
			get { return (double)GetValue(AnnotationBadgeOutlineThicknessProperty); }
			set { SetValue(AnnotationBadgeOutlineThicknessProperty, value); }
		}


		/// <summary>
		/// The corner radius to apply to badges.
		/// </summary>
		[WidgetDefaultNumber(8)]
		public double AnnotationBadgeCornerRadius
		{
			get { return (double)GetValue(AnnotationBadgeCornerRadiusProperty); }
			set { SetValue(AnnotationBadgeCornerRadiusProperty, value); }
		}


		/// <summary>
		/// Path to an image that represents the annotation.
		/// </summary>
		[WidgetDefaultString("null")]
		public string AnnotationBadgeImagePath
		{
			get { return (string)GetValue(AnnotationBadgeImagePathProperty); }
			set { SetValue(AnnotationBadgeImagePathProperty, value); }
		}


		/// <summary>
		/// The width and height of the annotation badge.
		/// </summary>
		[WidgetDefaultNumber(16)]
		public double AnnotationBadgeSize
		{
			get { return (double)GetValue(AnnotationBadgeSizeProperty); }
			set { SetValue(AnnotationBadgeSizeProperty, value); }
		}


		/// <summary>
		/// Space between annotation badge and the edge it's aligned next to.
		/// </summary>
		[WidgetDefaultNumber(5)]
		public double AnnotationBadgeMargin
		{
			get { return (double)GetValue(AnnotationBadgeMarginProperty); }
			set { SetValue(AnnotationBadgeMarginProperty, value); }
		}

		/// <summary>
		/// Returns true if the Axis is valid.
		/// </summary>
		protected bool IsAxisValid(Axis axis)
		{
			// The null check comes first so IsValid is never called on a null axis. With no
			// TargetAxis set, this returns false rather than throwing.
			return axis != null && axis.IsValid();
		}



		#endregion
	}
}
