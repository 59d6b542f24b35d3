/*
 * Generates Swift sample-data source text from JSON-described data, writing item classes,
 * collection classes and view-model properties through shared code writers. The base emitter
 * drives the order of calls. StartData emits the item types and then opens a collection class and
 * its parameterless init. AddDataItem appends one item into that open init, and EndData closes
 * both. Naming helpers keep every reference consistent: ToTypeName, ToPropertyName and ToFieldName
 * are used both where a type or member is declared and where it is used. Nested array and
 * sub-object types are named by joining the owner type name and the property name with an
 * underscore, in both GetPropertyType and WriteItem.
 */
using System;

namespace Synetors.Controls.Description
{
    internal class SwiftCodeGeneratingComponentRendererDataEmitter : CodeGeneratingComponentRendererDataEmitter
    {
        public SwiftCodeGeneratingComponentRendererDataEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            : base(options, result)
        {
        }        
        /// <summary>
        /// Ignores the key and folds each new file's imports into the single
        /// VmLibraryImportsWriter, so every import ends up in one merged set.
        /// </summary>
        protected override void CollectNewFileImports(string key, CodeGeneratingImportManager newFileImportsWriter)
        {
            VmLibraryImportsWriter = CodeGeneratingImportManager.Merge(VmLibraryImportsWriter, newFileImportsWriter);
        }
        protected override void EmitLibraryFileStart(CodeGeneratingCodeWriter newFileWriter)
        {
            // The Foundation import is written before the base class adds its own file-start
            // content, so it stays at the top of the file.
            newFileWriter.WriteLine("import Foundation;");
            base.EmitLibraryFileStart(newFileWriter);
        }
        /// <summary>
        /// Hyphens become underscores after Pascalify, and "Item" is appended last when isItem is
        /// set. For example, a name that Pascalifies to "Sales-data" becomes "Sales_dataItem".
        /// StartData relies on the pair with and without isItem to name the item type and its
        /// collection.
        /// </summary>
        protected override string ToTypeName(string name, bool isItem = false)
        {
            name = CodeGeneratingComponentRenderer.Pascalify(name);
            name = name.Replace("-", "_");
            if (isItem) {
                name += "Item";
            }
            return name;
        }
        /// <summary>
        /// When ResolvedSkipAlterDataCasing is set, the name keeps the source casing and only has
        /// hyphens replaced. Otherwise it is camel-cased.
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
        /// The leading underscore keeps the backing field name apart from the public property that
        /// ToPropertyName produces for the same key.
        /// </summary>
        protected string ToFieldName(string name)
        {
            name = name.Replace("-", "_");
            return "_" + CodeGeneratingComponentRenderer.Camelify(name);
        }

        protected override void StartData(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
		{
            base.StartData(location, refName, propertyNames, propertyTypes, typeWriter, importsWriter);
			// Item types are written before the collection class that names them as its element
			// type.
			foreach (var item in GetItemTypes(this.ToTypeName(refName, true), this.ToTypeName(refName, false), propertyNames, propertyTypes)) {
				this.EmitItemType(item, typeWriter, importsWriter);
			}

			typeWriter.WriteLine("");
            typeWriter.WriteLine("public class " + this.ToTypeName(refName, false));
            typeWriter.IncreaseIndent();
            // The collection holds optional items, which is why WriteItem can emit a null entry.
            typeWriter.WriteLine(": ArrayList<" + this.ToTypeName(refName, true) + "?>");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("{");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("public required init(arrayLiteral: ArrayLiteralElement...) {");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("super.init(array: arrayLiteral);");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
            // This init and the class body are left open on purpose. AddDataItem writes its add
            // calls inside them, and EndData closes both with two matching indent decreases.
            typeWriter.WriteLine("public init() {");
            typeWriter.IncreaseIndent();
            typeWriter.WriteLine("super.init()");
        }
        protected override void EmitVMArrayProperty(string key, CodeGenerationLibraryItemContentLocation location, CodeGenerationLibraryItemContent libraryItem)
        {
            base.EmitVMArrayProperty(key, location, libraryItem);
            if (location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate)
            {
                string url = Options.CDNBasePath + this.ToTypeName(key) + ".json";
                this.VmPropsWriter.WriteLine("public RemoteJSON " + this.ToPropertyName(key));
                this.VmPropsWriter.WriteLine("{");
                this.VmPropsWriter.IncreaseIndent();
                this.VmPropsWriter.WriteLine("get");
                this.VmPropsWriter.WriteLine("{");
                this.VmPropsWriter.IncreaseIndent();
                this.VmPropsWriter.WriteLine("return RemoteJSON.LoadFrom(\"" + url + "\");");
                this.VmPropsWriter.DecreaseIndent();
                this.VmPropsWriter.WriteLine("}");
                this.VmPropsWriter.DecreaseIndent();
                this.VmPropsWriter.WriteLine("}");
                this.VmPropsWriter.WriteLine("");
            }
            else
            {
                // By default the lazy getter builds an empty collection on first access.
                string call = ToFieldName(key) + " = " + this.ToTypeName(key, false) + "(); ";
                string changeNotification = "";
                // Blazor targets refresh with StateHasChanged; others raise a change for the
                // property name, which is what the notification string carries.
                if (this.Result.Platform == CodeGenerationTargetPlatforms.Blazor)
                {
                    changeNotification = " StateHasChanged();";
                }
                else
                {
                    changeNotification = " OnPropertyChanged(\"" + this.ToPropertyName(key) + "\");";
                }
				if (libraryItem != null) {
					// CDN-hosted or async library items replace that with a Fetch whose
					// continuation stores the result and then raises the change notification
					// chosen above.
					if (location == CodeGenerationLibraryItemContentLocation.CDN || libraryItem.IsAsync) {
						call = this.ToTypeName(key, false) + ".Fetch().ContinueWith((t) => {" + ToFieldName(key) + " = t.Result; " 
							+ changeNotification + " });";
					}
				}
				// The field starts out null, so the getter's null check runs the call once and
				// later reads return the stored value.
				this.VmPropsWriter.WriteLine("private " + this.ToTypeName(key, false) + " " + ToFieldName(key) + " = null;");
				this.VmPropsWriter.WriteLine("public " + this.ToTypeName(key, false) + " " + this.ToPropertyName(key));
                this.VmPropsWriter.WriteLine("{");
                this.VmPropsWriter.IncreaseIndent();
                this.VmPropsWriter.WriteLine("get");
                this.VmPropsWriter.WriteLine("{");
                this.VmPropsWriter.IncreaseIndent();
                this.VmPropsWriter.WriteLine("if (" + ToFieldName(key) + " == null)");
                this.VmPropsWriter.WriteLine("{");
                this.VmPropsWriter.IncreaseIndent();
                this.VmPropsWriter.WriteLine(call);
                this.VmPropsWriter.DecreaseIndent();
                this.VmPropsWriter.WriteLine("}");
                this.VmPropsWriter.WriteLine("return " + ToFieldName(key) + ";");
                this.VmPropsWriter.DecreaseIndent();
                this.VmPropsWriter.WriteLine("}");
                this.VmPropsWriter.DecreaseIndent();
                this.VmPropsWriter.WriteLine("}");
                this.VmPropsWriter.WriteLine("");
            }
        }
        protected override void EmitVMPrimitiveProperty(string key, JsonDictionaryValue val) 
        { 
            base.EmitVMPrimitiveProperty(key, val);
            // The field is initialised from the JSON value itself, and its Swift type is chosen by
            // GetPrimitivePropertyType. The public property is read-only and returns that field.
            this.VmPropsWriter.WriteLine("private var " + this.ToFieldName(key) + ": " + this.GetPrimitivePropertyType(val.Type) + " = " + GetPrimitivePropertyValueString(val) + ";");
            this.VmPropsWriter.WriteLine("public var " + this.ToPropertyName(key) + ": " + this.GetPrimitivePropertyType(val.Type) + " {");
            this.VmPropsWriter.IncreaseIndent();
            this.VmPropsWriter.WriteLine("get {");
            this.VmPropsWriter.IncreaseIndent();
            this.VmPropsWriter.WriteLine("return " + this.ToFieldName(key) + ";");
            this.VmPropsWriter.DecreaseIndent();
            this.VmPropsWriter.WriteLine("}");
            this.VmPropsWriter.DecreaseIndent();
            this.VmPropsWriter.WriteLine("}");
            this.VmPropsWriter.WriteLine("");
        }
        protected override void EmitVMSubObjectProperty(string key, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryObject itemObj)
        {
            base.EmitVMSubObjectProperty( key, propertyNames, propertyTypes, itemObj);
            // The property's type is the type name plus "Item", which matches the name that
            // ToTypeName(key, true) gives to WriteItem below.
            this.VmPropsWriter.WriteLine("private var " + this.ToFieldName(key) + ": " + this.ToTypeName(key, false) + "Item  = null;");
            this.VmPropsWriter.WriteLine("public var " + this.ToPropertyName(key) + ": " + this.ToTypeName(key, false) + "Item {");
            this.VmPropsWriter.IncreaseIndent();
            this.VmPropsWriter.WriteLine("get {");
            this.VmPropsWriter.IncreaseIndent();
            this.VmPropsWriter.WriteLine("if (" + this.ToFieldName(key) + " == nil)");
            this.VmPropsWriter.WriteLine("{");
            this.VmPropsWriter.IncreaseIndent();
            this.VmPropsWriter.WriteLine(this.ToFieldName(key) + " = ");
            // WriteItem writes the initialiser expression after the "=" line already written, so
            // the object is only built on the first read.
            this.WriteItem(this.ToTypeName(key, true), propertyNames, propertyTypes, itemObj, this.VmPropsWriter);
            this.VmPropsWriter.DecreaseIndent();
            this.VmPropsWriter.WriteLine("}");
            this.VmPropsWriter.WriteLine("return " + this.ToFieldName(key) + ";");
            this.VmPropsWriter.DecreaseIndent();
            this.VmPropsWriter.WriteLine("}");
            this.VmPropsWriter.DecreaseIndent();
            this.VmPropsWriter.WriteLine("}");
        }
        protected override string Extension 
        {
            get
            {
                return ".swift";
            }
        }

        /// <summary>
        /// Each property becomes a private field plus a public get/set property. Types come from
        /// GetPropertyType and defaults from GetDefaultValue, both keyed on the same name and type
        /// pair.
        /// </summary>
        protected override void EmitItemType(CodeGeneratingComponentRendererDataEmitterItemType itemType, CodeGeneratingCodeWriter typeWriter, CodeGeneratingImportManager importsWriter)
		{
            typeWriter.WriteLine("public class " + itemType.Name + ": ISampleDataItem {");
            typeWriter.IncreaseIndent();
            for (var i = 0; i < itemType.PropertyNames.Length; i++)
            {
                var propName = itemType.PropertyNames[i];
                var propType = itemType.PropertyTypes[i];
                typeWriter.WriteLine("private var " + this.ToFieldName(propName) + ": " + this.GetPropertyType(itemType, propName, propType) + 
                    " = " + this.GetDefaultValue(itemType, propName, propType) + ";");
                typeWriter.WriteLine("public var " + this.ToPropertyName(propName) + ": " + this.GetPropertyType(itemType, propName, propType) + " {");
                typeWriter.IncreaseIndent();
                typeWriter.WriteLine("get { return " + this.ToFieldName(propName) + "; }");
                typeWriter.WriteLine("set(v) { " + this.ToFieldName(propName) + " = v; }");
                typeWriter.DecreaseIndent();
                typeWriter.WriteLine("}");
            }
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
        }

        /// <summary>
        /// Booleans default to false and numbers to 0.0. Arrays, sub-objects, strings, nulls and
        /// unknown JSON types all default to nil.
        /// </summary>
        private string GetDefaultValue(CodeGeneratingComponentRendererDataEmitterItemType itemType, string name, CodeGeneratingComponentRendererDataEmitterPropertyType type) 
        {
            if (type.IsArray)
            {
                return "nil";
            }
            if (type.IsSubObject)
            {
                return "nil";
            }
            switch (type.JsonType)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return "false";
                case JsonDictionaryValueType.NumberValue:
                    return "0.0";
                case JsonDictionaryValueType.StringValue:
                    return "nil";
                case JsonDictionaryValueType.NullValue:
                    return "nil";
            }
            return "nil";
        }
        /// <summary>
        /// Maps a JSON value type to a Swift type: Bool, Double, optional String, or Any? for null
        /// and any other value type.
        /// </summary>
        private string GetPrimitivePropertyType(JsonDictionaryValueType type) 
        {
            switch (type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return "Bool";
                case JsonDictionaryValueType.NumberValue:
                    return "Double";
                case JsonDictionaryValueType.StringValue:
                    return "String?";
                case JsonDictionaryValueType.NullValue:
                    return "Any?";
            }
            return "Any?";

        }
        protected override bool RequiresDataTypesForCDN
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Array and sub-object types are named after their owner. For example, owner "OrderItem"
        /// with a property that becomes "lines" gives "ArrayList&lt;OrderItem_LinesItem?&gt;?" for
        /// an array, or "OrderItem_Lines?" for a sub-object. WriteItem builds the same names when
        /// it writes values.
        /// </summary>
        private string GetPropertyType(CodeGeneratingComponentRendererDataEmitterItemType itemType, string name, CodeGeneratingComponentRendererDataEmitterPropertyType type) {
            if (type.IsArray)
            {
                return "ArrayList<" + itemType.Name + "_" + CodeGeneratingComponentRenderer.Pascalify(this.ToPropertyName(name)) + "Item?>?";
            }
            if (type.IsSubObject)
            {
                return itemType.Name + "_" + CodeGeneratingComponentRenderer.Pascalify(this.ToPropertyName(name)) + "?";
            }
            switch (type.JsonType)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return "Bool";
                case JsonDictionaryValueType.NumberValue:
                    return "Double";
                case JsonDictionaryValueType.StringValue:
                    return "String?";
                case JsonDictionaryValueType.NullValue:
                    return "Any?";
            }
            return "Any?";
        }
        protected override void EndData(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, CodeGeneratingCodeWriter typeWriter)
        {
            // The first indent decrease and "};" close the init that StartData opened. The second
            // decrease and "}" close the class.
            base.EndData(location, refName, propertyNames, propertyTypes, typeWriter);
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("};");
            typeWriter.DecreaseIndent();
            typeWriter.WriteLine("}");
        }

        protected override void AddDataItem(CodeGenerationLibraryItemContentLocation location, string refName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryItem item, int i, CodeGeneratingCodeWriter typeWriter)
        {
            base.AddDataItem(location, refName, propertyNames, propertyTypes, item, i, typeWriter);
            // CDN locations get no inline items, because their data is fetched or loaded remotely
            // by the property that EmitVMArrayProperty writes.
            if (location == CodeGenerationLibraryItemContentLocation.CDN || location == CodeGenerationLibraryItemContentLocation.CDNSkipHydrate)
            {
                return;
            }
            typeWriter.Write("self.add(item: ");
            WriteItem(this.ToTypeName(refName, true), propertyNames, propertyTypes, item, typeWriter);
            typeWriter.WriteLine(");");
        }
        /// <summary>
        /// Recursively writes a value expression for an item. A null item becomes "null". An array
        /// becomes a collection constructor, filled by an apply block when it has elements. An
        /// object becomes a constructor whose apply block assigns each of its properties.
        /// </summary>
        private void WriteItem(string typeName, string[] propertyNames, CodeGeneratingComponentRendererDataEmitterPropertyType[] propertyTypes, JsonDictionaryItem item, CodeGeneratingCodeWriter typeWriter) {
            
            if (item == null) {

                typeWriter.Write("null");
                return;
            }

            if (item is JsonDictionaryArray) {
                var arrayItem = (JsonDictionaryArray)item;
                
                
                if (arrayItem.Items.Length == 0){ 
                    // An empty array needs no block, so it is written as a bare constructor call.
                    typeWriter.Write("ArrayList<" + typeName + "?>()");
                } else {
                    typeWriter.WriteLine("ArrayList<" + typeName + "?>().apply {");
                typeWriter.IncreaseIndent();
                if (arrayItem.Items != null) {
                    if (arrayItem.Items.Length > 0) {

                            for (var i = 0; i < arrayItem.Items.Length; i++) {
                                // The separator is written before every element except the first,
                                // so the last element is followed only by the closing of the
                                // block.
                                if (i > 0) {
                                    typeWriter.WriteLine(";");
                                }
                                // Each element is written through a recursive call with the same
                                // element type name, so nested objects and arrays inside the list
                                // use the same schema.
                                typeWriter.Write("$0.add(item: ");
                                WriteItem(typeName, propertyNames, propertyTypes, arrayItem.Items[i], typeWriter);
                                typeWriter.Write(")");
                            }
                        }
                    }
                typeWriter.DecreaseIndent();
                typeWriter.WriteLine("}");

                }
            } else if (item is JsonDictionaryObject) {

                var objItem = (JsonDictionaryObject)item;

                typeWriter.WriteLine(typeName + "().apply {");
                typeWriter.IncreaseIndent();
                for (var i = 0; i < propertyNames.Length; i++)
                {
                    var propName = propertyNames[i];
                    var propType = propertyTypes[i];
                    // Only properties present in this object are assigned, and properties that are
                    // absent keep the defaults from the generated item class.
                    if (objItem.ContainsKey(propName))
                    {
                        if (i > 0)
                        {
                            typeWriter.WriteLine(";");
                        }
                        typeWriter.Write("$0." + this.ToPropertyName(propName) + " = ");
                        if (propType.IsArray)
                        {
                            // The nested type name is built the same way as in GetPropertyType,
                            // which keeps the written constructor names in step with the declared
                            // property types.
                            string arrayElementTypeName = typeName + "_" + 
                                CodeGeneratingComponentRenderer.Pascalify(this.ToPropertyName(propName)) + "Item";
                            WriteItem(arrayElementTypeName, propType.SubObjectPropertyNames, propType.SubObjectPropertyTypes, objItem[propName], typeWriter);
                        }
                        else if (propType.IsSubObject)
                        {
                            string subObjectTypeName = typeName + "_" + 
                                CodeGeneratingComponentRenderer.Pascalify(this.ToPropertyName(propName));
                            WriteItem(subObjectTypeName, propType.SubObjectPropertyNames, propType.SubObjectPropertyTypes, objItem[propName], typeWriter);
                        }
                        else
                        {
                            var jsonVal = (JsonDictionaryValue)objItem[propName];

                            try
                            {
                                typeWriter.Write(GetPropertyValueString(propType, jsonVal));
                            } catch (Exception ex) {
                                // When a value does not match its declared type, the original
                                // error is wrapped with the property name, the value, its actual
                                // runtime type and the expected JSON type with "Value" stripped.
                                // For example, NumberValue is reported as "Number".
                                string propVal = jsonVal.Value.GetType().Name;
                                string propType_ = propType.JsonType.ToString().Replace("Value", "");
                                string errors = "'" + propName + "' property (" + jsonVal.Value + ") is '" + propVal + "' instead of '" + propType_ + "' type.";
                                throw new Exception("Failed on creating '" + typeName + "' because " + errors + "\n" + ex.Message);
                            }
                        }
                    }
                }
                typeWriter.WriteLine("");
                typeWriter.DecreaseIndent();
                typeWriter.Write("}");

            }
        }
        /// <summary>
        /// Turns a primitive JSON value into a Swift literal for the declared property type. Any
        /// other type yields an empty string.
        /// </summary>
        protected override string GetPropertyValueString(CodeGeneratingComponentRendererDataEmitterPropertyType type, JsonDictionaryValue jsonVal) { 
            switch (type.JsonType)
            {
                case JsonDictionaryValueType.BooleanValue:
                    if ((bool)jsonVal.Value == false)
                    {
                        return "false";
                    }
                    return "true";
                case JsonDictionaryValueType.NumberValue:
                    // A missing number is written as Double.nan rather than failing.
                    if (jsonVal == null || jsonVal.Value == null) {
                        return "Double.nan";
                    }
                    var numStr = ((double)jsonVal.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // Invariant-culture formatting keeps the decimal point as ".". Integral values
                    // get ".0" appended so they read as Double literals. For example, 5 becomes
                    // "5.0", while "1.5" and "1E+20" stay as they are.
                    if (!numStr.Contains(".") && !numStr.Contains("E") && !numStr.Contains("e"))
                    {
                        numStr += ".0";
                    }
                    return numStr;
                case JsonDictionaryValueType.StringValue:
                    if (jsonVal.Value == null)
                    {
                        return "nil";
                    }
                    // Double quotes, carriage returns and line feeds are escaped so the text stays
                    // a single-line string literal.
                    return "\"" + ((string)jsonVal.Value).Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
                case JsonDictionaryValueType.NullValue:
                    return "nil";
            }
            return "";
        }
        
        /// <summary>
        /// Used for view-model primitive fields. It switches on the value's own JSON type rather
        /// than a declared property type. Numbers get no ".0" suffix here, and strings are wrapped
        /// in triple-quote delimiters without escaping.
        /// </summary>
        protected string GetPrimitivePropertyValueString(JsonDictionaryValue jsonVal)
		{ 
            switch (jsonVal.Type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    if ((bool)jsonVal.Value == false)
                    {
                        return "false";
                    }
                    return "true";
                case JsonDictionaryValueType.NumberValue:
                    return ((double)jsonVal.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case JsonDictionaryValueType.StringValue:
                    return "\"\"\"" + (string)jsonVal.Value + "\"\"\"";
                case JsonDictionaryValueType.NullValue:
                    return "nil";
            }
            return "";
        }
    }
}
