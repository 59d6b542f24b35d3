/*
 * Maps each SyntaxEditorCommandType to an action on a XamSyntaxEditor passed as the command
 * parameter. For any other parameter, CanExecute returns false and Execute only calls
 * base.Execute. When the editor has no Document or no ActiveDocumentView, both return early.
 * CanExecute disables editing commands on read-only documents, and decides the rest from selection
 * length, clipboard text, undo state or split status; navigation, selection and toggle commands
 * are always enabled. Execute forwards most commands to the active view's selection manager, sets
 * split status or options on the editor, or flips a visibility setting. It then marks the command
 * source handled and calls base.Execute.
 */
using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	#region SyntaxEditorCommand class

	/// <summary>
	/// Built-in commands for controls that are built with the XamEditor library.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <b>XamEditorCommand</b> class contains built-in routed commands for use with controls that are built using
	/// the XamEditor library. <b>XamEditorCommand</b> objects should be set to the Command property of a button or other
	/// control that needs to link UI interactions to actions performed within the control.
	/// </para>
	/// </remarks>
	public class SyntaxEditorCommand : Synetors.CommandBase
	{
		#region Private Members

		/// <summary>
		/// Fixed at construction; selects the branch taken in both CanExecute and Execute.
		/// </summary>
		private SyntaxEditorCommandType _commandType;

		#endregion // Private Members

		#region Constructor

		// Constructor
		/// <summary>
		/// Instantiates a new instance of the XamEditorCommand class.
		/// </summary>
		/// <param name="commandType"></param>
		public SyntaxEditorCommand( SyntaxEditorCommandType commandType )
		{
			this._commandType = commandType;
		}

		#endregion // Constructor

		#region Base class overrides

		#region CanExecute

		/// <summary>
		/// Determines whether the command can be executed.
		/// </summary>
		public override bool CanExecute( object parameter )
		{
			// The parameter must be the editor itself; anything else, including null, skips
			// straight to returning false without touching CommandSource.
			XamSyntaxEditor editor = parameter as XamSyntaxEditor;
			if ( null != editor )
			{
				// This early return also skips the Handled step after the switch.
				if ( null == editor.Document || null == editor.ActiveDocumentView )
					return false;

				// The selection manager and read-only flag are read once and shared by the cases
				// below.
				ViewSelectionManager selectionManager = editor.ActiveDocumentView.SelectionManager;
                bool isReadOnly = editor.Document.IsReadOnly;

				switch ( this._commandType )
				{
					case SyntaxEditorCommandType.Cut:
                        // On a read-only document, break leaves the switch, so the source is
                        // marked handled and CanExecute returns false.
                        if (false == isReadOnly)
						    return editor.ActiveDocumentView.SelectionManager.SelectionLength > 0;
                        else
                            break;
					case SyntaxEditorCommandType.Copy:
						// Copy only needs a non-empty selection, so it stays enabled in read-only
						// documents.
						return editor.ActiveDocumentView.SelectionManager.SelectionLength > 0;
					case SyntaxEditorCommandType.Paste:
                        // Paste is enabled only while the editor's clipboard manager reports that
                        // it contains text.
                        if (false == isReadOnly)
						    return editor.ClipboardManager.ContainsText();
                        else
                            break;
					// Undo and Redo follow the document's undo manager, but only on a writable
					// document.
					case SyntaxEditorCommandType.Undo:
                        if (false == isReadOnly)
						    return editor.Document.UndoManager.CanUndo;
                        else
                            break;
					case SyntaxEditorCommandType.Redo:
                        if (false == isReadOnly)
						    return editor.Document.UndoManager.CanRedo;
                        else
                            break;
					case SyntaxEditorCommandType.SplitEditAreaVertically:
						// Each split command is enabled unless the editor is already in that
						// state; with SplitVertically, SplitEditAreaVertically is false while
						// SplitEditAreaHorizontally and RemoveSplitFromEditArea are true.
						return editor.SplitStatus != EditorDocumentViewSplitStatus.SplitVertically;
					case SyntaxEditorCommandType.SplitEditAreaHorizontally:
						return editor.SplitStatus != EditorDocumentViewSplitStatus.SplitHorizontally;
					case SyntaxEditorCommandType.RemoveSplitFromEditArea:
						return editor.SplitStatus != EditorDocumentViewSplitStatus.NotSplit;
					// The split option commands are enabled even when that option is already set.
					case SyntaxEditorCommandType.AllowEditAreaVerticalSplits:
					case SyntaxEditorCommandType.AllowEditAreaHorizontalSplits:
					case SyntaxEditorCommandType.AllowEditAreaVerticalAndHorizontalSplits:
					case SyntaxEditorCommandType.DoNotAllowEditAreaSplitting:
						return true;
					case SyntaxEditorCommandType.IncreaseIndent:
					case SyntaxEditorCommandType.DecreaseIndent:
                        return !isReadOnly;
					case SyntaxEditorCommandType.ConvertToLowercase:
					case SyntaxEditorCommandType.ConvertToUppercase:
                        // Case conversion needs both a writable document and a non-empty
                        // selection.
                        return !isReadOnly && selectionManager.SelectionLength > 0;
					case SyntaxEditorCommandType.DeleteCurrentCharacter:
					case SyntaxEditorCommandType.DeletePreviousCharacter:
					case SyntaxEditorCommandType.DeleteToBeginningOfCurrentWord:
					case SyntaxEditorCommandType.DeleteToEndOfCurrentWord:
						// These commands need to hit a particular case in the switch so we don't throw an exception below.
                        // For read only document, makes no sense to allow or not allow deleting.
                        return !isReadOnly;
					// Movement, selection and toggle commands are enabled whenever an editor with
					// a document and view is given, read-only or not.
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
                    case SyntaxEditorCommandType.ToggleWhitespaceVisibility:
                    case SyntaxEditorCommandType.ToggleCurrentLineHighlightVisibility:
                    case SyntaxEditorCommandType.ToggleRulerMarginVisibility:
						return true;
					// Command types without a case end up here alongside the read-only breaks, and
					// the source is marked handled before returning false.
					default:
						break;
				}

                // Since this action doesn't execute, we should prevent other default actions, like sending keys to the text area.
                if (this.CommandSource != null)
                    this.CommandSource.Handled = true;
			}

			// Reached for non-editor parameters and for every case that broke out of the switch.
			return false;
		}

		#endregion // CanExecute

		#region Execute

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="parameter">
		/// Command parameters. The parameter must be an <see cref="XamSyntaxEditor"/> instance.
		/// </param>
        public override void Execute( object parameter )
		{
			// Same parameter rule as CanExecute, but the CanExecute checks are not repeated here;
			// Cut, for example, is forwarded whatever the read-only flag says.
			XamSyntaxEditor editor = parameter as XamSyntaxEditor;
			if ( null != editor )
			{
				// Unlike the non-editor case, this early return also skips base.Execute.
				if ( null == editor.Document || null == editor.ActiveDocumentView )
					return;

				ViewSelectionManager selectionManager = editor.ActiveDocumentView.SelectionManager;

				// Command types without a case do nothing here but still mark the source handled
				// below.
				switch ( this._commandType )
				{
					// Clipboard, undo and text-editing commands go straight to the active view's
					// selection manager.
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
						// Split status and split options are set on the editor itself rather than
						// through the selection manager.
						editor.SplitStatus = EditorDocumentViewSplitStatus.SplitVertically;
						break;
					case SyntaxEditorCommandType.SplitEditAreaHorizontally:
						editor.SplitStatus = EditorDocumentViewSplitStatus.SplitHorizontally;
						break;
					case SyntaxEditorCommandType.RemoveSplitFromEditArea:
						editor.SplitStatus = EditorDocumentViewSplitStatus.NotSplit;
						break;
					case SyntaxEditorCommandType.AllowEditAreaVerticalSplits:
						editor.SplitOptions = EditorDocumentViewSplitOptions.AllowVerticalSplitsOnly;
						break;
					case SyntaxEditorCommandType.AllowEditAreaHorizontalSplits:
						editor.SplitOptions = EditorDocumentViewSplitOptions.AllowHorizontalSplitsOnly;
						break;
					case SyntaxEditorCommandType.AllowEditAreaVerticalAndHorizontalSplits:
						editor.SplitOptions = EditorDocumentViewSplitOptions.AllowVerticalAndHorizontalSplits;
						break;
					case SyntaxEditorCommandType.DoNotAllowEditAreaSplitting:
						editor.SplitOptions = EditorDocumentViewSplitOptions.SplittingNotAllowed;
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
						selectionManager.ConvertToUppercase();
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
					// Each movement and selection command maps one to one onto the selection
					// manager method of the same name.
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
					case SyntaxEditorCommandType.ToggleWhitespaceVisibility:
                        // Flips between Visible and Collapsed; any value other than Visible, such
                        // as Hidden, counts as not visible and becomes Visible.
                        editor.WhitespaceIndicatorVisibility =
                            editor.WhitespaceIndicatorVisibility == Visibility.Visible ?
                            Visibility.Collapsed :
                            Visibility.Visible;
						break;
					case SyntaxEditorCommandType.ToggleCurrentLineHighlightVisibility:
                        // Same flip as the whitespace toggle;
                        // CurrentLineHighlightAdornmentGenerator reads this value when it decides
                        // whether to show the highlight.
                        editor.CurrentLineHighlightVisibility = 
                            editor.CurrentLineHighlightVisibility == Visibility.Visible ?
                            Visibility.Collapsed :
                            Visibility.Visible;
						break;
					case SyntaxEditorCommandType.ToggleRulerMarginVisibility:
						// The ruler margin is a plain boolean, so it is simply negated.
						editor.IsRulerMarginVisible = !editor.IsRulerMarginVisible;
						break;
				}

                // Since we handled the command above, we should set Handled of the routed event args to true so other default actions
                // will not occur. For example, commands like Delete Left should not behave like typing an alphanumeric character, which normally
                // sends Key (and KeyDown) events. Those events should not be handled, since we already handled the command. Therefore, we pass to
                // the available source at this point so it will get the chance to deal with the event.
                if (this.CommandSource != null)
                    this.CommandSource.Handled = true;
			}


			// Runs for editor parameters with a document and view, and also for non-editor
			// parameters.
			base.Execute( parameter );
		}
		#endregion // Execute

		#endregion // Base class overrides
	}

	#endregion // SyntaxEditorCommand class
}
