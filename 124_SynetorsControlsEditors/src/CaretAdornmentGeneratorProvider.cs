/*
 * Factory that gives each document view its own caret adornment generator, which attaches itself
 * to that view when constructed.
 */
namespace Synetors.Controls.Editors
{
    internal class CaretAdornmentGeneratorProvider : AdornmentGeneratorProvider
    {
        internal CaretAdornmentGeneratorProvider()
        {
        }

        public override AdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView)
        {
            return new CaretAdornmentGenerator(documentView);
        }
    }
}
