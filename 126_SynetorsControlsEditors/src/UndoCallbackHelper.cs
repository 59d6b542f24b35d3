using Synetors.Documents;
using Synetors.Documents.Parsing;
using Synetors.Undo;

namespace Synetors.Controls.Editors
{
	// This is a helper class used by the common Executing and Reexecuting handlers 
	// for an parsing/classification undo actions. Their main purpose is 
	// to set the caret position after the undo has been executed (either for the first
	// or subsequent time).
    internal class UndoCallbackHelper
    {
		#region Private Members

		TextLocation _caretTextLocation;
		EditorDocumentView _documentView;

		#endregion //Private Members

		#region Constructor
		internal UndoCallbackHelper(TextLocation caretTextLocation, EditorDocumentView documentView)
		{
			_caretTextLocation = caretTextLocation;
			_documentView = documentView;
		}
		#endregion //Constructor

		#region Methods

		#region Internal Methods
		/// <summary>
		/// Puts the caret back at the saved location, but only when the undone unit belongs to this
		/// editor's document.
		/// </summary>
		internal void OnUndoExecuted(TextDocumentUndoUnit unit, UndoExecuteContext executeInfo)
		{
			var document = _documentView.SyntaxEditor.Document;

			if(unit.Target == document)
				_documentView.Caret.SetSnapshotPoint(_caretTextLocation, true); 
		} 

		#endregion //Internal Methods	
    
		#endregion //Methods
    }
}
