/*
 * Turns a string into a StringCube whose Name and UniqueName are that string.
 */
using System;
using System.ComponentModel;

namespace Synetors.Olap
{
    /// <summary>
    /// Converts a string into an ICube object
    /// </summary>
    public class StringToCubeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // The as cast gives null for a non-string value, which yields a cube with no name.
            return new StringCube(value as string);
        }
    }
}
