// A stand-in for the Synetors rich-text editor, written from what 021 calls. It renders nothing:
// it holds a small in-memory document (RichTextDocument.cs), typed text goes into the document at
// the selection, and every change of the selection raises SelectionChanged with 216's event args.
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Synetors.Documents.RichText;

[assembly: XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Editors")]

namespace Synetors.Controls.Editors
{
    public class XamRichTextEditor : Control
    {
        private readonly RichDocumentView _documentView = new RichDocumentView();

        public XamRichTextEditor()
        {
            Focusable = true;
            Document = new RichTextDocument();
            Selection = new Selection(Document);
            Selection.Changed += (sender, e) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(_documentView));
        }

        public RichTextDocument Document { get; }

        public Selection Selection { get; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Typed text replaces the selected span, and the caret follows it.
        /// </summary>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            var span = Selection.DocumentSpan;
            Document.Replace(span, e.Text);
            Selection.DocumentSpan = new DocumentSpan(span.Start + e.Text.Length, 0);
            e.Handled = true;
        }
    }

    /// <summary>
    /// The view that shows the editor's document; the stand-in shows nothing.
    /// </summary>
    public class RichDocumentView : Control
    {
    }
}
