/*
 * Generates C# source for JSON-described data sets and for the view-model properties that expose
 * them. Each data set becomes one or more item classes, plus a class deriving from List of its
 * item type whose constructor adds the inline items. The braces and indentation opened in
 * StartData are closed in EndData, and AddDataItem writes into the open constructor between them.
 * For CDN locations the constructor stays empty and a static Fetch method loads the list from JSON
 * instead. Values are written recursively by WriteItem, using the same type and member naming
 * rules as the class declarations, so both sides must change together.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Synetors.Controls.Description
{
    internal class DotNetCodeGeneratingComponentRendererDataEmitter : CodeGeneratingComponentRendererDataEmitter
    {
        public DotNetCodeGeneratingComponentRendererDataEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
        {
        }

        protected override void CollectNewFileImports(string key, CodeGeneratingImportManager newFileImportsWriter)
        {
            // add cs to compilation:
            base.CollectNewFileImports(key, newFileImportsWriter);
            // Registers each new file in the project file as a Compile item. For example, key K
            // writes <Compile Include="K.cs"> with an indented SubType element and a closing tag.
            VmLibraryProjectFileWriter.WriteLine("<Compile Include=\"" + key + ".cs\">");
            VmLibraryProjectFileWriter.IncreaseIndent();
            VmLibraryProjectFileWriter.WriteLine("<SubType>Code</SubType>");
            VmLibraryProjectFileWriter.DecreaseIndent();
            VmLibraryProjectFileWriter.WriteLine("</Compile>");
        }

        private bool _importedDataNamespace = false;

        /// <summary>
        /// The two using directives are written before the base call, so they sit above whatever
        /// the base writes. Generated list classes derive from List&lt;T&gt;, which needs
        /// System.Collections.Generic.
        /// </summary>
        protected override void EmitLibraryFileStart(CodeGeneratingCodeWriter newFileWriter)
        {
            // usings
            newFileWriter.WriteLine("using System;");
            newFileWriter.WriteLine("using System.Collections.Generic;");
            
            if (!_importedDataNamespace) 
            { 
                _importedDataNamespace = true;
            }

            // namespace
            base.EmitLibraryFileStart(newFileWriter);
        }

        protected override void EmitLibraryFileEnd(CodeGeneratingCodeWriter newFileWriter)
        {
            base.EmitLibraryFileEnd(newFileWriter);
        }

        /// <summary>
        /// Pascalify runs first, then hyphens become underscores, and item types get an "Item"
        /// suffix. The list class and its item class therefore differ only by that suffix: name N
        /// gives T and TItem.
        /// </summary>
        protected override string ToTypeName([System.Runtime.CompilerServices.MutableParameter] string name, bool isItem = false)
        {
            name = Synetors.Controls.Description.CodeGeneratingComponentRenderer.Pascalify(name);
            name = name.Replace("-", "_");
            if (isItem) name += "Item";
            return name;
        }

        /// <summary>
        /// Hyphens are replaced before Pascalify here, the reverse of ToTypeName's order. The two
        /// methods can therefore give different text for the same hyphenated name.
        /// </summary>
        protected override string ToPropertyName([System.Runtime.CompilerServices.MutableParameter] string name)
        {
            name = name.Replace("-", "_");
            return Synetors.Controls.Description.CodeGeneratingComponentRenderer.Pascalify(name);
        }

        /// <summary>
        /// Backing field names are the camel form with a leading underscore. The lazy getters below
        /// test these fields against null.
        /// </summary>
        protected string ToFieldName([System.Runtime.CompilerServices.MutableParameter] string name)
        {
            name = name.Replace("-", "_");
            return "_" + Synetors.Controls.Description.CodeGeneratingComponentRenderer.Camelify(name);
        }

        /// <summary>
        /// Item classes are emitted first. The list class header and the start of its parameterless
        /// constructor follow, leaving two braces and two indent levels open for AddDataItem and
        /// EndData.
        /// </summary>
        protected override void StartData(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
        {
            base.StartData(location, refName, propertyNames, propertyTypes, typeWriter, importsWriter);

            // write out classes for each item type
            CodeGeneratingComponentRendererDataEmitterItemType[] itemTypes = GetItemTypes(ToTypeName(refName, true), ToTypeName(refName, false), propertyNames, propertyTypes);
            foreach (var itemType in itemTypes)
            {
                EmitItemType(itemType, typeWriter, importsWriter);
            }

            // array class:
            typeWriter.WriteLine("");
            // With type names T and TItem this writes "public class T", then ": List<TItem>"
            // indented on the next line.
            typeWriter.WriteLine("public class " + ToTypeName(refName, false));
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine(": List<" + ToTypeName(refName, true) + ">");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("{");
            typeWriter.IncreaseIndent();
            // constructor:
            typeWriter.WriteLine("public " + ToTypeName(refName, false) + "()");
            typeWriter.WriteLine("{");
            typeWriter.IncreaseIndent();
        }

        /// <summary>
        /// A CDNSkipHydrate location gets a getter-only RemoteJSON property with no backing field.
        /// Its URL is Options.CDNBasePath + type name + ".json", so base path B and type T give B +
        /// "T.json". Every other location gets a lazily initialized property.
        /// </summary>
        protected override void EmitVMArrayProperty(string key, CodeGenerationLibraryItemContentLocation location, CodeGenerationLibraryItemContent libraryItem)
        {
            base.EmitVMArrayProperty(key, location, libraryItem);

            string defVal;
            if (location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate)
            {
                string uri = this.Options.CDNBasePath + ToTypeName(key, false) + ".json";
                VmPropsWriter.WriteLine("public RemoteJSON " + this.ToPropertyName(key));
                VmPropsWriter.WriteLine("{");
                VmPropsWriter.IncreaseIndent();

                VmPropsWriter.WriteLine("get");
                VmPropsWriter.WriteLine("{");
                VmPropsWriter.IncreaseIndent();
                VmPropsWriter.WriteLine("return RemoteJSON.LoadFrom(\"" + uri + "\");");
                VmPropsWriter.DecreaseIndent();
                VmPropsWriter.WriteLine("}");

                VmPropsWriter.DecreaseIndent();
                VmPropsWriter.WriteLine("}");

                VmPropsWriter.WriteLine("");
                return;
            }

            // The default initializer constructs the list class, whose generated constructor adds
            // every inline item.
            defVal = ToFieldName(key) + " = new " + ToTypeName(key, false) + "(); ";
            var onChanged = "";
            // Blazor output calls StateHasChanged. Other platforms raise OnPropertyChanged with
            // the type name, not the property name, as the argument.
            if(this.Result.Platform == CodeGenerationTargetPlatforms.Blazor)
            {
                onChanged = " StateHasChanged();";
            }
            else
            {
                onChanged = " OnPropertyChanged(\"" + ToTypeName(key, false) + "\");";
            }

            if(libraryItem != null)
            {
                // CDN data and async library items are loaded through the generated Fetch method.
                // The field is assigned in a continuation, so the getter returns null until the
                // continuation has run.
                if(location == CodeGenerationLibraryItemContentLocation.CDN || libraryItem.IsAsync)
                {
                    defVal = ToTypeName(key, false) + ".Fetch().ContinueWith((t) => {" + ToFieldName(key) + " = t.Result; " + onChanged + " });";
                }
            }
            

            // The field starts as null so that the first get runs the initializer.
            VmPropsWriter.WriteLine("private " + ToTypeName(key, false) + " " + ToFieldName(key) + " = null;");
            VmPropsWriter.WriteLine("public " + ToTypeName(key, false) + " " + this.ToPropertyName(key));
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();

            VmPropsWriter.WriteLine("get");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();

            VmPropsWriter.WriteLine("if (" + ToFieldName(key) + " == null)");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine(defVal);
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("return " + ToFieldName(key) + ";");

            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");

            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");

            VmPropsWriter.WriteLine("");
        }

        /// <summary>
        /// Writes a read-only property backed by a field holding the JSON literal. For example, a
        /// NumberValue of 2.5 gives a double field initialized to 2.5.
        /// </summary>
        protected override void EmitVMPrimitiveProperty(string key, JsonDictionaryValue val)
        {
            base.EmitVMPrimitiveProperty(key, val);

            VmPropsWriter.WriteLine("private " + GetPrimitivePropertyType(val.Type) + " " + ToFieldName(key) + " = " + GetPrimitivePropertyValueString(val) + ";");
            VmPropsWriter.WriteLine("public " + GetPrimitivePropertyType(val.Type) + " " + this.ToPropertyName(key));
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();

            VmPropsWriter.WriteLine("get");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("return " + ToFieldName(key) + ";");
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");

            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("");
        }

        protected override void EmitVMSubObjectProperty(string key, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryObject itemObj)
        {
            base.EmitVMSubObjectProperty(key, propertyNames, propertyTypes, itemObj);

            // A sub-object property's type is the list type name plus "Item", which is the same
            // name ToTypeName(key, true) produces for WriteItem.
            VmPropsWriter.WriteLine("private " + ToTypeName(key, false) + "Item " + ToFieldName(key) + " = null;");
            VmPropsWriter.WriteLine("public " + ToTypeName(key, false) + "Item " + this.ToPropertyName(key));
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();

            VmPropsWriter.WriteLine("get");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("if (" + ToFieldName(key) + " == null)");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            // The assignment spans several lines: the field and "=", then the multi-line
            // initializer from WriteItem, then the closing semicolon.
            VmPropsWriter.WriteLine(ToFieldName(key) + " = ");
            WriteItem(ToTypeName(key, true), propertyNames, propertyTypes, itemObj, VmPropsWriter);
            VmPropsWriter.WriteLine(";");
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("return " + ToFieldName(key) + ";");
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");

            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("");
        }

        protected override string Extension
        {
            get
            {
                return ".cs";
            }
        }

        /// <summary>
        /// PropertyNames and PropertyTypes are read at the same index. PropertyTypes therefore
        /// needs at least as many entries as PropertyNames, or the loop throws.
        /// </summary>
        protected override void EmitItemType(CodeGeneratingComponentRendererDataEmitterItemType itemType, CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
        {
            typeWriter.WriteLine("public class " + itemType.Name);
            typeWriter.WriteLine("{");
            typeWriter.IncreaseIndent();

            for (int i = 0; i < itemType.PropertyNames.Length; i++)
            {
                string propName = itemType.PropertyNames[i];
                CodeGeneratingComponentRendererDataEmitterPropertyType propType = itemType.PropertyTypes[i];
                typeWriter.WriteLine("public " + GetPropertyType(itemType, propName, propType) + " " + ToPropertyName(propName) + " { get; set; }");
            }

            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
        }

        /// <summary>
        /// NullValue and any unlisted type both map to object.
        /// </summary>
        private string GetPrimitivePropertyType(JsonDictionaryValueType type)
        {
            switch (type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return "bool";
                case JsonDictionaryValueType.NumberValue:
                    return "double";
                case JsonDictionaryValueType.StringValue:
                    return "string";
                case JsonDictionaryValueType.NullValue:
                    return "object";
                default:
                    return "object";
               
            }
        }
        protected override bool RequiresDataTypesForCDN
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Arrays are checked first, then sub-objects, then the JSON scalar type. For item type T
        /// and property P, an array gives List&lt;T_PItem&gt; and a sub-object gives T_P, where P
        /// is ToPropertyName's result. WriteItem builds the same names, so they must stay in step.
        /// </summary>
        private string GetPropertyType(CodeGeneratingComponentRendererDataEmitterItemType itemType, string name, CodeGeneratingComponentRendererDataEmitterPropertyType type)
        {
            switch (type.IsArray)
            {
                case true:
                    return "List<" + itemType.Name + "_" + ToPropertyName(name) + "Item" + ">";
            }
            switch (type.IsSubObject)
            {
                case true:
                    return itemType.Name + "_" + ToPropertyName(name);
            }
            switch (type.JsonType)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return "bool";
                case JsonDictionaryValueType.NumberValue:
                    return "double";
                case JsonDictionaryValueType.StringValue:
                    return "string";
                case JsonDictionaryValueType.NullValue:
                    return "object";
                default:
                    return "object";

            }
        }

        /// <summary>
        /// The first closing brace ends the constructor opened in StartData, and the last one ends
        /// the list class.
        /// </summary>
        protected override void EndData(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, CodeGeneratingCodeWriter typeWriter)
        {
            base.EndData(location, refName, propertyNames, propertyTypes, typeWriter);
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");

            // For CDN locations, a static async Fetch is added. It downloads the JSON with
            // HttpClient and deserializes it into the list class with System.Text.Json.
            if (location == CodeGenerationLibraryItemContentLocation.CDN || location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate)
            {
                string uri = this.Options.CDNBasePath + ToTypeName(refName, false) + ".json";
                

                typeWriter.WriteLine("public async static System.Threading.Tasks.Task<" + ToTypeName(refName, false) + "> Fetch()");
                typeWriter.WriteLine("{");
                typeWriter.IncreaseIndent();
                typeWriter.WriteLine("var url = \"" + uri + "\" ;");
                typeWriter.WriteLine("var client = new System.Net.Http.HttpClient();");
                typeWriter.WriteLine("var str = await client.GetStringAsync(url);");
                typeWriter.WriteLine("var arr = System.Text.Json.JsonSerializer.Deserialize<" + ToTypeName(refName, false) + ">(str);");
                typeWriter.WriteLine("return arr;");
                typeWriter.DecreaseIndent();
                typeWriter.WriteLine("}");
                typeWriter.WriteLine("");

            }

            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
        }

        /// <summary>
        /// CDN locations write no items, because their data is fetched at run time. Every other
        /// item becomes one this.Add(...) statement in the constructor.
        /// </summary>
        protected override void AddDataItem(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryItem item, int i, CodeGeneratingCodeWriter typeWriter)
        {
            base.AddDataItem(location, refName, propertyNames, propertyTypes, item, i, typeWriter);

            if (location == CodeGenerationLibraryItemContentLocation.CDN || location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate)
            {
                return;
            }

            typeWriter.Write("this.Add(");
            WriteItem(ToTypeName(refName, true), propertyNames, propertyTypes, item, typeWriter);
            typeWriter.WriteLine(");");
        }

        /// <summary>
        /// Writes an item as an initializer expression. Null becomes "null", and an array becomes a
        /// List&lt;typeName&gt; collection initializer. An object becomes an object initializer
        /// that lists only the keys it contains, in propertyNames order. Any other item kind writes
        /// nothing.
        /// </summary>
        private void WriteItem(string typeName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryItem item, CodeGeneratingCodeWriter typeWriter)
        {
            if (item == null)
            {
                typeWriter.Write("null");
                return;
            }

            JsonDictionaryArray arr;
            JsonDictionaryObject obj;
            if (item is JsonDictionaryArray)
            {
                // array:
                arr = ((JsonDictionaryArray)item);
                typeWriter.WriteLine("new List<" + typeName + ">()");
                typeWriter.WriteLine("{");
                typeWriter.IncreaseIndent();
                if (arr.Items != null && arr.Items.Length > 0)
                {
                    for (int i = 0; i < arr.Items.Length; i++)
                    {
                        // A comma is written before every element except the first, so the list
                        // has no trailing comma.
                        if (i > 0) typeWriter.WriteLine(",");
                        WriteItem(typeName, propertyNames, propertyTypes, arr.Items[i], typeWriter);
                    }
                }
                typeWriter.DecreaseIndent();
                typeWriter.WriteLine("}");
            }
            else if (item is JsonDictionaryObject)
            {
                // field:
                obj = ((JsonDictionaryObject)item);
                typeWriter.Write("new " + typeName + "()");
                typeWriter.Write(" { ");
                int written = 0;
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    string propName = propertyNames[i];
                    CodeGeneratingComponentRendererDataEmitterPropertyType propType = propertyTypes[i];
                    // Keys missing from the object are skipped, leaving the generated
                    // auto-property at its default. The written counter puts ", " only between
                    // members that were actually written.
                    if (!obj.ContainsKey(propName)) continue;
                    if (written > 0) typeWriter.Write(", ");
                    written++;
                    // The member name comes from ToPropertyName, so it matches the generated
                    // property.
                    typeWriter.Write(ToPropertyName(propName) + " = ");
                    if (propType.IsArray)
                    {
                        // Elements are typed T_PItem, and their property lists come from the
                        // property type. This matches the List<T_PItem> declared by
                        // GetPropertyType.
                        WriteItem(typeName + "_" + ToPropertyName(propName) + "Item", propType.SubObjectPropertyNames, propType.SubObjectPropertyTypes, obj[propName], typeWriter);
                    }
                    else if (propType.IsSubObject)
                    {
                        WriteItem(typeName + "_" + ToPropertyName(propName), propType.SubObjectPropertyNames, propType.SubObjectPropertyTypes, obj[propName], typeWriter);
                    }
                    else
                    {
                        // Scalars are converted by GetPropertyValueString, and a failed cast is
                        // rethrown with a readable message. For example, a BooleanValue property
                        // "active" holding "yes" reports "'active' property (yes) is 'String'
                        // instead of 'Boolean' type.", followed by the original message.
                        JsonDictionaryValue val = ((JsonDictionaryValue)obj[propName]);
                        try
                        {
                            typeWriter.Write(GetPropertyValueString(propType, val));
                        }
                        catch (Exception ex)
                        {
                            var valTypeName = val.Value.GetType().Name;
                            var propTypeName = propType.JsonType.ToString().Replace("Value", "");
                            var rootEx = ex.Message;

                            var errorMsg = "'" + propName + "' property (" + val.Value + ") is '" + valTypeName;
                            errorMsg += "' instead of '" + propTypeName + "' type.";
                            throw new Exception("Failed on creating '" + typeName + "' because " + errorMsg + "\n" + rootEx);
                        }
                    }
                }
                typeWriter.Write(" }");
            }
        }

        /// <summary>
        /// Booleans become true or false, and a null number becomes double.NaN. Strings become
        /// verbatim literals with quotes doubled, so say "hi" becomes @"say ""hi""". NullValue
        /// gives null, and any other type gives an empty string.
        /// </summary>
        protected override string GetPropertyValueString(CodeGeneratingComponentRendererDataEmitterPropertyType type, JsonDictionaryValue jsonVal)
        {
            switch(type.JsonType)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return (bool)jsonVal.Value ? "true" : "false";
                case JsonDictionaryValueType.NumberValue:
                    // ToString uses the invariant culture, so the decimal separator is always a
                    // period.
                    return jsonVal == null || jsonVal.Value == null ? "double.NaN" : ((double)jsonVal.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case JsonDictionaryValueType.StringValue:
                    return jsonVal.Value == null ? "null" : "@\"" + ((string)jsonVal.Value).Replace("\"", "\"\"") + "\"";
                case JsonDictionaryValueType.NullValue:
                    return "null";
            }
            return "";
        }

        /// <summary>
        /// Works like GetPropertyValueString, but switches on the value's own Type. It also has no
        /// null checks for number or string values.
        /// </summary>
        protected string GetPrimitivePropertyValueString(JsonDictionaryValue jsonVal)
        {
            switch (jsonVal.Type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return (bool)jsonVal.Value ? "true" : "false";
                case JsonDictionaryValueType.NumberValue:
                    return ((double)jsonVal.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case JsonDictionaryValueType.StringValue:
                    return "@\"" + ((string)jsonVal.Value).Replace("\"", "\"\"") + "\"";
                case JsonDictionaryValueType.NullValue:
                    return "null";
            }
            return "";
        }
    }
}
