using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Globalization;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a list of <see cref="Point"/> instances in world coordinates.
	/// </summary>
	[TypeConverter(typeof(MapPolyline.Converter))]
	public class MapPolyline : List<Point>
    {
        #region Overrides

        /// <summary>
        /// Returns a textual representation of the polyline. Each coordinate is separated by a space.
        /// </summary>
        /// <returns>
        /// A string representation of the polyline.
        /// </returns>
        public override string ToString()
        {
            // Each point is written as "X Y " with two decimals using the current culture, so the
            // separator may be a comma. For example, (1.5, 2) gives "1.50 2.00 ", and the text
            // always ends with a space.
            StringBuilder sb = new StringBuilder();

            foreach (Point pt in this)
            {
                sb.Append(string.Format("{0:F} {1:F} ", pt.X, pt.Y));
            }

            return sb.ToString();            
        }

        #endregion // Overrides

        #region Converter Class

        /// <summary>
        /// Provides type conversion support for the <see cref="MapPolyline"/> class.
        /// </summary>
        public class Converter : TypeConverter
        {
            /// <summary>
            /// Returns whether this converter can convert from the source type.
            /// </summary>
            /// <param name="context">
            /// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
            /// </param>
            /// <param name="sourceType">
            /// The type to convert from.
            /// </param>
            /// <returns>
            /// True if this converter is capable of converting from the source type; otherwise, false.
            /// </returns>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Any IEnumerable<Point> source is reported as convertible, alongside strings.
                return sourceType == typeof(string)
                    || typeof(IEnumerable<Point>).IsAssignableFrom(sourceType)
                    || base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Returns whether this converter can convert to the destination type.
            /// </summary>
            /// <param name="context">
            /// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
            /// </param>
            /// <param name="destinationType">
            /// The type to convert to.
            /// </param>
            /// <returns>
            /// True if this converter is capable of converting to the destination type; otherwise, false.
            /// </returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // An ICollection<Point> destination type is convertible when it has a public
                // parameterless constructor.
                return destinationType == typeof(string)
                    || (typeof(ICollection<Point>).IsAssignableFrom(destinationType) && destinationType.GetConstructor(Type.EmptyTypes) != null)
                    || base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given value to the destination type.
            /// </summary>
            /// <param name="context">
            /// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
            /// </param>
            /// <param name="culture">
            /// The culture to use for the conversion.
            /// </param>
            /// <param name="value">
            /// The object instance to convert.
            /// </param>
            /// <param name="destinationType">
            /// The type to convert to.
            /// </param>
            /// <returns>
            /// An Object that represents the converted value.
            /// </returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (value != null)
                {
                    // The value is expected to be a MapPolyline. Another type makes the 'as' cast
                    // null.
                    if (destinationType == typeof(string))
                    {
                        return (value as MapPolyline).ToString();
                    }
                    else if (typeof(ICollection<Point>).IsAssignableFrom(destinationType))
                    {
                        // The destination type must have a public parameterless constructor; the
                        // points are then copied into the new instance in order. Without one, the
                        // default conversion below applies.
                        var constructor = destinationType.GetConstructor(Type.EmptyTypes);
                        ICollection<Point> result = constructor != null ? constructor.Invoke(null) as ICollection<Point> : null;

                        if (result != null)
                        {
                            foreach (Point pt in value as MapPolyline)
                            {
                                result.Add(pt);
                            }

                            return result;
                        }
                    }
                }

                // Other destination types, or a constructor result that is not an
                // ICollection<Point>, fall through to the default conversion.
                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Converts the given object to a <see cref="MapPolyline"/>, using the specified context.
            /// </summary>
            /// <param name="context">
            /// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
            /// </param>
            /// <param name="culture">
            /// The culture to use for the conversion.
            /// </param>
            /// <param name="value">
            /// The object instance to convert.
            /// </param>
            /// <returns>
            /// An Object that represents the converted value.
            /// </returns>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value != null && value is string)
                {
                    // Returns null for any string input; the split tokens are not used.
                    string[] tokens = (value as string).Split(new char[] { ' ' });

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

        #endregion // Converter Class
    }
}
