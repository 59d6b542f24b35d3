/*
 * Turns a component description into WPF XAML markup through the inherited Writer, while C#
 * code-behind work goes to a separate WPF code-behind emitter. An element is built in a fixed
 * order: BeginType writes "<ig:Type" and leaves the start tag open, EmitProperty adds attributes
 * to it, StartSubProperties closes it with ">" and indents, EmitSubProperty writes property
 * elements, and EndType writes the closing tag. Nested builders are emitted back through this same
 * emitter, so child elements nest inside the property element that owns them. The other overrides
 * supply the XAML spellings of null, bindings, special values, array literals and durations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Emits WPF XAML markup: types become ig: elements, simple properties attributes and complex
    /// ones property elements.
    /// </summary>
    internal class WPFXamlCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        protected override string TimespanToString(object value)
        {
            // A null or NaN duration writes an empty string; otherwise the milliseconds are
            // written in TimeSpan's text form, e.g. 1500 gives "00:00:01.5000000".
            if (value == null || double.IsNaN((double)value))
                return "";
            return TimeSpan.FromMilliseconds((double)value).ToString();
        }

        public override bool IsCodeBehind
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each call returns a new WPF code-behind emitter that shares this emitter's options and
        /// result.
        /// </summary>
        protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            return new WPFCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
        }

        public override bool UsesCamelProperties
        {
            get
            {
                return false;
            }
        }

        public WPFXamlCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
        {

        }

        /// <summary>
        /// Array values are joined as a comma-separated attribute value, e.g. "1, 2, 3"; a null
        /// element throws.
        /// </summary>
        protected override string GetArrayLiteral(TypeDescriptionContext context, CodeGenerationItemBuilderPropertyInfo val)
        {
            // A null array writes the plain text "null", not the "{x:Null}" markup that
            // GetNullString returns.
            if (val.Value == null)
                return "null";

            // The cast expects an object[]; any other array type makes it throw.
            object[] arr = (object[])val.Value;
            string str = "";
            for (int i = 0; i < arr.Length; i++)
            {
                if (i > 0)
                    str += ", ";
                // Formatting uses the invariant culture, so 1.5 is written as "1.5" on every
                // machine.
                str += Convert.ToString(arr[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return str;
        }

        public override void BeginType(string typeName, string originalType, TypeDescriptionContext context)
        {
            base.BeginType(typeName, originalType, context);
            // The start tag is left open so the attributes written by EmitProperty land on this
            // element. A null type name writes "<ig:".
            this.Writer.WriteLine("<ig:" + (typeName ?? ""));
        }

        public override void StartSubProperties()
        {
            // This must run after the last attribute and before any EmitSubProperty, because no
            // attribute can follow ">".
            this.Writer.WriteLine(">");
            this.Writer.IncreaseIndent();
        }

        public override void EndType(string typeName)
        {
            this.Writer.DecreaseIndent();
            this.Writer.WriteLine("</ig:" + typeName + ">");
            base.EndType(typeName);
        }

        public override void EmitProperty([System.Runtime.CompilerServices.MutableParameter] int simplePropCount, [System.Runtime.CompilerServices.MutableParameter] string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            // Axis labels holding a brace get a "{}" escape so XAML reads them as text, not as a
            // markup extension.
            if (prop == "Label" && val.MetaData != null && val.MetaData.OwningType.Contains("Axis") && val.Value != null && ((string)val.Value).Contains("{"))
            {
                // The escape path writes its own leading newline because it returns before the
                // shared code below.
                if (simplePropCount > 0)
                    this.Writer.WriteLine("");

                this.Writer.Write(prop);
                this.Writer.Write("=");
                this.Writer.Write("\"");
                // For example, a label "{value}" is written as "{}{value}".
                this.Writer.Write("{}" + GetValueAsString(context, val, true));
                this.Writer.Write("\"");
                return;
            }

            // Every attribute after the first starts on its own line.
            if (simplePropCount > 0)
                this.Writer.WriteLine("");

            this.Writer.Write(prop);
            this.Writer.Write("=");
            this.Writer.Write("\"");
            this.Writer.Write(GetValueAsString(context, val, true));
            this.Writer.Write("\"");
        }

        protected override object ResolveSpecialValue(CodeGenerationItemBuilderPropertyInfo val)
        {
            // Every branch returns the raw specVal.Value, so colors, font families, font styles
            // and font weights reach the attribute unchanged.
            var specVal = (CodeGenerationSpecialValue)val.Value;
            switch(specVal.Type)
            {
                case CodeGenerationSpecialValueType.Color:
                    return specVal.Value;
                case CodeGenerationSpecialValueType.FontFamily:
                    return specVal.Value;
                case CodeGenerationSpecialValueType.FontStyles:
                    return specVal.Value;
                case CodeGenerationSpecialValueType.FontWeights:
                    return specVal.Value;
            }
            return specVal.Value;
        }

        protected override string GetNullString()
        {
            // "{x:Null}" is the XAML markup extension for a null value.
            return "{x:Null}";
        }

        protected override string GetElementBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            // The binding looks up another named element in the same XAML scope. For example, a
            // source named "grid1" gives "{Binding ElementName=grid1}".
            return "{Binding ElementName=" + val.SourceRef.Name + "}";
        }

        private string ToPropertyName([System.Runtime.CompilerServices.MutableParameter] string name)
        {
            // Hyphens are swapped before Pascalify, the same order as the data emitter's
            // ToPropertyName, so binding paths match the generated property names.
            name = name.Replace("-", "_");
            return Synetors.Controls.Description.CodeGeneratingComponentRenderer.Pascalify(name);
        }

        /// <summary>
        /// The binding path uses the same Pascal-case name as the view-model property, so a source
        /// named "sales-data" binds to Sales_data.
        /// </summary>
        protected override string GetRefBinding(CodeGenerationItemBuilderPropertyInfo val)
        {
            this.TrackBinding(val);

            return "{Binding " + ToPropertyName(val.SourceRef.Name) + "}";
        }

        public override void EmitSubProperty(int subPropCount, string prop, CodeGenerationItemBuilderPropertyInfo val, TypeDescriptionContext context)
        {
            // This uses property element syntax built from CurrentTypeName. For example, type
            // Chart with prop Series gives "<ig:Chart.Series>", so it must be called while the
            // owning type is open.
            this.Writer.Write("<ig:");
            this.Writer.Write(this.CurrentTypeName);
            this.Writer.Write(".");
            this.Writer.Write(prop);
            this.Writer.WriteLine(">");
            this.Writer.IncreaseIndent();

            // Collections emit each builder item as a child element; items that are not builders
            // are skipped.
            if (val.MetaData.KnownType == TypeDescriptionWellKnownType.Collection)
            {
                IList arr = val.Value as IList;
                if (arr != null)
                {
                    foreach (var item in arr)
                    {
                        // Each builder is emitted through this emitter, so it becomes a full child
                        // element inside the property element.
                        if (item is CodeGenerationItemBuilder)
                            ((CodeGenerationItemBuilder)item).Emit(this, false);
                    }
                }
            }
            else
            {
                // A value that is not a builder leaves the property element empty.
                if (val.Value is CodeGenerationItemBuilder)
                    ((CodeGenerationItemBuilder)val.Value).Emit(this, false);
            }

            this.Writer.DecreaseIndent();
            this.Writer.Write("</ig:");
            this.Writer.Write(this.CurrentTypeName);
            this.Writer.Write(".");
            this.Writer.Write(prop);
            this.Writer.WriteLine(">");
        }

        protected override string Prefix
        {
            get
            {
                // This is the same prefix the module emitter uses for the WPF platform.
                return "Xam";
            }
        }
    }
}
