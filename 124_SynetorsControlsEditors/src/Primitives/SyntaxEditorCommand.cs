using System.Windows.Input;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Represents an implementation of the <see cref="ICommand"/> interface which, when executed will produce the intended result of the command with respect to the <see cref="XamSyntaxEditor"/> control.
	/// </summary>
	public class SyntaxEditorCommand : Synetors.CommandBase
	{
		#region Member Variables

		/// <summary>
		/// Fixed at construction; an instance always acts on one command type, while the editor it
		/// acts on is supplied per call as the parameter.
		/// </summary>
		private SyntaxEditorCommandType _commandType;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxEditorCommand"/> class.
		/// </summary>
		/// <param name="commandType"><see cref="SyntaxEditorCommandType"/> enumeration identifying the desired effect of the command when executed.</param>
		public SyntaxEditorCommand( SyntaxEditorCommandType commandType )
		{
			_commandType = commandType;
		}

		#endregion Constructor

		#region Base Class Overrides

		#region CanExecute

		///<summary>
		///Determines whether the command can execute in its current state.
		///</summary>
		///
		///<returns>
		///true if this command can be executed; otherwise, false.
		///</returns>
		///
		///<param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null. The parameter in this case is the <see cref="XamSyntaxEditor"/> instance on which the intended command effect will be evaluated.</param>
		///
		public override bool CanExecute( object parameter )
		{
			// A parameter that is not a XamSyntaxEditor, including null, skips every check and
			// returns false without marking the command source handled.
			XamSyntaxEditor xamSyntaxEditor = parameter as XamSyntaxEditor;

			if ( xamSyntaxEditor != null )
			{
				// Without a document or an active view there is nothing to act on, so every
				// command type is disabled; this return also leaves the command source unhandled.
				if ( xamSyntaxEditor.Document == null || xamSyntaxEditor.ActiveDocumentView == null )
					return false;

				ViewSelectionManager selectionManager = xamSyntaxEditor.ActiveDocumentView.SelectionManager;

				// Read-only state gates only the editing commands below; copy, caret movement,
				// selection and split commands stay available in a read-only document.
				bool isInReadOnlyMode = xamSyntaxEditor.Document.IsReadOnly;

				switch ( this._commandType )
				{
					// In read-only mode the break falls through to the end, which marks the source
					// handled and returns false, so the gesture is consumed without cutting.
					// Paste, Undo and Redo follow the same pattern.
					case SyntaxEditorCommandType.Cut:
						
						// Cut should be disabled when the selection is empty
						if ( !isInReadOnlyMode )
							return xamSyntaxEditor.ActiveDocumentView.SelectionManager.SelectionLength > 0;
						break;

					// No read-only check here, since copying leaves the document unchanged.
					case SyntaxEditorCommandType.Copy:

						// Copy should be disabled when the selection is empty
						return xamSyntaxEditor.ActiveDocumentView.SelectionManager.SelectionLength > 0;

					case SyntaxEditorCommandType.Paste:
						
						// Paste should be disabled whenever the clipboard doesn't contain text
						if ( !isInReadOnlyMode )
							return xamSyntaxEditor.ClipboardManager.ContainsText();
						break;

					case SyntaxEditorCommandType.Undo:
						
						// If the undo manager has any operations in it's undo stack, then the command appearance should be enabled.
						if ( !isInReadOnlyMode )
							return xamSyntaxEditor.Document.UndoManager.CanUndo;
						break;

					case SyntaxEditorCommandType.Redo:
						
						// If the undo manager contains operations in it's redo stack, then the command is enabled.
						if ( !isInReadOnlyMode )
							return xamSyntaxEditor.Document.UndoManager.CanRedo;
						break;

					// Each split command is enabled only while the editor is not already in the
					// state it sets, so repeating the current split is disabled; removing the
					// split follows the same rule with NotSplit.
					case SyntaxEditorCommandType.SplitEditAreaVertically:
						return xamSyntaxEditor.SplitStatus != EditorDocumentViewSplitStatus.SplitVertically;

					case SyntaxEditorCommandType.SplitEditAreaHorizontally:
						return xamSyntaxEditor.SplitStatus != EditorDocumentViewSplitStatus.SplitHorizontally;

					case SyntaxEditorCommandType.RemoveSplitFromEditArea:
						return xamSyntaxEditor.SplitStatus != EditorDocumentViewSplitStatus.NotSplit;

					// Changing the split options is always allowed, even in a read-only document
					// and even when the value would not change.
					case SyntaxEditorCommandType.AllowEditAreaVerticalSplits:
					case SyntaxEditorCommandType.AllowEditAreaHorizontalSplits:
					case SyntaxEditorCommandType.AllowEditAreaVerticalAndHorizontalSplits:
					case SyntaxEditorCommandType.DoNotAllowEditAreaSplitting:
						return true;

					case SyntaxEditorCommandType.IncreaseIndent:
					case SyntaxEditorCommandType.DecreaseIndent:
						return ! isInReadOnlyMode;

					case SyntaxEditorCommandType.ConvertToLowercase:
					case SyntaxEditorCommandType.ConvertToUppercase:
						// Case conversion needs both an editable document and a non-empty
						// selection; an empty selection disables it.
						return ! isInReadOnlyMode && selectionManager.SelectionLength > 0;

					case SyntaxEditorCommandType.DeleteCurrentCharacter:
					case SyntaxEditorCommandType.DeletePreviousCharacter:
					case SyntaxEditorCommandType.DeleteToBeginningOfCurrentWord:
					case SyntaxEditorCommandType.DeleteToEndOfCurrentWord:
						return ! isInReadOnlyMode;

					// Movement and selection commands never modify text, so they are enabled
					// regardless of read-only state.
					case SyntaxEditorCommandType.MoveDown:
					case SyntaxEditorCommandType.MovePageDown:
					case SyntaxEditorCommandType.MovePageUp:
					case SyntaxEditorCommandType.MoveToBottomOfPage:
					case SyntaxEditorCommandType.MoveToNextCharacter:
					case SyntaxEditorCommandType.MoveToNextWord:
					case SyntaxEditorCommandType.MoveToPreviousCharacter:
					case SyntaxEditorCommandType.MoveToPreviousWord:
					case SyntaxEditorCommandType.MoveToEndOfDocument:
					case SyntaxEditorCommandType.MoveToEndOfLine:
					case SyntaxEditorCommandType.MoveToFirstNonWhitespaceOnLine:
					case SyntaxEditorCommandType.MoveToStartOfDocument:
					case SyntaxEditorCommandType.MoveToStartOfLine:
					case SyntaxEditorCommandType.MoveToTopOfPage:
					case SyntaxEditorCommandType.MoveUp:
					case SyntaxEditorCommandType.SelectDown:
					case SyntaxEditorCommandType.SelectNextCharacter:
					case SyntaxEditorCommandType.SelectNextWord:
					case SyntaxEditorCommandType.SelectPageDown:
					case SyntaxEditorCommandType.SelectPageUp:
					case SyntaxEditorCommandType.SelectPreviousCharacter:
					case SyntaxEditorCommandType.SelectPreviousWord:
					case SyntaxEditorCommandType.SelectToBottomOfPage:
					case SyntaxEditorCommandType.SelectToEndOfDocument:
					case SyntaxEditorCommandType.SelectToEndOfLine:
					case SyntaxEditorCommandType.SelectToFirstNonWhitespaceOnLine:
					case SyntaxEditorCommandType.SelectToStartOfDocument:
					case SyntaxEditorCommandType.SelectToStartOfLine:
					case SyntaxEditorCommandType.SelectToTopOfPage:
					case SyntaxEditorCommandType.SelectUp:
						return true;

				}

				// Reached only for editing commands in read-only mode and for types not listed
				// above; the source is marked handled even though the command reports itself
				// disabled.
				if ( this.CommandSource != null )
					this.CommandSource.Handled = true;
			}

			return false;
		}

		#endregion //CanExecute

		#region Execute

		///<summary>
		///Defines the method that should be called when the command is executed.
		///</summary>
		///<param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null. The parameter in this case is the <see cref="XamSyntaxEditor"/> instance on which command result will be applied.</param>
		public override void Execute( object parameter )
		{
			XamSyntaxEditor xamSyntaxEditor = parameter as XamSyntaxEditor;

			// 12/2/10 - On a SyntaxEditorCommand.Execute call, make sure the CommandSource.Handled property is set to true if we know it's a SyntaxEditor command.
			if ( xamSyntaxEditor != null )
			{
				// Execute repeats only this guard from CanExecute; the read-only and
				// empty-selection checks are made in CanExecute alone.
				if ( xamSyntaxEditor.Document == null || xamSyntaxEditor.ActiveDocumentView == null )
					return;

				// Commands act on the active view's selection manager, so in a split editor only
				// the active view's caret and selection are affected.
				ViewSelectionManager selectionManager = xamSyntaxEditor.ActiveDocumentView.SelectionManager;

				switch ( this._commandType )
				{
					case SyntaxEditorCommandType.Cut:
						selectionManager.Cut();
						break;
					
					case SyntaxEditorCommandType.Copy:
						selectionManager.Copy();
						break;
					
					case SyntaxEditorCommandType.Paste:
						selectionManager.Paste();
						break;

					case SyntaxEditorCommandType.Undo:
						selectionManager.Undo();
						break;

					case SyntaxEditorCommandType.Redo:
						selectionManager.Redo();
						break;

					case SyntaxEditorCommandType.SplitEditAreaVertically:
						xamSyntaxEditor.SplitStatus = EditorDocumentViewSplitStatus.SplitVertically;
						break;

					case SyntaxEditorCommandType.SplitEditAreaHorizontally:
						xamSyntaxEditor.SplitStatus = EditorDocumentViewSplitStatus.SplitHorizontally;
						break;

					case SyntaxEditorCommandType.RemoveSplitFromEditArea:
						xamSyntaxEditor.SplitStatus = EditorDocumentViewSplitStatus.NotSplit;
						break;
					
					case SyntaxEditorCommandType.AllowEditAreaVerticalSplits:
						xamSyntaxEditor.SplitOptions = EditorDocumentViewSplitOptions.AllowVerticalSplitsOnly;
						break;

					case SyntaxEditorCommandType.AllowEditAreaHorizontalSplits:
						xamSyntaxEditor.SplitOptions = EditorDocumentViewSplitOptions.AllowHorizontalSplitsOnly;
						break;

					case SyntaxEditorCommandType.AllowEditAreaVerticalAndHorizontalSplits:
						xamSyntaxEditor.SplitOptions = EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits;
						break;

					case SyntaxEditorCommandType.DoNotAllowEditAreaSplitting:
						xamSyntaxEditor.SplitOptions = EditorDocumentViewSplitOptions.SplittingNotAllowed;
						break;

					case SyntaxEditorCommandType.IncreaseIndent:
						selectionManager.IncreaseIndent();
						break;

					case SyntaxEditorCommandType.DecreaseIndent:
						selectionManager.DecreaseIndent();
						break;

					case SyntaxEditorCommandType.ConvertToLowercase:
						selectionManager.ConvertToLowercase();
						break;

					case SyntaxEditorCommandType.ConvertToUppercase:
						selectionManager.ConvertToUppercase( );
						break;

					case SyntaxEditorCommandType.DeleteCurrentCharacter:
						selectionManager.DeleteCurrentCharacter();
						break;

					case SyntaxEditorCommandType.DeletePreviousCharacter:
						selectionManager.DeletePreviousCharacter();
						break;

					case SyntaxEditorCommandType.DeleteToBeginningOfCurrentWord:
						selectionManager.DeleteToBeginningOfCurrentWord();
						break;

					case SyntaxEditorCommandType.DeleteToEndOfCurrentWord:
						selectionManager.DeleteToEndOfCurrentWord();
						break;

					case SyntaxEditorCommandType.MoveDown:
						selectionManager.MoveDown();
						break;

					case SyntaxEditorCommandType.MovePageDown:
						selectionManager.MovePageDown();
						break;

					case SyntaxEditorCommandType.MovePageUp:
						selectionManager.MovePageUp();
						break;

					case SyntaxEditorCommandType.MoveToBottomOfPage:
						selectionManager.MoveToBottomOfPage();
						break;

					case SyntaxEditorCommandType.MoveToNextCharacter:
						selectionManager.MoveToNextCharacter();
						break;

					case SyntaxEditorCommandType.MoveToNextWord:
						selectionManager.MoveToNextWord();
						break;

					case SyntaxEditorCommandType.MoveToPreviousCharacter:
						selectionManager.MoveToPreviousCharacter();
						break;

					case SyntaxEditorCommandType.MoveToPreviousWord:
						selectionManager.MoveToPreviousWord();
						break;

					case SyntaxEditorCommandType.MoveToEndOfDocument:
						selectionManager.MoveToEndOfDocument();
						break;

					case SyntaxEditorCommandType.MoveToEndOfLine:
						selectionManager.MoveToEndOfLine();
						break;

					case SyntaxEditorCommandType.MoveToFirstNonWhitespaceOnLine:
						selectionManager.MoveToFirstNonWhitespaceOnLine();
						break;

					case SyntaxEditorCommandType.MoveToStartOfDocument:
						selectionManager.MoveToStartOfDocument();
						break;

					case SyntaxEditorCommandType.MoveToStartOfLine:
						selectionManager.MoveToStartOfLine();
						break;

					case SyntaxEditorCommandType.MoveToTopOfPage:
						selectionManager.MoveToTopOfPage();
						break;

					case SyntaxEditorCommandType.MoveUp:
						selectionManager.MoveUp();
						break;

					case SyntaxEditorCommandType.SelectDown:
						selectionManager.SelectDown();
						break;

					case SyntaxEditorCommandType.SelectNextCharacter:
						selectionManager.SelectNextCharacter();
						break;

					case SyntaxEditorCommandType.SelectNextWord:
						selectionManager.SelectNextWord();
						break;

					case SyntaxEditorCommandType.SelectPageDown:
						selectionManager.SelectPageDown();
						break;

					case SyntaxEditorCommandType.SelectPageUp:
						selectionManager.SelectPageUp();
						break;

					case SyntaxEditorCommandType.SelectPreviousCharacter:
						selectionManager.SelectPreviousCharacter();
						break;

					case SyntaxEditorCommandType.SelectPreviousWord:
						selectionManager.SelectPreviousWord();
						break;

					case SyntaxEditorCommandType.SelectToBottomOfPage:
						selectionManager.SelectToBottomOfPage();
						break;

					case SyntaxEditorCommandType.SelectToEndOfDocument:
						selectionManager.SelectToEndOfDocument();
						break;

					case SyntaxEditorCommandType.SelectToEndOfLine:
						selectionManager.SelectToEndOfLine();
						break;

					case SyntaxEditorCommandType.SelectToFirstNonWhitespaceOnLine:
						selectionManager.SelectToFirstNonWhitespaceOnLine();
						break;

					case SyntaxEditorCommandType.SelectToStartOfDocument:
						selectionManager.SelectToStartOfDocument();
						break;

					case SyntaxEditorCommandType.SelectToStartOfLine:
						selectionManager.SelectToStartOfLine();
						break;

					case SyntaxEditorCommandType.SelectToTopOfPage:
						selectionManager.SelectToTopOfPage();
						break;

					case SyntaxEditorCommandType.SelectUp:
						selectionManager.SelectUp();
						break;
				}

				// Marked handled only when the parameter was an editor with a document and an
				// active view; the early return above leaves it unmarked.
				if ( this.CommandSource != null )
					this.CommandSource.Handled = true;
			}

			// Reached when the parameter is not an editor and after every dispatched command; the
			// early return for a missing document or view skips it.
			base.Execute( parameter );
		}

		#endregion //Execute

		#endregion //Base Class Overrides
	}
}
