using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Converts <see cref="System.String"/> to <see cref="System.Text.Encoding"/>
    /// </summary>
    public class StringToEncodingConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="sourceType">The source type.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are accepted; a converter from any other source type reports that it
            // cannot convert.
            return sourceType == typeof(System.String);
        }

        /// <summary>
        /// Converts <paramref name="value"/> to <see cref="System.Text.Encoding"/> instance.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">Culture information.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// An <see cref="System.Object"/> that represents the converted value.
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = value as string;

            // Any null, non-string or unrecognised input gives UTF-8.
            Encoding encoding = System.Text.Encoding.UTF8;

            if (str != null)
            {
                int codePage;
                // A numeric string is tried first as a code page, for example "1252".
                if (int.TryParse(str, out codePage))
                {
                    try
                    {
                        encoding = System.Text.Encoding.GetEncoding(codePage);
                    }
                    catch
                    {
                        // When a number is not a valid code page, the result is UTF-8 at once,
                        // without trying the text as a name.
                        return encoding;
                    }
                }

                try
                {
                    // After a numeric string succeeds, this lookup by name still runs. For a value
                    // like "1252" it fails and the catch returns the encoding already found, so
                    // the code-page result is kept.
                    encoding = System.Text.Encoding.GetEncoding(str);
                }
                catch
                {
                    return encoding;
                }
            }

            return encoding;
        }
    }
}
