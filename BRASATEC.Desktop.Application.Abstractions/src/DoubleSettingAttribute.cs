/*
 * Marks a property with a double default and range, which GetSettings reads back by reflection for
 * a named property of a type.
 */
using System;

namespace BRASATEC.Desktop.Application.Abstractions
{
    public class DoubleSettingAttribute : Attribute
    {
        public DoubleSettingAttribute(double defaultvalue, double min, double max)
        {
            Default = defaultvalue;
            Min = min;
            Max = max;
        }

        public double Default { get; private set; }

        public double Min { get; private set; }

        public double Max { get; private set; }

        /// <summary>
        /// Only the first attribute declared directly on the property counts, since inherited ones
        /// are not searched; without one, all outputs stay 0 and false is returned.
        /// </summary>
        public static bool GetSettings<T>(string property, out double defaultvalue, out double min, out double max)
        {
            defaultvalue = 0;
            min = 0;
            max = 0;
            // A property name not found on T gives null here, and the call throws a
            // NullReferenceException.
            object[] result = typeof(T).GetProperty(property).GetCustomAttributes(typeof(DoubleSettingAttribute), false);
            if (result != null && result.Length > 0)
            {
                var attrib = result[0] as DoubleSettingAttribute;
                defaultvalue = attrib.Default;
                min = attrib.Min;
                max = attrib.Max;
                return true;
            }

            return false;
        }
    }
}
