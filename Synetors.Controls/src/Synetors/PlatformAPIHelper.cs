/*
 * Converts values between the typed form used by the controls and a plain object form, in both
 * directions. The Externalize methods return their argument as an object, which boxes value types
 * such as Color, Point, Size and Rect. The Internalize methods return the object they receive,
 * with null passing through as null. InternalizePropertyValue is the one conversion that changes a
 * value, turning strings into numbers or enum members for a target type. Camelify and Pascalify
 * change the case of a name's first character.
 */
using System;

using Synetors.Controls.Primitives;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Runtime.CompilerServices;

using Synetors.Controls;

namespace Synetors
{
	/// <summary>
	/// Additional helper methods for externalizing and internalizing different values to aid platforms which require typed values.
	/// </summary>
	[DartImportModule("IgSize", "IgfSize"), DartImportModule("IgPoint", "IgfPoint"), DartImportModule("IgRect", "IgfRect"),
     DartImportModule("IgfBrush", "IgfBrush"), DartImportModule("componentUtil", "ComponentUtil")]
	internal class PlatformAPIHelper
	{
		internal static object ExternalizeBrushValue(Brush brush)
		{
			if (brush == null)
			{
				return null;
			}
			return brush;
		}

        internal static object ExternalizeBrushCollectionValue(BrushCollection brush)
        {
            if (brush == null)
            {
                return null;
            }
            return brush;
        }

        /// <summary>
        /// Color is a value type, so the returned object is a boxed copy; changes to it do not
        /// reach the caller's variable.
        /// </summary>
        internal static object ExternalizeColorValue(Color color)
		{
			return color;
		}

		internal static object ExternalizePointValue(Point point)
		{
			return point;
		}

		internal static object ExternalizeSizeValue(Size size)
		{
			return size;
		}

		internal static object ExternalizeRectValue(Rect rect)
		{
			return rect;
		}

        internal static object ExternalizeDoubleCollectionValue(DoubleCollection value)
        {
            if (value == null)
            {
                return null;
            }
            return value;
        }

        internal static object InternalizeBrushValue(object value)
		{
			if (value == null)
			{
				return null;
			}
            // The type comparison's result is discarded, so any non-null object is returned
            // whatever its type.
            _ = value.GetType() == typeof(Brush);
			return value;
		}

		internal static object InternalizeColorValue(object value)
		{
			if (value == null)
			{
				return null;
			}
			return value;
		}

        internal static object InternalizeBrushCollectionValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            return value;
        }

        internal static object InternalizePointValue(object value)
		{
			if (value == null)
			{
				return null;
			}
            _ = value.GetType() == typeof(Point);
			return value;
		}

		internal static object InternalizeSizeValue(object value)
		{
			if (value == null)
			{
				return null;
			}
            _ = value.GetType() == typeof(Size);
			return value;
		}

		internal static object InternalizeRectValue(object value)
		{
			if (value == null)
			{
				return null;
			}
            _ = value.GetType() == typeof(Rect);
			return value;
		}

        internal static object InternalizeDoubleCollectionValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            _ = value.GetType() == typeof(DoubleCollection);
            return value;
        }

        #region checking for errors

        internal static object InternalizeDataSource(object value_)
        {
            return value_;
        }

        internal static object ExternalizePropertyValue(Type t, object value)
        {
            return value;
        }

		/// <summary>
		/// Only string values are converted, and only for double, int or enum targets; any other
		/// pair is returned as is.
		/// </summary>
		internal static object InternalizePropertyValue(Type t, object value)
		{
            if (value is string)
            {
                if (t == typeof(double))
                {
                    // Double.Parse and Int32.Parse use the current culture and throw
                    // FormatException on text that is not a number, such as "abc".
                    return Double.Parse(value.ToString());
                }

                if (t == typeof(int))
                {
                    return Int32.Parse(value.ToString());
                }

                if (t.IsEnum)
                {
                    // Enum names are matched ignoring case, so "left" parses for a member named
                    // Left; an unknown name throws ArgumentException.
                    return Enum.Parse(t, value.ToString(), true);
                }
            }
            return value;
        }
        #endregion

		#region Javascript Compiler Support

		internal static string Camelify(string value)
		{
			if (value == null)
			{
				return null;
			}

			// One-character names are simply lowered; an empty string goes to the else branch,
			// where value[0] throws IndexOutOfRangeException.
			if (value.Length == 1)
			{
				return value.ToLower();
			}
			else
			{
				// Only the first character is lowered and the rest is kept, so "FontSize" becomes
				// "fontSize"; ToLower here uses the current culture.
				return value[0].ToString().ToLower() + value.Substring(1);
			}
		}

		internal static string Pascalify(string value)
		{
			if (value == null)
			{
				return null;
			}

			if (value.Length == 1)
			{
				return value.ToUpper();
			}
			else
			{
				// Mirrors Camelify with upper case, so "fontSize" becomes "FontSize"; an empty
				// string also throws here at value[0].
				return value[0].ToString().ToUpper() + value.Substring(1);
			}
		}
		#endregion Javascript Compiler Support
	}
}
