/*
 * Writes WPF code-behind. It reports itself as code-behind and does not use camel-case properties.
 * Its code-behind emitter is a new instance of the same class. Durations are written as
 * TimeSpan.FromMilliseconds calls. No Prefix override appears here, so the prefix is whatever the
 * base class gives.
 */
using System;

namespace Synetors.Controls.Description
{
    internal class WPFCodeBehindCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        protected override string TimespanToString(object value)
        {
            // The value must be null or a boxed double; any other type makes the cast throw
            // InvalidCastException.
            if (value == null || double.IsNaN((double)value))
                return "";
            // Writes a FromMilliseconds call; the double is turned into text with the invariant
            // culture, so the decimal separator is always a period.
            return "TimeSpan.FromMilliseconds(" + ((double)value).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
        }

        public override bool IsCodeBehind
        {
            get
            {
                return true;
            }
        }

        protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
        {
            // Each call returns a new emitter sharing the given options and result.
            return new WPFCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
        }

        public override bool UsesCamelProperties
        {
            get
            {
                return false;
            }
        }

        public WPFCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base( options, result)
        {

        }
    }
}
