/*
 * Checks a JSON description for two problems: types whose containing module is not listed in its
 * "modules" array, and a PropertyEditor without the "withDescriptions" module. The map from type
 * to module comes from one of two sources. The reflection constructor runs the Register method of
 * each description module found in the loaded assemblies and records which description types each
 * one registers. FromJson reads the same map back from the format ToJson writes. Validate parses
 * the document, gathers every "type" value and module name, and returns a JSON object of warnings
 * with line and column spans, or null.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Windows = System.Windows;
    [global::System.Runtime.CompilerServices.DontObfuscate]
    [global::System.Runtime.CompilerServices.DontHide]
    public class DescriptionJsonValidator
    {
        private JsonDictionaryObject _schema;
        private TypeDescriptionContext _context;
        /// <summary>
        /// Description type names with the "Description" suffix removed. They are written by the
        /// reflection constructor and FromJson and read only by ToJson.
        /// </summary>
        private List<string> _typeNames = new List<string>();
        /// <summary>
        /// Maps a type name, without the suffix, to the names of modules whose registration
        /// includes it. When built by reflection, each list holds no duplicates.
        /// </summary>
        private Dictionary<string, List<string>> _containingModules = new Dictionary<string, List<string>>();

        /// <summary>
        /// Leaves both maps empty. FromJson uses this constructor and then fills them; Validate on
        /// an unfilled instance warns about every type it finds.
        /// </summary>
        public DescriptionJsonValidator()
        {
        }
        public DescriptionJsonValidator(Type[] types)
        {
            List<Type> modules = new List<Type>();
            Dictionary<string, Type> dict = new Dictionary<string, Type>();
            // Only assemblies whose names start with the first prefix are visited, and only those
            // with the longer prefix are searched for module types. A type qualifies when its name
            // ends with "DescriptionModule" and it has a method named Register.
            foreach(Assembly assem in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if(assem.GetName().Name.StartsWith("LordeDex"))
                {
                    foreach(Module m in assem.GetModules())
                    {
                        m.GetType();
                    }

                    if(assem.GetName().Name.StartsWith("LordeDex.DataVisualization"))
                    {

                        foreach(Module m in assem.GetModules())
                        {
                            foreach(Type t in m.GetTypes())
                            {
                                if(t.Name.EndsWith("DescriptionModule") && t.GetMethod("Register") != null)
                                {
                                    modules.Add(t);
                                }
                            }
                        }
                    }
                }
            }
            // Types from the argument whose names end in "Description" are keyed by simple name.
            // dict.Add throws ArgumentException if two such types share a name.
            foreach(Type t in types)
            {
                if(t.Name.EndsWith("Description"))
                {
                    dict.Add(t.Name, t);
                }
            }
            List<string> remove = new List<string>();
            // The array must contain a type named exactly "Description", or this lookup throws
            // KeyNotFoundException. That type stays in dict because it is assignable to itself.
            Type baseType = dict["Description"];
            foreach(Type t in dict.Values)
            {
                // Types ending in Description that do not derive from the base type are collected
                // here and removed in the next loop, outside the enumeration of dict.Values.
                if(!baseType.IsAssignableFrom(t))
                {
                    remove.Add(t.Name);
                }
            }
            foreach(string name in remove)
            {
                dict.Remove(name);
            }
            foreach(string name in dict.Keys)
            {
                // For example, "NumberDescription" becomes "Number".
                this._typeNames.Add(name.Substring(0, name.Length - "Description".Length));
            }
            //Run all the register methods
            foreach(Type t in modules)
            {
                // Each module is registered into the context of a new ComponentRenderer, and every
                // key read back from that context is credited to the module. Keys with no matching
                // description type in dict are ignored.
                ComponentRenderer cr = new ComponentRenderer();
                TypeDescriptionContext ctx = cr.Context;
                // The module name comes from the type name, so
                // "AbsoluteVolumeOscillatorIndicatorDescriptionModule" gives
                // "AbsoluteVolumeOscillatorIndicatorModule". This is the form Validate compares
                // with the document's module names.
                string mod = t.Name.Replace("DescriptionModule", "Module");
                // Register is invoked statically with the context. The keys it produces include
                // base types whenever a metadata Register first calls its base Register, as the
                // indicator metadata does.
                t.GetMethod("Register", BindingFlags.Static | BindingFlags.Public).Invoke(null, new object[] { ctx });
                foreach(string key in ctx.GetAllKeys())
                {
                    if(dict.ContainsKey(key + "Description"))
                    {
                        List<string> mods = null;
                        if(this._containingModules.ContainsKey(key))
                        {
                            mods = this._containingModules[key];
                        }
                        else
                        {
                            mods = new List<string>();
                            this._containingModules[key] = mods;
                        }
                        if(!mods.Contains(mod))
                        {
                            mods.Add(mod);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the recorded module names for a type name without the suffix, or null when none
        /// were recorded.
        /// </summary>
        public string[] GetContainingModules(string type)
        {

            if(this._containingModules.ContainsKey(type))
            {
                return this._containingModules[type].ToArray();
            }
            return null;
        }

        public string Validate(string json)
        {
            JsonDictionaryParser parser = new JsonDictionaryParser();
            // The explicit cast throws InvalidCastException if the parsed root is not an object.
            JsonDictionaryObject doc = (JsonDictionaryObject)parser.Parse(json);
            string[] allTypeProps = this.GetAllTypeProperties(doc);
            string[] allModules = this.GetAllModules(doc);
            // The set gives constant-time membership checks for the module lookups below.
            var includedModules = new System.Collections.Generic.HashSet<string>();
            foreach(var mod in allModules)
            {
                includedModules.Add(mod);
            }
            JsonDictionaryObject result = null;
            //Check that each type has a containing module
            foreach(string t in allTypeProps)
            {
                // A type passes when at least one of its recorded modules appears among the
                // document's modules. With no recorded modules, the warning lists nothing to add.
                var containingMods = GetContainingModules(t);
                bool hasContaining = false;
                if(containingMods != null)
                    foreach(var s in containingMods)
                    {
                        if(includedModules.Contains(s))
                        {
                            hasContaining = true;
                        }
                    }
                if(!hasContaining)
                {
                    int startPos = json.IndexOf("\"" + t + "\"");
                    var lineCol = GetLineAndColumn(json, startPos);
                    int line = lineCol.Item1;
                    int column = lineCol.Item2;
                    int endCol = column + ("\"" + t + "\"").Length;

                    result = AddWarning(result, line, column, line, endCol,
                        "Type " + t + " appears not to have a containing module, consider adding one of: " + String.Join(", ", containingMods ?? new string[0]));
                }
            }
            // A second pass over the same type values looks only for "PropertyEditor", which needs
            // "withDescriptions" to be listed among the modules.
            foreach(string mod in allTypeProps)
            {
                if(mod == "PropertyEditor")
                {
                    int startPos = json.IndexOf("\"" + mod + "\"");
                    var lineCol = GetLineAndColumn(json, startPos);
                    int line = lineCol.Item1;
                    int column = lineCol.Item2;
                    int endCol = column + ("\"" + mod + "\"").Length;
                    if(!includedModules.Contains("withDescriptions"))
                    {

                        result = AddWarning(result, line, column, line, endCol,
                            "Property editor is included, but withDescriptions is not in modules, did you forget it?");
                    }
                }
            }
            // Null means there are no warnings. Otherwise the result has the shape
            // {"warnings":[{line, column, endLine, endColumn, message}]}.
            if(result != null)
            {
                return result.ToJson();
            }
            return null;
        }

        private Tuple<int, int> GetLineAndColumn(string json, int pos)
        {
            string[] lines = json.Split(new char[] { '\n' });
            int currPos = 0;
            int currLine = 0;
            while(currPos <= pos && currLine < lines.Length)
            {
                string s = lines[currLine];
                if(s.Length + 1 >= (pos - currPos))
                {
                    return new Tuple<int, int>(currLine + 1, (pos - currPos) + 1);
                }
                currPos += s.Length + 1;
                currLine++;
            }
            return new Tuple<int, int>(currLine + 1, (pos - currPos) + 1);
        }

        /// <summary>
        /// On the first call, creates the result with an empty "warnings" array; later calls append
        /// to the existing array. Each call copies the current Items into a list and writes back a
        /// new array one element longer. Positions are stored as JSON numbers, that is, doubles.
        /// </summary>
        private JsonDictionaryObject AddWarning(JsonDictionaryObject result, int line, int column, int endLine, int endColumn, string warning)
        {
            if(result == null)
            {
                result = new JsonDictionaryObject();
                result["warnings"] = new JsonDictionaryArray();
            }
            JsonDictionaryArray warns = result["warnings"] as JsonDictionaryArray;
            JsonDictionaryItem[] items = warns.Items;
            List<JsonDictionaryItem> itemsList = new List<JsonDictionaryItem>();
            if(items != null)
            {
                for(int i = 0; i < items.Length; i++)
                {
                    itemsList.Add(items[i]);
                }

            }
            var obj = new JsonDictionaryObject();
            obj["line"] = new JsonDictionaryValue()
            {
                Type = JsonDictionaryValueType.NumberValue,
                Value = (double)line,
            };
            obj["column"] = new JsonDictionaryValue()
            {
                Type = JsonDictionaryValueType.NumberValue,
                Value = (double)column,
            };
            obj["endLine"] = new JsonDictionaryValue()
            {
                Type = JsonDictionaryValueType.NumberValue,
                Value = (double)endLine,
            };
            obj["endColumn"] = new JsonDictionaryValue()
            {
                Type = JsonDictionaryValueType.NumberValue,
                Value = (double)endColumn,
            };
            obj["message"] = new JsonDictionaryValue()
            {
                Type = JsonDictionaryValueType.StringValue,
                Value = warning
            };

            itemsList.Add(obj);
            warns.Items = itemsList.ToArray();
            return result;
        }
        /// <summary>
        /// Collects the strings in the top-level "modules" array. An entry containing "/"
        /// contributes only its second segment, so "group/withDescriptions" yields
        /// "withDescriptions". A missing or non-array "modules" gives an empty result, and each
        /// entry must be a JsonDictionaryValue or the cast throws.
        /// </summary>
        private string[] GetAllModules(JsonDictionaryObject jsonObj)
        {
            List<string> props = new List<string>();
            if(jsonObj != null && jsonObj.ContainsKey("modules") && jsonObj["modules"] is JsonDictionaryArray)
            {
                var mods = jsonObj["modules"] as JsonDictionaryArray;
                if(mods.Items != null)
                {
                    for(int i = 0; i < mods.Items.Length; i++)
                    {
                        var dictValue = (JsonDictionaryValue)mods.Items[i];
                        string v = dictValue.Value.ToString();
                        if(v.Contains("/"))
                        {
                            string[] splt = v.Split('/');
                            props.Add(splt[1]);
                        }
                        else
                        {
                            props.Add(v);
                        }
                    }

                }
            }
            return props.ToArray();
        }
        /// <summary>
        /// Returns each distinct "type" value found at any depth, in HashSet enumeration order.
        /// </summary>
        private string[] GetAllTypeProperties(JsonDictionaryObject jsonObj)
        {
            HashSet<string> props = new HashSet<string>();
            GetAllTypePropertiesHelper(props, null, jsonObj);
            List<string> r = new List<string>();
            foreach(var v in props)
            {
                r.Add(v);
            }
            return r.ToArray();
        }
        /// <summary>
        /// Recurses through objects and arrays, carrying the key the current item sits under, and
        /// collects a value only when that key is exactly "type". Array elements get keys such as
        /// "type[0]", so strings inside a "type" array are not collected. Objects or arrays under
        /// "type" are searched but are not collected themselves.
        /// </summary>
        private void GetAllTypePropertiesHelper(HashSet<string> props, string parentKey, JsonDictionaryItem curr)
        {

            if(curr is JsonDictionaryObject)
            {
                var jso = curr as JsonDictionaryObject;
                foreach(var key in jso.GetKeys())
                {
                    GetAllTypePropertiesHelper(props, key, jso[key]);
                }
            }
            if(curr is JsonDictionaryArray)
            {
                var jso = curr as JsonDictionaryArray;

                if(jso.Items != null)
                {
                    for(int i = 0; i < jso.Items.Length; i++)
                    {
                        GetAllTypePropertiesHelper(props, parentKey + "[" + i + "]", jso.Items[i]);
                    }
                }
            }
            if(curr is JsonDictionaryValue)
            {
                if(parentKey != null)
                {
                    if(parentKey == "type")
                    {
                        props.Add((curr as JsonDictionaryValue).Value.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds a validator from the format ToJson writes. A root that is not an object gives
        /// an empty validator. "types" must be an array of values and "containingModules" an object
        /// whose values are arrays of values, or the casts throw InvalidCastException.
        /// </summary>
        public static DescriptionJsonValidator FromJson(string json)
        {
            var newValidator = new DescriptionJsonValidator();
            var parser = new JsonDictionaryParser();
            JsonDictionaryObject doc = parser.Parse(json) as JsonDictionaryObject;
            if(doc != null)
            {
                if(doc.ContainsKey("types"))
                {
                    var types = (JsonDictionaryArray)doc["types"];
                    if(types.Items != null)
                    {
                        for(int i = 0; i < types.Items.Length; i++)
                        {
                            newValidator._typeNames.Add(((JsonDictionaryValue)types.Items[i]).Value.ToString());
                        }
                    }
                }
                if(doc.ContainsKey("containingModules"))
                {

                    var obj = (JsonDictionaryObject)doc["containingModules"];
                    foreach(string k in obj.GetKeys())
                    {
                        var arr = (JsonDictionaryArray)obj[k];
                        newValidator._containingModules[k] = new System.Collections.Generic.List<string>();
                        for(int i = 0; i < arr.Items.Length; i++)
                        {
                            var str = (JsonDictionaryValue)arr.Items[i];
                            newValidator._containingModules[k].Add(str.Value.ToString());
                        }
                    }
                }
            }
            return newValidator;
        }
        /// <summary>
        /// Writes {"types":[names], "containingModules":{type:[modules]}}, the format FromJson
        /// reads, so the result of the reflection scan can be saved and loaded again.
        /// </summary>
        public string ToJson()
        {
            var result = new JsonDictionaryObject();
            var types = new JsonDictionaryArray();
            List<JsonDictionaryItem> typeItems = new List<JsonDictionaryItem>();
            foreach(var t in _typeNames)
            {
                typeItems.Add(new JsonDictionaryValue()
                {
                    Value = t,
                    Type = JsonDictionaryValueType.StringValue
                });
            }
            types.Items = typeItems.ToArray();
            result["types"] = types;


            var mods = new JsonDictionaryObject();
            foreach(string k in _containingModules.Keys)
            {
                List<JsonDictionaryItem> rs = new List<JsonDictionaryItem>();
                foreach(string r in _containingModules[k])
                {
                    rs.Add(new JsonDictionaryValue()
                    {
                        Value = r,
                        Type = JsonDictionaryValueType.StringValue
                    });
                }
                mods[k] = new JsonDictionaryArray()
                {
                    Items = rs.ToArray()
                };
            }
            result["containingModules"] = mods;

            return result.ToJson();
        }
    }
}
