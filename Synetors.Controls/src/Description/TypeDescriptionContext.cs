using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// The registry the generated description modules fill: for each described type name its
    /// property metadata and the constructor of its Description class. The serializer and the
    /// tree builder read it to turn descriptions into JSON and back.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class TypeDescriptionContext
    {
        private readonly Dictionary<string, Dictionary<string, string>> _metadata = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<string, Func<object>> _constructors = new Dictionary<string, Func<object>>();
        private readonly Dictionary<string, Type> _descriptionTypes = new Dictionary<string, Type>();
        private readonly HashSet<object> _seen = new HashSet<object>();
        private readonly Dictionary<string, TypeDescriptionMetadata> _parsed = new Dictionary<string, TypeDescriptionMetadata>();

        public TypeDescriptionContext(TypeDescriptionPlatform platform)
        {
            this.Platform = platform;
        }

        public TypeDescriptionPlatform Platform { get; private set; }

        #region Registration

        /// <summary>
        /// Whether this metadata set was already taken in (modules register each other, so the
        /// same set arrives more than once).
        /// </summary>
        public bool HasMetadata(Dictionary<string, string> metadata)
        {
            return _seen.Contains(metadata);
        }

        public void MarkSeen(Dictionary<string, string> metadata)
        {
            _seen.Add(metadata);
        }

        /// <summary>
        /// The property metadata of a described type, keyed by property name.
        /// </summary>
        public void Register(string type, Dictionary<string, string> metadata)
        {
            _metadata[type] = metadata;
        }

        public void RegisterDescriptionConstructor(string type, Func<object> constructor)
        {
            _constructors[type] = constructor;
        }

        #endregion

        #region Lookups

        /// <summary>
        /// The metadata of one property of a described type, or null when it has none.
        /// </summary>
        public TypeDescriptionMetadata GetMetadata(string type, string propertyName)
        {
            Dictionary<string, string> metadata;
            string value;
            if (type == null || propertyName == null || !_metadata.TryGetValue(type, out metadata) || !metadata.TryGetValue(propertyName, out value))
            {
                return null;
            }
            string key = type + "." + propertyName;
            TypeDescriptionMetadata parsed;
            if (!_parsed.TryGetValue(key, out parsed))
            {
                parsed = TypeDescriptionMetadata.Parse(propertyName, value);
                _parsed[key] = parsed;
            }
            return parsed;
        }

        /// <summary>
        /// A new description of the registered type, or null for a type nobody registered.
        /// </summary>
        public object CreateDescriptionForType(string type)
        {
            Func<object> constructor;
            if (type != null && _constructors.TryGetValue(type, out constructor))
            {
                return constructor();
            }
            return null;
        }

        /// <summary>
        /// The Description class of a described type (by type name or by the class name).
        /// </summary>
        public Type GetDescriptionObjectType(string type)
        {
            if (type == null)
            {
                return null;
            }
            Type result;
            if (_descriptionTypes.TryGetValue(type, out result))
            {
                return result;
            }
            object instance = this.CreateDescriptionForType(type);
            if (instance == null && type.EndsWith("Description"))
            {
                instance = this.CreateDescriptionForType(type.Substring(0, type.Length - "Description".Length));
            }
            result = instance != null ? instance.GetType() : null;
            _descriptionTypes[type] = result;
            return result;
        }

        /// <summary>
        /// The platform type of that name among the loaded assemblies, or null.
        /// </summary>
        public Type GetObjectType(string type)
        {
            if (type == null)
            {
                return null;
            }
            Type primitive = this.GetPrimitiveType(type);
            if (primitive != null)
            {
                return primitive;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == type)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        public bool IsPrimitiveType(string type)
        {
            return this.GetPrimitiveType(type) != null && !string.Equals(type, "object", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The .NET type of a primitive type name of the metadata (string, double, Number...).
        /// </summary>
        public Type GetPrimitiveType(string type)
        {
            switch (type == null ? null : type.ToLowerInvariant())
            {
                case "string": return typeof(string);
                case "double":
                case "number": return typeof(double);
                case "float":
                case "single": return typeof(float);
                case "int":
                case "int32": return typeof(int);
                case "short": return typeof(short);
                case "long": return typeof(long);
                case "byte": return typeof(byte);
                case "decimal": return typeof(decimal);
                case "bool":
                case "boolean": return typeof(bool);
                case "date":
                case "datetime": return typeof(DateTime);
                case "timespan": return typeof(TimeSpan);
                case "object": return typeof(object);
                default: return null;
            }
        }

        #endregion

        #region Setting values

        public void SetDescriptionProperty(Description desc, string key, TypeDescriptionMetadata propertyMetadata, object value)
        {
            string name = propertyMetadata != null && propertyMetadata.PropertyName != null ? propertyMetadata.PropertyName : ToPascal(key);
            SetProperty(desc, name, value);
        }

        public void SetDescriptionPropertyPascal(Description desc, string key, TypeDescriptionMetadata propertyMetadata, object value)
        {
            SetProperty(desc, ToPascal(key), value);
        }

        /// <summary>
        /// Sets a description's property through its setter (which marks it dirty), converting
        /// the value read from JSON to the property's type: arrays element by element, numbers
        /// to the numeric type, names to enum members.
        /// </summary>
        private static void SetProperty(Description desc, string name, object value)
        {
            PropertyInfo property = desc.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                return;
            }
            property.SetValue(desc, Convert(value, property.PropertyType), null);
        }

        private static object Convert(object value, Type target)
        {
            if (value == null)
            {
                return target.IsValueType ? Activator.CreateInstance(target) : null;
            }
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsArray && value is IList)
            {
                IList source = (IList)value;
                Type element = target.GetElementType();
                Array array = Array.CreateInstance(element, source.Count);
                for (int i = 0; i < source.Count; i++)
                {
                    array.SetValue(Convert(source[i], element), i);
                }
                return array;
            }
            Type underlying = Nullable.GetUnderlyingType(target) ?? target;
            if (underlying.IsEnum)
            {
                return value is string ? Enum.Parse(underlying, (string)value, true) : Enum.ToObject(underlying, value);
            }
            if (underlying == typeof(string))
            {
                return value.ToString();
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
            {
                return System.Convert.ChangeType(value, underlying, System.Globalization.CultureInfo.InvariantCulture);
            }
            return value;
        }

        #endregion

        public static string ToPascal(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }
            return key.Substring(0, 1).ToUpper() + key.Substring(1);
        }
    }

    /// <summary>
    /// One property's metadata as the generated modules write it: an optional list of platform
    /// names "(w:Name,p:Name/Transform,...)" followed by "Kind[:a[:b[:c]]]", e.g. "Number:double",
    /// "ExportedType:string:EnumType", "Array:ElementDescription:ElementType" or
    /// "Collection:item type:collection type:item type".
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class TypeDescriptionMetadata
    {
        public TypeDescriptionWellKnownType KnownType { get; private set; }

        public string SpecificType { get; private set; }

        public string SpecificExternalType { get; private set; }

        public string CollectionElementType { get; private set; }

        public string PropertyName { get; private set; }

        internal static TypeDescriptionMetadata Parse(string propertyName, string value)
        {
            TypeDescriptionMetadata result = new TypeDescriptionMetadata();
            result.PropertyName = propertyName;
            if (value.StartsWith("("))
            {
                int close = value.IndexOf(')');
                value = close < 0 ? "" : value.Substring(close + 1);
            }
            string[] parts = value.Split(':');
            TypeDescriptionWellKnownType knownType;
            result.KnownType = Enum.TryParse(parts[0], true, out knownType) ? knownType : TypeDescriptionWellKnownType.Unknown;
            string firstTypeName = parts.Length > 1 && parts[1].Length > 0 ? parts[1] : null;
            string secondTypeName = parts.Length > 2 && parts[2].Length > 0 ? parts[2] : null;
            result.SpecificExternalType = firstTypeName ?? secondTypeName;
            result.SpecificType = secondTypeName ?? firstTypeName;
            if (result.KnownType == TypeDescriptionWellKnownType.Collection)
            {
                result.CollectionElementType = firstTypeName;
            }
            return result;
        }
    }
}
