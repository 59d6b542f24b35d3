/*
 * Holds the settings of one callout annotation as WPF dependency properties and keeps a
 * plain-field copy of most of them. Each property's change callback calls RaisePropertyChanged,
 * which first writes the new value into the matching Cached member through
 * PropertyUpdatedOverride, sets CheckDirty, and only then raises
 * INotifyPropertyChanged.PropertyChanged with the property name. Readers can use the Cached
 * members without calling GetValue, and can watch CheckDirty, which this class only ever sets to
 * true, to learn that some property changed. WPF runs a change callback only when the effective
 * value changes, so each Cached member starts at its property's registered default. Being a
 * Freezable, the annotation supplies CreateInstanceCore so it can be cloned.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a user defined callout annotation.
    /// </summary>
    [WidgetAttribute()]
    [DontObfuscateAttribute()]
    public class CalloutAnnotation : Freezable, INotifyPropertyChanged
    {

        #region DP

        /// <summary>
        /// Identifies the CalloutAnnotation.XValue dependency property.
        /// </summary>
        public static readonly DependencyProperty XValueProperty = DependencyProperty.Register(XValuePropertyName, typeof(object), typeof(CalloutAnnotation), new PropertyMetadata(0d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(XValuePropertyName, e.OldValue, e.NewValue);
            }));
        /// <summary>
        /// Name used both to register XValueProperty and as the switch label in
        /// PropertyUpdatedOverride. It is a compile-time constant, so the static Register call
        /// above can use it even though it is declared after that field. The same holds for every
        /// other PropertyName constant here.
        /// </summary>
        internal const string XValuePropertyName = "XValue";
        /// <summary>
        /// Starts as a boxed 0d to match XValueProperty's default. The change callback does not run
        /// for an untouched default, so without this initializer the cache would read null while
        /// XValue returns 0. It is typed object, so it holds whatever object was last assigned,
        /// such as an int or a DateTime, with no conversion.
        /// </summary>
        internal object CachedXValue = (object)0d;

        /// <summary>
        /// Identifies the CalloutAnnotation.YValue dependency property.
        /// </summary>
        public static readonly DependencyProperty YValueProperty = DependencyProperty.Register(YValuePropertyName, typeof(object), typeof(CalloutAnnotation), new PropertyMetadata(0d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(YValuePropertyName, e.OldValue, e.NewValue);
            }));
        internal const string YValuePropertyName = "YValue";
        /// <summary>
        /// Boxed 0d for the same reason as CachedXValue: it must equal YValueProperty's default,
        /// because no callback fires until YValue actually changes.
        /// </summary>
        internal object CachedYValue = (object)0d;

        /// <summary>
        /// Identifies the CalloutAnnotation.Text dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(TextPropertyName, typeof(string), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(TextPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string TextPropertyName = "Text";
        internal string UnformattedText { get; set; }
        /// <summary>
        /// Updated from the Text callback with the raw string, null included. Text's default is
        /// null, and an auto-property also starts null, so the two agree before any assignment.
        /// </summary>
        internal string CachedText { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.Key dependency property.
        /// </summary>
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(KeyPropertyName, typeof(object), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(KeyPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string KeyPropertyName = "Key";
        /// <summary>
        /// Any object, or null by default, copied unchanged from the Key callback.
        /// </summary>
        internal object CachedKey { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.Content dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(ContentPropertyName, typeof(object), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(ContentPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string ContentPropertyName = "Content";
        /// <summary>
        /// Holds the same reference the Content property holds. It is set only from the callback,
        /// so it stays null until Content is assigned a different value.
        /// </summary>
        internal object CachedContent { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.Series dependency property.
        /// </summary>
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(SeriesPropertyName, typeof(Series), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(SeriesPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string SeriesPropertyName = "Series";
        /// <summary>
        /// Typed Series, matching SeriesProperty's registered type, so the cast in
        /// PropertyUpdatedOverride cannot fail. null, the default, passes the cast as well.
        /// </summary>
        internal Series CachedSeries { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.ItemColor dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemColorProperty = DependencyProperty.Register(ItemColorPropertyName, typeof(Brush), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(ItemColorPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string ItemColorPropertyName = "ItemColor";
        /// <summary>
        /// Brush caches such as this one default to null, which is also every brush property's
        /// registered default, so no initializer is needed.
        /// </summary>
        internal Brush CachedItemColor { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.Foreground dependency property.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register(ForegroundPropertyName, typeof(Brush), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(ForegroundPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string ForegroundPropertyName = "Foreground";
        internal Brush CachedForeground { get; set; }

        /// <summary>
        /// Identifies the CalloutAnnotation.Background dependency property.
        /// </summary>
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register(BackgroundPropertyName, typeof(Brush), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BackgroundPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BackgroundPropertyName = "Background";
        internal Brush CachedBackground { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.Outline dependency property.
        /// </summary>
        public static readonly DependencyProperty OutlineProperty = DependencyProperty.Register(OutlinePropertyName, typeof(Brush), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(OutlinePropertyName, e.OldValue, e.NewValue);
            }));
        internal const string OutlinePropertyName = "Outline";
        internal Brush CachedOutline { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.LeaderBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty LeaderBrushProperty = DependencyProperty.Register(LeaderBrushPropertyName, typeof(Brush), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(LeaderBrushPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string LeaderBrushPropertyName = "LeaderBrush";
        internal Brush CachedLeaderBrush { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.StrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(StrokeThicknessPropertyName, typeof(double), typeof(CalloutAnnotation), new PropertyMetadata(0d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(StrokeThicknessPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string StrokeThicknessPropertyName = "StrokeThickness";
        /// <summary>
        /// An auto-property starts at 0, the same value as StrokeThicknessProperty's default of 0d,
        /// so the cache is correct before the first change.
        /// </summary>
        internal double CachedStrokeThickness { get; set; }


        /// <summary>
        /// Set to true by PropertyUpdatedOverride after every property change, including
        /// BackgroundCornerRadius, which has no cache. Nothing in this class resets it to false.
        /// </summary>
        internal bool CheckDirty { get; set; }

        /// <summary>
        /// Identifies the CalloutAnnotation.BackgroundPadding dependency property.
        /// </summary>
        public static readonly DependencyProperty BackgroundPaddingProperty = DependencyProperty.Register(BackgroundPaddingPropertyName, typeof(Thickness), typeof(CalloutAnnotation), new PropertyMetadata(new Thickness(Double.NaN, Double.NaN, Double.NaN, Double.NaN),
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BackgroundPaddingPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BackgroundPaddingPropertyName = "BackgroundPadding";
        /// <summary>
        /// Uses all four sides set to NaN, like the registered default, so the cache equals the
        /// property before any change. Thickness is a struct, so the cache holds its own copy of
        /// the value.
        /// </summary>
        internal Thickness CachedBackgroundPadding = new Thickness(Double.NaN, Double.NaN, Double.NaN, Double.NaN);


        /// <summary>
        /// Identifies the CalloutAnnotation.BackgroundCornerRadius dependency property.
        /// </summary>
        public static readonly DependencyProperty BackgroundCornerRadiusProperty = DependencyProperty.Register(BackgroundCornerRadiusPropertyName, typeof(double), typeof(CalloutAnnotation), new PropertyMetadata(double.NaN,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BackgroundCornerRadiusPropertyName, e.OldValue, e.NewValue);
            }));
        /// <summary>
        /// No Cached member is declared for this property and the switch has no case for it. A
        /// change to it still runs RaisePropertyChanged, sets CheckDirty and raises
        /// PropertyChanged, and its value must be read with GetValue.
        /// </summary>
        internal const string BackgroundCornerRadiusPropertyName = "BackgroundCornerRadius";


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeVisible dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeVisibleProperty = DependencyProperty.Register(BadgeVisiblePropertyName, typeof(bool), typeof(CalloutAnnotation), new PropertyMetadata(false,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeVisiblePropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeVisiblePropertyName = "BadgeVisible";
        /// <summary>
        /// false by default as an auto-property, matching BadgeVisibleProperty's default of false.
        /// </summary>
        internal bool CachedBadgeVisible { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeWidth dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeWidthProperty = DependencyProperty.Register(BadgeWidthPropertyName, typeof(double), typeof(CalloutAnnotation), new PropertyMetadata(10d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeWidthPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeWidthPropertyName = "BadgeWidth";
        /// <summary>
        /// Initialized to 10 because BadgeWidthProperty's default is 10d. An auto-property would
        /// start at 0 and disagree with BadgeWidth until the first change.
        /// </summary>
        internal double CachedBadgeWidth = 10d;


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeHeight dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeHeightProperty = DependencyProperty.Register(BadgeHeightPropertyName, typeof(double), typeof(CalloutAnnotation), new PropertyMetadata(10d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeHeightPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeHeightPropertyName = "BadgeHeight";
        /// <summary>
        /// Starts at 10 for the same reason as CachedBadgeWidth: BadgeHeightProperty's default is
        /// 10d.
        /// </summary>
        internal double CachedBadgeHeight = 10d;


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeThicknessProperty = DependencyProperty.Register(BadgeThicknessPropertyName, typeof(double), typeof(CalloutAnnotation), new PropertyMetadata(0d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeThicknessPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeThicknessPropertyName = "BadgeThickness";
        /// <summary>
        /// 0 by default, matching BadgeThicknessProperty's default of 0d.
        /// </summary>
        internal double CachedBadgeThickness { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeOutline dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeOutlineProperty = DependencyProperty.Register(BadgeOutlinePropertyName, typeof(Brush), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeOutlinePropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeOutlinePropertyName = "BadgeOutline";
        internal Brush CachedBadgeOutline { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeBackgroundProperty = DependencyProperty.Register(BadgeBackgroundPropertyName, typeof(Brush), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeBackgroundPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeBackgroundPropertyName = "BadgeBackground";
        internal Brush CachedBadgeBackground { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeImage dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeImageProperty = DependencyProperty.Register(BadgeImagePropertyName, typeof(string), typeof(CalloutAnnotation), new PropertyMetadata(null,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeImagePropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeImagePropertyName = "BadgeImage";
        internal string CachedBadgeImage { get; set; }


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeGap dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeGapProperty = DependencyProperty.Register(BadgeGapPropertyName, typeof(double), typeof(CalloutAnnotation), new PropertyMetadata(5d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeGapPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeGapPropertyName = "BadgeGap";
        /// <summary>
        /// Initialized to 5 because BadgeGapProperty's default is 5d and no callback fires for the
        /// default.
        /// </summary>
        internal double CachedBadgeGap = 5d;


        /// <summary>
        /// Identifies the CalloutAnnotation.BadgeCorner dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeCornerProperty = DependencyProperty.Register(BadgeCornerPropertyName, typeof(double), typeof(CalloutAnnotation), new PropertyMetadata(0d,
            (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((CalloutAnnotation)sender).RaisePropertyChanged(BadgeCornerPropertyName, e.OldValue, e.NewValue);
            }));
        internal const string BadgeCornerPropertyName = "BadgeCorner";
        /// <summary>
        /// 0 by default, matching BadgeCornerProperty's 0d default.
        /// </summary>
        internal double CachedBadgeCorner { get; set; }
        #endregion

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The only caller is the change callback of each dependency property, which passes the
        /// constant name with the old and new values. WPF calls it only when the effective value
        /// differs, so setting a property to its current value raises nothing.
        /// </summary>
        private void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            // The cache is updated and CheckDirty set before subscribers are told. A
            // PropertyChanged handler that reads a Cached member therefore already sees the new
            // value.
            this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
            if (this.PropertyChanged != null)
            {
                // Only the property name is sent. The old and new values reach
                // PropertyUpdatedOverride but are not passed to subscribers.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Routes a change by property name to its Cached member. The casts match each property's
        /// registered type, which WPF enforces on SetValue. oldValue is received but not read here.
        /// </summary>
        private void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            // A name with no case falls past the switch and still reaches the CheckDirty
            // assignment. BackgroundCornerRadius is such a name.
            switch (propertyName)
            {
                case XValuePropertyName:
                    // Assigned as an object with no cast, so any value type the caller stored
                    // stays boxed as is. For example, setting XValue to 3 stores a boxed int, not
                    // a double.
                    this.CachedXValue = newValue;
                    break;

                case YValuePropertyName:
                    this.CachedYValue = newValue;
                    break;

                case SeriesPropertyName:
                    // A reference cast, so a null Series is stored as null.
                    this.CachedSeries = (Series)newValue;
                    break;

                case ContentPropertyName:
                    this.CachedContent = newValue;
                    break;

                case KeyPropertyName:
                    this.CachedKey = newValue;
                    break;

                case TextPropertyName:
                    // Cast to string, which lets a null Text through as null.
                    this.CachedText = (string)newValue;
                    break;

                case ItemColorPropertyName:
                    this.CachedItemColor = (Brush)newValue;
                    break;

                case ForegroundPropertyName:
                    this.CachedForeground = (Brush)newValue;
                    break;

                case LeaderBrushPropertyName:
                    this.CachedLeaderBrush = (Brush)newValue;
                    break;

                case OutlinePropertyName:
                    this.CachedOutline = (Brush)newValue;
                    break;

                case BackgroundPropertyName:
                    this.CachedBackground = (Brush)newValue;
                    break;

                case StrokeThicknessPropertyName:
                    // Unboxes the new value. This cannot fail, because StrokeThicknessProperty is
                    // registered as double and WPF rejects values of any other type before the
                    // callback runs.
                    this.CachedStrokeThickness = (double)newValue;
                    break;

                case BackgroundPaddingPropertyName:
                    // Unboxes a Thickness struct. The value cannot be null, because the property
                    // type is a value type.
                    this.CachedBackgroundPadding = (Thickness)newValue;
                    break;

                case BadgeGapPropertyName:
                    this.CachedBadgeGap = (double)newValue;
                    break;

                case BadgeCornerPropertyName:
                    this.CachedBadgeCorner = (double)newValue;
                    break;

                case BadgeWidthPropertyName:
                    this.CachedBadgeWidth = (double)newValue;
                    break;

                case BadgeHeightPropertyName:
                    this.CachedBadgeHeight = (double)newValue;
                    break;

                case BadgeThicknessPropertyName:
                    this.CachedBadgeThickness = (double)newValue;
                    break;

                case BadgeBackgroundPropertyName:
                    this.CachedBadgeBackground = (Brush)newValue;
                    break;

                case BadgeOutlinePropertyName:
                    this.CachedBadgeOutline = (Brush)newValue;
                    break;

                case BadgeVisiblePropertyName:
                    // Unboxes a bool. BadgeVisibleProperty is registered as bool, so the value is
                    // never null.
                    this.CachedBadgeVisible = (bool)newValue;
                    break;

                case BadgeImagePropertyName:
                    // BadgeImage is registered as string, so the value is copied as a string
                    // reference, or null.
                    this.CachedBadgeImage = (string)newValue;
                    break;
            }

            // Runs for every name passed in, whether or not a case matched.
            this.CheckDirty = true;
        }
        #endregion

        #region CLR Accessors
        /// <summary>
        /// The XValue is the X value of the location of the origin of the annotation.
        /// </summary>
        public object XValue
        {
            get
            {
                // Returns the effective value, which is the boxed 0d default until XValue is
                // assigned. It is not cast, because the property is typed object.
                return this.GetValue(CalloutAnnotation.XValueProperty);
            }
            set
            {
                // Goes through the dependency system. If the value differs from the current one,
                // the registered callback runs and updates CachedXValue, CheckDirty and
                // PropertyChanged before SetValue returns.
                this.SetValue(CalloutAnnotation.XValueProperty, value);
            }
        }

        /// <summary>
        /// The YValue is the Y value of the location of the origin of the annotation.
        /// </summary>
        public object YValue
        {
            get
            {
                return this.GetValue(CalloutAnnotation.YValueProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.YValueProperty, value);
            }
        }


        #region Text
        /// <summary>
        /// The Text property is a format string which can include legend item properties and series window data marker properties.
        /// </summary>
        public string Text
        {
            get
            {
                // Casting null to string is allowed, so this returns null when Text is unset.
                return (string)this.GetValue(CalloutAnnotation.TextProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.TextProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// The Key is the key value from the data context to be used to determine which property values to load on the defined legend item template.
        /// </summary>
        public object Key
        {
            get
            {
                return this.GetValue(CalloutAnnotation.KeyProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.KeyProperty, value);
            }
        }


        /// <summary>
        /// The Content specifies an element that will be placed at the XValue and YValue.
        /// </summary>
        public object Content
        {
            get
            {
                return this.GetValue(CalloutAnnotation.ContentProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.ContentProperty, value);
            }
        }

        /// <summary>
        /// Wraps SeriesProperty. Assigning it updates CachedSeries through the change callback,
        /// like the other accessors.
        /// </summary>
        public Series Series
        {
            get
            {
                return (Series)this.GetValue(CalloutAnnotation.SeriesProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.SeriesProperty, value);
            }
        }


        /// <summary>
        /// The ItemColor property of the annotation specifies a color that is available in the format window.
        /// </summary>
        public Brush ItemColor
        {
            get
            {
                return (Brush)this.GetValue(CalloutAnnotation.ItemColorProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.ItemColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the foreground brush of the annotation.
        /// </summary>
        public Brush Foreground
        {
            get
            {
                return (Brush)this.GetValue(CalloutAnnotation.ForegroundProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.ForegroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background brush of the annotation.
        /// </summary>
        public Brush Background
        {
            get
            {
                return (Brush)this.GetValue(CalloutAnnotation.BackgroundProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the outline brush of the annotation.
        /// </summary>
        public Brush Outline
        {
            get
            {
                return (Brush)this.GetValue(CalloutAnnotation.OutlineProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.OutlineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the brush of the leader line of the annotation.
        /// </summary>
        public Brush LeaderBrush
        {
            get
            {
                return (Brush)this.GetValue(CalloutAnnotation.LeaderBrushProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.LeaderBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the stroke thickness of the annotation.
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                // Unboxes the stored double. The registered type guarantees the value is a double,
                // never null.
                return (double)this.GetValue(CalloutAnnotation.StrokeThicknessProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.StrokeThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the padding around the background of the annotation.
        /// </summary>
        public Thickness BackgroundPadding
        {
            get
            {
                // Returns the NaN-sided default Thickness until padding is assigned.
                return (Thickness)this.GetValue(CalloutAnnotation.BackgroundPaddingProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BackgroundPaddingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the corner radius of the background of the annotation.
        /// </summary>
        public double BackgroundCornerRadius
        {
            get
            {
                // Returns NaN until assigned, because the registered default is double.NaN. This
                // accessor is the only way to read the value, since no cache exists for it.
                return (double)this.GetValue(CalloutAnnotation.BackgroundCornerRadiusProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BackgroundCornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the badge of the annotation is visible.
        /// </summary>
        public bool BadgeVisible
        {
            get
            {
                // Unboxes a bool, false by default.
                return (bool)this.GetValue(CalloutAnnotation.BadgeVisibleProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the badge.
        /// </summary>
        public double BadgeWidth
        {
            get
            {
                // Returns 10 until assigned, from BadgeWidthProperty's default.
                return (double)this.GetValue(CalloutAnnotation.BadgeWidthProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the height of the badge.
        /// </summary>
        public double BadgeHeight
        {
            get
            {
                return (double)this.GetValue(CalloutAnnotation.BadgeHeightProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the outline thickness of the badge.
        /// </summary>
        public double BadgeThickness
        {
            get
            {
                return (double)this.GetValue(CalloutAnnotation.BadgeThicknessProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the outline brush of the badge.
        /// </summary>
        public Brush BadgeOutline
        {
            get
            {
                return (Brush)this.GetValue(CalloutAnnotation.BadgeOutlineProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeOutlineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background brush of the badge.
        /// </summary>
        public Brush BadgeBackground
        {
            get
            {
                return (Brush)this.GetValue(CalloutAnnotation.BadgeBackgroundProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the image of the badge.
        /// </summary>
        public string BadgeImage
        {
            get
            {
                return (string)this.GetValue(CalloutAnnotation.BadgeImageProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeImageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the gap between the badge and the text.
        /// </summary>
        public double BadgeGap
        {
            get
            {
                // Returns 5 until assigned, from BadgeGapProperty's default.
                return (double)this.GetValue(CalloutAnnotation.BadgeGapProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeGapProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the corner radius of the badge.
        /// </summary>
        public double BadgeCorner
        {
            get
            {
                return (double)this.GetValue(CalloutAnnotation.BadgeCornerProperty);
            }
            set
            {
                this.SetValue(CalloutAnnotation.BadgeCornerProperty, value);
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Declared with the axis label formatting delegate type.
        /// </summary>
        public event AxisFormatLabelEventHandler FormatLabel;
        #endregion

        #region CloningOverrides
        /// <summary>
        /// Creates an instance of the <see cref="CalloutAnnotation"/> class.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable calls this when it needs a new empty instance, for example while cloning.
            // The base class then copies the property values into that instance.
            return new CalloutAnnotation();
        }
        #endregion

        #region Internal
        /// <summary>
        /// Internal link to a CalloutAnnotationWrapper. It is a plain property outside the
        /// dependency system, so setting it does not run RaisePropertyChanged or set CheckDirty.
        /// </summary>
        [WeakAttribute()]
        internal CalloutAnnotationWrapper Wrapper { get; set; }

        /// <summary>
        /// Plain internal property, so like Wrapper, setting it neither updates a cache nor raises
        /// PropertyChanged.
        /// </summary>
        [WeakAttribute()]
        internal UserAnnotationDataContext UserAnnotationDataContext { get; set; }
        #endregion
    }
}
