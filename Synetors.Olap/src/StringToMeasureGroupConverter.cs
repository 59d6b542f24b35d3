/*
 * Turns a string into a StringMeasureGroup so a measure group can be named with plain text.
 */
using System;
using System.ComponentModel;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// Converts a string into an IMeasureGroup object
    /// </summary>
    public class StringToMeasureGroupConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            string str = value.ToString();

            // The same text fills the name, the caption and the description, so the group displays
            // its name.
            return new StringMeasureGroup(str, str, str);
        }
    }
}
