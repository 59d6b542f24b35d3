/*
 * Writes Windows Forms code-behind. It reports itself as code-behind, does not use camel-case
 * properties, and gives the "Ultra" prefix. That prefix matches the one the module emitter uses
 * for WindowsForms. Its code-behind emitter is a new instance of the same class, and durations are
 * written as TimeSpan.FromMilliseconds calls.
 */
using System;

namespace Synetors.Controls.Description
{
    internal class WindowsFormsCodeBehindCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        protected override string TimespanToString(object value)
        {
            // The value must be null or a boxed double; any other type makes the cast throw
            // InvalidCastException.
            if (value == null || double.IsNaN((double)value))
                return "";
            // The double is turned into text with the invariant culture, so the decimal
            // separator is always a period.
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
            return new WindowsFormsCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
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
                return "Ultra";
            }
        }

        public WindowsFormsCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base( options, result)
        {

        }
    }
}
