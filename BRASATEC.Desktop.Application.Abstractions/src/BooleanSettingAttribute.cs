/*
 * Marks a property with a boolean default, which GetSettings reads back by reflection from a named
 * property of a type.
 */
using System;

namespace BRASATEC.Desktop.Application.Abstractions
{
    public class BooleanSettingAttribute : Attribute
    {
        public BooleanSettingAttribute(bool defaultvalue)
        {
            Default = defaultvalue;
        }
        public bool Default { get; private set; }

        /// <summary>
        /// Returns false, with defaultvalue false, when the property has no such attribute; an
        /// unknown property name makes GetProperty return null, so the call throws.
        /// </summary>
        public static bool GetSettings<T>(string property, out bool defaultvalue)
        {
            defaultvalue = false;
            object[] result = typeof(T).GetProperty(property).GetCustomAttributes(typeof(BooleanSettingAttribute), false);
            if (result != null && result.Length > 0)
            {
                var attrib = result[0] as BooleanSettingAttribute;
                defaultvalue = attrib.Default;
                return true;
            }

            return false;
        }
    }
}
