namespace Synetors.Controls.Timelines
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>
    /// Represents a display element for the axis label.
    /// </summary>
    [StyleTypedPropertyAttribute(Property = "ElementStyle", StyleTargetType = typeof(TextBlock))]
    public class AxisLabel : Control
    {
        #region AxisLabel DependencyProperties and Constants

        /// <summary>
        /// Identifies the <see cref="FormattedText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.Register(
            "FormattedText",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="StringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StringFormatProperty =
            DependencyProperty.Register(
            "StringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(null, OnStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="YearsUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YearsUnitStringFormatProperty =
            DependencyProperty.Register(
            "YearsUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultYearsUnitStringFormat,
                OnYearsUnitStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MonthsUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MonthsUnitStringFormatProperty =
            DependencyProperty.Register(
            "MonthsUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultMonthsUnitStringFormat,
                OnMonthsUnitStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="WeeksUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WeeksUnitStringFormatProperty =
            DependencyProperty.Register(
            "WeeksUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultWeeksUnitStringFormat,
                OnWeeksUnitStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="DaysUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DaysUnitStringFormatProperty =
            DependencyProperty.Register(
            "DaysUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultDaysUnitStringFormat,
                OnDaysUnitStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="HoursUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HoursUnitStringFormatProperty =
            DependencyProperty.Register(
            "HoursUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultHoursUnitStringFormat,
                OnHoursUnitStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MinutesUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinutesUnitStringFormatProperty =
            DependencyProperty.Register(
            "MinutesUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultMinutesUnitStringFormat,
                OnMinutesUnitStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="SecondsUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SecondsUnitStringFormatProperty =
            DependencyProperty.Register(
            "SecondsUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultSecondsUnitStringFormat,
                OnSecondsUnitStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MillisecondsUnitStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MillisecondsUnitStringFormatProperty =
            DependencyProperty.Register(
            "MillisecondsUnitStringFormat",
            typeof(string),
            typeof(AxisLabel),
            new PropertyMetadata(DefaultMillisecondsUnitStringFormat,
                OnMillisecondsUnitStringFormatPropertyChanged));

        /// <summary>
        /// The defaults are composite formats whose argument is the bound value. The years format
        /// gives only the four-digit year, so ticks within one year show the same text.
        /// </summary>
        private const string DefaultYearsUnitStringFormat = "{0:yyyy}";
        /// <summary>
        /// Months, weeks and days all use the culture's short date pattern, so these three units
        /// look alike.
        /// </summary>
        private const string DefaultMonthsUnitStringFormat = "{0:d}";
        private const string DefaultWeeksUnitStringFormat = "{0:d}";
        private const string DefaultDaysUnitStringFormat = "{0:d}";
        /// <summary>
        /// Hours and minutes use the short time pattern, which has no seconds. Seconds use the long
        /// time pattern.
        /// </summary>
        private const string DefaultHoursUnitStringFormat = "{0:t}";
        private const string DefaultMinutesUnitStringFormat = "{0:t}";
        private const string DefaultSecondsUnitStringFormat = "{0:T}";
        /// <summary>
        /// The milliseconds format shows minutes, seconds and fractions only. A value at
        /// 14:07:09.123 is shown as "07:09.123", without the hour.
        /// </summary>
        private const string DefaultMillisecondsUnitStringFormat = "{0:mm:ss.fff}";

        #endregion // AxisLabel DependencyProperties and Constants

        #region AxisLabel members

        /// <summary>
        /// These fields decide which formatting branch runs. SetFormatting lets the axis fill them
        /// through SetDataTypeInfo before any text is built.
        /// </summary>
        private DateTimeUnitType _dateTimeUnitType;
        private DataType _dataType;
        private double _labelValue;

        /// <summary>
        /// Intitializes <see cref="AxisLabel"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "Inherited from Silverlight Constructor.")] 
        public AxisLabel()
        {
            // Makes WPF look up the theme style keyed to AxisLabel.
            this.DefaultStyleKey = typeof(AxisLabel);
        }

        #endregion // AxisLabel members

        #region AxisLabel DependencyProperties

        /// <summary>
        /// Gets the text to display in the label.
        /// </summary>
        [Description("Gets the value to display in the label.")]
        [Category("Common:Data")]
        public string FormattedText
        {
            // The default is null, so the text stays null until a formatting binding has been set.
            get { return GetValue(FormattedTextProperty) as String; }
            // The setter is protected; the text is normally written by the binding that
            // UpdateFormattedText installs.
            protected set { SetValue(FormattedTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a formatting string that will be used to format axis label values.
        /// </summary>
        [Description("Gets a formatting string that will be used to format axis label values.")]
        [Category("Common:Data")]
        public string StringFormat
        {
            get { return GetValue(StringFormatProperty) as String; }
            set { SetValue(StringFormatProperty, value); }
        }

        /// <summary>
        /// Any change to StringFormat rebinds the text. The binding captures the format once, as
        /// its converter parameter, so a new format takes effect only through this rebinding.
        /// </summary>
        private static void OnStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            string newValue = (string)e.NewValue;
            source.OnStringFormatPropertyChanged(newValue);
        }

        /// <summary>
        /// Called when the StringFormatProperty is changed.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStringFormatPropertyChanged(string newValue)
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Years"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Years.")]
        [Category("Common:Data")]
        public string YearsUnitStringFormat
        {
            get { return GetValue(YearsUnitStringFormatProperty) as String; }
            set { SetValue(YearsUnitStringFormatProperty, value); }
        }

        /// <summary>
        /// A change to a per-unit format rebinds the text even when the active unit is a different
        /// one. The rebinding then uses whichever format matches the current unit.
        /// </summary>
        private static void OnYearsUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnYearsUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occurs when YearsUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnYearsUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Months"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Months.")]
        [Category("Common:Data")]
        public string MonthsUnitStringFormat
        {
            get { return GetValue(MonthsUnitStringFormatProperty) as String; }
            set { SetValue(MonthsUnitStringFormatProperty, value); }
        }

        private static void OnMonthsUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnMonthsUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occurs when MonthsUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnMonthsUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Weeks"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Weeks.")]
        [Category("Common:Data")]
        public string WeeksUnitStringFormat
        {
            get { return GetValue(WeeksUnitStringFormatProperty) as String; }
            set { SetValue(WeeksUnitStringFormatProperty, value); }
        }

        private static void OnWeeksUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnWeeksUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occurs when WeeksUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnWeeksUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Days"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Days.")]
        [Category("Common:Data")]
        public string DaysUnitStringFormat
        {
            get { return GetValue(DaysUnitStringFormatProperty) as String; }
            set { SetValue(DaysUnitStringFormatProperty, value); }
        }

        private static void OnDaysUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnDaysUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occurs when DaysUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnDaysUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Hours"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Hours.")]
        [Category("Common:Data")]
        public string HoursUnitStringFormat
        {
            get { return GetValue(HoursUnitStringFormatProperty) as String; }
            set { SetValue(HoursUnitStringFormatProperty, value); }
        }

        private static void OnHoursUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnHoursUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occure when HoursUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnHoursUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Minutes"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Minutes.")]
        [Category("Common:Data")]
        public string MinutesUnitStringFormat
        {
            get { return GetValue(MinutesUnitStringFormatProperty) as String; }
            set { SetValue(MinutesUnitStringFormatProperty, value); }
        }

        private static void OnMinutesUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnMinutesUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occurs when MinutesUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnMinutesUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Seconds"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Seconds.")]
        [Category("Common:Data")]
        public string SecondsUnitStringFormat
        {
            get { return GetValue(SecondsUnitStringFormatProperty) as String; }
            set { SetValue(SecondsUnitStringFormatProperty, value); }
        }

        private static void OnSecondsUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnSecondsUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occurs when SecondsUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnSecondsUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Gets or sets a new string format for 
        /// <see cref="AxisLabel"/> object with <see cref="DateTimeUnit"/> for <see cref="DateTimeUnitType"/> type <see cref="DateTimeUnitType.Milliseconds"/>.
        /// This is a dependency property.
        /// </summary>
        [Description("Gets a new string format for AxisLabel object with DateTimeUnit for DateTimeUnitType type Milliseconds.")]
        [Category("Common:Data")]
        public string MillisecondsUnitStringFormat
        {
            get { return GetValue(MillisecondsUnitStringFormatProperty) as String; }
            set { SetValue(MillisecondsUnitStringFormatProperty, value); }
        }

        private static void OnMillisecondsUnitStringFormatPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            AxisLabel source = (AxisLabel)d;
            source.OnMillisecondsUnitStringFormatPropertyChanged();
        }

        /// <summary>
        /// Occurs when MillisecondsUnitStringFormatProperty is changed.
        /// </summary>
        protected virtual void OnMillisecondsUnitStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        #endregion // AxisLabel DependencyProperties

        #region AxisLabel Properties

        /// <summary>
        /// This value is read only when DataType is DateTime and StringFormat is null. It selects
        /// which of the per-unit formats applies.
        /// </summary>
        internal DateTimeUnitType DateTimeUnitType
        {
            get { return _dateTimeUnitType; }
            set { _dateTimeUnitType = value; }
        }

        internal DataType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        internal double LabelValue
        {
            get { return _labelValue; }
            set { _labelValue = value; }
        }

        #endregion // AxisLabel Properties

        #region AxisLabel methods

        /// <summary>
        /// The order matters. UpdateFormattedText switches on DataType and DateTimeUnitType, so the
        /// axis must set them first or the text is built for the previous unit.
        /// </summary>
        internal void SetFormatting(RangeAxis axis)
        {
            axis.SetDataTypeInfo(this);
            this.UpdateFormattedText();
        }

        /// <summary>
        /// Checks axis's properties and formats the content string.
        /// </summary>
        protected virtual void UpdateFormattedText()
        {
            // The current DataContext is captured as the binding source. If the DataContext
            // changes later, the text follows only after this method runs again.
            UpdateFormattedText(FormattedTextProperty, this.DataContext);
        }

        /// <summary>
        /// Checks axis's properties, which were specified by argument property, and formats the content string.
        /// </summary>
        /// <param name="property">The property, which should be used for formating the content string.</param>
        /// <param name="source">The source with binding value property.</param>
        protected void UpdateFormattedText(DependencyProperty property, object source)
        {
            // For any other DataType, the existing binding and text are left as they are.
            switch (this.DataType)
            {
                case DataType.DateTime:
                    this.SetDateTimeStringFormatting(property, source);
                    break;
                case DataType.Numeric:
                    this.SetNumericTimeStringFormatting(property, source);
                    break;
            }
        }

        private void SetDateTimeStringFormatting(DependencyProperty p, object source)
        {
            // Any non-null StringFormat, even an empty one, overrides all the per-unit formats.
            if (this.StringFormat == null)
            {
                // A unit that no case below handles leaves the previous binding in place.
                switch (this.DateTimeUnitType)
                {
                    case DateTimeUnitType.Years:
                        // Each call creates a new binding, which replaces the one already on the
                        // target property. The format string is copied into ConverterParameter at
                        // this moment.
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = YearsUnitStringFormat
                            });
                        break;
                    case DateTimeUnitType.Months:
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = MonthsUnitStringFormat
                            });
                        break;
                    case DateTimeUnitType.Weeks:
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = WeeksUnitStringFormat
                            });
                        break;
                    case DateTimeUnitType.Days:
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = DaysUnitStringFormat
                            });
                        break;
                    case DateTimeUnitType.Hours:
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = HoursUnitStringFormat
                            });
                        break;
                    case DateTimeUnitType.Minutes:
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = MinutesUnitStringFormat
                            });
                        break;
                    case DateTimeUnitType.Seconds:
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = SecondsUnitStringFormat
                            });
                        break;
                    case DateTimeUnitType.Milliseconds:
                        SetBinding(
                            p,
                            new Binding
                            {
                                Converter = new StringFormatConverter(),
                                Source = source,
                                ConverterParameter = MillisecondsUnitStringFormat
                            });
                        break;
                }
            }
            else
            {
                // This binding sets no Source, so WPF resolves it against the label's own
                // DataContext as it stands at lookup time.
                SetBinding(
                    FormattedTextProperty,
                    new Binding
                    {
                        Converter = new StringFormatConverter(),
                        ConverterParameter = this.StringFormat
                    });
            }
        }

        /// <summary>
        /// Numeric labels use only StringFormat. The per-unit formats do not apply to this data
        /// type.
        /// </summary>
        private void SetNumericTimeStringFormatting(DependencyProperty p, object source)
        {
            SetBinding(
                p,
                new Binding
                {
                    Converter = new StringFormatConverter(),
                    Source = source,
                    ConverterParameter = this.StringFormat
                });
        }


        #endregion // AxisLabel methods
    }
}
