using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows;
using Synetors.Controls;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a list of <see cref="MapPolyline"/> instances in world coordinates.
	/// </summary>
	[TypeConverter(typeof(MapPolylineCollection.Converter))]
	public class MapPolylineCollection : List<MapPolyline>
    {
        #region Overrides

        /// <summary>
        /// Returns a textual representation of the polylines. Each polyline is separated by a semi-colon in the string representation.
        /// </summary>
        /// <returns>
        /// A string representation of the polyline collection.
        /// </returns>
        public override string ToString()
        {
            // Each polyline's text is followed by "; ". For example, two one-point polylines give
            // "1.00 2.00 ; 3.00 4.00 ; ". An empty collection gives "".
            StringBuilder sb = new StringBuilder();

            foreach (var poly in this)
            {
                sb.Append(poly.ToString());
                sb.Append("; ");
            }

            return sb.ToString();
        }

        #endregion // Overrides

        #region Methods

        // -------------------------------------------------------------------------
        /// <summary>
        /// Returns a rectangle in world coordinates which spans the geometry resulting from the polylines.
        /// </summary>
        /// <returns>A rectangle in world coordinates which bounds the input polylines.</returns>
        // -------------------------------------------------------------------------
        public Rect GetWorldRect()
        {
            // Starting from Rect.Empty means an empty collection returns Rect.Empty, and the first
            // Union takes the first polyline's bounds as they are.
            Rect rect = Rect.Empty;

            foreach (MapPolyline polyline in this)
            {
                // Rect.Union changes the local struct in place, so the result builds up across the
                // loop.
                rect.Union(PointCollectionUtil.GetBounds(polyline));
            }

            return rect;
        }

        #endregion // Methods

        #region Converter Class

        /// <summary>
        /// Provides type conversion support for the <see cref="MapPolylineCollection"/> class.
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
                // Only strings are accepted as a source, unlike MapPolyline's converter, which
                // also takes point sequences.
                return sourceType == typeof(string)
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
                return destinationType == typeof(string)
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
                    if (destinationType == typeof(string))
                    {
                        // Produces the "; "-separated form built by ToString.
                        return (value as MapPolylineCollection).ToString();
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Converts the given object to a <see cref="MapPolylineCollection"/>, using the specified context.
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
                    MapPolylineCollection polylines = new MapPolylineCollection();
                    // Splitting on ';' keeps the space that follows each separator and leaves a
                    // final token after the trailing "; " that ToString writes. Blank tokens,
                    // such as that one, are skipped.
                    string[] tokens = (value as string).Split(new char[] { ';' });

                    foreach (string token in tokens)
                    {
                        if (token.Trim().Length == 0)
                            continue;
                        // Each token is converted through the MapPolyline type conversion, so the
                        // result depends on that converter.
                        MapPolyline ml = (MapPolyline)TypeUtil.ChangeType(typeof(MapPolyline), token);
                        polylines.Add(ml);
                    }

                    return polylines;
                }

                return base.ConvertFrom(context, culture, value);
            }
        }

        #endregion Converter Class
    }
}
