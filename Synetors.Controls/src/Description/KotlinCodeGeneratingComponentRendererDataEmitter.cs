/*
 * Generates Kotlin source for sample data sets and for the view-model properties that expose them,
 * by overriding the steps that the shared data emitter calls. For each data set, StartData writes
 * the item classes and an ArrayList subclass and leaves its constructor open. AddDataItem then
 * adds one inline item per JSON entry, built recursively by WriteItem, and EndData closes the
 * constructor and the class. View-model properties go to VmPropsWriter as a private backing field
 * plus a public accessor, named by ToFieldName, ToPropertyName and ToTypeName.
 * GetPropertyValueString and GetPrimitivePropertyValueString turn JSON values into Kotlin
 * literals, padding whole numbers and escaping string templates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Synetors.Controls.Description
{
    internal class KotlinCodeGeneratingComponentRendererDataEmitter :
        CodeGeneratingComponentRendererDataEmitter
    {
        public KotlinCodeGeneratingComponentRendererDataEmitter(CodeGenerationRendererOptions options
            , CodeGeneratingRendererResult result)
            : base(options, result)
        {
        }

        /// <summary>
        /// Each new file's imports are merged into the shared VmLibraryImportsWriter, so the
        /// view-model library ends up with one combined import set.
        /// </summary>
        protected override void CollectNewFileImports(string key, CodeGeneratingImportManager newFileImportsWriter)
        {
            VmLibraryImportsWriter = CodeGeneratingImportManager.Merge(VmLibraryImportsWriter, newFileImportsWriter);
        }

        /// <summary>
        /// The package line is written before the base start-of-file output, so it comes first in
        /// each library file.
        /// </summary>
        protected override void EmitLibraryFileStart(CodeGeneratingCodeWriter newFileWriter)
        {
            newFileWriter.WriteLine("package com.synetors.mobile.samples;");
            base.EmitLibraryFileStart(newFileWriter);
        }

        /// <summary>
        /// Hyphens that survive Pascalify become underscores, because Kotlin identifiers cannot
        /// contain them. With isItem the name gets the Item suffix, so a data set's list class and
        /// its element class differ only by that suffix.
        /// </summary>
        protected override string ToTypeName(string name, bool isItem = false)
        {
            name = CodeGeneratingComponentRenderer.Pascalify(name);
            name = name.Replace("-", "_");
            if (isItem)
            {
                name += "Item";
            }
            return name;
        }

        /// <summary>
        /// Hyphens are replaced before any casing change. When ResolvedSkipAlterDataCasing is set,
        /// the JSON key keeps its casing; otherwise Camelify is applied.
        /// </summary>
        protected override string ToPropertyName(string name)
        {
            name = name.Replace("-", "_");
            if (Options.ResolvedSkipAlterDataCasing)
            {
                return name;
            }
            return CodeGeneratingComponentRenderer.Camelify(name);
        }

        /// <summary>
        /// Backing fields are camelified whatever the casing option is, and the leading underscore
        /// keeps them apart from the public property of the same key.
        /// </summary>
        protected string ToFieldName(string name)
        {
            name = name.Replace("-", "_");
            return "_" + CodeGeneratingComponentRenderer.Camelify(name);
        }

        /// <summary>
        /// Leaves the class brace and the constructor brace open, with the indent raised twice.
        /// EndData must undo both, and every AddDataItem call in between writes into this
        /// constructor body.
        /// </summary>
        protected override void StartData(CodeGenerationLibraryItemContentLocation location
            , string refName, string[] propertyNames
            , CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes
            , CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
        {
            base.StartData(location, refName, propertyNames, propertyTypes, typeWriter, importsWriter);

            // GetItemTypes receives both the element and the list class names and may return
            // several shapes. Each shape is written as its own class ahead of the list class.
            CodeGeneratingComponentRendererDataEmitterItemType[] itemTypes = GetItemTypes(
                ToTypeName(refName, true), ToTypeName(refName, false), propertyNames, propertyTypes);
            foreach (var itemType in itemTypes)
            {
                EmitItemType(itemType, typeWriter, importsWriter);
            }
            typeWriter.WriteLine("");
            typeWriter.WriteLine("public class " + ToTypeName(refName, false));
            typeWriter.IncreaseIndent();
            // The supertype goes on its own indented line under the class header.
            typeWriter.WriteLine(": ArrayList<" + ToTypeName(refName, true) + ">");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("{");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("public constructor() {");
            typeWriter.IncreaseIndent();
        }

        /// <summary>
        /// Emits one view-model property for a data set. The kind of getter depends on where the
        /// data lives and whether the library item is async.
        /// </summary>
        protected override void EmitVMArrayProperty(string key, CodeGenerationLibraryItemContentLocation location,
            CodeGenerationLibraryItemContent libraryItem)
        {
            base.EmitVMArrayProperty(key, location, libraryItem);

            // CDNSkipHydrate data is never held in a field. Every read calls RemoteJSON.LoadFrom
            // on CDNBasePath + list type name + ".json"; for example, a base of "data/" and the
            // type Sales give "data/Sales.json". The early return skips the cached form below.
            if (location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate)
            {
                string url = Options.CDNBasePath + ToTypeName(key, isItem: false) + ".json";
                VmPropsWriter.WriteLine("public RemoteJSON " + ToPropertyName(key));
                VmPropsWriter.WriteLine("{");
                VmPropsWriter.IncreaseIndent();
                VmPropsWriter.WriteLine("get");
                VmPropsWriter.WriteLine("{");
                VmPropsWriter.IncreaseIndent();
                VmPropsWriter.WriteLine("return RemoteJSON.LoadFrom(\"" + url + "\");");
                VmPropsWriter.DecreaseIndent();
                VmPropsWriter.WriteLine("}");
                VmPropsWriter.DecreaseIndent();
                VmPropsWriter.WriteLine("}");
                VmPropsWriter.WriteLine("");
                return;
            }

            // By default the getter builds the list class, whose constructor holds the items that
            // AddDataItem wrote inline.
            string getter = ToFieldName(key) + " = new " + ToTypeName(key, isItem: false) + "(); ";
            string changeRequestStr = "";
            // Blazor output calls StateHasChanged(). Other platforms raise OnPropertyChanged with
            // the property's name.
            if (Result.Platform == CodeGenerationTargetPlatforms.Blazor)
            {
                changeRequestStr = " StateHasChanged();";
            }
            else
            {
                changeRequestStr = " OnPropertyChanged(\"" + ToPropertyName(key) + "\");";
            }
            if (libraryItem != null)
            {
                // For CDN data or an async item, the getter starts the list type's Fetch() and
                // assigns the field in the continuation before sending the change notification.
                // The first read therefore returns the field while it is still null.
                if (location == CodeGenerationLibraryItemContentLocation.CDN || libraryItem.IsAsync)
                {
                    getter = ToTypeName(key, isItem: false) + ".Fetch().ContinueWith((t) => {" + ToFieldName(key) +
                        " = t.Result; " + changeRequestStr + " });";
                }
            }
            // The field starts as null, and the getter fills it on the first read and returns the
            // stored instance afterwards.
            VmPropsWriter.WriteLine("private " + ToTypeName(key, isItem: false) + " " + ToFieldName(key) + " = null;");
            VmPropsWriter.WriteLine("public " + ToTypeName(key, isItem: false) + " " + ToPropertyName(key));
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("get");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("if (" + ToFieldName(key) + " == null)");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine(getter);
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
        /// Emits a read-only property whose backing field is set from the JSON value's own literal.
        /// The field's type comes from the value's runtime JSON type, through
        /// GetPrimitivePropertyType.
        /// </summary>
        protected override void EmitVMPrimitiveProperty(string key, JsonDictionaryValue val)
        {
            base.EmitVMPrimitiveProperty(key, val);
            VmPropsWriter.WriteLine("private var " + ToFieldName(key) + ": " + GetPrimitivePropertyType(val.Type) + " = "  + GetPrimitivePropertyValueString(val) + ";");
            VmPropsWriter.WriteLine("public var " + ToPropertyName(key) + ": " + GetPrimitivePropertyType(val.Type) + " {");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("get () {");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("return " + ToFieldName(key) + ";");
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("");
        }

        /// <summary>
        /// Emits a lazily filled property for a single nested object. The appended "Item" gives the
        /// same class name as ToTypeName(key, true), which is the name WriteItem uses for the
        /// object literal.
        /// </summary>
        protected override void EmitVMSubObjectProperty(string key, string[] propertyNames,
            CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryObject itemObj)
        {
            base.EmitVMSubObjectProperty(key, propertyNames, propertyTypes, itemObj);

            VmPropsWriter.WriteLine("private var " + ToFieldName(key) + ": " + ToTypeName(key, isItem:false)+"Item" +  "  = null;");
            VmPropsWriter.WriteLine("public var " + ToPropertyName(key) + ": " + ToTypeName(key, isItem:false)+"Item");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("get () {");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("if (" + ToFieldName(key) + " == null)");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine(ToFieldName(key) + " = ");
            // WriteItem starts its Type().apply { block on a new line after the "field =" text and
            // ends with an unterminated "}".
            WriteItem(ToTypeName(key, true), propertyNames, propertyTypes, itemObj, VmPropsWriter);
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("return " + ToFieldName(key) + ";");
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");

            // Undoes the indent raised for the accessor under the property header.
            VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("");
        }

        protected override string Extension
        {
            get
            {
                return ".kt";
            }
        }

        /// <summary>
        /// PropertyNames and PropertyTypes are parallel arrays indexed together. Each property
        /// becomes a private var with a default value plus a public var whose get and set go
        /// through it.
        /// </summary>
        protected override void EmitItemType(CodeGeneratingComponentRendererDataEmitterItemType itemType,
            CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
        {
            typeWriter.WriteLine("public class " + itemType.Name + "{");
            typeWriter.IncreaseIndent();
            for (int i = 0; i < itemType.PropertyNames.Length; i++)
            {
                var name = itemType.PropertyNames[i];
                var type = itemType.PropertyTypes[i];

                typeWriter.WriteLine("private var " + ToFieldName(name) + ": " +  GetPropertyType(itemType, name, type) + " = " 
                    + GetDefaultValue(itemType, name, type) + ";");
                typeWriter.WriteLine("public var " + ToPropertyName(name) + ": " + GetPropertyType(itemType, name, type));
                typeWriter.IncreaseIndent();
                typeWriter.WriteLine("get() { return " + ToFieldName(name) + "; }");
                typeWriter.WriteLine("set(v) { " + ToFieldName(name) + " = v; }");
                typeWriter.DecreaseIndent();
            }
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
        }

        /// <summary>
        /// Only Boolean and Double get non-null defaults, false and 0.0, matching the non-nullable
        /// types from GetPropertyType. Every other kind defaults to null, and GetPropertyType gives
        /// those kinds nullable types.
        /// </summary>
        private string GetDefaultValue(CodeGeneratingComponentRendererDataEmitterItemType itemType, string name,
            CodeGeneratingComponentRendererDataEmitterPropertyType type)
        {
            if (type.IsArray)
            {
                return "null";
            }
            else if (type.IsSubObject)
            {
                return "null";
            }
            else
            {
                switch (type.JsonType)
                {
                    case JsonDictionaryValueType.BooleanValue:
                        return "false";
                    case JsonDictionaryValueType.NumberValue:
                        return "0.0";
                    case JsonDictionaryValueType.StringValue:
                        return "null";
                    case JsonDictionaryValueType.NullValue:
                        return "null";
                    default:
                        return "null";
                }
            }
        }

        /// <summary>
        /// Uses the same scalar mapping as the last branch of GetPropertyType: Boolean and Double
        /// are non-nullable, strings are String?, and anything else is Any?.
        /// </summary>
        private string GetPrimitivePropertyType(JsonDictionaryValueType type)
        {
            switch (type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return "Boolean";
                case JsonDictionaryValueType.NumberValue:
                    return "Double";
                case JsonDictionaryValueType.StringValue:
                    return "String?";
                case JsonDictionaryValueType.NullValue:
                    return "Any?";
                default:
                    return "Any?";
            }
        }

        protected override bool RequiresDataTypesForCDN
        {
            get { return true; }
        }

        /// <summary>
        /// Nested class names are built as the owning item class name + "_" + the Pascalified
        /// property name. Arrays add "Item" and become a nullable List of nullable elements. For
        /// example, item class SalesItem with array property "regions" gives
        /// List&lt;SalesItem_RegionsItem?&gt;?, given that Pascalify returns Regions. WriteItem
        /// builds the same names, so the two must change together.
        /// </summary>
        private string GetPropertyType(CodeGeneratingComponentRendererDataEmitterItemType itemType, string name,
            CodeGeneratingComponentRendererDataEmitterPropertyType type)
        {
            if (type.IsArray)
            {
                return "List<" + itemType.Name + "_" + CodeGeneratingComponentRenderer.Pascalify(ToPropertyName(name)) + "Item?>?";
            }
            else if (type.IsSubObject)
            {
                return itemType.Name + "_" + CodeGeneratingComponentRenderer.Pascalify(ToPropertyName(name)) + "?";
            }
            else
            {
                switch (type.JsonType)
                {
                    case JsonDictionaryValueType.BooleanValue:
                        return "Boolean";
                    case JsonDictionaryValueType.NumberValue:
                        return "Double";
                    case JsonDictionaryValueType.StringValue:
                        return "String?";
                    case JsonDictionaryValueType.NullValue:
                        return "Any?";
                    default:
                        return "Any?";
                }
            }
        }

        /// <summary>
        /// Each DecreaseIndent undoes one of StartData's two increases. "};" closes the constructor
        /// and "}" closes the class.
        /// </summary>
        protected override void EndData(CodeGenerationLibraryItemContentLocation location,
            string refName, string[] propertyNames,
            CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes,
            CodeGeneratingCodeWriter typeWriter)
        {
            base.EndData(location, refName, propertyNames, propertyTypes, typeWriter);

            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("};");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
        }

        /// <summary>
        /// CDN-located data is loaded at runtime, so no item is written for it. Other locations get
        /// one this.add(...) statement per item inside the open constructor.
        /// </summary>
        protected override void AddDataItem(CodeGenerationLibraryItemContentLocation location,
            string refName, string[] propertyNames,
            CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes,
            JsonDictionaryItem item, int i, CodeGeneratingCodeWriter typeWriter)
        {
            base.AddDataItem(location, refName, propertyNames, propertyTypes, item, i, typeWriter);
            if (location == CodeGenerationLibraryItemContentLocation.CDN || location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate)
            {
                return;
            }
            typeWriter.Write("this.add(");
            WriteItem(ToTypeName(refName, isItem: true),
                propertyNames, propertyTypes,
                item, typeWriter);
            typeWriter.WriteLine(");");
        }

        /// <summary>
        /// Writes a JSON item as a Kotlin expression. Null becomes "null". An array becomes
        /// mutableListOf&lt;T&gt;().apply { add(...) ... }, where T is the typeName passed in. An
        /// object becomes T().apply { prop = value ... }. Any other item kind writes nothing.
        /// </summary>
        private void WriteItem(string typeName,
            string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes,
            JsonDictionaryItem item, CodeGeneratingCodeWriter typeWriter)
        {
            if (item == null)
            {
                typeWriter.Write("null");
                return;
            }

            if (item is JsonDictionaryArray)
            {
                JsonDictionaryArray itemArr = (JsonDictionaryArray)item;
                typeWriter.WriteLine("mutableListOf<"+typeName+">().apply {");
                typeWriter.IncreaseIndent();
                if (itemArr.Items != null && itemArr.Items.Length > 0)
                {
                    for (int i = 0; i < itemArr.Items.Length; i++)
                    {
                        // The separator comes before each element after the first, so the last
                        // add(...) is not followed by ";".
                        if (i > 0)
                        {
                            typeWriter.WriteLine(";");
                        }
                        typeWriter.Write("add(");
                        WriteItem(typeName, propertyNames, propertyTypes, itemArr.Items[i], typeWriter);
                        typeWriter.Write(")");
                    }
                }
                typeWriter.DecreaseIndent();
                typeWriter.WriteLine("}");
            }
            else if (item is JsonDictionaryObject)
            {
                JsonDictionaryObject itemObj = (JsonDictionaryObject)item;
                typeWriter.WriteLine(typeName + "().apply {");
                typeWriter.IncreaseIndent();
                // Properties follow the schema order in propertyNames, not the JSON order. Keys
                // missing from the object are skipped and keep the class defaults. Because i
                // counts schema positions, any present property after the first position is
                // preceded by ";", even when earlier properties were absent.
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    string name = propertyNames[i];
                    var type = propertyTypes[i];
                    if (itemObj.ContainsKey(name))
                    {
                            if (i > 0)
                            {
                            typeWriter.WriteLine(";");
                            }
                            typeWriter.Write(ToPropertyName(name) + " = ");

                            if (type.IsArray)
                            {
                                // Array elements use the nested name with the Item suffix, and a
                                // sub-object uses it without one, as GetPropertyType does. The
                                // recursion switches to the nested property names and types.
                                string typeName2 = typeName + "_" + CodeGeneratingComponentRenderer.Pascalify(ToPropertyName(name)) + "Item";
                                WriteItem(typeName2, type.SubObjectPropertyNames, type.SubObjectPropertyTypes, (JsonDictionaryItem)itemObj[name], typeWriter);
                            }
                            else if (type.IsSubObject)
                            {
                                string typeName2 = typeName + "_" + CodeGeneratingComponentRenderer.Pascalify(ToPropertyName(name)) + "";
                                WriteItem(typeName2, type.SubObjectPropertyNames, type.SubObjectPropertyTypes, (JsonDictionaryItem)itemObj[name], typeWriter);
                            }
                            else
                            {
                                // A value whose type differs from the schema type makes the cast
                                // in GetPropertyValueString throw. It is rethrown with the class,
                                // property, value and both type names. For example, an expected
                                // BooleanValue is reported as "Boolean" once "Value" is stripped,
                                // next to the .NET type name of the actual value.
                                try
                                {
                                    JsonDictionaryValue val = (JsonDictionaryValue)itemObj[name];
                                    typeWriter.Write(GetPropertyValueString(type, val));
                                }
                                catch (Exception e)
                                {
                                    JsonDictionaryValue val = (JsonDictionaryValue)itemObj[name];
                                    string expectedValueType = type.JsonType.ToString().Replace("Value", "");
                                    string actualValueType = val.Value.GetType().Name;
                                    string propString = "'" + name + "' property (" + val.Value + ") is '" + actualValueType + "' instead of '" + expectedValueType + "' type.";
                                    throw new Exception("Failed on creating '" + typeName + "' because " + propString + "\n" + e.Message);
                                }
                            }
                    }
                }
                // The line break ends the last assignment. The closing brace uses Write, so the
                // caller can append ")" or ";" on the same line.
                typeWriter.WriteLine("");
                typeWriter.DecreaseIndent();
                typeWriter.Write("}");
            }
        }

        /// <summary>
        /// The literal is chosen by the schema's type, not by the value's own type, so a mismatched
        /// value fails in the cast.
        /// </summary>
        protected override string GetPropertyValueString(CodeGeneratingComponentRendererDataEmitterPropertyType type, JsonDictionaryValue jsonVal)
        {
            JsonDictionaryValueType typeCode = type.JsonType;
            switch (typeCode)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return !((bool)jsonVal.Value) ? "false" : "true";
                case JsonDictionaryValueType.NumberValue:
                    // A missing number becomes Double.NaN, because number properties are
                    // non-nullable Double.
                    if (jsonVal == null || jsonVal.Value == null)
                    {
                        return "Double.NaN";
                    }
                    // The invariant culture keeps "." as the decimal separator. Whole numbers get
                    // ".0" so Kotlin reads a Double: 3 becomes "3" and then "3.0". 2.5 stays as it
                    // is, and a value printed with an exponent such as "1E+20" also stays as it
                    // is.
                    string num = ((double)jsonVal.Value).ToString(CultureInfo.InvariantCulture);
                    if (!num.Contains(".") && !num.Contains("E") && !num.Contains("e"))
                    {
                        num += ".0";
                    }
                    return num;
                // For example, a$b becomes """a${'$'}b""". A null string becomes null, which the
                // String? type accepts.
                case JsonDictionaryValueType.StringValue:
                    // Strings go into raw triple-quoted literals; "$" and runs of three quotes are
                    // written as template expressions so they stay literal text.
                    return jsonVal.Value == null? "null" : "\"\"\"" + ((string)jsonVal.Value).Replace("$", "${'$'}").Replace("\"\"\"", "\"\"${'\"'}") + "\"\"\"";
                case JsonDictionaryValueType.NullValue:
                    return "null";
            }
            // Any other type gives an empty literal.
            return "";
        }

        /// <summary>
        /// View-model primitives have no schema, so the value's own JSON type picks the literal,
        /// and the result matches the type from GetPrimitivePropertyType.
        /// </summary>
        protected string GetPrimitivePropertyValueString(JsonDictionaryValue jsonVal)
        {
            switch (jsonVal.Type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return !((bool)jsonVal.Value) ? "false" : "true";
                case JsonDictionaryValueType.NumberValue:
                    // As in GetPropertyValueString, whole numbers get ".0" so Kotlin reads them as Double.
                    string num = ((double)jsonVal.Value).ToString(CultureInfo.InvariantCulture);
                    if (!num.Contains(".") && !num.Contains("E") && !num.Contains("e"))
                    {
                        num += ".0";
                    }
                    return num;
                case JsonDictionaryValueType.StringValue:
                    return "\"\"\"" + ((string)jsonVal.Value).Replace("$", "${'$'}").Replace("\"\"\"", "\"\"${'\"'}") + "\"\"\"";
                case JsonDictionaryValueType.NullValue:
                    return "null";
            }
            return "";
        }
    }
}
