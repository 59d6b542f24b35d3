/*
 * Creates a SelectionAdornmentGenerator for a document view; a view that is not an
 * EditorDocumentView is passed on as null.
 */
namespace Synetors.Controls.Editors
{
    internal class SelectionAdornmentGeneratorProvider : AdornmentGeneratorProvider
    {
        internal SelectionAdornmentGeneratorProvider()
        {
        }

        public override SyntaxEditorAdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView)
        {
            return new SelectionAdornmentGenerator(documentView as EditorDocumentView);
        }
    }
}
