using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// An element which represents a range of values in a <see cref="XamRadialGauge"/> control.
	/// </summary>
	[Widget(IsMainWidget = true, GenerateMarkupExtension = false)]
	[TSWidget(
          SupportsContaining = false, 
          Name = "RadialGaugeRange", 
          IsMainWidget = true, 
          GenerateMarkupExtension = false)]
	[XamWrapperWidget(
          FriendlyName = "XamRadialGaugeRange",
          Description = "An element which represents a range of values in a XamRadialGauge control.")]
	[XamiOSWidget(
          FriendlyName = "IGRadialGaugeRange", 
          Description = "An element which represents a range of values in a IGRadialGauge control.")]
	[XamAndroidWidget(
          FriendlyName = "RadialGaugeRange", 
          Description = "An element which represents a range of values in a RadialGauge control.")]
	[JAVAWidget(
          FriendlyName = "RadialGaugeRange", 
          Description = "An element which represents a range of values in a RadialGauge control.")]
	[SwiftWidget(
          FriendlyName = "IGRadialGaugeRange", 
          Description = "An element which represents a range of values in a IGRadialGauge control.")]
	[XamWrapper]
	[WFWidget(
          FriendlyName = "XamRadialGaugeRange", 
          Description = "An element which represents a range of values in a XamRadialGauge control.")]
    [WidgetDependencyProperty]
    [WfWidgetDescription(SupportsSchema = true)]
    [BlazorElement]
    [MainWidget(FriendlyName = "Range", Description = "An element which represents a range of values in a XamRadialGauge control.")]
    [UwpWidget(FriendlyName = "XamRadialGaugeRange", Description = "An element which represents a range of values in a XamRadialGauge control.")]
    public class XamRadialGaugeRange : Freezable, INotifyPropertyChanged
	{
		#region Events

		/// <summary>
		/// Notifies clients that a property value has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion Events

		#region Constants

		// Each listener receives one of these strings as PropertyChangedEventArgs.PropertyName.
		// Each must stay identical to the name passed to DependencyProperty.Register and to the
		// CLR property name, or bindings and listeners will not match the change.
		internal const string BrushPropertyName = "Brush";
		internal const string OutlinePropertyName = "Outline";
		internal const string StartValuePropertyName = "StartValue";
		internal const string EndValuePropertyName = "EndValue";
		internal const string InnerStartExtentPropertyName = "InnerStartExtent";
		internal const string InnerEndExtentPropertyName = "InnerEndExtent";
		internal const string OuterStartExtentPropertyName = "OuterStartExtent";
		internal const string OuterEndExtentPropertyName = "OuterEndExtent";
		internal const string StrokeThicknessPropertyName = "StrokeThickness";

		#endregion Constants

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="XamRadialGaugeRange"/> class.
		/// </summary>
		public XamRadialGaugeRange() : base()
		{
		}

		#endregion // Constructors

		#region Methods

		#region Non-Public Methods

		/// <summary>
		/// Called before the OnPropertyChanged is executed.
		/// </summary>
		/// <param name="propertyName">The name of the property associated with the change.</param>
		/// <param name="oldValue">The previous value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected virtual void PropertyUpdateOverride(string propertyName, object oldValue, object newValue)
		{
		}

		/// <summary>
		/// Performs the necessary actions on the element when the value of a property changes.
		/// </summary>
		/// <param name="propertyName">The name of the property associated with the change.</param>
		/// <param name="oldValue">The previous value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			// The derived-class hook runs before PropertyChanged is raised, so an override can
			// update dependent state and listeners then see the element already adjusted. Moving
			// this below the event would let listeners read stale derived state.
			this.PropertyUpdateOverride(propertyName, oldValue, newValue);

			// With no subscribers the event field is null, so the change still reaches the
			// override but no event is raised.
			if (this.PropertyChanged != null)
			{
				// Listeners get only the property name. The old and new values reach
				// PropertyUpdateOverride but never the event. WPF calls the change callbacks only
				// when the effective value actually changes, so setting a property to its current
				// value raises nothing.
				this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion // Non-Public Methods

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Identifies the <see cref="Brush"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush",
			typeof(Brush), typeof(XamRadialGaugeRange), new PropertyMetadata(null,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(BrushPropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the brush to use for painting the area of the range.
		/// </summary>
		public Brush Brush
		{
			get
			{
				// Defaults to null, so an unset brush paints no fill. Outline behaves the same way
				// for the stroke.
				return (Brush)this.GetValue(BrushProperty);
			}
			set
			{
				// A frozen instance throws InvalidOperationException on SetValue, and this applies
				// to every setter on this type.
				this.SetValue(BrushProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Outline"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OutlineProperty = DependencyProperty.Register("Outline",
			typeof(Brush), typeof(XamRadialGaugeRange), new PropertyMetadata(null,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(OutlinePropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the brush to use for painting the stroke of the range.
		/// </summary>
		public Brush Outline
		{
			get
			{
				return (Brush)this.GetValue(OutlineProperty);
			}
			set
			{
				this.SetValue(OutlineProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="StartValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StartValueProperty = DependencyProperty.Register("StartValue",
			typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(StartValuePropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the start value of the range.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double StartValue
		{
			get
			{
				// StartValue defaults to double.NaN, as do EndValue and all four extents. NaN
				// marks the value as not set, and consumers must test it with double.IsNaN because
				// NaN never compares equal to itself with ==.
				return (double)this.GetValue(StartValueProperty);
			}
			set
			{
				this.SetValue(StartValueProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="EndValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EndValueProperty = DependencyProperty.Register("EndValue",
			typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(EndValuePropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the end value of the range.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double EndValue
		{
			get
			{
				return (double)this.GetValue(EndValueProperty);
			}
			set
			{
				this.SetValue(EndValueProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="InnerStartExtent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty InnerStartExtentProperty = DependencyProperty.Register("InnerStartExtent",
			typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(InnerStartExtentPropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the start extent of the inner end of the range band.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double InnerStartExtent
		{
			get
			{
				// The cast unboxes safely only because the property is registered as
				// typeof(double). Changing the registered type without changing this cast breaks
				// the getter.
				return (double)this.GetValue(InnerStartExtentProperty);
			}
			set
			{
				this.SetValue(InnerStartExtentProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="InnerEndExtent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty InnerEndExtentProperty = DependencyProperty.Register("InnerEndExtent",
			typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(InnerEndExtentPropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the end extent of the inner end of the range band.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double InnerEndExtent
		{
			get
			{
				return (double)this.GetValue(InnerEndExtentProperty);
			}
			set
			{
				this.SetValue(InnerEndExtentProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="OuterStartExtent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OuterStartExtentProperty = DependencyProperty.Register("OuterStartExtent",
			typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(OuterStartExtentPropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the start extent of the outer end of the range band.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OuterStartExtent
		{
			get
			{
				return (double)this.GetValue(OuterStartExtentProperty);
			}
			set
			{
				this.SetValue(OuterStartExtentProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="OuterEndExtent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OuterEndExtentProperty = DependencyProperty.Register("OuterEndExtent",
			typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(OuterEndExtentPropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the end extent of the outer end of the range band.
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double OuterEndExtent
		{
			get
			{
				return (double)this.GetValue(OuterEndExtentProperty);
			}
			set
			{
				this.SetValue(OuterEndExtentProperty, value);
			}
		}

		// Static fields initialize in textual order, and the StrokeThicknessProperty registration
		// below reads this value. If this field moved below that registration, the metadata
		// default would be 0 instead of the converted value. The conversion runs once, at type
		// initialization. WidgetDefaultNumber(1.0) records the unconverted figure.
		internal static readonly double StrokeThicknessDefaultValue = DeviceUtils.ToPixelUnits(1.0);

		/// <summary>
		/// Identifies the <see cref="StrokeThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness",
			typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(StrokeThicknessDefaultValue,
				(DependencyObject o, DependencyPropertyChangedEventArgs e) =>
				{
					((XamRadialGaugeRange)o).OnPropertyChanged(StrokeThicknessPropertyName, e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Gets or sets the thickness of the stroke. Thickness is measured in device-independent pixels.
		/// </summary>
		[JAVASuppressWidgetMember]
		[TreatAsDP]
		[WidgetDefaultNumber(1.0)]
		public double StrokeThickness
		{
			get
			{
				return (double)this.GetValue(StrokeThicknessProperty);
			}
			set
			{
				// No coerce or validate callback is registered, so negative, zero or NaN
				// thicknesses are stored as given.
				this.SetValue(StrokeThicknessProperty, value);
			}
		}

		#endregion // Properties

		#region Overrides

		// Freezable builds its copies (Clone, GetAsFrozen) through this factory. A derived class
		// must override it to return its own type, or its copies come back as the base type.
		protected override Freezable CreateInstanceCore()
		{
			return new XamRadialGaugeRange();
		}

		#endregion
	}
}
