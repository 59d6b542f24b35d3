/*
 * Describes one argument of a renderer method call as a typed JSON fragment. Each As* method
 * overwrites the argument's kind, its specific and external type names and its JSON value, so the
 * last one called wins. Arrays, references, points, sizes and rects become JsonDictionaryArray or
 * JsonDictionaryObject trees, while scalars become single JsonDictionaryValue items. Argument,
 * Return and Build forward to the owning builder so calls can be chained fluently. The owner reads
 * the internal properties or calls ToJson to get an object holding knownType, the optional type
 * names and value.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;

    [DontHideAttribute()]
    [DontObfuscateAttribute()]
    public class ComponentRendererMethodHelperArgumentBuilder
    {
        [ManuallyReleasedAttribute()]
        private ComponentRendererMethodHelperBuilder _owner;
        /// <summary>
        /// Category that ToJson emits as knownType by enum member name; it keeps the enum's default
        /// until an As* method sets it.
        /// </summary>
        private TypeDescriptionWellKnownType _wellKnownType;
        /// <summary>
        /// Optional type name emitted as specificType; in this class only AsEnum (always "string")
        /// and AsPublicTypeRef set it to something other than null.
        /// </summary>
        private string _specificType;
        /// <summary>
        /// External type name such as "int", "double" or an enum's name; for the array kinds it
        /// names the element type, not the array.
        /// </summary>
        private string _specificExternalType;
        private string _collectionElementType;
        /// <summary>
        /// JSON payload: a JsonDictionaryValue for scalars and nulls, a JsonDictionaryArray for
        /// arrays, or a JsonDictionaryObject for references, points, sizes and rects.
        /// </summary>
        private JsonDictionaryItem _value;

        /// <summary>
        /// Stores only the owner; no kind or value is set, so ToJson before any As* call emits the
        /// enum's default kind with a JSON null value.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder(ComponentRendererMethodHelperBuilder owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Hands teardown to the owner rather than clearing anything here; the null check turns a
        /// call made after DestroyCore into a no-op.
        /// </summary>
        public void Destroy() {
            if (this._owner != null) {
                this._owner.Destroy();
            }
        }

        /// <summary>
        /// Detaches this argument from its owner without touching the kind, type or value fields,
        /// so ToJson still produces the same object afterwards.
        /// </summary>
        internal void DestroyCore() {
            this._owner = null;
        }

        /// <summary>
        /// Starts the next argument on the owner, so a chain such as
        /// AsInt(1).Argument().AsString("a") describes two arguments in that order.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder Argument()
        {
            return _owner.Argument();
        }

        /// <summary>
        /// Moves the chain from the argument list to the owner's return-value description.
        /// </summary>
        [SwiftClientNameAttribute("returnValue")]
        public ComponentRendererMethodHelperReturnBuilder Return()
        {
            return _owner.Return();
        }

        /// <summary>
        /// Ends the chain through the owner, so a chain can finish on whichever argument was
        /// described last.
        /// </summary>
        public string Build()
        {
            return _owner.Build();
        }

        /// <summary>
        /// Read-only views for the owner, reflecting whatever the most recent As* call stored.
        /// </summary>
        internal TypeDescriptionWellKnownType WellKnownType { get { return _wellKnownType; } }
        internal string SpecificExternalType { get { return _specificExternalType; } }
        internal string SpecificType { get { return _specificType; } }
        internal string CollectionElementType { get { return _collectionElementType; } }
        internal JsonDictionaryItem Value { get { return _value; } }

        /// <summary>
        /// JSON numbers have no integer type, so the int is widened to double; AsInt(5) stores kind
        /// Number, external type "int" and the number 5.0, and every int converts to double
        /// exactly.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsInt(int value)
        {
            // Every As* method assigns all three type fields, so no type information from an
            // earlier call on the same builder survives.
            _wellKnownType = TypeDescriptionWellKnownType.Number;
            _specificType = null;
            _specificExternalType = "int";
            _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = (double)value };
            return this;
        }

        /// <summary>
        /// A null array becomes a JSON null value, while an empty array becomes an empty
        /// JsonDictionaryArray, so the two cases stay distinguishable; elements are widened to
        /// double as in AsInt.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsIntArray(int[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "int";
            if (value == null) {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = (double)value[i] };
                }
                _value = arr;
            }
            return this;
        }

        public ComponentRendererMethodHelperArgumentBuilder AsDouble(double value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Number;
            _specificType = null;
            _specificExternalType = "double";
            _value = this.ToDoubleValue(value);
            return this;
        }

        /// <summary>
        /// Encodes the value exactly as AsDouble does; only the kind differs, Pixel instead of
        /// Number.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsPixel(double value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Pixel;
            _specificType = null;
            _specificExternalType = "double";
            _value = this.ToDoubleValue(value);
            return this;
        }

        /// <summary>
        /// A date is sent as a string in the round-trip "o" format, which keeps seven
        /// fractional-second digits and, depending on DateTimeKind, a Z or an offset suffix; a
        /// single date gets no external type name.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsDate(DateTime value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Date;
            _specificType = null;
            _specificExternalType = null;
            _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value.ToString("o") };
            return this;
        }

        /// <summary>
        /// Each element gets the same round-trip string form as AsDate, but here the external type
        /// names the element type, "DateTime".
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsDateArray(DateTime[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "DateTime";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value[i].ToString("o") };
                }
                _value = arr;
            }
            return this;
        }

        public ComponentRendererMethodHelperArgumentBuilder AsDoubleArray(double[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "double";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    if (double.IsInfinity(value[i]))
                    {
                        if (double.IsPositiveInfinity(value[i]))
                        {
                            arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@dbl:INFINITY" };
                        }
                        else
                        {
                            arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@dbl:-INFINITY" };
                        }
                    }
                    else if (double.IsNaN(value[i]))
                    {
                        arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
                    }
                    else
                    {
                        arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = value[i] };
                    }
                }
                _value = arr;
            }
            return this;
        }

        /// <summary>
        /// Widened to double like AsInt; every short value is represented exactly.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsShort(short value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Number;
            _specificType = null;
            _specificExternalType = "short";
            _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = (double)value };
            return this;
        }

        public ComponentRendererMethodHelperArgumentBuilder AsShortArray(short[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "short";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = (double)value[i] };
                }
                _value = arr;
            }
            return this;
        }

        /// <summary>
        /// Conversion to double is exact only up to 2^53 in magnitude; for example,
        /// 9007199254740993 is stored as 9007199254740992.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsLong(long value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Number;
            _specificType = null;
            _specificExternalType = "long";
            _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = (double)value };
            return this;
        }

        /// <summary>
        /// Elements go through the same double widening as AsLong, with the same 2^53 precision
        /// limit.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsLongArray(long[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "long";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = (double)value[i] };
                }
                _value = arr;
            }
            return this;
        }

        public ComponentRendererMethodHelperArgumentBuilder AsFloat(float value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Number;
            _specificType = null;
            _specificExternalType = "float";
            if (float.IsInfinity(value))
            {
                if (float.IsPositiveInfinity(value))
                {
                    _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@flt:INFINITY" };
                }
                else
                {
                    _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@flt:-INFINITY" };
                }
            }
            else if (float.IsNaN(value))
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = value };
            }
            return this;
        }

        /// <summary>
        /// Each element is handled on its own: infinities become marker strings, NaN becomes JSON
        /// null, and finite values are boxed as float.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsFloatArray(float[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "float";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    if (float.IsInfinity(value[i]))
                    {
                        if (float.IsPositiveInfinity(value[i]))
                        {
                            arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@dbl:INFINITY" };
                        }
                        else
                        {
                            arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@dbl:-INFINITY" };
                        }
                    }
                    else if (float.IsNaN(value[i]))
                    {
                        arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
                    }
                    else
                    {
                        arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = value[i] };
                    }
                }
                _value = arr;
            }
            return this;
        }

        /// <summary>
        /// The value is sent as its ToString text, which for an enum member is its name (a flags
        /// combination gives names joined by ", "), hence specificType "string". The external type
        /// is the enum type's short Name, without its namespace. enumType is read before value is
        /// checked, so it is needed even when value is null.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsEnum(Type enumType, object value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.ExportedType;
            _specificType = "string";
            _specificExternalType = enumType.Name;
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value.ToString() };
            }
            return this;
        }

        /// <summary>
        /// Same encoding as the Type overload, except the caller supplies the external type name
        /// directly, so no Type object is needed.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsEnum(String enumType, object value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.ExportedType;
            _specificType = "string";
            _specificExternalType = enumType;
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value.ToString() };
            }
            return this;
        }

        /// <summary>
        /// A null string becomes JSON null rather than an empty string, keeping those two values
        /// distinguishable for the receiver.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsString(string value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.String;
            _specificType = null;
            _specificExternalType = "string";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value };
            }
            return this;
        }

        /// <summary>
        /// Elements are stored as given; a null element becomes a StringValue item holding null,
        /// not a NullValue item.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsStringArray(string[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "string";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value[i] };
                }
                _value = arr;
            }
            return this;
        }

        /// <summary>
        /// Each reference becomes an object with refType and id taken from its RefType and Value;
        /// no external element type is recorded for this array.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsEmbeddedRefArray(EmbeddedRefDescription[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = null;
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    EmbeddedRefDescription _valueDesc = value[i];
                    JsonDictionaryObject _valueJson = new JsonDictionaryObject();
                    _valueJson["refType"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = _valueDesc.RefType };
                    _valueJson["id"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = _valueDesc.Value };
                    arr.Items[i] = _valueJson;
                }
                _value = arr;
            }
            return this;
        }

        /// <summary>
        /// The type name fills both specificType and specificExternalType. The reference object
        /// always carries refType "name", whatever refr.RefType holds, and takes its id from
        /// refr.Value.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsPublicTypeRef(string typeName, EmbeddedRefDescription refr)
        {
            _wellKnownType = TypeDescriptionWellKnownType.ExportedType;
            _specificType = typeName;
            _specificExternalType = typeName;
            if (refr == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryObject _refrJson = new JsonDictionaryObject();
                _refrJson["refType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "name" };
                _refrJson["id"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = refr.Value };
                _value = _refrJson;
            }
            return this;
        }

        /// <summary>
        /// Unlike AsPublicTypeRef, refType is copied from the reference itself and both type names
        /// are cleared, leaving only the ExportedType kind to describe it.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsEmbeddedRef(EmbeddedRefDescription refr)
        {
            _wellKnownType = TypeDescriptionWellKnownType.ExportedType;
            _specificType = null;
            _specificExternalType = null;
            if (refr == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryObject _refrJson = new JsonDictionaryObject();
                _refrJson["refType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = refr.RefType };
                _refrJson["id"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = refr.Value };
                _value = _refrJson;
            }
            return this;
        }

        private JsonDictionaryValue ToDoubleValue(double d)
      {
          if (double.IsInfinity(d))
          {
              if (double.IsPositiveInfinity(d))
              {
                  return new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@dbl:INFINITY" };
              }
              else
              {
                  return new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "@dbl:-INFINITY" };
              }
          }
          else
          {
              // IsNaN is tested once for the item type and once for the payload, so NaN yields a
              // NullValue with a null payload; the (object) cast gives both branches of the
              // conditional a common type.
              return new JsonDictionaryValue() { Type = double.IsNaN(d) ? JsonDictionaryValueType.NullValue : JsonDictionaryValueType.NumberValue, Value = double.IsNaN(d) ? null : (object)d };
          }
      }

        public ComponentRendererMethodHelperArgumentBuilder AsPoint(PointDescription point)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Point;
            _specificType = null;
            _specificExternalType = null;
            JsonDictionaryObject _pointValue = new JsonDictionaryObject();
            _pointValue["x"] = ToDoubleValue(point.X);
            _pointValue["y"] = ToDoubleValue(point.Y);
            _value = _pointValue;
            return this;
        }

        /// <summary>
        /// Encodes the point exactly as AsPoint does, under the PixelPoint kind.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsPixelPoint(PointDescription point)
        {
            _wellKnownType = TypeDescriptionWellKnownType.PixelPoint;
            _specificType = null;
            _specificExternalType = null;
            JsonDictionaryObject _pointValue = new JsonDictionaryObject();
            _pointValue["x"] = ToDoubleValue(point.X);
            _pointValue["y"] = ToDoubleValue(point.Y);
            _value = _pointValue;
            return this;
        }

        public ComponentRendererMethodHelperArgumentBuilder AsSize(SizeDescription size)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Size;
            _specificType = null;
            _specificExternalType = null;
            JsonDictionaryObject _sizeValue = new JsonDictionaryObject();
            _sizeValue["width"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = size.Width };
            _sizeValue["height"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = size.Height };
            _value = _sizeValue;
            return this;
        }

        /// <summary>
        /// Encodes the size exactly as AsSize does, under the PixelSize kind.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsPixelSize(SizeDescription size)
        {
            _wellKnownType = TypeDescriptionWellKnownType.PixelSize;
            _specificType = null;
            _specificExternalType = null;
            JsonDictionaryObject _sizeValue = new JsonDictionaryObject();
            _sizeValue["width"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = size.Width };
            _sizeValue["height"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = size.Height };
            _value = _sizeValue;
            return this;
        }

        /// <summary>
        /// Left, top, width and height become four plain number entries, stored as-is like the size
        /// entries in AsSize.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsRect(RectDescription rect)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Rect;
            _specificType = null;
            _specificExternalType = null;
            JsonDictionaryObject _rectValue = new JsonDictionaryObject();
            _rectValue["left"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Left };
            _rectValue["top"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Top };
            _rectValue["width"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Width };
            _rectValue["height"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Height };
            _value = _rectValue;
            return this;
        }

        /// <summary>
        /// Encodes the rect exactly as AsRect does, under the PixelRect kind.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsPixelRect(RectDescription rect)
        {
            _wellKnownType = TypeDescriptionWellKnownType.PixelRect;
            _specificType = null;
            _specificExternalType = null;
            JsonDictionaryObject _rectValue = new JsonDictionaryObject();
            _rectValue["left"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Left };
            _rectValue["top"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Top };
            _rectValue["width"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Width };
            _rectValue["height"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = rect.Height };
            _value = _rectValue;
            return this;
        }

        /// <summary>
        /// A method is referred to by name, using the same object shape as AsPublicTypeRef (refType
        /// "name" plus id) under the MethodRef kind.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsMethodRef(String refName)
        {
            _wellKnownType = TypeDescriptionWellKnownType.MethodRef;
            _specificType = null;
            _specificExternalType = null;
            JsonDictionaryObject _refJson = new JsonDictionaryObject();
            _refJson["refType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = "name" };
            _refJson["id"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = refName };
            _value = _refJson;
            return this;
        }

        public ComponentRendererMethodHelperArgumentBuilder AsBool(bool value)
        {
            // Booleans keep a JSON boolean value, with the kind Boolean and the external type
            // "boolean".
            _wellKnownType = TypeDescriptionWellKnownType.Boolean;
            _specificType = null;
            _specificExternalType = "boolean";
            _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = value };
            return this;
        }

        /// <summary>
        /// Dispatches on the runtime type of value to the matching As* method; the tests run in
        /// order and the first match wins. A boxed decimal is converted to double and so keeps only
        /// double precision. A null value sets the Unknown kind with a JSON null value.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsPrimitive(object value)
        {
            if (value == null) {
                _wellKnownType = TypeDescriptionWellKnownType.Unknown;
				_specificType = null;
				_specificExternalType = null;
				_value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
				return this;
			}

            // These are exact type tests on the boxed value, so a boxed int matches only the int
            // test and never the double one.
            if (value is double)
            {
                return AsDouble((double)value);
            }
            if (value is int)
            {
                return AsInt((int)value);
            }
            if (value is long)
            {
                return AsLong((long)value);
            }
            if (value is float)
            {
                return AsFloat((float)value);
            }
            if (value is short)
            {
                return AsShort((short)value);
            }
            if (value is decimal)
            {
                return AsDouble((double)((decimal)value));
            }
            if (value is double[])
            {
                return AsDoubleArray((double[])value);
            }
            if (value is string)
            {
                return AsString((string)value);
            }
            if (value is string[])
            {
                return AsStringArray((string[])value);
            }
            if (value is bool)
            {
                return AsBool((bool)value);
            }
            if (value is EmbeddedRefDescription)
            {
                return AsEmbeddedRef((EmbeddedRefDescription)value);
            }
            return AsString((string)value);
        }

        /// <summary>
        /// Array counterpart of AsPrimitive: dispatches on the array's runtime type to the matching
        /// array method, and a null array gets the Unknown kind with JSON null rather than the
        /// Array kind.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsPrimitiveArray(Object value) {
            if (value == null) {
                _wellKnownType = TypeDescriptionWellKnownType.Unknown;
                _specificType = null;
                _specificExternalType = null;
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
                return this;
            }

            if (value is double[])
            {
                return AsDoubleArray((double[])value);
            }
            if (value is int[])
            {
                return AsIntArray((int[])value);
            }
            if (value is long[])
            {
                return AsLongArray((long[])value);
            }
            if (value is float[])
            {
                return AsFloatArray((float[])value);
            }
            if (value is short[])
            {
                return AsShortArray((short[])value);
            }
            if (value is string[])
            {
                return AsStringArray((string[])value);
            }
            if (value is bool[])
            {
                return AsBoolArray((bool[])value);
            }
            if (value is EmbeddedRefDescription[])
            {
                return AsEmbeddedRefArray((EmbeddedRefDescription[])value);
            }
            return AsStringArray((string[])value);
        }

        /// <summary>
        /// Elements become JSON booleans; the external type "boolean" matches the one AsBool uses
        /// for a single value.
        /// </summary>
        public ComponentRendererMethodHelperArgumentBuilder AsBoolArray(bool[] value)
        {
            _wellKnownType = TypeDescriptionWellKnownType.Array;
            _specificType = null;
            _specificExternalType = "boolean";
            if (value == null)
            {
                _value = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
            }
            else
            {
                JsonDictionaryArray arr = new JsonDictionaryArray();
                arr.Items = new JsonDictionaryItem[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    arr.Items[i] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = value[i] };
                }
                _value = arr;
            }
            return this;
        }

        /// <summary>
        /// Builds the argument's description: knownType is always written, while specificType,
        /// specificExternalType and collectionElementType appear only when non-null. For example,
        /// AsInt(5) yields {knownType: "Number", specificExternalType: "int", value: 5}.
        /// </summary>
        internal JsonDictionaryItem ToJson()
        {
            JsonDictionaryObject json = new JsonDictionaryObject();
            json["knownType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = _wellKnownType.ToString() };
            if (_specificType != null)
            {
                json["specificType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = _specificType };
            }
            if (_specificExternalType != null)
            {
                json["specificExternalType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = _specificExternalType };
            }
            if (_collectionElementType != null)
            {
                json["collectionElementType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = _collectionElementType };
            }
            // The value key is always written; when the field is null, an explicit JSON null item
            // takes its place.
            if (_value != null)
            {
                json["value"] = _value;
            }
            else
            {
                json["value"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue };
            }
            return json;
        }
    }

}
