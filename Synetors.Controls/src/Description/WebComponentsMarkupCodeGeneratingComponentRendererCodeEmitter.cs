/*
 * Emits web components markup for a described component tree, along with TypeScript fragments
 * written to separate binding field, init and code writers. BeginType opens a tag and EmitProperty
 * writes attributes, or for bound values registers the element and writes field, lookup and
 * assignment lines. StartSubProperties closes the opening tag, EmitSubProperty recurses into child
 * builders with this same emitter, and EndType writes the closing tag. The _boundItems and
 * _imports sets live across all these calls, so each element's field and lookup, and each type's
 * import, is written once. Converted code fields become lazily built getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description
{
    internal class WebComponentsMarkupCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        /// <summary>
        /// The code-behind emitter gets the same options and result object as this markup emitter.
        /// </summary>
        protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            return new WebComponentsCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
        }

        /// <summary>
        /// True only when the owning context lists string-union platforms for this property and one
        /// of them, lowercased, equals PlatformLower; a property with no such entry returns false
        /// before the list is fetched.
        /// </summary>
        private bool MustUseStringUnion(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (!val.MetaData.OwningContext.HasStringUnionPlatforms(val.MetaData.OwningType, val.MetaData.PropertyName))
                return false;

            var stringUnionPlatforms = val.MetaData.OwningContext.GetStringUnionPlatforms(val.MetaData.OwningType, val.MetaData.PropertyName);
            foreach (var platformName in stringUnionPlatforms)
            {
                if (platformName.ToLower() == this.PlatformLower)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// For string-union properties the enum is written as the camelified text of its value
        /// instead of the base class's enum form; for example, a value whose text is "Auto" becomes
        /// SmartCamelify("Auto").
        /// </summary>
        protected override string GetEnumValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (MustUseStringUnion(val))
            {
                return SmartCamelify(val.Value.ToString());
            }

            return base.GetEnumValue(val);
        }

        /// <summary>
        /// Element names that already have a TypeScript field and lookup line; BeginType and
        /// EmitProperty both check and add to it, so the first one to see a name writes its
        /// declarations.
        /// </summary>
        private HashSet<string> _boundItems = new HashSet<string>();
        /// <summary>
        /// Type names already passed to AddTypeImport, so an import is requested once per type
        /// however many elements use it.
        /// </summary>
        private HashSet<string> _imports = new HashSet<string>();
        private int _numBindings = 0;

        public WebComponentsMarkupCodeGeneratingComponentRendererCodeEmitter(
            CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            : base(options, result)
        {
        }

        /// <summary>
        /// The value must be an object[] or null. Items are joined with ", " using invariant
        /// culture and no brackets, so { 1, 2.5, "a" } gives "1, 2.5, a", and a null value gives
        /// "null".
        /// </summary>
        protected override string GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.Value == null)
                return "null";
            var arr = (object[])val.Value;
            var str = "";
            for (var i = 0; i < arr.Length; i++)
            {
                if (i > 0)
                    str += ", ";
                str += Convert.ToString(arr[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return str;
        }

        protected override bool UseRgba { get { return true; } }

        public override bool IsCodeBehind { get { return false; } }

        public override void BeginType(string typeName, string originalType, TypeDescriptionContext context)
        {
            base.BeginType(typeName, originalType, context);

            // Only the opening "<" and the tag name are written; attributes follow from
            // EmitProperty, and StartSubProperties adds the ">".
            Writer.WriteLine("<" +  ToMarkupName(typeName) ?? "");

            // Registers the element on first sight: imports its type once, declares a private
            // TypeScript field, and emits a lookup that assigns both a local and the field.
            if (!_boundItems.Contains(CurrentName))
            {
                _boundItems.Add(CurrentName);
                if (!_imports.Contains(CurrentTypeName))
                {
                    _imports.Add(CurrentTypeName);
                    AddTypeImport(CurrentTypeName);
                }
                BindingFieldsWriter.WriteLine("private " + Camelify(CurrentName) + ": " + CurrentTypeName);

                if (!HasCurrentName)
                {
                    // An unnamed element is looked up by its tag selector only when it is the
                    // root; an unnamed non-root element gets the field but no lookup line.
                    if (IsRoot)
                    {
                        BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.querySelector('" + Spinalify(CurrentTypeName.Replace("Component", "")) + "') as " + CurrentTypeName + ";");
                    }
                }
                else
                {
                    // Named elements are found by id, which matches the id attribute EmitProperty
                    // writes next to a "name" attribute.
                    BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.getElementById" + "('" + CurrentName + "') as " + CurrentTypeName + ";");
                }
            }
        }

        /// <summary>
        /// Drops a trailing "Component" before spinal-casing, so "FooComponent" and "Foo" give the
        /// same tag name.
        /// </summary>
        private string ToMarkupName(string typeName)
        {
            if (typeName.EndsWith("Component"))
            {
                typeName = typeName.Substring(0, typeName.Length - "Component".Length);
            }

            return Spinalify(typeName);
        }

        public override void StartSubProperties()
        {
            // Ends the open tag begun in BeginType and indents children; EndType reverses the
            // indent before writing the closing tag.
            Writer.WriteLine(">");
            Writer.IncreaseIndent();
        }

        public override void EndType(string typeName)
        {
            Writer.DecreaseIndent();
            Writer.WriteLine("</" + ToMarkupName(typeName) + ">");
            base.EndType(typeName);
        }

        /// <summary>
        /// Prefix passed to WebImportsHalper when collecting imports.
        /// </summary>
        protected override string Prefix { get { return "Igc"; } }

        protected override void CollectImportsOverride(TypeDescriptionContext context, List<string> importedTypes, CodeGeneratingImportManager imports)
        {
            base.CollectImportsOverride(context, importedTypes, imports);
            // The base imports are collected first, then WebImportsHalper adds to the same lists
            // using this emitter's platform, package name and prefix.
            WebImportsHalper.CollectImportsOverride(this.Result, this.PlatformLower, this.PackageName, this.Prefix, context, importedTypes, imports);
        }

        public override void EmitProperty(int simplePropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            string propCameled = Camelify(prop);
            // Bound values go to the TypeScript writers instead of the markup; the element
            // registration here repeats BeginType's, so the element is declared even if this call
            // sees it first.
            if (IsBinding(context, val))
            {
                TrackBinding(val);
                if (!_boundItems.Contains(CurrentName))
                {
                    _boundItems.Add(CurrentName);
                    if (!_imports.Contains(CurrentTypeName))
                    {
                        _imports.Add(CurrentTypeName);
                        AddTypeImport(CurrentTypeName);
                    }
                    BindingFieldsWriter.WriteLine("private " + Camelify(CurrentName) + ": " + CurrentTypeName);
                    if (!HasCurrentName)
                    {
                        if (IsRoot)
                        {
                            BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.querySelector('" + Spinalify(CurrentTypeName.Replace("Component", "")) + "') as " + CurrentTypeName + ";");
                        }
                    }
                    else
                    {
                        BindingInitCodeWriter.WriteLine("var " + Camelify(CurrentName) + " = this." + Camelify(CurrentName) + " = document.getElementById" + "('" + CurrentName + "') as " + CurrentTypeName + ";");
                    }
                }

                // Bound names are made instance references: a value that camelifies to
                // "dataSource" becomes "this.dataSource", while "null" and values already starting
                // with "this." are left as they are.
                string bindingValue = Camelify(GetValueAsString(context, val, true));
                if (bindingValue != "null" && !bindingValue.StartsWith("this."))
                {
                    bindingValue = "this." + bindingValue;
                }
                // Custom events are wired with addEventListener using the camelified property name
                // as the event name; everything else becomes a plain property assignment on the
                // looked-up element.
                if (val.MetaData.IsCustomEvent)
                {
                    BindingCodeWriter.WriteLine(Camelify(CurrentName) + ".addEventListener(\"" + propCameled + "\", " + bindingValue + ");");
                }
                else
                {
                    BindingCodeWriter.WriteLine(Camelify(CurrentName) + "." + propCameled + " = " + bindingValue + ";");
                }
            }
            else
            {
                // Every attribute after the first starts on a new line, so a tag with three simple
                // properties has one attribute per line.
                if (simplePropCount > 0)
                {
                    Writer.WriteLine("");
                }
                Writer.Write(Spinalify(propCameled));
                Writer.Write("=");
                Writer.Write("\"");
                Writer.Write(GetValueAsString(context, val, true));
                Writer.Write("\"");
                // A "name" property also gets an id attribute with the same value, giving the
                // getElementById lookups something to find.
                if (propCameled == "name")
                {
                    Writer.WriteLine("");
                    Writer.Write("id=\"" + GetValueAsString(context, val, true) + "\"");
                }
            }
        }

        /// <summary>
        /// The value must be a CodeGenerationSpecialValue; every case, including unknown types,
        /// returns its inner Value unchanged, so colors and font values reach the markup as they
        /// were given.
        /// </summary>
        protected override object ResolveSpecialValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            var cgsv = (CodeGenerationSpecialValue)val.Value;
            switch (cgsv.Type)
            {
                case CodeGenerationSpecialValueType.Color:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.FontFamily:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.FontStyles:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.FontWeights:
                    return cgsv.Value;
                case CodeGenerationSpecialValueType.Other:
                default:
                    return cgsv.Value;
            }
        }

        protected override string GetNullString()
        {
            return "null";
        }

        protected override string GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            // EmitProperty adds the "this." prefix to this camelified name.
            return Camelify(val.SourceRef.Name); ;
        }

        protected override string GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            return Camelify(val.SourceRef.Name);
        }

        /// <summary>
        /// With a handler name, the init code rebinds the method to the instance so it keeps its
        /// "this" when passed to addEventListener; the rebinding is skipped when the name is
        /// already in _boundItems. An empty or null name yields "null".
        /// </summary>
        protected override string GetEventReference(CodeGenerationItemBuilderPropertyInfo val)
        {
            if (!string.IsNullOrEmpty(val.SourceRef.Name))
            {
                TrackBinding(val);
                if (!_boundItems.Contains(val.SourceRef.Name))
                {
                    BindingInitCodeWriter.WriteLine("this." + Camelify(val.SourceRef.Name) + " = " + "this." + Camelify(val.SourceRef.Name) + ".bind(this);");
                }

                return "this." + Camelify(val.SourceRef.Name);
            }

            return this.GetNullString();
        }

        public override void EmitSubProperty(int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            // For collections, each list entry that is a CodeGenerationItemBuilder is emitted in
            // place as a child element and other entries are skipped; a collection value that is
            // not an IList emits nothing.
            if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection)
            {
                var coll = val.Value as System.Collections.IList;
                if (coll != null)
                {
                    foreach (var m in coll)
                    {
                        if (m is CodeGenerationItemBuilder)
                        {
                            ((CodeGenerationItemBuilder)m).Emit(this, false);
                        }
                    }
                }
            }
            else
            {
                if (val.Value is CodeGenerationItemBuilder)
                {
                    ((CodeGenerationItemBuilder)val.Value).Emit(this, false);
                }
            }
        }

        /// <summary>
        /// The getter assigns the identifier name after running codeBlock, so the block is expected
        /// to declare that variable; the block runs on first access only, and later reads return
        /// the cached field. The Pascal-cased name is returned to the caller.
        /// </summary>
        protected override string EmitConvertedCodeField(TypeDescriptionContext context, CodeGenerationItemBuilder item, string codeBlock, string name)
        {
            name = base.EmitConvertedCodeField(context, item, codeBlock, name);

            var platformItemType = item.GetPlatformItemType();

            BindingFieldsWriter.WriteLine("private _" + Camelify(name) + ": " + platformItemType + " | null = null;");
            BindingFieldsWriter.WriteLine("public get " + Camelify(name) + "(): " + platformItemType + " {");
            BindingFieldsWriter.IncreaseIndent();
            BindingFieldsWriter.WriteLine("if (this._" + Camelify(name) + " == null)");
            BindingFieldsWriter.WriteLine("{");
            BindingFieldsWriter.IncreaseIndent();
            BindingFieldsWriter.WriteCode(codeBlock);
            BindingFieldsWriter.WriteLine("this._" + Camelify(name) + " = " + name + ";");
            BindingFieldsWriter.DecreaseIndent();
            BindingFieldsWriter.WriteLine("}");
            BindingFieldsWriter.WriteLine("return this._" + Camelify(name) + ";");
            BindingFieldsWriter.DecreaseIndent();
            BindingFieldsWriter.WriteLine("}");

            return Pascalify(name);
        }

        protected override string EmitConvertedCodeFieldFromArray(CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context, List<CodeGenerationItemBuilder> items, List<string> codeBlocks, string name)
        {
            name = base.EmitConvertedCodeFieldFromArray(val, context, items, codeBlocks, name);

            // The element type comes from the first item, so all items are taken to share it; with
            // no items it is resolved from the property's SpecificExternalType instead.
            string platformType = null;
            if (items.Count > 0)
            {
                platformType = items[0].GetPlatformItemType() + "[]";
            }
            else
            {
                var arrayTypeName = val.MetaData.SpecificExternalType;

                platformType = CodeGenerationItemBuilder.GetItemTypeHelper(this.Result.Platform, arrayTypeName, context, ComponentPrefix, ComponentSuffix) + "[]";
            }

            BindingFieldsWriter.WriteLine("private _" + Camelify(name) + ": " + platformType + " | null = null;");
            BindingFieldsWriter.WriteLine("public get " + Camelify(name) + "(): " + platformType + " {");
            BindingFieldsWriter.IncreaseIndent();
            BindingFieldsWriter.WriteLine("if (this._" + Camelify(name) + " == null)");
            BindingFieldsWriter.WriteLine("{");
            BindingFieldsWriter.IncreaseIndent();

            // Builds the array inside the getter: for two items of type T it declares an empty T[]
            // and then writes each item's code block followed by a push of that item's
            // SuggestedRootName; codeBlocks is indexed alongside items and needs at least as many
            // entries.
            BindingFieldsWriter.WriteCode("let " + name + ": " + platformType + " = [];");
            for (var i = 0; i < items.Count; i++)
            {
                BindingFieldsWriter.WriteCode(codeBlocks[i]);
                BindingFieldsWriter.WriteCode(name + ".push(" + items[i].SuggestedRootName + ")");
            }

            BindingFieldsWriter.WriteLine("this._" + Camelify(name) + " = " + name + ";");
            BindingFieldsWriter.DecreaseIndent();
            BindingFieldsWriter.WriteLine("}");
            BindingFieldsWriter.WriteLine("return this._" + Camelify(name) + ";");
            BindingFieldsWriter.DecreaseIndent();
            BindingFieldsWriter.WriteLine("}");

            return Pascalify(name);
        }
    }
}
