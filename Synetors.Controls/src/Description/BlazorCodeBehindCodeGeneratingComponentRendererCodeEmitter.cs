/*
 * Generates the C# statements for a Blazor code-behind. Each object becomes a `var name = new
 * Type();` line on Writer, and its properties become assignment lines. The first time a name
 * reaches BeginType or the element-ref path of EmitProperty, it also gets a private field on
 * BindingFieldsWriter, a one-time type import and, in most cases, a local alias on
 * BindingInitCodeWriter. Element-ref assignments go to BindingCodeWriter instead of Writer. Child
 * objects are emitted through CodeGenerationItemBuilder.Emit on this same emitter and then
 * referenced by LastPoppedName. GetValueAsString turns each value into a C# expression.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Runtime.CompilerServices;

    #region Main

    internal class BlazorCodeBehindCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        /// <summary>
        /// Holds the names that already have a private field declared, so a name that comes up
        /// twice gets one field line and one alias line.
        /// </summary>
        HashSet<string> _boundItems = new HashSet<string>();
        /// <summary>
        /// Holds the type names already passed to AddTypeImport, so each type is imported once per
        /// emitter instance.
        /// </summary>
        HashSet<string> _imports = new HashSet<string>();
        int _numBindings;

        public override bool IsCodeBehind
        {
            get { return true; }
        }

        /// <summary>
        /// Overridden so that subemitters use the same type of class.
        /// </summary>
        protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            // The new instance starts with empty _boundItems and _imports sets, so field and
            // import de-duplication does not carry over between subemitters.
            return new BlazorCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
        }


        public override bool UsesCamelProperties
        {
            get { return false; }
        }

        #region ctor
        public BlazorCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            :
            base(options, result)
        {
        }
        #endregion

        #region Getting Refs

        /// <summary>
        /// Builds a full array-creation expression and quotes every element through ToString. For
        /// example, type "string" with values a and b gives `new string[] { "a", "b" }`. A null
        /// Value gives "null", and an empty array gives `new string[] {  }`.
        /// </summary>
        protected string GetInlineArrayLiteral(string type, CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.Value == null)
            {
                return "null";
            }
            // Any non-null Value must be an object[], or this cast throws InvalidCastException.
            object[] arr = (object[])val.Value;
            string result = "new " + type + "[] { ";
            for (int i = 0; i < arr.Length; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }
                result += "\"" + arr[i].ToString() + "\"";
            }
            result += " }";
            return result;
        }

        /// <summary>
        /// String-typed arrays become a full inline array expression. Every other element type
        /// yields only the comma-separated elements without brackets, so {1, 2.5} gives "1, 2.5".
        /// </summary>
        protected override string GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            if (val.MetaData.SpecificExternalType == "string")
            {
                return this.GetInlineArrayLiteral(val.MetaData.SpecificExternalType, val);
            }
            if (val.Value == null)
            {
                return "null";
            }
            object[] arr = (object[])val.Value;
            string result = "";
            for (int i = 0; i < arr.Length; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }
                // Invariant culture keeps '.' as the decimal separator whatever the machine's
                // culture, so the output is valid C#.
                result += Convert.ToString(arr[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return result;
        }

        #endregion Getting Refs
        #region Hooks for various Emitters - mostly to do text replacement for different platforms

        /// <summary>
        /// The base call sets CurrentName and CurrentTypeName, which the lines below read, so it
        /// must come first.
        /// </summary>
        public override void BeginType(string typeName, string originalType, TypeDescriptionContext context)
        {
            base.BeginType(typeName, originalType, context);

            if (this.IsRoot)
            {
                Writer.WriteLine("var " + this.CurrentName + " = new " + typeName + "();");
            }
            else
            {
                Writer.WriteLine("var " + this.CurrentName + " = new " + typeName + "();");
            }

            if (!_boundItems.Contains(this.CurrentName))
            {
                _boundItems.Add(this.CurrentName);

                if (!_imports.Contains(this.CurrentTypeName))
                {
                    _imports.Add(this.CurrentTypeName);
                    this.AddTypeImport(this.CurrentTypeName);
                }

                // The field uses the camelified name. The alias line on BindingInitCodeWriter
                // copies that field into a local of the same name.
                this.BindingFieldsWriter.WriteLine("private " + CurrentTypeName + " " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ";");
                // An unnamed object gets the local alias only when it is the root, while a named
                // object always gets one.
                if (!this.HasCurrentName)
                {
                    if (this.IsRoot)
                    {
                        this.BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ";");
                    }
                }
                else
                {
                    this.BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ";");
                }
            }
        }

        public override void StartSubProperties()
        {
        }



        public override void EndType(string typeName)
        {
            base.EndType(typeName);
        }



        /// <summary>
        /// Chooses one of three outputs. A name-bound property writes `Name.PropName = "source";`
        /// on Writer. An element ref writes a field-to-field assignment on BindingCodeWriter.
        /// Anything else writes a plain assignment on Writer. Assignments are written with Write,
        /// not WriteLine, so a positive simplePropCount puts each property after the first on its
        /// own line.
        /// </summary>
        public override void EmitProperty([MutableParameter]int simplePropCount, [MutableParameter]string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {


            if (val.MetaData != null && context.HasNameBinding(val.MetaData.OwningType, CodeGeneratingComponentRenderer.Pascalify(val.MetaData.PropertyName)) && this.IsBinding(context, val))
            {
                TrackBinding(val);
                if (simplePropCount > 0)
                {
                    Writer.WriteLine("");
                }
                // Without a source ref name, the Name property is set to the literal null.
                if (val.SourceRef == null || val.SourceRef.Name == null)
                {
                    Writer.Write(CurrentName + "." + prop + "Name" + " = " + "null" + ";");
                }
                else
                {
                    Writer.Write(CurrentName + "." + prop + "Name" + " = " + "\"" + val.SourceRef.Name + "\"" + ";");
                }
            }
            else
            {
                if (this.IsElementRef(val))
                {
                    TrackBinding(val);
                    // Makes sure the owning object has a field and alias just as BeginType does,
                    // because the element-ref assignment below targets that field.
                    if (!_boundItems.Contains(this.CurrentName))
                    {
                        _boundItems.Add(this.CurrentName);

                        if (!_imports.Contains(this.CurrentTypeName))
                        {
                            _imports.Add(this.CurrentTypeName);
                            this.AddTypeImport(this.CurrentTypeName);
                        }

                        this.BindingFieldsWriter.WriteLine("private " + CurrentTypeName + " " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ";");
                        if (!this.HasCurrentName)
                        {
                            if (this.IsRoot)
                            {
                                this.BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ";");
                            }
                        }
                        else
                        {
                            this.BindingInitCodeWriter.WriteLine("var " + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + " = this." + CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + ";");
                        }
                    }
                    // Prefixes the camelified value with "this." so it refers to a field. A value
                    // that already starts with "this." or equals "null" is left as it is.
                    string tempName = CodeGeneratingComponentRenderer.Camelify(this.GetValueAsString(context, val, true));
                    if (tempName != "null" && !tempName.StartsWith("this."))
                    {
                        tempName = "this." + tempName;
                    }
                    this.BindingCodeWriter.WriteLine(CodeGeneratingComponentRenderer.Camelify(this.CurrentName) + "." + prop + " = " + tempName + ";");
                }
                else
                {
                    if (simplePropCount > 0)
                    {
                        Writer.WriteLine("");
                    }
                    // Skips ComponentRenderer on PropertyEditor and PropertyEditorPanel entirely.
                    // The line break above has already been written for them.
                    bool ignore = false;
                    if (prop == "ComponentRenderer")
                    {
                        if (val.MetaData.OwningType == "PropertyEditor" || val.MetaData.OwningType == "PropertyEditorPanel")
                        {
                            ignore = true;
                        }
                    }

                    if (!ignore)
                    {
                        bool isJSContent = false;
                        // When the source ref names a library item whose Blazor content is JS,
                        // "Script" is appended to the property name and the value is wrapped in
                        // quotes. For example, prop "Formatter" becomes `Name.FormatterScript =
                        // "value";`.
                        if (val.SourceRef != null &&
                            val.SourceRef.Name != null &&
                            this.Options != null &&
                            this.Options.Library != null &&
                            this.Options.Library.HasItem(val.SourceRef.Name))
                        {
                            var item = this.Options.Library.GetItem(val.SourceRef.Name);
                            CodeGenerationLibraryItemContent content = item.GetContentForPlatform(CodeGenerationTargetPlatforms.Blazor);
                            if (content != null && content.IsJSContent)
                            {
                                prop = prop + "Script";
                                isJSContent = true;
                            }
                        }
                        Writer.Write(CurrentName + ".");

                        Writer.Write(prop);

                        Writer.Write(" = ");
                        if (isJSContent)
                        {
                            Writer.Write("\"" + this.GetValueAsString(context, val, true) + "\"");
                        }
                        else
                        {
                            Writer.Write(this.GetValueAsString(context, val, true));
                        }
                        Writer.Write(";");
                    }

                }
            }
        }

        /// <summary>
        /// Qualifies the value with the specific type. For example, SpecificType "Orientation" with
        /// value Horizontal gives "Orientation.Horizontal". With no metadata only the value text is
        /// returned, and a null value leaves just "Orientation.".
        /// </summary>
        protected override string GetEnumValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            return ((val.MetaData != null) ? (val.MetaData.SpecificType + ".") : "") +
                       ((val.Value != null) ? val.Value.ToString() : "");
        }

        protected override string GetValueAsString(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val, bool isPascal)
        {
            // With no metadata, the value is quoted as a string. The cast throws for a non-null
            // value that is not a string.
            if (val.MetaData == null)
            {
                return "\"" + (string)val.Value + "\"";
            }

            if (val.Value is CodeGenerationSpecialValue)
            {
                // Writes the resolved value back into val.Value, so later reads of this property
                // see the plain value, not the special wrapper.
                val.Value = this.ResolveSpecialValue(val);
            }


            switch (val.MetaData.KnownType)
            {
                case TypeDescriptionWellKnownType.Point:
                case TypeDescriptionWellKnownType.PixelPoint:
                    {
                        System.Windows.Point p = (System.Windows.Point)val.Value;
                        // For example, a point at (3, 4) becomes "new Point(3, 4)". Rect and Size
                        // follow the same pattern, with their fields in constructor order.
                        return "new Point(" + p.X + ", " + p.Y + ")";
                    }
                case TypeDescriptionWellKnownType.Rect:
                case TypeDescriptionWellKnownType.PixelRect:
                    {
                        System.Windows.Rect r = (System.Windows.Rect)val.Value;
                        return "new Rect(" + r.Left + ", " + r.Top + ", " + r.Width + ", " + r.Height + ")";
                    }
                case TypeDescriptionWellKnownType.Size:
                case TypeDescriptionWellKnownType.PixelSize:
                    {
                        System.Windows.Size s = (System.Windows.Size)val.Value;
                        return "new Size(" + s.Width + ", " + s.Height + ")";
                    }
                case TypeDescriptionWellKnownType.Unknown:
                    {
                        if (val.Value == null)
                        {
                            return "null";
                        }
                        if (val.Value is string)
                        {
                            return "\"" + val.Value.ToString() + "\"";
                        }
                        // bool.ToString gives "True" or "False", which are not C# literals, so
                        // lower-case literals are returned instead.
                        if (val.Value is bool)
                        {
                            bool bVal = (bool)val.Value;
                            if (!bVal)
                            {
                                return "false";
                            }
                            return "true";
                        }

                        return val.Value.ToString();
                    }
                case TypeDescriptionWellKnownType.String:
                case TypeDescriptionWellKnownType.Color:
                case TypeDescriptionWellKnownType.BrushCollection:
                case TypeDescriptionWellKnownType.ColorCollection:
                    // The base text is wrapped in quotes, so colors and brush and color
                    // collections are passed as string literals.
                    return "\"" + base.GetValueAsString(context, val, isPascal) + "\"";
                case TypeDescriptionWellKnownType.Collection:
                    // Collection values are emitted item by item in EmitSubProperty, so a
                    // collection reaching this method throws.
                    throw new NotSupportedException("shouldn't get here");
                default:
                    return base.GetValueAsString(context, val, isPascal);
            }
        }

        protected override object ResolveSpecialValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            // Each listed case returns the wrapped Value unchanged, the same as the fallback
            // below.
            CodeGenerationSpecialValue csp = (CodeGenerationSpecialValue)val.Value;
            switch (csp.Type)
            {
                case CodeGenerationSpecialValueType.Color:
                    return csp.Value;
                case CodeGenerationSpecialValueType.FontFamily:
                    return csp.Value;
                case CodeGenerationSpecialValueType.FontStyles:
                    return csp.Value;
                case CodeGenerationSpecialValueType.FontWeights:
                    return csp.Value;
            }

            return csp.Value;
        }

        protected override string GetNullString()
        {
            return "null";
        }

        protected override string GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            return CodeGeneratingComponentRenderer.Camelify(CodeGeneratingComponentRenderer.Camelify(val.SourceRef.Name));
        }

        string ToPropertyName([MutableParameter]string name)
        {
            name = name.Replace("-", "_");
            return CodeGeneratingComponentRenderer.Pascalify(name);
        }
        protected override string GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            // Records the binding before returning the Pascal-cased source name. SourceRef must be
            // non-null.
            TrackBinding(val);
            return CodeGeneratingComponentRenderer.Pascalify(val.SourceRef.Name);
        }

        /// <summary>
        /// Emits child objects for a property. For a collection, each builder item is emitted and
        /// then added. For an array, the emitted names are gathered into a bracketed list. For a
        /// single builder, the result is assigned directly. Items that are not builders, and
        /// collection values that are not an IList, produce nothing.
        /// </summary>
        public override void EmitSubProperty(int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection)
            {
                System.Collections.IList items = val.Value as System.Collections.IList;

                if (items != null)
                {
                    foreach (object item in items)
                    {
                        if (item is CodeGenerationItemBuilder)
                        {
                            CodeGenerationItemBuilder itemBuilder = (CodeGenerationItemBuilder)item;
                            // The child goes through this same emitter, and LastPoppedName is read
                            // right after Emit, before the next item, so each Add line refers to
                            // the item just emitted.
                            itemBuilder.Emit(this, false);

                            Writer.WriteLine(CurrentName + "." + prop + ".Add(" + LastPoppedName + ");");
                        }
                    }
                }
            }
            else if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Array)
            {
                object[] items = (object[])val.Value;

                if (items != null)
                {
                    string arrBuild = "[";
                    for (int i = 0; i < items.Length; i++)
                    {
                        object item = items[i];
                        if (item is CodeGenerationItemBuilder)
                        {
                            CodeGenerationItemBuilder itemBuilder = (CodeGenerationItemBuilder)item;
                            itemBuilder.Emit(this, false);
                            arrBuild += LastPoppedName + ",";
                        }
                    }
                    // Removes the trailing comma, so two items named a and b give "[a,b]". An
                    // array with no builder items gives "[]".
                    arrBuild = arrBuild.TrimEnd(new char[] { ',' });
                    arrBuild += "]";
                    Writer.WriteLine(CurrentName + "." + prop + " = " + arrBuild + ";");
                }
            }
            else
            {
                if (val.Value is CodeGenerationItemBuilder)
                {
                    CodeGenerationItemBuilder itemBuilder = (CodeGenerationItemBuilder)val.Value;
                    itemBuilder.Emit(this, false);

                    Writer.WriteLine(CurrentName + "." + prop + " = " + LastPoppedName + ";");
                }
            }
        }


        protected override string Prefix
        {
            get { return "Igb"; }
        }
        #endregion Hooks for various Emitters - mostly to do text replacement for different platforms
    }
    #endregion Main
}
