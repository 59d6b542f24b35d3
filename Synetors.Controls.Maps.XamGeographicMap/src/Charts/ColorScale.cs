using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using System.Windows.Automation;
using System.Globalization;


namespace Synetors.Controls.Charts
{
    /// <summary>
    /// TypeConverter for a ObservableCollection<Color>
    /// </summary>
    public class ColorCollectionConverter
        : System.ComponentModel.TypeConverter
    {

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="sourceType">A Type that represents the type you want to convert from.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the specified value object to an ObservableCollection of colors
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">The CultureInfo to use as the current culture.</param>
        /// <param name="value">The Object to convert.</param>
        /// <returns>
        /// An ObservableCollection of colors that represents the converted value.
        /// </returns>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string str = value as string;

            // Anything that is not a string, including null, goes to the base converter, which
            // decides whether it can be handled.
            if (str == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            // A new collection is built on every conversion, so a palette parsed from markup is
            // never shared between instances.
            ObservableCollection<Color> result = new ObservableCollection<Color>();
            // Entries are split on single spaces only, so two adjacent spaces yield an empty entry
            // that is still passed to the colour parser. The palette keeps the order in which the
            // colours appear in the string.
            foreach (string s in str.Split(' '))
            {
                Color color = ColorConverter.FromString(s);
                result.Add(color);
            }

            return result;
        }

        /// <summary>
        /// Returns whether this converter can convert the %object% to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

    }

    /// <summary>
    /// ColorScale is a semi-abstract class for measures of color on a numeric spectrum.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// ColorScales are a component of a TileColorStrategy and take a numerical value as an input and returns a color.
    /// Types which inherit from ColorScale must implement the GetColor method.
    /// </para>
    /// </remarks>
    /// <seealso cref="TileColorStrategy"/>
    /// <seealso cref="Color"/>
    [DontObfuscate]
    public abstract class ColorScale : DependencyObject, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged members

        // Summary:
        //     Occurs when a property of the ColorScale changes.
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private PropertyChangedEventHandler _propertyChanged;

        #endregion INotifyPropertyChanged members
        /// <summary>
        /// Gets the color for a given value.
        /// </summary>
        /// <param name="value">The value to use as a basis for to determine the color.</param>
        /// <param name="defaultMinimum">If MinimumValue is not set, use this value.</param>
        /// <param name="defaultMaximum">If MaximumValue is not set, use this value.</param>
        /// <param name="valueColumn">A reference to the column which the value is on.</param>
        /// <returns>A Color representing the color for the given value.</returns>
        public abstract Color GetColor(double value, double defaultMinimum, double defaultMaximum, IList<double> valueColumn);

        /// <summary>
        /// Called when a property is updated.
        /// </summary>
        /// <param name="propertyName">The name of the property which was updated.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void PropertyUpdated(string propertyName, object oldValue, object newValue)
        {

            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }

    /// <summary>
    /// ColorScale is a semi-abstract class for measures of color on a numeric spectrum.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The GeographicMap renders data with respect to color using color scales.
    /// Generally, a color scale for tiles is created when a TileColorMemberPath is set on the GeographicMap,
    /// with the default minumum color being red, and the default maximum color being green.
    /// CustomPaletteColorScale allows the user to define the minimum color, maximum color, 
    /// and a palette of colors which the data scale fits linearly into.
    /// </para>
    /// </remarks>
    /// <seealso cref="ColorScale"/>
    /// <seealso cref="TileColorStrategy"/>
    /// <seealso cref="Color"/>
    [WidgetModule("GeographicMap")]
    public class CustomPaletteColorScale : ColorScale
    {
        const string MinimumValuePropertyName = "MinimumValue";
        const string MaximumValuePropertyName = "MaximumValue";
        const string PalettePropertyName = "Palette";
        const string InterpolationModePropertyName = "InterpolationMode";

        /// <summary>
        /// Identified the <see cref="MinimumValue"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MinimumValueProperty =
            DependencyProperty.Register(MinimumValuePropertyName, typeof(double), typeof(CustomPaletteColorScale),
                new PropertyMetadata(double.NaN, (sender, e) => (sender as CustomPaletteColorScale).PropertyUpdated(MinimumValuePropertyName, e.OldValue, e.NewValue))
            );

        /// <summary>
        /// Identified the <see cref="MaximumValue"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MaximumValueProperty =
            DependencyProperty.Register(MaximumValuePropertyName, typeof(double), typeof(CustomPaletteColorScale),
                new PropertyMetadata(double.NaN, (sender, e) => (sender as CustomPaletteColorScale).PropertyUpdated(MaximumValuePropertyName, e.OldValue, e.NewValue))
            );

        /// <summary>
        /// Identified the <see cref="InterpolationMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty InterpolationModeProperty =
            DependencyProperty.Register(InterpolationModePropertyName, typeof(ColorScaleInterpolationMode), typeof(CustomPaletteColorScale), new PropertyMetadata(ColorScaleInterpolationMode.Select, (sender, e) => (sender as CustomPaletteColorScale).PropertyUpdated(InterpolationModePropertyName, e.OldValue, e.NewValue)));

        private double _cachedMinimum = double.NaN;
        private double _cachedMaximum = double.NaN;
        private ObservableCollection<Color> _palette;
        private Color _transparent;
        bool _cachedMinimumIsNaN = true;
        bool _cachedMaximumIsNaN = true;
        private ColorScaleInterpolationMode _cachedInterpolationMode;

        /// <summary>
        /// Creates a new instance of <see cref="CustomPaletteColorScale"/>
        /// </summary>
        public CustomPaletteColorScale()
            : base()
        {
            _transparent = Colors.Transparent;
            _palette = new ObservableCollection<Color>();
            _palette.CollectionChanged += new NotifyCollectionChangedEventHandler(Palette_CollectionChanged);
        }

        /// <summary>
        /// The minimum value of a map's range.
        /// </summary>
        public double MinimumValue
        {
            get
            {
                return (double)GetValue(MinimumValueProperty);
            }
            set
            {
                SetValue(MinimumValueProperty, value);
            }
        }

        /// <summary>
        /// The maximum value of a map's range.
        /// </summary>
        public double MaximumValue
        {
            get { return (double)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the palette (a collection of <see cref="Color"/> values) that are interpolated together to form a multicolor gradient.
        /// </summary>
        [TypeConverter(typeof(ColorCollectionConverter))]
        public ObservableCollection<Color> Palette
        {
            get
            {
                return _palette;
            }
            set
            {
                // The handler is removed from the old collection first, so edits to a palette that
                // has been replaced no longer raise change notifications from this scale.
                if (_palette != null)
                {
                    _palette.CollectionChanged -= new NotifyCollectionChangedEventHandler(Palette_CollectionChanged);
                }

                _palette = value;

                if (_palette != null)
                {
                    _palette.CollectionChanged += new NotifyCollectionChangedEventHandler(Palette_CollectionChanged);
                }

                // The same value is passed as both old and new because the previous collection is
                // not kept. Listeners only receive the property name.
                PropertyUpdated(PalettePropertyName, Palette, Palette);
            }
        }

        private void Palette_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PropertyUpdated(PalettePropertyName, Palette, Palette);
        }

        #region PropertyUpdated Members

        /// <summary>
        /// The base call raises PropertyChanged before the cached fields are refreshed. A handler
        /// that calls GetColor synchronously therefore still sees the previous minimum, maximum or
        /// mode.
        /// </summary>
        override protected void PropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdated(propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case (MinimumValuePropertyName):
                    {
                        _cachedMinimum = this.MinimumValue;
                        _cachedMinimumIsNaN = double.IsNaN(_cachedMinimum);
                        break;
                    }
                case (MaximumValuePropertyName):
                    {
                        _cachedMaximum = this.MaximumValue;
                        _cachedMaximumIsNaN = double.IsNaN(_cachedMaximum);
                        break;
                    }
                case (InterpolationModePropertyName):
                    {
                        // The cache starts as the enum's default value, not the registered default
                        // Select, and it is only refreshed when the property changes.
                        _cachedInterpolationMode = this.InterpolationMode;
                        break;
                    }
            }
        }

        #endregion

        #region GetColor Members

        /// <summary>
        /// Gets the color for a given value.
        /// </summary>
        /// <param name="value">The value to use as a basis for to determine the color.</param>
        /// <param name="defaultMinimum">If MinimumValue is not set, use this value.</param>
        /// <param name="defaultMaximum">If MaximumValue is not set, use this value.</param>
        /// <param name="valueColumn">A reference to a collection of values for the range.</param>
        /// <returns>A Color representing the color for the given value.</returns>
        public override Color GetColor(double value, double defaultMinimum, double defaultMaximum, IList<double> valueColumn)
        {
            // An empty or missing palette, or a null valueColumn, always gives transparent.
            // valueColumn is checked here but not otherwise read.
            if (_palette == null || _palette.Count == 0 || valueColumn == null)
            {
                return _transparent;
            }

            // NaN on the dependency property means "not set", so the caller's defaults apply. The
            // NaN flags are cached so that GetColor does not need to read the dependency
            // properties for every value.
            double minimum = _cachedMinimumIsNaN ? defaultMinimum : _cachedMinimum;
            double maximum = _cachedMaximumIsNaN ? defaultMaximum : _cachedMaximum;

            /* Calculate the value on the scale between 0 and 1 */
            double calcValue = (value - minimum) / (maximum - minimum);

            /* Probably not the values we want. */
            if (double.IsNaN(calcValue) || double.IsInfinity(calcValue) || calcValue < 0 || calcValue > 1)
            {
                // A value outside [minimum, maximum] comes back transparent rather than clamped. A
                // zero-width range (maximum == minimum) gives NaN or infinity and is also
                // transparent.
                return _transparent;
            }

            double transformedValue = calcValue * (_palette.Count - 1);

            if (_cachedInterpolationMode == ColorScaleInterpolationMode.InterpolateHSV ||
                _cachedInterpolationMode == ColorScaleInterpolationMode.InterpolateRGB)
            {
                double floor = Math.Floor(transformedValue);
                double ceiling = Math.Ceiling(transformedValue);

                // The floor and ceiling indices stay within the palette because calcValue was
                // checked to lie in [0, 1]. For example, with 3 colours and calcValue 0.75,
                // transformedValue is 1.5, so colours 1 and 2 are blended at 0.5. When
                // transformedValue is whole, both indices point to the same colour.
                Color lowerBounds = _palette[(int)floor];
                Color upperBounds = _palette[(int)ceiling];

                double whereOnRange = transformedValue - floor;

                Synetors.InterpolationMode currentMode = _cachedInterpolationMode == ColorScaleInterpolationMode.InterpolateHSV
                    ? Synetors.InterpolationMode.HSV
                    : Synetors.InterpolationMode.RGB;

                return ColorUtil.GetInterpolation(lowerBounds, whereOnRange, upperBounds, currentMode);
            }
            else
            {
                // Select mode picks the nearest palette entry. For example, with 4 colours and
                // calcValue 0.5, transformedValue is 1.5 and Math.Round gives 2, because .NET
                // rounds halves to the even number.
                int which = (int)Math.Round(transformedValue);
                return _palette[which];
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the interpolation mode.
        /// </summary>        
        public ColorScaleInterpolationMode InterpolationMode
        {
            get { return (ColorScaleInterpolationMode)GetValue(InterpolationModeProperty); }
            set { SetValue(InterpolationModeProperty, value); }
        }
    }
}
