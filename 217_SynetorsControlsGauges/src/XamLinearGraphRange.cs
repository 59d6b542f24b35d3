using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Linq;
using System.Runtime;
namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Represents an area between two values on the LinearGraph scenario.
	/// </summary>
	[System.Runtime.CompilerServices.WidgetAttribute("Range")]
	[System.Runtime.CompilerServices.MainWidgetAttribute("LinearGraphRange")]
	[System.Runtime.CompilerServices.BlazorElementAttribute()]
	[System.Runtime.CompilerServices.XamWrapperWidgetAttribute(@"LinearGraphRange")]
	[System.Runtime.CompilerServices.XamiOSWidgetAttribute(@"LinearGraphRange")]
	[System.Runtime.CompilerServices.XamAndroidWidgetAttribute(@"LinearGraphRange")]
	[System.Runtime.CompilerServices.XamiOSTreatAsDoubleAttribute()]
	[System.Runtime.CompilerServices.WidgetCreatableNonLeafAttribute()]
	[System.Runtime.CompilerServices.WidgetDependencyPropertyAttribute()]
	[System.Runtime.CompilerServices.WFWidgetAttribute(@"LinearGraphRange")]
	[System.Runtime.CompilerServices.JAVAWidgetAttribute(@"LinearGraphRange")]
	[System.Runtime.CompilerServices.SwiftWidgetAttribute(@"LinearGraphRange")]
	[System.Runtime.CompilerServices.DartWidgetAttribute(@"LinearGraphRange")]
	[System.Runtime.CompilerServices.WfWidgetDescriptionAttribute(true)]
	[System.Runtime.CompilerServices.XamWrapperAttribute()]
	[System.Runtime.CompilerServices.TSWidgetAttribute("LinearGraphRange")]
	[System.Runtime.CompilerServices.UwpWidgetAttribute("XamLinearGraphRange")]
	public class XamLinearGraphRange : Freezable, INotifyPropertyChanged
	{
		#region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XamLinearGraphRange"/> class.
        /// </summary>
		public XamLinearGraphRange()
		{
		}
		
		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// These names match the literals passed to Register and OnPropertyChanged below. Rename a
		/// property only together with its constant and both literals, or listeners matching on the
		/// name stop seeing it.
		/// </summary>
		internal const string CaptionPropertyName = "Caption";
		internal const string BrushPropertyName = "Brush";
		internal const string OutlinePropertyName = "Outline";
		internal const string StartValuePropertyName = "StartValue";
		internal const string EndValuePropertyName = "EndValue";
		internal const string InnerStartExtentPropertyName = "InnerStartExtent";
		internal const string InnerEndExtentPropertyName = "InnerEndExtent";
		internal const string OuterStartExtentPropertyName = "OuterStartExtent";
		internal const string OuterEndExtentPropertyName = "OuterEndExtent";
		internal const string StrokeThicknessPropertyName = "StrokeThickness";

		/// <summary>
		/// Property Update Override Virtual Method
		/// </summary>
		/// <param name="propertyName">Name of Property</param>
		/// <param name="oldValue">oldvalue</param>
		/// <param name="newValue">newvalue</param>
		protected virtual void PropertyUpdateOverride(string propertyName, object oldValue, object newValue)
		{
		}

		/// <summary>
		/// Every dependency property callback in this class comes here, so each change reaches the
		/// subclass hook and the listeners in one place. WPF calls these callbacks only when the
		/// effective value changes, so assigning the value already held raises nothing.
		/// </summary>
		private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			// The subclass hook runs before the event is raised, so a PropertyChanged handler
			// already sees whatever state the override updated.
			PropertyUpdateOverride( propertyName,  oldValue,  newValue);
			// With no subscribers only the hook runs. The event args carry just the name; the old
			// and new values reach only the override.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Occurs when any property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Caption
		/// <summary>
		/// Gets or sets the text associated with the range area.
		/// </summary>
		public string Caption
		{
			get
			{
				return (string)GetValue(CaptionProperty);
			}
			set
			{
				SetValue(CaptionProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="Caption"/>.
		/// </summary>
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(XamLinearGraphRange), new PropertyMetadata(null, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("Caption", e.OldValue, e.NewValue)));
		#endregion
		#region Brush
		/// <summary>
		/// Gets or sets the <see cref="Brush"/> used to fill the area.
		/// </summary>
		public System.Windows.Media.Brush Brush
		{
			get
			{
				// The callback fires only when a different brush is assigned. Changing a colour
				// inside the same brush object raises no PropertyChanged here.
				return (System.Windows.Media.Brush)GetValue(BrushProperty);
			}
			set
			{
				// Brush, Outline and Caption default to null. Because this is a Freezable, every
				// setter throws InvalidOperationException once the instance is frozen.
				SetValue(BrushProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="Brush"/>.
		/// </summary>
		public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(System.Windows.Media.Brush), typeof(XamLinearGraphRange), new PropertyMetadata(null, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("Brush", e.OldValue, e.NewValue)));
		#endregion
		#region Outline
		/// <summary>
		/// Gets or sets the <see cref="Brush"/> used to stroke the outline of the area.
		/// </summary>
		public System.Windows.Media.Brush Outline
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(OutlineProperty);
			}
			set
			{
				SetValue(OutlineProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="Outline"/>.
		/// </summary>
		public static readonly DependencyProperty OutlineProperty = DependencyProperty.Register("Outline", typeof(System.Windows.Media.Brush), typeof(XamLinearGraphRange), new PropertyMetadata(null, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("Outline", e.OldValue, e.NewValue)));
		#endregion
		#region StartValue
		/// <summary>
		/// Gets or sets the value that represents the start of the range.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(Double.NaN)]
		public double StartValue
		{
			get
			{
				// NaN is the default, so an unset start reads as NaN. Test it with double.IsNaN,
				// since NaN compares unequal to everything, itself included.
				return (double)GetValue(StartValueProperty);
			}
			set
			{
				SetValue(StartValueProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="StartValue"/>.
		/// </summary>
		public static readonly DependencyProperty StartValueProperty = DependencyProperty.Register("StartValue", typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("StartValue", e.OldValue, e.NewValue)));
		#endregion
		#region EndValue
		/// <summary>
		/// Gets or sets the value that represents the end of the range.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(Double.NaN)]
		public double EndValue
		{
			get
			{
				// Nothing here orders the two ends. EndValue may be below StartValue, and no
				// coercion swaps them.
				return (double)GetValue(EndValueProperty);
			}
			set
			{
				SetValue(EndValueProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="EndValue"/>.
		/// </summary>
		public static readonly DependencyProperty EndValueProperty = DependencyProperty.Register("EndValue", typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("EndValue", e.OldValue, e.NewValue)));
		#endregion
		#region InnerStartExtent
		/// <summary>
		/// Gets or sets the scalar distance from the axis to the start of the band for the start of this range.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(Double.NaN)]
		public double InnerStartExtent
		{
			// The band's width at the start is OuterStartExtent minus InnerStartExtent, and at the
			// end OuterEndExtent minus InnerEndExtent. For example, inner 0.2 and outer 0.4 at the
			// start with inner 0.2 and outer 0.6 at the end give a band that widens from 0.2 to
			// 0.4.
			get
			{
				return (double)GetValue(InnerStartExtentProperty);
			}
			set
			{
				SetValue(InnerStartExtentProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="InnerStartExtent"/>.
		/// </summary>
		public static readonly DependencyProperty InnerStartExtentProperty = DependencyProperty.Register("InnerStartExtent", typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("InnerStartExtent", e.OldValue, e.NewValue)));
		#endregion
		#region InnerEndExtent
		/// <summary>
		/// Gets or sets the scalar distance from the axis to the start of the band for the end of this range.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(Double.NaN)]
		public double InnerEndExtent
		{
			get
			{
				return (double)GetValue(InnerEndExtentProperty);
			}
			set
			{
				SetValue(InnerEndExtentProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="InnerEndExtent"/>.
		/// </summary>
		public static readonly DependencyProperty InnerEndExtentProperty = DependencyProperty.Register("InnerEndExtent", typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("InnerEndExtent", e.OldValue, e.NewValue)));
		#endregion
		#region OuterStartExtent
		/// <summary>
		/// Gets or sets the scalar distance from the axis to the end of the band for the start of this range.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(Double.NaN)]
		public double OuterStartExtent
		{
			// Like the inner extents these default to NaN, and they are not checked against them,
			// so an outer extent may lie inside the inner one.
			get
			{
				return (double)GetValue(OuterStartExtentProperty);
			}
			set
			{
				SetValue(OuterStartExtentProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="OuterStartExtent"/>.
		/// </summary>
		public static readonly DependencyProperty OuterStartExtentProperty = DependencyProperty.Register("OuterStartExtent", typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("OuterStartExtent", e.OldValue, e.NewValue)));
		#endregion
		#region OuterEndExtent
		/// <summary>
		/// Gets or sets the scalar distance from the axis to the end of the band for the end of this range.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(Double.NaN)]
		public double OuterEndExtent
		{
			get
			{
				return (double)GetValue(OuterEndExtentProperty);
			}
			set
			{
				SetValue(OuterEndExtentProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="OuterEndExtent"/>.
		/// </summary>
		public static readonly DependencyProperty OuterEndExtentProperty = DependencyProperty.Register("OuterEndExtent", typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("OuterEndExtent", e.OldValue, e.NewValue)));
		#endregion
		#region StrokeThickness
		/// <summary>
		/// Gets or sets the stroke thickness value to use for the stroke of the range.
		/// </summary>
		[System.Runtime.CompilerServices.JAVASuppressWidgetMemberAttribute()]
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(1.0)]
		[System.Runtime.CompilerServices.TreatAsDPAttribute()]
		public double StrokeThickness
		{
			// Unlike the other numeric properties this defaults to 1.0, not NaN.
			get
			{
				return (double)GetValue(StrokeThicknessProperty);
			}
			set
			{
				SetValue(StrokeThicknessProperty, value);
			}
		}

		/// <summary>
		/// Represents the <see cref="DependencyProperty"/> for <see cref="StrokeThickness"/>.
		/// </summary>
		public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(1.0, (o, e) => ((XamLinearGraphRange)o).OnPropertyChanged("StrokeThickness", e.OldValue, e.NewValue)));
		#endregion






        /// <summary>
        /// Returns a new <see cref="XamLinearGraphRange"/> instance.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
			// Freezable.Clone calls this for a blank instance and then copies the dependency
			// property values onto it. A subclass that does not override it clones as a plain
			// XamLinearGraphRange.
			return new XamLinearGraphRange();
        }
    }
}
