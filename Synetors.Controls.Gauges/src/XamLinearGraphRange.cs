using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Represents information regarding a range portion of a scale.
    /// </summary>
    [Widget("Range")]
    [MainWidgetAttribute("LinearGraphRange")]
    [XamiOSTreatAsDouble]
    public class XamLinearGraphRange : Freezable, INotifyPropertyChanged
    {
        /// <summary>
        /// These names must match the strings passed to DependencyProperty.Register, because they
        /// are the names raised through PropertyChanged and passed to PropertyUpdateOverride.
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
        /// A new range starts with every value and extent at NaN, a stroke thickness of 1.0 and
        /// null caption and brushes.
        /// </summary>
        public XamLinearGraphRange()
        {
        }

        #region Properties

        #region Caption

        /// <summary>
        /// Identifies the dependency property for the Caption.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption",
            typeof(string), typeof(XamLinearGraphRange), new PropertyMetadata(null,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.CaptionPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        public string Caption
        {
            // The value comes from the dependency property system, so a binding, style or
            // animation can supply it as well as the setter.
            get
            {
                return (string)this.GetValue(CaptionProperty);
            }
            // Setting the value raises PropertyUpdateOverride and PropertyChanged through the
            // registered callback, but only when the effective value actually changes.
            set
            {
                this.SetValue(CaptionProperty, value);
            }
        }
        #endregion

        #region Brush

        /// <summary>
        /// Identifies the dependency property for the Brush.
        /// </summary>
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush",
            typeof(Brush), typeof(XamLinearGraphRange), new PropertyMetadata(null,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.BrushPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Brush to use to fill the range.
        /// </summary>
        public Brush Brush
        {
            get
            {
                return (Brush)this.GetValue(BrushProperty);
            }
            set
            {
                this.SetValue(BrushProperty, value);
            }
        }
        #endregion

        #region Outline

        /// <summary>
        /// Identifies the dependency property for the Outline.
        /// </summary>
        public static readonly DependencyProperty OutlineProperty = DependencyProperty.Register("Outline",
            typeof(Brush), typeof(XamLinearGraphRange), new PropertyMetadata(null,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.OutlinePropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Outline to use to outline the range.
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
        #endregion

        #region StartValue

        /// <summary>
        /// Identifies the dependency property for the StartValue.
        /// </summary>
        public static readonly DependencyProperty StartValueProperty = DependencyProperty.Register("StartValue",
            typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.StartValuePropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the start value for the portion.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double StartValue
        {
            // NaN is the default, so callers must treat NaN as unset rather than as a position on
            // the scale.
            get
            {
                return (double)this.GetValue(StartValueProperty);
            }
            set
            {
                this.SetValue(StartValueProperty, value);
            }
        }
        #endregion

        #region EndValue

        /// <summary>
        /// Identifies the dependency property for the EndValue.
        /// </summary>
        public static readonly DependencyProperty EndValueProperty = DependencyProperty.Register("EndValue",
            typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.EndValuePropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the end value for the portion.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double EndValue
        {
            // NaN by default, like StartValue; nothing here requires EndValue to be greater than
            // StartValue.
            get
            {
                return (double)this.GetValue(EndValueProperty);
            }
            set
            {
                this.SetValue(EndValueProperty, value);
            }
        }
        #endregion

        #region InnerStartExtent

        /// <summary>
        /// Identifies the dependency property for the InnerStartExtent.
        /// </summary>
        public static readonly DependencyProperty InnerStartExtentProperty = DependencyProperty.Register("InnerStartExtent",
            typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.InnerStartExtentPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the inner extent at Startvalue  for the portion. 
        /// e.g. for vertical orienation this would be the inner left most point.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
        public double InnerStartExtent
        {
            // NaN by default; the extents are kept separately at the start and end values so a
            // range can taper along the scale.
            get
            {
                return (double)this.GetValue(InnerStartExtentProperty);
            }
            set
            {
                this.SetValue(InnerStartExtentProperty, value);
            }
        }
        #endregion

        #region InnerEndExtent

        /// <summary>
        /// Identifies the dependency property for the InnerEndExtent.
        /// </summary>
        public static readonly DependencyProperty InnerEndExtentProperty = DependencyProperty.Register("InnerEndExtent",
            typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.InnerEndExtentPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the Inner extent at EndValue for the portion.
        /// e.g. for vertical orienation this would be the inner right most point.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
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
        #endregion

        #region OuterStartExtent

        /// <summary>
        /// Identifies the dependency property for the OuterStartExtent.
        /// </summary>
        public static readonly DependencyProperty OuterStartExtentProperty = DependencyProperty.Register("OuterStartExtent",
            typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.OuterStartExtentPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the outer extent at startvalue for the portion.
        /// e.g. for vertical orientation this would be the outer left most point.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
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
        #endregion

        #region OuterEndExtent

        /// <summary>
        /// Identifies the dependency property for the OuterEndExtent.
        /// </summary>
        public static readonly DependencyProperty OuterEndExtentProperty = DependencyProperty.Register("OuterEndExtent",
            typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(double.NaN,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.OuterEndExtentPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the outer extent at endvalue for the portion. 
        /// e.g. for vertical orientation this would be the outer right most point.
        /// </summary>
        [WidgetDefaultNumber(Double.NaN)]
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
        #endregion

        #region StrokeThickness

        /// <summary>
        /// Identifies the dependency property for the StrokeThickness.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness",
            typeof(double), typeof(XamLinearGraphRange), new PropertyMetadata(1.0,
            delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
                ((XamLinearGraphRange)o).OnPropertyChanged(
                    XamLinearGraphRange.StrokeThicknessPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Determines a measurement, in pixels, around the outline of the range.
        /// </summary>
        [WidgetDefaultNumber(1)]
        [JAVASuppressWidgetMember]
        public double StrokeThickness
        {
            // Defaults to 1.0, matching the WidgetDefaultNumber attribute; those two defaults must
            // be kept in step.
            get
            {
                return (double)this.GetValue(StrokeThicknessProperty);
            }
            set
            {
                this.SetValue(StrokeThicknessProperty, value);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Hook for derived classes, called before PropertyChanged is raised, so a subclass sees
        /// each change before outside listeners do.
        /// </summary>
        protected virtual void PropertyUpdateOverride(string propertyName, object oldValue, object newValue)
        {
        }

        #region INotifyPropertyChanged members

        /// <summary>
        /// Shared by every property callback. The override runs first, then the event; the event
        /// carries only the name, not the old or new value.
        /// </summary>
        private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            this.PropertyUpdateOverride(propertyName, oldValue, newValue);

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Occurs after a Featurethat is a dependency property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Freezable requires this so that Clone and Freeze can produce an instance of the same
        /// type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new XamLinearGraphRange();
        }
    }
}
