/*
 * Generates TypeScript data classes and view-model properties from JSON sample data. The base
 * emitter drives the sequence. StartData opens an exported class that extends Array of an item
 * class. AddDataItem writes one constructed item per data row into that class's default array.
 * EndData closes the constructor and the class, so the three must run in that order on the same
 * writer with matching indent depth. The recursive WriteItem writes nested objects and arrays, and
 * view-model getters go to VmPropsWriter with a lazy fill chosen by where the data lives.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    internal class TSCodeGeneratingComponentRendererDataEmitter : CodeGeneratingComponentRendererDataEmitter
    {
        Dictionary<CodeGeneratingCodeWriter, int> _importsCount = new Dictionary<CodeGeneratingCodeWriter, int>();

        public TSCodeGeneratingComponentRendererDataEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            :base(options, result)
        {

        }

        /// <summary>
        /// Pascal-cases the key and then turns hyphens into underscores so the result can be used
        /// as an identifier. isItem appends "Item": a name that Pascalify returns as "Sales-Data"
        /// ends as "Sales_Data", or "Sales_DataItem" for the item class.
        /// </summary>
        protected override string ToTypeName([System.Runtime.CompilerServices.MutableParameterAttribute] string name, bool isItem = false)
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
        /// Replaces hyphens before any casing change. The casing option only decides whether
        /// Camelify runs. EmitItemType and WriteItem both name members through this method, so
        /// declared class members and object-literal keys stay in step.
        /// </summary>
        protected override string ToPropertyName([System.Runtime.CompilerServices.MutableParameterAttribute] string name)
        {
            name = name.Replace("-", "_");

            if (Options.ResolvedSkipAlterDataCasing)
            {
                return name;
            }

            return CodeGeneratingComponentRenderer.Camelify(name);
        }

        /// <summary>
        /// Unlike ToPropertyName, this always camel-cases, whatever the casing option, and prefixes
        /// an underscore. The result names the private backing field behind each generated getter.
        /// </summary>
        protected string ToFieldName([System.Runtime.CompilerServices.MutableParameterAttribute] string name)
        {
            name = name.Replace("-", "_");
            return "_" + CodeGeneratingComponentRenderer.Camelify(name);
        }

        protected override string Extension
        {
            get
            {
                return ".ts";
            }
        }

        /// <summary>
        /// After the base call, this writes the item classes, adds an import of the collection
        /// class, and then opens the class, its constructor and an else branch. It leaves a "const
        /// newItems = [" literal open. Indent is raised four times here and lowered four times in
        /// EndData, so the pair must stay balanced.
        /// </summary>
        protected override void StartData(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
        {
            base.StartData(location, refName, propertyNames, propertyTypes, typeWriter, importsWriter);

            // Item classes are written to typeWriter ahead of the collection class that refers to
            // them.
            foreach (var itemType in GetItemTypes(ToTypeName(refName, true), ToTypeName(refName, false), propertyNames, propertyTypes))
            {
                this.EmitItemType(itemType, typeWriter, importsWriter);
            }

            // Adds an import of the collection class, under its own type name, from "./" plus that
            // name to whichever import manager was passed in.
            if (importsWriter == this.VmImportsWriter)
            {
                importsWriter.AddPackageImport("./" + ToTypeName(refName, false), ToTypeName(refName, false));
            }
            else
            {
                importsWriter.AddPackageImport("./" + ToTypeName(refName, false), ToTypeName(refName, false));
            }

            // For a type name "Sales" this writes "export class Sales extends Array<SalesItem> {".
            typeWriter.WriteLine("export class " + ToTypeName(refName, false) +" extends Array<" + ToTypeName(refName, true) + "> {");
            typeWriter.IncreaseIndent();
            // The generated constructor spreads a passed array into super. A number, including the
            // default -1, falls to the else branch that builds the fixed literal list.
            typeWriter.WriteLine("public constructor(items: Array<" + ToTypeName(refName, true) + "> | number = -1) {");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("if (Array.isArray(items)) {");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("super(...items);");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("} else {");
            typeWriter.IncreaseIndent();
            // The literal is left open: AddDataItem appends the entries, and EndData writes the
            // closing bracket and the super call.
            typeWriter.WriteLine("const newItems = [");
            typeWriter.IncreaseIndent();
        }

        /// <summary>
        /// Writes a private backing field, an optional fetching flag and a getter that fills the
        /// field lazily. An async library item calls the generated type's static fetch(). The CDN
        /// locations fetch JSON from a URL, Code constructs the collection, and JsonFile returns
        /// its initializer unchanged.
        /// </summary>
        protected override void EmitVMArrayProperty(string key, CodeGenerationLibraryItemContentLocation location, CodeGenerationLibraryItemContent libraryItem)
        {
            base.EmitVMArrayProperty(key, location, libraryItem);

            // With CDNBasePath "data/" and a type name "Sales", the URL is "data/Sales.json".
            string cdnPath = Options.CDNBasePath + ToTypeName(key, false) +".json";
            // Stays empty for any other platform, so the fetched value is stored with no re-render
            // call. The Angular text relies on the host class having a _detector member.
            string state_update = "";

            if (Result.Platform == CodeGenerationTargetPlatforms.React)
            {
                state_update = "this.setState({}); ";
            }
            if (Result.Platform == CodeGenerationTargetPlatforms.WebComponents)
            {
                state_update= "if ((this as any)._bind) { (this as any)._bind(); } ";
            }
            if (Result.Platform == CodeGenerationTargetPlatforms.Angular)
            {
                state_update = "this._detector.markForCheck(); ";
            }


            string typeName = ToTypeName(key, false);
            // A null start is what lets the getter's null check trigger the first fill.
            string fieldInitialization = "null";
            string fetchingFlag = ToFieldName(key) + "_isFetching";

            // The CDN locations hold raw parsed JSON, so the field is typed any[]. JsonFile is
            // typed the same but starts as the bare identifier of the type name. Code keeps the
            // generated collection type.
            switch (location)
            {
                case CodeGenerationLibraryItemContentLocation.CDN:
                case CodeGenerationLibraryItemContentLocation.CDNSkipHydrate:
                    typeName = "any[]";
                    break;
                case CodeGenerationLibraryItemContentLocation.JsonFile:
                    typeName = "any[]";
                    fieldInitialization = ToTypeName(key, false);
                    break;
                case CodeGenerationLibraryItemContentLocation.Code:
                    break;
            }

            this.VmPropsWriter.WriteLine("private " + ToFieldName(key) + ": " + typeName + " = " + fieldInitialization + ";");
            // Each fetched property writes its own fetching flag field, named from its backing
            // field, so several such properties can share one view model.
            if(location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate || location == CodeGenerationLibraryItemContentLocation.CDN
                || (libraryItem != null && libraryItem.IsAsync))
            {
                this.VmPropsWriter.WriteLine("private " + fetchingFlag + ": boolean = false;");
            }

            // The getter name comes from Camelify(key) directly, not from ToPropertyName. The
            // casing option therefore does not affect it.
            this.VmPropsWriter.WriteLine("public get " + CodeGeneratingComponentRenderer.Camelify(key) + "(): " + typeName + " {");
            this.VmPropsWriter.IncreaseIndent();
            // This check comes before the location test. An async library item at a CDN location
            // uses the type's fetch() rather than the CDN URL.
            if(libraryItem != null && libraryItem.IsAsync)
            {
                // The fetching flag stops repeated getter calls from starting a second fetch
                // while the first is still running; until it finishes the getter returns null.
                this.VmPropsWriter.WriteLine("if (this." + ToFieldName(key) + " == null && !this." + fetchingFlag + ")");
                this.VmPropsWriter.WriteLine("{");
                this.VmPropsWriter.IncreaseIndent();
                this.VmPropsWriter.WriteLine("this." + fetchingFlag + " = true;");
                // The async function is started but not awaited, so this getter call still returns
                // null. The flag stays true afterwards, so each instance starts at most one fetch.
                this.VmPropsWriter.WriteLine("( async () => { this." + ToFieldName(key) + " = await (await " + ToTypeName(key, false) + ".fetch()); " + state_update + " })();");
                this.VmPropsWriter.DecreaseIndent();
                this.VmPropsWriter.WriteLine("}");
            }
            else
            {
                // The fetched response body is parsed as JSON and stored as is. If state_update is
                // empty, only indentation is written on its line.
                if (location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate || location == CodeGenerationLibraryItemContentLocation.CDN)
                {
                    this.VmPropsWriter.WriteLine("if (this." + ToFieldName(key) + " == null && !this." + fetchingFlag + ")");
                    this.VmPropsWriter.WriteLine("{");
                    this.VmPropsWriter.IncreaseIndent();
                    this.VmPropsWriter.WriteLine("this." + fetchingFlag + " = true;");
                    this.VmPropsWriter.WriteLine("( async () => {");
                    this.VmPropsWriter.WriteLine("    const url = '" + cdnPath + "';");
                    this.VmPropsWriter.WriteLine("    this." + ToFieldName(key) + " = await (await fetch(url)).json();");
                    this.VmPropsWriter.WriteLine("    " + state_update);
                    this.VmPropsWriter.WriteLine("})();");
                    this.VmPropsWriter.DecreaseIndent();
                    this.VmPropsWriter.WriteLine("}");
                }
                // Constructing with no arguments hits the constructor's default -1, so the
                // collection is filled from the literal rows written between StartData and
                // EndData.
                if (location == CodeGenerationLibraryItemContentLocation.Code)
                {
                    VmPropsWriter.WriteLine("if (this." + ToFieldName(key) + " == null)");
                    VmPropsWriter.WriteLine("{");
                    VmPropsWriter.IncreaseIndent();
                    VmPropsWriter.WriteLine("this." + ToFieldName(key) + " = new " + ToTypeName(key, false) + "();");
                    VmPropsWriter.DecreaseIndent();
                    this.VmPropsWriter.WriteLine("}");
                }
            }
            
            // For JsonFile no fill branch was written, so the getter just returns the initial
            // value.
            this.VmPropsWriter.WriteLine("return this." + ToFieldName(key) + ";");
            this.VmPropsWriter.DecreaseIndent();
            this.VmPropsWriter.WriteLine("}");

            this.VmPropsWriter.WriteLine("");
        }

        /// <summary>
        /// Writes a read-only getter over a field that starts with the literal value. For key
        /// "title" holding a string, this gives a private _title: string field set to a template
        /// literal.
        /// </summary>
        protected override void EmitVMPrimitiveProperty(string key, JsonDictionaryValue val)
        {
            base.EmitVMPrimitiveProperty(key, val);
            
            this.VmPropsWriter.WriteLine("private " + ToFieldName(key) + ": " + GetPrimitivePropertyType(val.Type) + " = " + GetPrimitivePropertyValueString(val) + ";");
            this.VmPropsWriter.WriteLine("public get " + CodeGeneratingComponentRenderer.Camelify(key) + "(): " + GetPrimitivePropertyType(val.Type) + " {");
            this.VmPropsWriter.IncreaseIndent();
            this.VmPropsWriter.WriteLine("return this." + ToFieldName(key) + ";");
            this.VmPropsWriter.DecreaseIndent();
            this.VmPropsWriter.WriteLine("}");

            this.VmPropsWriter.WriteLine("");
        }

        /// <summary>
        /// The field starts as null, and the first read builds the object through WriteItem. The
        /// declared type ToTypeName(key, false) + "Item" is the same string as ToTypeName(key,
        /// true) used for construction.
        /// </summary>
        protected override void EmitVMSubObjectProperty(string key, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryObject itemObj)
        {
            base.EmitVMSubObjectProperty(key, propertyNames, propertyTypes, itemObj);
            VmPropsWriter.WriteLine("private " + ToFieldName(key) + ": " + ToTypeName(key, false) + "Item = null;");
            VmPropsWriter.WriteLine("public get " + CodeGeneratingComponentRenderer.Camelify(key) + "(): " + ToTypeName(key, false) + "Item {");
            VmPropsWriter.IncreaseIndent();
            VmPropsWriter.WriteLine("if (this." + ToFieldName(key) + " == null)");
            VmPropsWriter.WriteLine("{");
            VmPropsWriter.IncreaseIndent();
            // Only the assignment target is written here. WriteItem follows with the constructor
            // expression.
            VmPropsWriter.WriteLine("this." + ToFieldName(key) + " = ");
            WriteItem(ToTypeName(key, true), propertyNames, propertyTypes, itemObj, VmPropsWriter);
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("return this." + ToFieldName(key) + ";");
            this.VmPropsWriter.DecreaseIndent();
            VmPropsWriter.WriteLine("}");
            VmPropsWriter.WriteLine("");
        }

        /// <summary>
        /// Imports the name key from the module "./" plus key.
        /// </summary>
        protected override void AddImportsForRawFile(string key, CodeGeneratingImportManager newFileImportsWriter)
        {
            newFileImportsWriter.AddPackageImport("./" + key, key);
        }

        /// <summary>
        /// Binds the default export of "./" plus file to the local name key.
        /// </summary>
        protected override void AddImportsForRawJsonFile(string key, string file, CodeGeneratingImportManager newFileImportsWriter)
        {
            newFileImportsWriter.AddDefaultImport("./" + file, key);
        }

        /// <summary>
        /// Merge returns the combined manager, which replaces the view-model library imports, so
        /// imports from each new file add up across calls.
        /// </summary>
        protected override void CollectNewFileImports(string key, CodeGeneratingImportManager newFileImportsWriter)
        {
            VmLibraryImportsWriter = CodeGeneratingImportManager.Merge(VmLibraryImportsWriter, newFileImportsWriter);
        }

        /// <summary>
        /// The generated constructor takes a Partial and copies it with Object.assign, so any
        /// subset of members may be passed. WriteItem relies on this when a JSON object lacks some
        /// keys. Members are declared without initializers.
        /// </summary>
        protected override void EmitItemType(CodeGeneratingComponentRendererDataEmitterItemType itemType, CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
        {
            if (importsWriter == this.VmImportsWriter)
            {
                importsWriter.AddPackageImport("./" + itemType.DataName, itemType.Name);
            }
            else
            {
                importsWriter.AddPackageImport("./" + itemType.DataName, itemType.Name);
            }

            typeWriter.WriteLine("export class " + itemType.Name + " {");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("public constructor(init: Partial<" + itemType.Name +">) {");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("Object.assign(this, init);");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
            typeWriter.WriteLine("");

            // PropertyNames and PropertyTypes are parallel arrays read by the same index.
            for (var i = 0; i < itemType.PropertyNames.Length; i++)
            {
                string s = itemType.PropertyNames[i];
                CodeGeneratingComponentRendererDataEmitterPropertyType t = itemType.PropertyTypes[i];
                typeWriter.WriteLine("public " + ToPropertyName(s) + ": " + GetPropertyType(itemType, s, t) + ";");
            }

            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("");
            typeWriter.WriteLine("}");
        }

        /// <summary>
        /// Null values and any type not listed map to "any".
        /// </summary>
        string GetPrimitivePropertyType(JsonDictionaryValueType type)
        {
            switch (type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return "boolean";
                case JsonDictionaryValueType.NumberValue:
                    return "number";
                case JsonDictionaryValueType.StringValue:
                    return "string";
                case JsonDictionaryValueType.NullValue:
                    return "any"; 
            }
            return "any";
        }

        /// <summary>
        /// Nested type names are the parent item name, an underscore and the Pascal-cased property
        /// name, and arrays add "Item[]". If Pascalify gives "Regions" for "regions", an array
        /// property of "SalesItem" is typed "SalesItem_RegionsItem[]". These names have to match
        /// the ones WriteItem builds for construction.
        /// </summary>
        string GetPropertyType(CodeGeneratingComponentRendererDataEmitterItemType itemType, string name, CodeGeneratingComponentRendererDataEmitterPropertyType type)
        {
            if (type.IsArray)
            {
                return itemType.Name + "_" + CodeGeneratingComponentRenderer.Pascalify(ToPropertyName(name)) + "Item[]";
            }
            else if (type.IsSubObject)
            {
                return itemType.Name + "_" + TypeDescriptionContext.ToPascal(ToPropertyName(name));
            }
            else
            {
                switch (type.JsonType)
                {
                    case JsonDictionaryValueType.BooleanValue:
                        return "boolean";
                    case JsonDictionaryValueType.NumberValue:
                        return "number";
                    case JsonDictionaryValueType.StringValue:
                        return "string";
                    case JsonDictionaryValueType.NullValue:
                        return "any"; 
                }
            }
            
            return "any";
        }

        /// <summary>
        /// Closes the literal and then, with one DecreaseIndent each, the else branch, the
        /// constructor and the class, matching the four opened in StartData.
        /// </summary>
        protected override void EndData(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, CodeGeneratingCodeWriter typeWriter)
        {
            base.EndData(location, refName, propertyNames, propertyTypes, typeWriter);

            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("];");
            // slice(0) copies the literal array before it is spread into super.
            typeWriter.WriteLine("super(...newItems.slice(0));");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
        }

        /// <summary>
        /// Each row becomes one constructor expression followed by a comma. A trailing comma after
        /// the last entry is valid in an array literal.
        /// </summary>
        protected override void AddDataItem(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryItem item, int i, CodeGeneratingCodeWriter typeWriter)
        {
            base.AddDataItem(location, refName, propertyNames, propertyTypes, item, i, typeWriter);

            WriteItem(ToTypeName(refName, true), propertyNames, propertyTypes, item, typeWriter);
            typeWriter.WriteLine(",");
        }

        /// <summary>
        /// Writes one JSON item as a TypeScript expression. null gives "null", an array gives a
        /// bracketed list whose elements are written with the same type name and property lists,
        /// and an object gives "new typeName({ ... })". Any other item kind writes nothing.
        /// </summary>
        void WriteItem(string typeName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryItem item, CodeGeneratingCodeWriter typeWriter)
        {
            if (null == item)
            {
                typeWriter.Write("null");
                return;
            }
            if (item is JsonDictionaryArray)
            {
                JsonDictionaryArray arr = (JsonDictionaryArray)item;

                typeWriter.WriteLine("[");
                typeWriter.IncreaseIndent();

                // A null or empty Items array yields just the two brackets.
                if (arr.Items != null && arr.Items.Length > 0)
                {
                    for (var i = 0; i < arr.Items.Length; i++)
                    {
                        // Separators go before every element but the first, so there is none after
                        // the last.
                        if (i > 0)
                        {
                            typeWriter.WriteLine(",");
                        }

                        var arrItem = arr.Items[i];
                        WriteItem(typeName, propertyNames, propertyTypes, arrItem, typeWriter);
                    }
                }

                typeWriter.DecreaseIndent();
                typeWriter.WriteLine("]");
            }
            else if (item is JsonDictionaryObject)
            {
                JsonDictionaryObject obj = (JsonDictionaryObject)item;

                typeWriter.Write("new " + typeName + "(");
                typeWriter.Write("{ ");
                bool first = true;
                // The loop walks the schema's property names, not the object's keys. Keys absent
                // from propertyNames are dropped, and missing keys are simply left out of the
                // literal.
                for (var i = 0; i < propertyNames.Length; i++)
                {
                    string k = propertyNames[i];
                    CodeGeneratingComponentRendererDataEmitterPropertyType t = propertyTypes[i];

                    if (obj.ContainsKey(k))
                    {
                        // first keeps ", " out from in front of the first property written.
                        if (first == false)
                        {
                            typeWriter.Write(", ");
                        }
                        else
                        {
                            first = false;
                        }
                        typeWriter.Write(ToPropertyName(k) + ": ");
                        if (t.IsArray)
                        {
                            // With typeName "SalesItem" and a property "regions" that Pascalify
                            // returns as "Regions", elements are built as "SalesItem_RegionsItem".
                            string innerTypeName = typeName + "_" + CodeGeneratingComponentRenderer.Pascalify(ToPropertyName(k)) + "Item";

                            if (obj.ContainsKey(k))
                            {
                                WriteItem(innerTypeName, t.SubObjectPropertyNames, t.SubObjectPropertyTypes, obj[k], typeWriter);
                            }
                            else
                            {
                                typeWriter.Write("[]");
                            }
                        }
                        else if (t.IsSubObject)
                        {
                            string subtypeName = typeName + "_" + CodeGeneratingComponentRenderer.Pascalify(ToPropertyName(k));

                            WriteItem(subtypeName, t.SubObjectPropertyNames, t.SubObjectPropertyTypes, obj[k], typeWriter);
                        }
                        else
                        {
                            // This cast throws InvalidCastException if a property typed as a
                            // primitive holds an object or array.
                            var val = (JsonDictionaryValue)obj[k];
                            typeWriter.Write(GetPropertyValueString(t, val));
                        }
                    }
                }

                typeWriter.Write(" })");
            }
        }

        /// <summary>
        /// Formats a value by its schema type rather than its own. A null Value returns early, so
        /// the casts below never see null. A type not listed yields an empty string.
        /// </summary>
        protected override string GetPropertyValueString(CodeGeneratingComponentRendererDataEmitterPropertyType type, JsonDictionaryValue jsonVal)
        {
            if (jsonVal.Value == null)
            {
                return "null";
            }

            switch (type.JsonType)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return (bool)jsonVal.Value == false ? "false" : "true";
                case JsonDictionaryValueType.NumberValue:
                    // The number uses the invariant culture, so 1.5 is always written as 1.5.
                    return ((double)jsonVal.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case JsonDictionaryValueType.StringValue:
                    // Strings become template literals, so backslashes, backticks and dollar signs
                    // in the text are escaped.
                    return "`" + ((string)jsonVal.Value).Replace("\\", "\\\\").Replace("`", "\\`").Replace("$", "\\$") + "`";
                case JsonDictionaryValueType.NullValue:
                    return "null"; 
            }
            return "";
        }

        /// <summary>
        /// Formats a value as GetPropertyValueString does, but switches on the value's own Type,
        /// because a top-level primitive property has no schema type.
        /// </summary>
        protected string GetPrimitivePropertyValueString(JsonDictionaryValue jsonVal)
        {
            switch (jsonVal.Type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return (bool)jsonVal.Value == false ? "false" : "true";
                case JsonDictionaryValueType.NumberValue:
                    return ((double)jsonVal.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case JsonDictionaryValueType.StringValue:
                    return "`" + ((string)jsonVal.Value).Replace("\\", "\\\\").Replace("`", "\\`").Replace("$", "\\$") + "`";
                case JsonDictionaryValueType.NullValue:
                    return "null";
            }
            return "";
        }
    }
}
