/*
 * Converts Description objects to JSON text and back. Serialize turns a Description into a
 * DescriptionTreeNode tree and writes it recursively, choosing each value's JSON form from the
 * property metadata's KnownType. Deserialize parses JSON into JsonDictionary items and rebuilds
 * descriptions with ConvertObjToDescription, finding metadata by the Pascal-cased key and
 * collecting warnings in a DescriptionResult where it can. DeserializeItem sets three instance
 * fields that steer member-path rewriting and property skipping for one conversion, so overlapping
 * calls on one instance would share them. Both directions use camel-cased keys, NaN as null and
 * infinities as strings.
 */
using Synetors.Controls.DataVisualization.Implementation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace Synetors.Controls.Description
{
    public class DescriptionSerializer
    {
        public DescriptionSerializer()
        {

        }

        /// <summary>
        /// When true, a JSON type name the context cannot create a description for throws
        /// NotSupportedException; when false, a warning is recorded and that object's Result is
        /// null.
        /// </summary>
        public bool ThrowOnMissingDescription
        {
            get;
            set;
        }

        /// <param name="clearModified">If true, will clear the modified flag on the descriptions it traverses.</param>
        public bool IsModified(TypeDescriptionContext context, Description desc, bool clearModified)
        {
            // The modified check is a side effect of building the tree: the builder reports
            // through the options object while it traverses, and the tree itself is discarded.
            DescriptionTreeBuilderOptions options = new DescriptionTreeBuilderOptions() 
            { 
                CheckModifiedFlag = true,
                ClearModifiedFlag = clearModified,
            };
            DescriptionTreeBuilder.CreateTreeWithMoreOptions(context, desc, options);
            return options.IsModified;
        }

        /// <summary>
        /// Builds a fresh tree from the Description and writes it from the root object down into a
        /// new builder.
        /// </summary>
        public string Serialize(TypeDescriptionContext context, Description desc)
        {
            DescriptionTreeNode tree = DescriptionTreeBuilder.CreateTree(context, desc);
            DescriptionSerializerBuilder builder = new DescriptionSerializerBuilder();
            SerializeHelper(context, tree, builder);
            return builder.ToString();
        }

        /// <summary>
        /// Writes an already built tree into a builder supplied by the caller, so the caller
        /// decides where the text goes and when it is read.
        /// </summary>
        internal void SerializeTree(TypeDescriptionContext context, DescriptionTreeNode tree, DescriptionSerializerBuilder builder)
        {
            SerializeHelper(context, tree, builder);
        }

        /// <summary>
        /// Parses the text and converts the root without member-path rewriting, without a custom
        /// transformer and without skipping properties.
        /// </summary>
        public DescriptionResult Deserialize(TypeDescriptionContext context, string json)
        {
            JsonDictionaryParser parser = new JsonDictionaryParser();
            JsonDictionaryItem item = parser.Parse(json);

            return DeserializeItem(context, item, false, null, false);
        }

        /// <summary>
        /// When set, property assignment during deserialization goes through the context's Pascal
        /// variant of the setter instead of the default one.
        /// </summary>
        internal bool ForcePascal { get; set; }

        internal DescriptionResult DeserializeItem(TypeDescriptionContext context, JsonDictionaryItem item, bool transformMemberPaths, Func<string, string> customMemberPathTransformer,
            bool skipProperties)
        {
            // A JSON null at the root yields a result with a null Result; any other non-object
            // root, such as an array or a number, throws.
            if (item is JsonDictionaryValue && (item as JsonDictionaryValue).Type == JsonDictionaryValueType.NullValue)
            {
                return new DescriptionResult() { Result = null };
            }
            if (item is JsonDictionaryObject == false)
            {
                throw new NotSupportedException("expected an object at the root of the json");
            }

            JsonDictionaryObject obj = (JsonDictionaryObject)item;

            // The flags live on the instance because ConvertObjToDescription and its recursive
            // calls read them at every level; they are cleared once the conversion returns so the
            // next call starts with defaults.
            if (transformMemberPaths)
            {
                this._transformMemberPaths = true;
                this._customMemberPathTransformer = customMemberPathTransformer;
            }

            if (skipProperties)
            {
                this._skipProperties = true;
            }

            DescriptionResult result = ConvertObjToDescription(context, obj);

            _transformMemberPaths = false;
            _customMemberPathTransformer = null;
            _skipProperties = false;

            return result;
        }

        internal void SetDescriptionProperty(TypeDescriptionContext context, Description desc, string key, TypeDescriptionMetadata propertyMetaData, object value)
        {
            if(this.ForcePascal)
            {
                context.SetDescriptionPropertyPascal(desc, key, propertyMetaData, value);
            }
            else
            {
                context.SetDescriptionProperty(desc, key, propertyMetaData, value);
            }
            
        }

        /// <summary>
        /// Set by DeserializeItem for one conversion and reset after it; read by
        /// ConvertObjToDescription and TransformMemberPathValue.
        /// </summary>
        private bool _transformMemberPaths = false;
        private Func<string, string> _customMemberPathTransformer = null;
        private bool _skipProperties = false;

        /// <summary>
        /// Builds one Description from one JSON object. The "type" key names the description to
        /// create; every other key is matched to metadata by its Pascal-cased form, so "memberPath"
        /// finds MemberPath. Values are converted by KnownType: geometric types become Rect, Size
        /// or Point descriptions, nested objects recurse, arrays go through
        /// ConvertArrayToDescriptionArray and scalars through ConvertDescriptionValue. Warnings
        /// from nested conversions are merged into this result.
        /// </summary>
        private DescriptionResult ConvertObjToDescription(TypeDescriptionContext context, JsonDictionaryObject obj, TypeDescriptionWellKnownType wellKnownType = TypeDescriptionWellKnownType.ExportedType)
        {
            // An object without "type", or with type EmbeddedRef, is read as an embedded
            // reference: refType gives RefType, and the id key, or value when id is absent, gives
            // Value. The type value is only read when the key exists, by short-circuit evaluation.
            // Without refType such an object throws.
            if (!obj.ContainsKey("type")
                || ((string)((Controls.Description.JsonDictionaryValue)obj["type"]).Value == "EmbeddedRef"))
            {
                if (obj.ContainsKey("refType"))
                {
                    EmbeddedRefDescription embeddedRef = new EmbeddedRefDescription();
                    embeddedRef.RefType = (string)((Controls.Description.JsonDictionaryValue)obj["refType"]).Value;

                    if(obj.ContainsKey("id"))
                        embeddedRef.Value = ((string)((Controls.Description.JsonDictionaryValue)obj["id"]).Value);
                    else
                        embeddedRef.Value = (string)((Controls.Description.JsonDictionaryValue)obj["value"]).Value;
                    return new DescriptionResult() { Result =  embeddedRef };
                }

                throw new NotSupportedException("expected type to be defined for the json object");
            }

            DescriptionResult result = new DescriptionResult();

            string type = (string)((Controls.Description.JsonDictionaryValue)obj["type"]).Value;
            // If the context has no description for the type name, the result keeps a null Result
            // and the rest of the object is not read.
            Description csharpObject = (Description)context.CreateDescriptionForType(type);
            result.Result = csharpObject;
            if (csharpObject == null)
            {
                if (this.ThrowOnMissingDescription)
                {
                    throw new NotSupportedException("missing description for type: " + type);
                }
                else
                {
                    result.AddWarning("couldn't find registered description for type: " + type);
                    return result;
                }
            }

            foreach (string key in obj.GetKeys())
            {
                TypeDescriptionMetadata propertyMetaData = context.GetMetadata(type, TypeDescriptionContext.ToPascal(key));

                // Keys with no metadata are dropped silently, except Name, which is still copied
                // to the description's Name as a string.
                if (propertyMetaData == null)
                {
                    if (TypeDescriptionContext.ToPascal(key) == "Name")
                    {
                        string specificType = "string";
                        JsonDictionaryValue val = ((Controls.Description.JsonDictionaryValue)obj[key]);
                        object transVal = this.ConvertDescriptionValue(result, context, val, specificType);
                        csharpObject.Name = (string)transVal;
                    }
                }
                else
                {

                    JsonDictionaryItem value = obj[key];

                    // Geometric values must be JSON objects with named numeric fields; the pixel
                    // variants share the same shape as their plain counterparts.
                    if(propertyMetaData.KnownType == TypeDescriptionWellKnownType.Rect
                        || propertyMetaData.KnownType == TypeDescriptionWellKnownType.Point
                        || propertyMetaData.KnownType == TypeDescriptionWellKnownType.Size
                        || propertyMetaData.KnownType == TypeDescriptionWellKnownType.PixelRect
                        || propertyMetaData.KnownType == TypeDescriptionWellKnownType.PixelSize
                        || propertyMetaData.KnownType == TypeDescriptionWellKnownType.PixelPoint
                        )
                    {
                        object transVal = value;
                        switch (propertyMetaData.KnownType)
                        {
                            case TypeDescriptionWellKnownType.Rect:
                            case TypeDescriptionWellKnownType.PixelRect:
                                transVal = ConvertObjToRect(context, (Controls.Description.JsonDictionaryObject)value);
                                break;
                            case TypeDescriptionWellKnownType.Size:
                            case TypeDescriptionWellKnownType.PixelSize:
                                transVal = ConvertObjToSize(context, (Controls.Description.JsonDictionaryObject)value);
                                break;
                            case TypeDescriptionWellKnownType.Point:
                            case TypeDescriptionWellKnownType.PixelPoint:
                                transVal = ConvertObjToPoint(context, (Controls.Description.JsonDictionaryObject)value);
                                break;
                        }

                        if (this._skipProperties == false)
                        {
                            this.SetDescriptionProperty(context, csharpObject, key, propertyMetaData, transVal);
                        }
                    }
                    else if (value is JsonDictionaryObject)
                    {
                        JsonDictionaryObject val = (JsonDictionaryObject)value;
                        DescriptionResult sub = ConvertObjToDescription(context, val, propertyMetaData.KnownType);
                        result.AddWarnings(sub);
                        this.SetDescriptionProperty(context, csharpObject, key, propertyMetaData, sub.Result);
                    }
                    else if (value is JsonDictionaryArray)
                    {

                        JsonDictionaryArray val = (JsonDictionaryArray)value;


                        // The element type defaults to string and is replaced by an Array's
                        // SpecificExternalType, a Collection's CollectionElementType or a
                        // DoubleCollection's SpecificExternalType. Only Collection and
                        // DoubleCollection count as collections for the skip rule below.
                        string specificType = "string";
                        
                        bool isCollection = false;
                        if (propertyMetaData.KnownType == TypeDescriptionWellKnownType.Array)
                        {
                            specificType = propertyMetaData.SpecificExternalType;
                        }

                        if (propertyMetaData.KnownType == TypeDescriptionWellKnownType.Collection)
                        {
                            isCollection = true;
                            specificType = propertyMetaData.CollectionElementType;
                        }

                        if (propertyMetaData.KnownType == TypeDescriptionWellKnownType.DoubleCollection)
                        {
                            isCollection = true;
                            specificType = propertyMetaData.SpecificExternalType;
                        }

                        object[] transVals = this.ConvertArrayToDescriptionArray(result, context, val, specificType);
                        // For arrays, rewriting applies only to the included and excluded property
                        // and column lists, compared case-insensitively, and each element goes
                        // through TransformMemberPathValue.
                        if (this._transformMemberPaths)
                        {
                            if (propertyMetaData.PropertyName.ToLower() == "includedproperties"
                                || propertyMetaData.PropertyName.ToLower() == "excludedproperties"
                                || propertyMetaData.PropertyName.ToLower() == "includedcolumns"
                                || propertyMetaData.PropertyName.ToLower() == "excludedcolumns"
                                )
                            {
                                transVals = transVals.Select(TransformMemberPathValue).ToArray();
                            }
                        }

                        // Collection arrays are assigned even when skipping properties; other
                        // arrays are skipped along with scalar values.
                        if (this._skipProperties == false || isCollection)
                        {
                            this.SetDescriptionProperty(context, csharpObject, key, propertyMetaData, transVals);
                        }
                    }
                    else
                    {
                        JsonDictionaryValue val = (JsonDictionaryValue)value;
                        // With no external type in the metadata, Date falls back to DateTime and
                        // TimeSpan to Timespan; casing does not matter because
                        // ConvertDescriptionValue lowercases the target type. Any other missing
                        // type is read as a string.
                        string specificType = propertyMetaData.SpecificExternalType;
                        if (specificType == null && propertyMetaData.KnownType == TypeDescriptionWellKnownType.Date)
                        {
                            specificType = "DateTime";
                        }
                        if (specificType == null && propertyMetaData.KnownType == TypeDescriptionWellKnownType.TimeSpan)
                        {
                            specificType = "Timespan";
                        }
                        if (specificType == null)
                        {
                            specificType = "String"; // Unknown
                        }

                        object transVal = this.ConvertDescriptionValue(result, context, val, specificType);
                        if (this._transformMemberPaths)
                        {
                            // Scalar rewriting covers names ending with MemberPath
                            // (case-sensitive), names ending with field in any casing, member,
                            // membername, and label on any type whose name ends with Axis.
                            if (propertyMetaData.PropertyName.EndsWith("MemberPath") || propertyMetaData.PropertyName.ToLower().EndsWith("field")
                                || propertyMetaData.PropertyName.ToLower() == "member" 
                                || propertyMetaData.PropertyName.ToLower() == "membername" 
                                || (type != null && type.EndsWith("Axis") && propertyMetaData.PropertyName.ToLower() == "label")
                                )
                            {
                                transVal = TransformMemberPathValue(transVal);
                            }
                        }

                        if (this._skipProperties == false)
                        {
                            this.SetDescriptionProperty(context, csharpObject, key, propertyMetaData, transVal);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Defers entirely to the custom transformer when one was supplied; otherwise wraps the
        /// path in brackets unless it already starts with one. Price becomes [Price]; {Price} loses
        /// its first and last characters and becomes {[Price]}; values starting with [ or {[ are
        /// returned unchanged. Null stays null.
        /// </summary>
        private object TransformMemberPathValue(object v)
        {
            if (v == null)
            {
                return null;
            }

            string memPath = v.ToString();

            if (_customMemberPathTransformer != null)
            {
                v = _customMemberPathTransformer(memPath);
            }
            else
            {
                if (memPath.StartsWith("{"))
                {
                    if (!memPath.StartsWith("{["))
                    {
                        memPath = memPath.Substring(1, memPath.Length - 2);
                        memPath = "{[" + memPath + "]}";
                        v = memPath;
                    }
                }
                else if (!memPath.StartsWith("["))
                {
                    memPath = "[" + memPath + "]";
                    v = memPath;
                }
            }

            return v;
        }

        internal static double FromDoubleValue(object val)
        {
            if(val == null)
            {
                return double.NaN;
            }

            if(val is string)
            {
                string str = (string)val;

                if(str == "@dbl:INFINITY")
                {
                    return double.PositiveInfinity;
                }
                if (str == "@dbl:-INFINITY")
                {
                    return double.NegativeInfinity;
                }

                //Serialized with 'Number' but not converted to @dbl:INFINITY
                if (str == "Infinity")
                {
                    return double.PositiveInfinity;
                }
                if (str == "-Infinity")
                {
                    return double.NegativeInfinity;
                }
            }

            return (double)val;
        }

        /// <summary>
        /// A missing x or y key leaves that coordinate NaN, so {"x": 3} gives the point (3, NaN).
        /// Present fields are read through FromDoubleValue.
        /// </summary>
        internal static object ConvertObjToPoint(TypeDescriptionContext context, JsonDictionaryObject obj)
        {
            if (obj == null)
            {
                return null;
            }
            double x = double.NaN, y = double.NaN;
            if (obj.ContainsKey("x"))
            {
                x = FromDoubleValue(((Controls.Description.JsonDictionaryValue)obj["x"]).Value);
            }
            if (obj.ContainsKey("y"))
            {
                y = FromDoubleValue(((Controls.Description.JsonDictionaryValue)obj["y"]).Value);
            }

            return new PointDescription() { X = x, Y = y };
        }

        internal static object ConvertObjToSize(TypeDescriptionContext context, JsonDictionaryObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            // Width and height default to NaN when their keys are absent.
            double w = double.NaN, h = double.NaN;

            if (obj.ContainsKey("width"))
            {
                w = FromDoubleValue((((Controls.Description.JsonDictionaryValue)obj["width"]).Value));
            }

            if (obj.ContainsKey("height"))
            {
                h = FromDoubleValue((((Controls.Description.JsonDictionaryValue)obj["height"]).Value));
            }

            return new SizeDescription() { Width = w, Height = h };
        }

        internal static object ConvertObjToRect(TypeDescriptionContext context, JsonDictionaryObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            // Each of left, top, width and height is read independently and stays NaN when
            // missing. The writer emits width, height, left, top in that order, but key order does
            // not matter here.
            double left = double.NaN, top = double.NaN, width = double.NaN, height = double.NaN;

            if (obj.ContainsKey("left"))
            {
                left = FromDoubleValue(((Controls.Description.JsonDictionaryValue)obj["left"]).Value);
            }

            if (obj.ContainsKey("top"))
            {
                top = FromDoubleValue(((Controls.Description.JsonDictionaryValue)obj["top"]).Value);
            }

            if (obj.ContainsKey("width"))
            {
                width = FromDoubleValue((((Controls.Description.JsonDictionaryValue)obj["width"]).Value));
            }

            if (obj.ContainsKey("height"))
            {
                height = FromDoubleValue((((Controls.Description.JsonDictionaryValue)obj["height"]).Value));
            }
            return new RectDescription() { Left = left, Top = top, Width = width, Height = height };
        }

        /// <summary>
        /// Primitive element types, and types the context cannot map to a description class, get a
        /// plain object array; a known description class gets an array of that class, so every
        /// stored element must be of it. Objects recurse into ConvertObjToDescription, nested
        /// arrays recurse here with the same element type, and scalars are converted to the element
        /// type, with warnings added to res.
        /// </summary>
        private object[] ConvertArrayToDescriptionArray(DescriptionResult res, TypeDescriptionContext context, JsonDictionaryArray val, string eleType)
        {
            object[] vals = null;
            if (context.IsPrimitiveType(eleType))
            {
                context.GetPrimitiveType(eleType);
                vals = (object[])Array.CreateInstance(typeof(object), val.Items.Length);
            }
            else
            {
                System.Type externalType = context.GetDescriptionObjectType(eleType);
                if (externalType == null)
                {
                    externalType = context.GetObjectType(eleType);
                    vals = new object[val.Items.Length];
                }
                else
                {
                    vals = (object[])Array.CreateInstance(externalType, val.Items.Length);
                }
            }
            

            for (int i = 0; i < val.Items.Length; i++)
            {
                JsonDictionaryItem item = val.Items[i];
                if (item is JsonDictionaryObject)
                {
                    JsonDictionaryObject obj = (JsonDictionaryObject)item;
                    DescriptionResult descResult = ConvertObjToDescription(context, obj);
                    res.AddWarnings(descResult);
                    vals[i] = descResult.Result;
                }
                else if (item is JsonDictionaryArray)
                {
                    JsonDictionaryArray jsonArr = (JsonDictionaryArray)item;
                    object[] subVals = ConvertArrayToDescriptionArray(res, context, jsonArr, eleType);
                    vals[i] = subVals;
                }
                else
                {
                    JsonDictionaryValue v = (JsonDictionaryValue)item;
                    object transVal = this.ConvertDescriptionValue(res, context, v, eleType);
                    vals[i] = transVal;
                }
            }
            return vals;
        }

        /// <summary>
        /// Converts a JSON scalar by its JSON kind and the lowercased target type. Booleans pass
        /// through. Null becomes NaN for float and double targets and stays null otherwise.
        /// </summary>
        private object ConvertDescriptionValue(DescriptionResult res, TypeDescriptionContext context, JsonDictionaryValue v, string targetType)
        {
            JsonDictionaryValueType type = v.Type;

            switch (type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return v.Value;
                case JsonDictionaryValueType.NullValue:
                    switch (targetType.ToLower())
                    {
                        case "float":
                            return double.NaN;
                        case "double":
                            return double.NaN;
                        default:
                            return v.Value;
                    }
                // Number values are cast from a boxed double to the target; int, short, long and
                // byte truncate toward zero, so 2.9 becomes 2. An unlisted target keeps the raw
                // value and adds a warning.
                case JsonDictionaryValueType.NumberValue:
                    switch (targetType.ToLower())
                    {
                        case "int":
                            return (int)(double)v.Value;
                        case "double":
                            {
                                // A null or an infinity string in either casing is handled before
                                // unboxing, matching the strings SerializePrimitiveValue writes
                                // for infinite values.
                                if (v.Value == null)
                                {
                                    return double.NaN;
                                }

                                if (v.Value is string && ((string)v.Value == "Infinity" || (string)v.Value == "INFINITY"))
                                {
                                    return double.PositiveInfinity;
                                }
                                if (v.Value is string && ((string)v.Value == "-Infinity" || (string)v.Value == "-INFINITY"))
                                {
                                    return double.NegativeInfinity;
                                }
                            }
                            return (double)v.Value;
                        case "timespan":
                            return (double)v.Value;
                        case "short":
                            return (short)(double)v.Value;
                        case "long":
                            return (long)(double)v.Value;
                        case "float":
                            {
                                if (v.Value == null)
                                {
                                    return float.NaN;
                                }
                                return (float)(double)v.Value;
                            }
                        case "byte":
                            return (byte)(double)v.Value;
                        default:
                            res.AddWarning("unexpected target type for number: " + targetType);
                            return v.Value;
                    }
                case JsonDictionaryValueType.StringValue:
                    // Dates are parsed in round-trip mode, which keeps the kind recorded by the
                    // "o" format the serializer writes; other strings pass through.
                    if (targetType.ToLower() == "datetime")
                    {
                        return DateTime.Parse((string)v.Value, null, System.Globalization.DateTimeStyles.RoundtripKind);
                    }
                    else
                    {
                        return v.Value;
                    }
                default:
                    res.AddWarning("unexpected value type");
                    return v.Value;
            }
        }

        /// <summary>
        /// Writes one node as a JSON object: an opening brace, the type key first, then every
        /// property except one named type in any casing, each preceded by a comma and line break,
        /// and a closing brace. A node of type Foo with property Bar holding 1 gives {, "type":
        /// "Foo", "bar": 1, } on separate lines. A null node writes null.
        /// </summary>
        private void SerializeHelper(TypeDescriptionContext context, DescriptionTreeNode tree, DescriptionSerializerBuilder builder)
        {
            if (tree == null)
            {
                builder.Append("null");
                return;
            }

            bool appendedItem = false;
            builder.AppendLine("{");
            builder.IncreaseTabLevel();
            builder.Append("\"type\": \"" + tree.Type + "\"");
            var items = tree.Items();
            for (int i = 0; i < items.Count; i++)
            {
                DescriptionPropertyValue item = items[i];
                if (item.PropertyName.ToLower() == "type") continue;
                if (i >= 0)
                    builder.AppendLine(",");
                SerializeItem(context, tree, item, builder);
                appendedItem = true;
            }
            // The final line break is only written when at least one property followed the type
            // entry.
            if (appendedItem)
            {
                builder.AppendLine("");
            }
            builder.DecreaseTabLevel();
            builder.AppendLine("}");
        }

        /// <summary>
        /// Lowercases only the first character, turning MemberPath into memberPath; the
        /// deserializer reverses this with ToPascal when looking up metadata.
        /// </summary>
        private string Camelize(string val)
        {
            if (val == null)
            {
                return null;
            }
            return val.Substring(0, 1).ToLower() + val.Substring(1);
        }

        private void SerializeItem(TypeDescriptionContext context, DescriptionTreeNode owner, DescriptionPropertyValue item, DescriptionSerializerBuilder builder)
        {
            // Skipping type here keeps the key that SerializeHelper already wrote from appearing
            // twice.
            if (item.PropertyName.ToLower() == "type")
            {
                return;
            }

            builder.Append("\"" + Camelize(item.PropertyName) + "\": ");
            SerializeValue(context, owner, item, item.Value, builder);
        }

        private void SerializeRect(TypeDescriptionContext context, RectDescription owner, DescriptionSerializerBuilder builder)
        {
            // Fields are written as width, height, left, top; NaN values come out as null through
            // SerializePrimitiveValue.
            builder.Append("{");

            builder.Append("\"width\":");
            SerializePrimitiveValue(context, "Double", owner.Width, builder);
            builder.Append(",\"height\":");
            SerializePrimitiveValue(context, "Double", owner.Height, builder);
            builder.Append(",\"left\":");
            SerializePrimitiveValue(context, "Double", owner.Left, builder);
            builder.Append(",\"top\":");
            SerializePrimitiveValue(context, "Double", owner.Top, builder);
            builder.Append("}");
        }

        private void SerializePoint(TypeDescriptionContext context, PointDescription owner, DescriptionSerializerBuilder builder)
        {
            builder.Append("{");

            builder.Append("\"x\":");
            SerializePrimitiveValue(context, "Double", owner.X, builder);
            builder.Append(",\"y\":");
            SerializePrimitiveValue(context, "Double", owner.Y, builder);
            builder.Append("}");
        }

        private void SerializeSize(TypeDescriptionContext context, SizeDescription owner, DescriptionSerializerBuilder builder)
        {
            builder.Append("{");

            builder.Append("\"width\":");
            SerializePrimitiveValue(context, "Double", owner.Width, builder);
            builder.Append(",\"height\":");
            SerializePrimitiveValue(context, "Double", owner.Height, builder);
            builder.Append("}");
        }


        private void SerializeValue(TypeDescriptionContext context, DescriptionTreeNode owner, DescriptionPropertyValue item, object value, DescriptionSerializerBuilder builder)
        {
            // Missing metadata is treated as String. Reference, brush and color kinds are written
            // as strings, geometric kinds as nested objects and nested nodes through
            // SerializeHelper. Kinds with no case write nothing, and Void, IList and DataTemplate
            // throw NotImplementedException.
            TypeDescriptionWellKnownType summary = TypeDescriptionWellKnownType.String;
            if (item.Metadata != null)
            {
                summary = item.Metadata.KnownType;
            }

            switch (summary)
            {
                case TypeDescriptionWellKnownType.Boolean:
                    SerializePrimitiveValue(context, "Boolean", value, builder);
                    return;
                case TypeDescriptionWellKnownType.String:
                case TypeDescriptionWellKnownType.Brush:
                case TypeDescriptionWellKnownType.Color:
                case TypeDescriptionWellKnownType.MethodRef:
                case TypeDescriptionWellKnownType.EventRef:
                case TypeDescriptionWellKnownType.DataRef:
                case TypeDescriptionWellKnownType.TemplateRef:
                    SerializePrimitiveValue(context, "String", value, builder);
                    break;
                case TypeDescriptionWellKnownType.Date:
                    SerializePrimitiveValue(context, "DateTime", value, builder);
                    break;
                case TypeDescriptionWellKnownType.Collection:
                    {
                        // The value must be an object array. Elements that are tree nodes are
                        // written as full objects; the rest use CollectionElementType as their
                        // primitive type.
                        builder.Append("[");
                        object[] vals = (object[])item.Value;
                        String eleType = item.Metadata.CollectionElementType;

                        for (int i = 0; i < vals.Length; i++)
                        {
                            if (i > 0)
                            {
                                builder.Append(", ");
                            }
                            if (vals[i] is DescriptionTreeNode)
                            {
                                this.SerializeHelper(context, (DescriptionTreeNode)vals[i], builder);
                            }
                            else
                            {
                                SerializePrimitiveValue(context, eleType, vals[i], builder);
                            }
                        }
                        builder.Append("]");
                    }
                    break;
                case TypeDescriptionWellKnownType.Array:
                case TypeDescriptionWellKnownType.BrushCollection:
                case TypeDescriptionWellKnownType.ColorCollection:
                case TypeDescriptionWellKnownType.DoubleCollection:
                    {
                        builder.Append("[");
                        object[] vals = (object[])item.Value;
                        string specificType = item.Metadata.SpecificType;
                        // Brush and color collections always use String for their elements; other
                        // kinds use SpecificType, falling back to SpecificExternalType when it is
                        // null.
                        if(item.Metadata.KnownType == TypeDescriptionWellKnownType.BrushCollection || item.Metadata.KnownType == TypeDescriptionWellKnownType.ColorCollection)
                        {
                            specificType = "String";
                        }
                        if (specificType == null)
                        {
                            specificType = item.Metadata.SpecificExternalType;
                        }

                        for (int i = 0; i < vals.Length; i++)
                        {
                            if (i > 0)
                            {
                                builder.Append(", ");
                            }
                            if (vals[i] is DescriptionTreeNode)
                            {
                                this.SerializeHelper(context, (DescriptionTreeNode)vals[i], builder);
                            }
                            else
                            {
                                SerializePrimitiveValue(context, specificType, vals[i], builder);
                            }
                        }
                        builder.Append("]");
                    }
                    break;
                case TypeDescriptionWellKnownType.ExportedType:
                    // An exported type whose external type is string is written as a quoted
                    // string; anything else must be a tree node and is written as a nested object.
                    if (item.Metadata.SpecificExternalType.ToLower() == "string")
                    {
                        SerializePrimitiveValue(context, "String", value, builder);
                    }
                    else
                    {
                        this.SerializeHelper(context, (DescriptionTreeNode)value, builder);
                    }
                    break;
                case TypeDescriptionWellKnownType.Number:
                case TypeDescriptionWellKnownType.Pixel:
                    this.SerializePrimitiveValue(context, "Double", value, builder);
                    break;
                case TypeDescriptionWellKnownType.Rect:
                case TypeDescriptionWellKnownType.PixelRect:
                    SerializeRect(context, (RectDescription)value, builder);
                    break;
                case TypeDescriptionWellKnownType.Size:
                case TypeDescriptionWellKnownType.PixelSize:
                    SerializeSize(context, (SizeDescription)value, builder);
                    break;
                case TypeDescriptionWellKnownType.Point:
                case TypeDescriptionWellKnownType.PixelPoint:
                    SerializePoint(context, (PointDescription)value, builder);
                    break;
                case TypeDescriptionWellKnownType.TimeSpan:
                    this.SerializePrimitiveValue(context, "TimeSpan", value, builder);
                    break;
                case TypeDescriptionWellKnownType.Unknown:
                    // Without a usable known type, the runtime type decides: null and strings as
                    // strings, double, int and decimal as numbers, DateTime and bool as such,
                    // nodes as objects, and any other type throws NotImplementedException.
                    if (value == null)
                    {
                        SerializePrimitiveValue(context, "String", value, builder);
                    }
                    else if (value is string)
                    {
                        SerializePrimitiveValue(context, "String", value, builder);
                    }
                    else if (value is double || value is int || value is decimal)
                    {
                        SerializePrimitiveValue(context, "Number", value, builder);
                    }
                    else if (value is System.DateTime)
                    {
                        SerializePrimitiveValue(context, "DateTime", value, builder);
                    }
                    else if (value is bool)
                    {
                        SerializePrimitiveValue(context, "Boolean", value, builder);
                    }
                    else if (value is DescriptionTreeNode)
                    {
                        SerializeHelper(context, (DescriptionTreeNode)value, builder);
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                    break;
                case TypeDescriptionWellKnownType.Void:
                case TypeDescriptionWellKnownType.IList:
                case TypeDescriptionWellKnownType.DataTemplate:
                    throw new NotImplementedException();
                default:
                    return;
            }
        }

        private void SerializePrimitiveValue(TypeDescriptionContext context, string t, object v, DescriptionSerializerBuilder builder)
        {
            // Type names are compared lowercased, and a name with no case writes nothing. Null is
            // written as null for every listed type except boolean.
            switch (t.ToLower())
            {
                case "double":
                case "number":
                    if (v == null)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        if ((v is double) == false)
                        {
                            v = Convert.ToDouble(v);
                        }

                        if (double.IsNaN((double)v))
                        {
                            builder.Append("null");
                        }
                        else if (double.IsPositiveInfinity((double)v))
                        {
                            builder.Append("\"Infinity\"");
                        }
                        else if (double.IsNegativeInfinity((double)v))
                        {
                            builder.Append("\"-Infinity\"");
                        }
                        else
                        {
                            builder.Append(((double)v).ToString(CultureInfo.InvariantCulture));
                        }
                    }
                    break;
                case "int":
                    if (v == null)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        builder.Append(((int)v).ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                case "timespan":
                    if (v == null)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        // A timespan value is unboxed as an int, so it must be stored as a boxed
                        // int.
                        builder.Append(((int)v).ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                case "float":
                    if (v == null)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        // Only a boxed float is tested for NaN; the unboxing cast below also
                        // requires a boxed float.
                        if (v is float && float.IsNaN((float)v))
                        {
                            builder.Append("null");
                        }
                        else
                        {
                            builder.Append(((float)v).ToString(CultureInfo.InvariantCulture));
                        }
                    }
                    break;
                case "long":
                    if (v == null)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        builder.Append(((long)v).ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                case "decimal":
                    if (v == null)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        builder.Append(((decimal)v).ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                case "boolean":
                    // bool.ToString gives True or False, lowercased to JSON true or false.
                    builder.Append(v == null ? "false" : v.ToString().ToLower());
                    break;
                case "datetime":
                    // DateTime.MinValue is treated as an unset date and written as null; other
                    // dates use the round-trip "o" format, which ConvertDescriptionValue parses
                    // back with RoundtripKind.
                    if (v == null || ((DateTime)v) == DateTime.MinValue)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        builder.Append("\"" + ((DateTime)v).ToString("o") + "\"");
                    }
                    break;
                case "string":
                    if (v == null)
                    {
                        builder.Append("null");
                    }
                    else
                    {
                        // Embedded double quotes are escaped with a backslash before the value is
                        // wrapped in quotes.
                        builder.Append("\"" + ((string)v).Replace("\"", "\\\"") + "\"");
                    }
                    break;
            }
        }
    }
}
