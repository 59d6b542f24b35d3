using System;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Code-behind counterpart for WPF; the XAML emitter hands code-behind work to this class.
    /// </summary>
    internal class WPFCodeBehindCodeGeneratingComponentRendererCodeEmitter : CodeGeneratingComponentRendererCodeEmitter
    {
        protected override string TimespanToString(object value)
        {
            if (value == null || double.IsNaN((double)value))
                return "";
            // Writes a FromMilliseconds call; the double is turned into text with the current
            // culture, so a comma decimal separator would break the generated code.
            return "TimeSpan.FromMilliseconds(" + (double)value + ")";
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
