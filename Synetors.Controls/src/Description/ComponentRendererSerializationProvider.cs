/*
 * Writes objects as JSON-style text into a DescriptionSerializerBuilder. SerializeRef writes a
 * quoted key and passes the value to SerializeRefValue. That method formats primitives directly
 * and writes null for null. Any other value is wrapped in a DataSourceLocalDataProvider: a
 * collection becomes an array with one object per item, and a single object goes into a
 * one-element array so it takes the same path. SerializeDSItem writes one item as an object whose
 * members follow the provider's ActualSchema, and recurses into SerializeRefValue for object-typed
 * members. The _ancestors list, shared across that recursion, holds the items currently being
 * written so that a reference cycle ends in null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.DataSource;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ComponentRendererSerializationProvider
    {
        public ComponentRendererSerializationProvider()
        {
        }

        /// <summary>
        /// Holds the items whose object-typed members are being written. SerializeDSItem adds the
        /// owner before recursing and removes it in a finally block, so the list empties again
        /// after each top-level call, even one that throws.
        /// </summary>
        private readonly List<object> _ancestors = new List<object>();

        /// <summary>
        /// Only string, bool, DateTime and the seven listed numeric types qualify; null, char, uint
        /// and DateTimeOffset do not.
        /// </summary>
        private bool IsPrimitiveValue(object v)
        {
            if (v is string)
                return true;
            if (v is int || v is double || v is short || v is long || v is float || v is decimal || v is byte)
                return true;
            if (v is DateTime)
                return true;
            if (v is bool)
                return true;
            return false;
        }

        /// <summary>
        /// Any IEnumerable counts, strings included; SerializeRefValue tests IsPrimitiveValue
        /// first, so strings are written as text rather than as characters.
        /// </summary>
        private bool IsCollection(object v)
        {
            if (v is Array)
                return true;
            if (v is System.Collections.IEnumerable)
                return true;
            return false;
        }

        /// <summary>
        /// The key is written without escaping, so it must not contain quotes or backslashes if the
        /// output is to stay valid JSON.
        /// </summary>
        private void SerializeRef(DescriptionSerializerBuilder sb, string key, object v)
        {
            sb.Append("\"" + key + "\": ");
            SerializeRefValue(sb, v);
        }

        private void SerializeRefValue(DescriptionSerializerBuilder sb, object v)
        {
            if (IsPrimitiveValue(v))
            {
                if (v is string)
                {
                    // v is known to be a string here, so the null check always takes the quoted
                    // branch; quotes, backslashes, tabs and line breaks inside it are escaped.
                    sb.Append(v == null ? "null" : "\"" + JsonDictionaryItem.Escape(v.ToString()) + "\"");
                }
                else if (v is int)
                {
                    sb.Append(v == null ? "null" : ((int)v).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (v is double)
                {
                    // The invariant culture keeps a dot as the decimal separator: 2.5 is written
                    // as 2.5 even where the current culture would write 2,5.
                    sb.Append(v == null ? "null" : ((double)v).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (v is short)
                {
                    sb.Append(v == null ? "null" : ((short)v).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (v is long)
                {
                    sb.Append(v == null ? "null" : ((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (v is float)
                {
                    sb.Append(v == null ? "null" : ((float)v).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (v is decimal)
                {
                    sb.Append(v == null ? "null" : ((decimal)v).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (v is byte)
                {
                    sb.Append(v == null ? "null" : ((byte)v).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (v is DateTime)
                {
                    // The "o" round-trip format writes an ISO 8601 string with fractional seconds.
                    sb.Append("\"" + ((DateTime)v).ToString("o") + "\"");
                }
                else if (v is DateTimeOffset)
                {
                    sb.Append("\"" + ((DateTimeOffset)v).ToString("o") + "\"");
                }
                else if (v is bool)
                {
                    sb.Append(v == null ? "null" : v.ToString().ToLower());
                }
                else
                {
                    sb.Append("null");
                }
                return;
            }

            if (v == null)
            {
                sb.Append("null");
                return;
            }

            if (IsCollection(v))
            {
                // Each element goes through SerializeDSItem, so every element is written as a
                // braced object built from the provider's schema.
                sb.AppendLine("[");
                sb.IncreaseTabLevel();
                DataSourceLocalDataProvider d = new DataSourceLocalDataProvider();
                d.ItemsSource = v as System.Collections.IEnumerable;
                // A comma ends the line before each item after the first.
                for (int j = 0; j < d.ActualCount; j++)
                {
                    if (j > 0)
                        sb.AppendLine(",");
                    SerializeDSItem(sb, d, j);
                }
                sb.AppendLine("");
                sb.DecreaseTabLevel();
                sb.Append("]");
                return;
            }

            // A single object is wrapped in a one-element array so the provider reads its members
            // the same way it reads collection items; it is written as a bare object, not inside
            // brackets.
            object[] obj2 = new object[1];
            obj2[0] = v;
            {
                DataSourceLocalDataProvider d2 = new DataSourceLocalDataProvider();
                d2.ItemsSource = obj2;
                SerializeDSItem(sb, d2, 0);
            }
        }

        private void SerializeDSItem(DescriptionSerializerBuilder sb, DataSourceLocalDataProvider lds, int index)
        {
            sb.AppendLine("{");
            sb.IncreaseTabLevel();
            var s = lds.ActualSchema;
            for (int l = 0; l < s.PropertyNames.Length; l++)
            {
                if (l > 0)
                    sb.AppendLine(",");
                var key = s.PropertyNames[l];
                // A bracketed property name is unwrapped for output by dropping its first and last
                // characters: [Total], of length 7, gives Substring(1, 5), which is Total. The
                // lookup below still uses the bracketed name.
                if (key.StartsWith("["))
                {
                    key = key.Substring(1, key.Length - 2);
                }
                sb.Append("\"" + key + "\"");
                sb.Append(": ");

                object g = lds.GetItemValue(lds.GetItemAtIndex(index), s.PropertyNames[l]);
                switch (s.PropertyTypes[l])
                {
                    case DataSourceSchemaPropertyType.StringValue:
                        sb.Append(g == null ? "null" : "\"" + JsonDictionaryItem.Escape(g.ToString()) + "\"");
                        break;
                    case DataSourceSchemaPropertyType.BooleanValue:
                        // Booleans are written as the bare true and false, as on the primitive path.
                        sb.Append(g == null ? "null" : g.ToString().ToLower());
                        break;
                    case DataSourceSchemaPropertyType.DoubleValue:
                    case DataSourceSchemaPropertyType.IntValue:
                    case DataSourceSchemaPropertyType.LongValue:
                    case DataSourceSchemaPropertyType.DecimalValue:
                    case DataSourceSchemaPropertyType.ShortValue:
                    case DataSourceSchemaPropertyType.SingleValue:
                    case DataSourceSchemaPropertyType.ByteValue:
                        // Numbers use the invariant culture, as on the primitive path.
                        sb.Append(g == null ? "null" : Convert.ToString(g, CultureInfo.InvariantCulture));
                        break;
                    case DataSourceSchemaPropertyType.DateTimeOffsetValue:
                        sb.Append(g == null ? "null" : "\"" + ((DateTimeOffset)g).ToString("o") + "\"");
                        break;
                    case DataSourceSchemaPropertyType.DateTimeValue:
                        sb.Append(g == null ? "null" : "\"" + ((DateTime)g).ToString("o") + "\"");
                        break;
                    case DataSourceSchemaPropertyType.ObjectValue:
                        // Nested objects recurse; an object already being written further up is
                        // written as null, so a reference cycle terminates.
                        var owner = lds.GetItemAtIndex(index);
                        // Example: A.Child is B and B.Parent is A. Writing A adds A to _ancestors
                        // and writes B; inside B the owner is B and g is A, which is in
                        // _ancestors, so Parent is written as null. A member pointing at its own
                        // owner is caught by the first test.
                        if (g != null && (ReferenceEquals(g, owner) || _ancestors.Any(o => ReferenceEquals(o, g))))
                        {
                            sb.Append("null");
                            break;
                        }
                        _ancestors.Add(owner);
                        try
                        {
                            this.SerializeRefValue(sb, g);
                        }
                        finally
                        {
                            _ancestors.RemoveAt(_ancestors.Count - 1);
                        }
                        break;
                    default:
                        break;
                }
            }
            sb.DecreaseTabLevel();
            sb.AppendLine("}");
        }
        

        /// <summary>
        /// Null is accepted, any delegate type is refused, and every other value is accepted.
        /// </summary>
        private bool CanSerializeRef(string key, object v)
        {
            if (v == null)
                return true;

            var t = v.GetType();
            if (typeof(Delegate).IsAssignableFrom(t))
                return false;

            return true;
        }

    }
}
