using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a sequence of points that form a single line.
    /// </summary>
    /// <remarks>
    /// <para class="note">
    /// This class subclasses <see cref="List{Point}"/> and adds functions that are
    /// specific to the needs of the <see cref="BaseMap"/> control.
    /// </para>
    /// </remarks>
    [TypeConverter(typeof(MapPolyline.Converter))]
    public class MapPolyline : List<Point>
    {
        /// <summary>
        /// A converter that converts a <see cref="MapPolyline"/> to or from other types.
        /// </summary>
        public class Converter : TypeConverter
        {
            /// <summary>
            /// Specifies whether this converter can convert an object of the specified source type to the native type of the converter.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="sourceType"></param>
            /// <returns></returns>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Any source type that enumerates points is reported as convertible, alongside
                // plain strings.
                return sourceType == typeof(string) || typeof(IEnumerable<Point>).IsAssignableFrom(sourceType) || base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Returns whether this converter can convert the object to the specified type.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // The destination must be creatable through a public parameterless constructor;
                // see ConvertTo.
                return destinationType == typeof(string) || (typeof(ICollection<Point>).IsAssignableFrom(destinationType) && destinationType.GetConstructor(Type.EmptyTypes) != null) || base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given object to the type of this converter, using the specified context and culture information.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (value != null && destinationType == typeof(string))
                {
                    // Output uses ToString's format: two fixed-point numbers per point, each point
                    // followed by a trailing space.
                    return (value as MapPolyline).ToString();
                }

                if (value != null && typeof(ICollection<Point>).IsAssignableFrom(destinationType))
                {
                    // GetConstructor returns null for a type without a public parameterless
                    // constructor, such as an interface. Such a type is passed on to the base
                    // converter.
                    ConstructorInfo ctor = destinationType.GetConstructor(Type.EmptyTypes);
                    ICollection<Point> polylineOut = ctor != null ? ctor.Invoke(null) as ICollection<Point> : null;
                    if (polylineOut != null)
                    {
                        // The points are copied one by one, so the returned collection does not
                        // share storage with this polyline.
                        foreach (Point p in (value as MapPolyline))
                        {
                            polylineOut.Add(p);
                        }
                        return polylineOut;
                    }
                }

                // Anything else falls through to the base converter, which typically throws
                // NotSupportedException.
                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Converts the given value object to the specified type, using the specified context and culture information.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value != null && value is string)
                {
                    string s = value as string;
                    string[] tokens = s.Split(' ');

                    return null;
                }

                if (value is IEnumerable<Point>)
                {
                    MapPolyline polyline = new MapPolyline();
                    polyline.AddRange(value as IEnumerable<Point>);
                    return polyline;
                }

                return base.ConvertFrom(context, culture, value);
            }
        }
        #region ToString
        /// <summary>
        /// Converts the specified polyline to a string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With two decimals per coordinate, the point (1.5, 2) becomes "1.50 2.00 ". The text
            // always ends with a space, and an empty polyline gives "".
            StringBuilder sb = new StringBuilder();

            foreach (Point p in this)
            {
                // string.Format without a culture uses the current culture, so the decimal
                // separator may be a comma.
                sb.Append(string.Format("{0:F} {1:F} ", p.X, p.Y));
            }

            return sb.ToString();
        }
        #endregion //ToString
    }
}
