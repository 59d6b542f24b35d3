using System;
using System.ComponentModel;
using System.Globalization;

namespace Synetors
{
    /// <summary>
    /// Converts values between types through their type converters.
    /// </summary>
    internal static class TypeUtil
    {
        /// <summary>
        /// Converts value to type, through the type's converter where it accepts the value's type.
        /// </summary>
        public static object ChangeType(Type type, object value)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(value.GetType()))
            {
                return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
