/*
 * Marks a property with an int default and range, which GetSettings reads back by reflection for a
 * named property of a type.
 */
using System;

namespace BRASATEC.Desktop.Application.Abstractions
{
    public class IntegerSettingAttribute : Attribute
    {
        public IntegerSettingAttribute(int defaultvalue, int min, int max)
        {
            Default = defaultvalue;
            Min = min;
            Max = max;
        }

        public int Default { get; private set; }

        public int Min { get; private set; }

        public int Max { get; private set; }

        /// <summary>
        /// Only the first attribute declared directly on the property counts; without one, all
        /// outputs are 0 and false is returned, and an unknown property name throws.
        /// </summary>
        public static bool GetSettings<T>(string property, out int defaultvalue, out int min, out int max)
        {
            defaultvalue = 0;
            min = 0;
            max = 0;
            object[] result = typeof(T).GetProperty(property).GetCustomAttributes(typeof(IntegerSettingAttribute), false);
            if (result != null && result.Length > 0)
            {
                var attrib = result[0] as IntegerSettingAttribute;
                defaultvalue = attrib.Default;
                min = attrib.Min;
                max = attrib.Max;
                return true;
            }

            return false;
        }
    }
}
