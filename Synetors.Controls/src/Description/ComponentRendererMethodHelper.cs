using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Helper class for constructing method calls between components and presenters.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class ComponentRendererMethodHelper
	{
		/// <summary>
		/// Constructs a method call to the current presenter.
		/// </summary>
		/// <param name="methodName">The name of the method to call.</param>
		/// <param name="targetRef">An optional target reference, such as the result of a previous call to the
		/// presenter that created a view object.  For example, a getter on the presenter for the instance of
		/// the ig:XamBarChart__ component.  If not specified, the call is made to the presenter for the current component.</param>
		public static ComponentRendererMethodHelperBuilder Call(String methodName, String targetRef = null)
		{
			return new ComponentRendererMethodHelperBuilder(methodName, targetRef);
		}

		/// <summary>
		/// Returns the output of a presenter's method as an integer.
		/// </summary>
		public static int ReturnAsInt(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				// JSON numbers arrive boxed as double, so unboxing straight to int would throw;
				// the value is unboxed as double first, then truncated toward zero, e.g. 3.9
				// becomes 3.
				return (int)(double)val;
			}
			// int.MinValue is the sentinel for a missing or unparseable reply, so a real result
			// equal to it cannot be told apart.
			return int.MinValue;
		}
		/// <summary>
		/// Unwraps the "result" member of a reply object. Returns null when the reply does not
		/// parse, is not an object, or has no "result" member; callers treat null as "no value" and
		/// fall back to their sentinel. A nested object or array stays a JsonDictionaryObject or
		/// JsonDictionaryArray; any other item is cast to JsonDictionaryValue and its raw Value returned.
		/// </summary>
		private static object ExtractValue(String returnValue)
		{
			JsonDictionaryParser parser = new JsonDictionaryParser();
			JsonDictionaryItem item = parser.Parse(returnValue);
			if (item != null && item is JsonDictionaryObject)
			{
				JsonDictionaryObject dict = (JsonDictionaryObject)item;
				if (dict.ContainsKey("result"))
				{
					if (dict["result"] is JsonDictionaryObject || dict["result"] is JsonDictionaryArray)
					{
						return dict["result"];
					}
					return ((JsonDictionaryValue)dict["result"]).Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the output of a presenter's method as a double.
		/// </summary>
		public static double ReturnAsDouble(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				return FromDoubleValue(val);
			}
			return double.NaN;
		}

		private static double FromDoubleValue(object val)
		{
			if (val == null)
			{
				return double.NaN;
			}
			if (val is String)
			{
				String str = (String)val;
				if (str == "@dbl:INFINITY")
				{
					return double.PositiveInfinity;
				}
				if (str == "@dbl:-INFINITY")
				{
					return double.NegativeInfinity;
				}
			}
			return (double)val;
		}

		/// <summary>
		/// Returns the output of a presenter's method as an array of doubles.
		/// </summary>
		public static double[] ReturnAsDoubleArray(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				// A non-null result that is not an array throws InvalidCastException here rather
				// than returning null.
				JsonDictionaryArray arr = (JsonDictionaryArray)val;
				if (arr != null && arr.Items != null)
				{
					double[] retArr = new double[arr.Items.Length];
					for (int i = 0; i < arr.Items.Length; i++)
					{
						// Every element must be a numeric JsonDictionaryValue; a nested object or
						// a string element throws.
						retArr[i] = (double)((JsonDictionaryValue)arr.Items[i]).Value;
					}
					return retArr;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the output of a presenter's method as an array of ints.
		/// </summary>
		public static int[] ReturnAsIntArray(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryArray arr = (JsonDictionaryArray)val;
				if (arr != null && arr.Items != null)
				{
					int[] retArr = new int[arr.Items.Length];
					for (int i = 0; i < arr.Items.Length; i++)
					{
						// Each element is unboxed as double and truncated, as in ReturnAsInt.
						retArr[i] = (int)(double)((JsonDictionaryValue)arr.Items[i]).Value;
					}
					return retArr;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the output of a presenter's method as an array of strings.
		/// </summary>
		public static String[] ReturnAsStringArray(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryArray arr = (JsonDictionaryArray)val;
				if (arr != null && arr.Items != null)
				{
					String[] retArr = new String[arr.Items.Length];
					for (int i = 0; i < arr.Items.Length; i++)
					{
						retArr[i] = (String)((JsonDictionaryValue)arr.Items[i]).Value;
					}
					return retArr;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method as an array of arbitrary primitives.  The resulting array
		/// may contain any combination of objects that actually exist in the presenter's JS code.  For example,
		/// the array may contain any combination of Date objects, numbers, strings, and references to JavaScript 
		/// objects or other components.
		/// </summary>
		public static object[] ReturnAsPrimitiveArray(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryArray arr = (JsonDictionaryArray)val;
				if (arr != null && arr.Items != null)
				{
					Object[] retArr = new Object[arr.Items.Length];
					for (int i = 0; i < arr.Items.Length; i++)
					{
						// Plain values come back as their raw Value and objects go through
						// CoercePrimitive, so plain values and reference objects may be mixed in one array.
						retArr[i] = arr.Items[i] is JsonDictionaryValue ? ((JsonDictionaryValue)arr.Items[i]).Value : CoercePrimitive(arr.Items[i]);
					}
					return retArr;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method as a short integer.
		/// </summary>
		public static short ReturnAsShort(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				// Truncates like ReturnAsInt; values outside the short range are not clamped.
				// short.MinValue marks a missing reply.
				return (short)(double)val;
			}
			return short.MinValue;
		}
		/// <summary>
		/// Returns the output of a presenter's method as a long integer.
		/// </summary>
		public static long ReturnAsLong(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				return (long)(double)val;
			}
			return long.MinValue;
		}
		/// <summary>
		/// Returns the output of a presenter's method as a float.
		/// </summary>
		public static float ReturnAsFloat(String returnValue)
		{
			// Float infinities use their own markers, "@flt:INFINITY" and "@flt:-INFINITY",
			// distinct from the double markers handled in FromDoubleValue.
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				if (val is String)
				{
					String str = (String)val;
					if (str == "@flt:INFINITY")
					{
						return float.PositiveInfinity;
					}
					if (str == "@flt:-INFINITY")
					{
						return float.NegativeInfinity;
					}
				}
				// The cast narrows to float, so values beyond float range become infinity and
				// precision is reduced.
				return (float)(double)val;
			}
			return float.NaN;
		}
		/// <summary>
		/// Returns the output of a presenter's method as an enum value.
		/// </summary>
		public static Object ReturnAsEnum(Type enumType, String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				// Matching ignores case, so "Left" and "left" parse to the same member. A name not
				// in enumType throws.
				return Enum.Parse(enumType, (String)val, true);
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method as a String.
		/// </summary>
		public static String ReturnAsString(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				return (String)val;
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method as a Description of a type contained in a component's
		/// Public model.
		/// </summary>
		public static EmbeddedRefDescription ReturnAsPublicTypeRef(String typeName, String returnValue)
		{
			// typeName is not used; only the "id" member of the reply object becomes the reference
			// value, always with RefType "name".
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryObject dictionary = (JsonDictionaryObject)val;
				return new EmbeddedRefDescription()
				{
					RefType = "name",
					Value = ((JsonDictionaryValue)dictionary["id"]).Value.ToString()
				};
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method as an array of Descriptions of types contained in a component's
		/// Public model.
		/// </summary>
		public static EmbeddedRefDescription[] ReturnAsPublicTypeRefArray(String typeName, String returnValue)
		{
			object val = ExtractValue(returnValue);
			// Unlike the other array readers, a non-array result returns null here instead of
			// throwing.
			if (val != null && val is JsonDictionaryArray)
			{
				JsonDictionaryArray arr = (JsonDictionaryArray)val;
				if (arr.Items != null)
				{
					EmbeddedRefDescription[] retArr = new EmbeddedRefDescription[arr.Items.Length];
					for (int i = 0; i < arr.Items.Length; i++)
					{
						JsonDictionaryObject obj = (JsonDictionaryObject)arr.Items[i];
						EmbeddedRefDescription ref1 = new EmbeddedRefDescription()
						{
							RefType = "name",
							Value = ((JsonDictionaryValue)obj["id"]).Value.ToString()
						};
						retArr[i] = ref1;
					}
					return retArr;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method call as a Point description.
		/// </summary>
		public static PointDescription ReturnAsPoint(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryObject dictionary = (JsonDictionaryObject)val;
				return new PointDescription()
				{
					X = FromDoubleValue(((JsonDictionaryValue)dictionary["x"]).Value),
					Y = FromDoubleValue(((JsonDictionaryValue)dictionary["y"]).Value)
				};
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method call as a Size description.
		/// </summary>
		public static SizeDescription ReturnAsSize(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryObject dictionary = (JsonDictionaryObject)val;
				return new SizeDescription()
				{
					Width = FromDoubleValue(((JsonDictionaryValue)dictionary["width"]).Value),
					Height = FromDoubleValue(((JsonDictionaryValue)dictionary["height"]).Value)
				};
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method call as a Rect description.
		/// </summary>
		public static RectDescription ReturnAsRect(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryObject dictionary = (JsonDictionaryObject)val;
				return new RectDescription()
				{
					Left = FromDoubleValue(((JsonDictionaryValue)dictionary["left"]).Value),
					Top = FromDoubleValue(((JsonDictionaryValue)dictionary["top"]).Value),
					Width = FromDoubleValue(((JsonDictionaryValue)dictionary["width"]).Value),
					Height = FromDoubleValue(((JsonDictionaryValue)dictionary["height"]).Value)
				};
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method call as a method reference description.  For example, this can be used
		/// to wrap a method defined in JS on a component's presenter, then pass it to another component as a callback.
		/// </summary>
		public static EmbeddedRefDescription AsMethodRef(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				JsonDictionaryObject dictionary = (JsonDictionaryObject)val;
				return new EmbeddedRefDescription()
				{
					RefType = "name",
					Value = ((JsonDictionaryValue)dictionary["id"]).Value.ToString()
				};
			}
			return null;
		}
		/// <summary>
		/// Returns the output of a presenter's method as a boolean.
		/// </summary>
		public static Boolean ReturnAsBool(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				// The result must be a JSON boolean; a number or string throws. false stands for a
				// missing reply.
				return (Boolean)val;
			}
			return false;
		}
		/// <summary>
		/// Returns the output of a presenter's method as a date.
		/// </summary>
		public static DateTime ReturnAsDate(String returnValue)
		{
			object val = ExtractValue(returnValue);
			DateTime dt;
			// A result that is not a string throws on the cast. A string that does not parse
			// yields DateTime.MinValue, the same value returned for a missing reply.
			if (val != null && DateTime.TryParse((String)val, out dt))
			{
				return dt;
			}
			return DateTime.MinValue;
		}
		/// <summary>
		/// Returns the output of a presenter's method as an aribitrary primitive.  The value contained in the particular
		/// object may be any type of value that may exist in the presenter's JS code.  For example,
		/// the array may contain a Date object, number, string, or reference to a JavaScript object or other component.
		/// </summary>
		public static object ReturnAsPrimitive(String returnValue)
		{
			object val = ExtractValue(returnValue);
			if (val != null)
			{
				// Only object results are coerced; plain numbers, strings and booleans come back
				// as the raw boxed value.
				if (val is JsonDictionaryObject)
				{
					// CoercePrimitive returns either an EmbeddedRefDescription or the same object,
					// so the string check below never matches for results taken from this branch.
					val = CoercePrimitive(val);
					if (val is String)
					{
						String str = (String)val;
						if (str == "@dbl:INFINITY")
						{
							return double.PositiveInfinity;
						}
						if (str == "@dbl:-INFINITY")
						{
							return double.NegativeInfinity;
						}
					}
				}
			}
			return val;
		}

		/// <summary>
		/// Turns a {refType, id} object into an EmbeddedRefDescription when refType is "name" or
		/// "uuid". Anything else, including an unknown refType, comes back unchanged. The parameter
		/// must be a JsonDictionaryObject, or the cast throws.
		/// </summary>
		private static object CoercePrimitive(object val)
		{
			JsonDictionaryObject obj = (JsonDictionaryObject)val;
			if (obj.ContainsKey("refType"))
			{
				// this represents a reference to a javascript object
				if (((JsonDictionaryValue)obj["refType"]).Value.ToString() == "name")
				{
					return new EmbeddedRefDescription()
					{
						RefType = "name",
						Value = ((JsonDictionaryValue)obj["id"]).Value.ToString()
					};
				}
				if (((JsonDictionaryValue)obj["refType"]).Value.ToString() == "uuid")
				{
					return new EmbeddedRefDescription()
					{
						RefType = "uuid",
						Value = ((JsonDictionaryValue)obj["id"]).Value.ToString()
					};
				}
			}
			return val;
		}
	}

	/// <summary>
	/// Used for constructing method calls from a component to its presenter.  The component author
	/// does not need to instantiate this class, rather this class is created using a call to the
	/// helper method ComponentRendererMethodHelper.Call.  After calling this method this class
	/// can be used to add arguments to construct the call.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class ComponentRendererMethodHelperBuilder
	{
		private String _methodName;
		private String _targetRef;
		private List<ComponentRendererMethodHelperArgumentBuilder> _argBuilders;
		private ComponentRendererMethodHelperReturnBuilder _return;
		private Boolean _reusable;
		/// <summary>
		/// The name of the method to execute.
		/// </summary>
		public String MethodName { get{return this._methodName; }}
		/// <summary>
		/// A reference to the object to invoke the method on.
		/// </summary>
		public String TargetRef { get { return this._targetRef; } }
		/// <summary>
		/// A method to retrieve the number of argument builders that were created.
		/// </summary>
		public int GetArgumentCount()
		{
			return this._argBuilders.Count;
		}
		/// <summary>
		/// A method to retrieve an argument builder that was created at my the specified index.
		/// </summary>
		public ComponentRendererMethodHelperArgumentBuilder GetArgument(int index)
		{
			return this._argBuilders[index];
		}
		/// <summary>
		/// Returns a value indicating if a return builder was created.
		/// </summary>
		public Boolean HasReturn()
		{
			return this._return != null;
		}
		/// <summary>
		/// Returns the return builder that was created.
		/// </summary>
		public ComponentRendererMethodHelperReturnBuilder GetReturn()
		{
			return this._return;
		}
		/// <summary>
		/// Intended for internal use only.
		/// </summary>
		public ComponentRendererMethodHelperBuilder(String methodName, String targetRef)
		{
			this._methodName = methodName;
			this._targetRef = targetRef;
			this._argBuilders = new List<ComponentRendererMethodHelperArgumentBuilder>();
		}
		/// <summary>
		/// Specifies if this object may be used for more than one method call.  If set to true,
		/// calling Build will not destroy the object, and the object may be used for additional calls.
		/// By default, the object is not reusable and any calls to methods after calling Build will 
		/// result in exceptions being thrown.
		/// </summary>
		public Boolean Reusable { get { return this._reusable; } set { this._reusable = value; } }
		/// <summary>
		/// Destroys the builder, releasing any memory that was being used.  If more than one method call
		/// was created with this object, Destroy must be called before the last called is Built.
		/// </summary>
		public void Destroy()
		{
			// Releases the argument and return builders. The argument list itself is not cleared,
			// so calling Build again on this instance would still see the same builders.
			foreach (ComponentRendererMethodHelperArgumentBuilder argBuilder in this._argBuilders)
			{
				argBuilder.DestroyCore();
			}
			if (this._return != null)
			{
				this._return.DestroyCore();
			}
		}
		/// <summary>
		/// Creates an argument structure for the method call being constructed.
		/// </summary>
		public ComponentRendererMethodHelperArgumentBuilder Argument()
		{
			// Each call adds a new argument at the end of the list, even if earlier ones were
			// never filled in.
			ComponentRendererMethodHelperArgumentBuilder builder = new ComponentRendererMethodHelperArgumentBuilder(this);
			this._argBuilders.Add(builder);
			return builder;
		}
		/// <summary>
		/// Creates a return structure for the method call being constructed.
		/// </summary>
		[SwiftClientName("returnValue")]
		public ComponentRendererMethodHelperReturnBuilder Return()
		{
			// Calling Return again replaces the earlier return builder; only the last one is
			// serialized.
			ComponentRendererMethodHelperReturnBuilder builder = new ComponentRendererMethodHelperReturnBuilder(this);
			this._return = builder;
			return builder;
		}
		/// <summary>
		/// Prepares and returns a method call using the method name, arguments, return structure and settings
		/// that have been specified for this object.
		/// </summary>
		public String Build()
		{
			// The reply object holds "args", an optional "targetRef", "methodName" and "return".
			// targetRef is left out entirely when null, so the call goes to the current
			// component's presenter.
			JsonDictionaryObject dictionary = new JsonDictionaryObject();
			JsonDictionaryArray args = new JsonDictionaryArray();
			dictionary["args"] = args;
			// Arguments are serialized in the order Argument() was called, so that order is the
			// positional order the presenter sees.
			JsonDictionaryItem[] argItems = new JsonDictionaryItem[this._argBuilders.Count];
			int i = 0;
			foreach (ComponentRendererMethodHelperArgumentBuilder argBuilder in this._argBuilders)
			{
				argItems[i] = argBuilder.ToJson();
				i++;
			}
			args.Items = argItems;
			if (this._targetRef != null)
			{
				dictionary["targetRef"] = new JsonDictionaryValue()
				{
					Type = JsonDictionaryValueType.StringValue,
					Value = this._targetRef
				};
			}
			dictionary["methodName"] = new JsonDictionaryValue()
			{
				Type = JsonDictionaryValueType.StringValue,
				Value = this._methodName
			};
			// A call with no declared return shape is sent as void, and a return builder is
			// created on this instance.
			if (this._return == null)
			{
				this.Return().AsVoid();
			}
			dictionary["return"] = this._return.ToJson();
			String str = dictionary.ToJson();
			// Serialization happens before Destroy, so the result is complete even though the
			// builders are released afterward. A non-reusable builder should not be used again
			// after Build.
			if (!this._reusable)
			{
				this.Destroy();
			}
			return str;
		}
	}

}
