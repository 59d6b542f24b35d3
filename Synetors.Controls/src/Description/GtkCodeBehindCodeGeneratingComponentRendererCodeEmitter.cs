/*
 * Writes GTK code-behind. The emitter reports itself as code-behind, does not use camel-case
 * properties, and gives the "Igg" prefix. Its code-behind emitter is a new instance of the same
 * class. Durations are written as TimeSpan.FromMilliseconds calls.
 */
using System;
using System.Globalization;

namespace Synetors.Controls.Description
{
    internal class GtkCodeBehindCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        protected override string TimespanToString(object value)
        {
            // The value must be null or a boxed double; any other type makes the cast throw
            // InvalidCastException.
            if (value == null || double.IsNaN((double)value))
                return "";
            // A null or NaN duration writes nothing; otherwise the milliseconds are written in the
            // invariant culture.
            return "TimeSpan.FromMilliseconds(" + ((double)value).ToString(CultureInfo.InvariantCulture) + ")";
        }

        public override bool IsCodeBehind
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns a new emitter built from the given options and result, not this instance.
        /// </summary>
        protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            return new GtkCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
        }

        public override bool UsesCamelProperties
        {
            get
            {
                return false;
            }
        }

        protected override string Prefix
        {
            get
            {
                return "Igg";
            }
        }

        public GtkCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
        {

        }
    }
}
