namespace Synetors.Controls.Charts
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Media;

    /// <summary>
    /// Converts a space separated string of colors into a collection of colors.
    /// </summary>
    public class ColorCollectionConverter : TypeConverter
    {
        /// <summary>
        /// Gets whether the converter can convert from the given type.
        /// </summary>
        /// <param name="context">The type descriptor context.</param>
        /// <param name="sourceType">The type to convert from.</param>
        /// <returns>True if the type is a string or the base converter supports it.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts a space separated string of colors into a collection of colors.
        /// </summary>
        /// <param name="context">The type descriptor context.</param>
        /// <param name="culture">The culture to use.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted collection of colors.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A value that is not a string is handed to the base converter, which may throw for
            // unsupported types.
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            ObservableCollection<Color> colors = new ObservableCollection<Color>();
            // Splitting on single spaces turns consecutive, leading or trailing spaces into empty
            // parts. Each part, empty or not, is passed to FromString, and the output has one
            // color per part in input order.
            foreach (string part in text.Split(new char[] { ' ' }))
            {
                Color color = Synetors.ColorConverter.FromString(part);
                colors.Add(color);
            }

            return colors;
        }

        /// <summary>
        /// Gets whether the converter can convert to the given type.
        /// </summary>
        /// <param name="context">The type descriptor context.</param>
        /// <param name="destinationType">The type to convert to.</param>
        /// <returns>True if the type is a string or the base converter supports it.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // This only reports that string is a supported target. No ConvertTo override is shown.
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }
    }
}
