/*
 * Describes linear units of length and lets a space-separated list of unit names be turned into a
 * list of those units. A static dictionary, filled once by the static constructor, maps each
 * LinearUnitType to an UltraUnit holding its name, abbreviation, size and display subdivisions.
 * The extension methods read single fields of that entry. The converter parses each name to a
 * LinearUnitType and then uses GetUnit to put that type's UltraUnit into the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Maps
{
    #region LinearUnitCollection

    /// <summary>
    /// This attribute lets a string value, such as one set in XAML, be turned into the collection
    /// through Converter.
    /// </summary>
    [TypeConverter(typeof(LinearUnitCollection.Converter))]
    public class LinearUnitCollection : List<UltraUnit>
    {
        #region Converter
        public class Converter : TypeConverter
        {
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(String) || base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(String) || base.CanConvertTo(context, destinationType);
            }

            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (!(value is string))
                {
                    // Values that are not strings are left to the base converter.
                    return base.ConvertFrom(value);
                }

                LinearUnitCollection col = new LinearUnitCollection();

                try
                {
                    // Names are split on single spaces, so "m km" gives two units. Two spaces in a
                    // row leave an empty name, which Enum.Parse rejects.
                    string[] names = (value as string).Split(new char[] { ' ' });
                    foreach (string name in names)
                    {
                        // Parsing ignores case, so "KM" and "km" give the same unit.
                        LinearUnitType itemType = (LinearUnitType)Enum.Parse(typeof(LinearUnitType), name.Trim(), true);
                        col.Add(itemType.GetUnit());
                    }
                }
                catch
                {
                    // If any name fails to parse, the whole result is null rather than a partial
                    // list.
                    col = null;
                }

                return col;
            }
        }
        #endregion // Converter
    }
    #endregion // LinearUnitCollection

    #region LinearUnitUtil

    public static class LinearUnitUtil
    {
        private static Dictionary<LinearUnitType, UltraUnit> units;

        public static UltraUnit GetUnit(this LinearUnitType unit)
        {
            // A type with no entry makes the dictionary indexer throw KeyNotFoundException. The
            // other accessors behave the same way.
            return units[unit];
        }

        public static string GetName(this LinearUnitType unit)
        {
            return units[unit].Name;
        }

        public static string GetAbbreviation(this LinearUnitType unit)
        {
            return units[unit].Abbreviation;
        }

        public static double GetSize(this LinearUnitType unit)
        {
            return units[unit].Size;
        }

        public static int[] GetDisplaySubdivisions(this LinearUnitType unit)
        {
            return units[unit].DisplaySubdivisions;
        }

        static LinearUnitUtil()
        {
            units = new Dictionary<LinearUnitType, UltraUnit>();
            // Size is in metres per unit, since the metre entry has size 1; for example, "km" has
            // size 1000. The array holds the counts of parts the unit can be divided into for
            // display, such as 2, 5 or 10 for metric units.
            units[LinearUnitType.CM] = new UltraUnit("centimeter", "cm", .01, new int[] { 2, 5, 10 });
            units[LinearUnitType.DM] = new UltraUnit("decimeter", "dm", .1, new int[] { 2, 5, 10 });
            units[LinearUnitType.M] = new UltraUnit("metre", "m", 1, new int[] { 2, 5, 10 });
            units[LinearUnitType.DAM] = new UltraUnit("decameter", "dam", 10, new int[] { 2, 5, 10 });
            units[LinearUnitType.HM] = new UltraUnit("hectometer", "hm", 100, new int[] { 2, 5, 10 });
            units[LinearUnitType.KM] = new UltraUnit("kilometer", "km", 1000, new int[] { 2, 5, 10 });
            units[LinearUnitType.IN] = new UltraUnit("inch", "in", .0254, new int[] { 2, 4, 8 });
            units[LinearUnitType.FT] = new UltraUnit("foot", "ft", .3048, new int[] { 2, 6, 12 });
            // The US survey foot is 1200/3937 m. It shares the abbreviation "ft" with the foot, so
            // an abbreviation alone does not identify a unit.
            units[LinearUnitType.USFT] = new UltraUnit("US survey foot", "ft", 0.3048006096012192, new int[] { 2, 6, 12 });
            units[LinearUnitType.YD] = new UltraUnit("yard", "yd", .9144, new int[] { 3 });
            units[LinearUnitType.FU] = new UltraUnit("furlong", "fu", 201.168, new int[] { 3 });
            units[LinearUnitType.MI] = new UltraUnit("mile", "mi", 1609.344, new int[] { 2, 4, 8 });
            units[LinearUnitType.NMI] = new UltraUnit("nautical mile", "nmi", 1852, new int[] { 2, 4, 8 });
        }
    }
    #endregion // LinearUnitUtil
}
