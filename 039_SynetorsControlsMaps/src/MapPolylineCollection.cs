using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.ComponentModel;
using Synetors.Collections;
using System.Globalization;
using Synetors;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a collection of <see cref="MapPolyline"/> objects.
    /// </summary>
    [TypeConverter(typeof(MapPolylineCollection.Converter))]
    public class MapPolylineCollection : List<MapPolyline>
    {
        /// <summary>
        /// A converter that converts a <see cref="MapPolylineCollection"/> to or from other types.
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
                // Only strings are accepted, as text with polylines separated by ';'.
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Returns whether this converter can convert the object to the specified type.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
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
                    // Each polyline's text is followed by "; ". For two lines this gives "a ; b ;
                    // " with a trailing separator.
                    return (value as MapPolylineCollection).ToString();
                }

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
                    MapPolylineCollection polylines = new MapPolylineCollection();
                    string s = value as string;
                    // A trailing separator leaves an empty final token, and blank tokens are
                    // skipped.
                    string[] lines = s.Split(';');
                    foreach (string line in lines)
                    {
                        if (line.Trim().Length == 0)
                            continue;
                        // Each token goes through the MapPolyline type converter. Whatever that
                        // conversion returns is added to the collection, whether it is a polyline
                        // or null.
                        MapPolyline polyline = (MapPolyline)TypeUtil.ChangeType(typeof(MapPolyline), line);
                        polylines.Add(polyline);
                    }
                    return polylines;
                }

                return base.ConvertFrom(context, culture, value);
            }
        }

        #region GetWorldRect
        /// <summary>
        /// Gets the world rect that is large enough to enclose all the points in all the polylines.
        /// </summary>
        /// <returns></returns>
        public Rect GetWorldRect()
        {
            // The result starts as Rect.Empty, and the union of Empty with a rect is that rect. An
            // empty collection therefore returns Rect.Empty, not a zero-size rect at the origin.
            Rect worldRect = Rect.Empty;

            foreach (MapPolyline polygon in this)
            {
                worldRect.Union(Synetors.Controls.PointCollectionUtil.GetBounds(polygon));
            }

            return worldRect;
        }
        #endregion // GetWorldRect

        #region ToString
        /// <summary>
        /// Converts the specified collection of polylines to a string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            foreach (MapPolyline polyline in this)
            {
                sb.Append(polyline.ToString());
                sb.Append("; ");
            }

            return sb.ToString();
        }
        #endregion //ToString
    }
}
