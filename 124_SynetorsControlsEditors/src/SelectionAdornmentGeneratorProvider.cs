/*
 * Factory for selection adornment generators; the as-cast passes null for any view that is not an
 * EditorDocumentView.
 */
namespace Synetors.Controls.Editors
{
    internal class SelectionAdornmentGeneratorProvider : AdornmentGeneratorProvider
    {
        internal SelectionAdornmentGeneratorProvider()
        {
        }

        public override AdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView)
        {
            return new SelectionAdornmentGenerator(documentView as EditorDocumentView);
        }
    }
}
