#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Synetors;
using Synetors.Documents;
using Synetors.Documents.Parsing;
using Synetors.Undo;
using Synetors.Controls.Editors.Primitives;

#endregion // Using directives

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// <see cref="XamSyntaxEditor"/> component which handles maintaining SyntaxEditor selection states and scrolling.
	/// </summary>
	public class ViewSelectionManager : INotifyPropertyChanged
	{
		#region Private Members

		private bool _isMouseSelectionInProgress;
		private bool _mouseIsDown;
		private bool _mouseDownOriginatedInLineNumberMargin;
		private Point _mouseDownPointInTextAreaCoordinates;
		private SnapshotPoint _selectionStart;
		private SnapshotPoint _selectionStartNormalized;
		private SnapshotPoint _selectionEnd;
		private SnapshotPoint _selectionEndNormalized;
		private bool _isNormalized;
		private bool _bypassCaretPositionUpdates;
		private bool _preserveSelectionOnSelectedTextSet;
		private bool _suppressPropertyChangedNotifications;
		private bool _suppressSelectionChangedEvents;
		private DispatcherTimer _timer;
		private Point _lastMouseMovePointInTextAreaCoordinates;
		private SnapshotPoint _lastEventSnapshotPoint;

		#endregion Private Members	
	
		#region Constructor

		internal ViewSelectionManager(EditorDocumentView documentView)
		{
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

			this.DocumentView = documentView;
			this.SyntaxEditor = documentView.SyntaxEditor;

			// Begins as an empty selection at the caret, and the normalized pair is initialized so
			// that the getters never return default points.
			_selectionStart = documentView.Caret.SnapshotPoint;
			_selectionEnd = _selectionStart;
			UpdateNormalizedLocations();
		}
		#endregion // Constructor

		#region Public Members

		#region SelectedText

		/// <summary>
		/// Gets or sets the currently selected text.
		/// </summary>
		/// <remarks>
		/// This member changes the document. If an active undo transaction exists, the change gets 
		/// added to it. Otherwise, a new transaction is created automatically.
		/// <para>This property always returns "\n" for newlines, regardless of the <see cref="SyntaxEditorLineTerminator"/>
		/// values in the underlying document snapshot.</para>
		/// </remarks>
		public string SelectedText
		{
			// Reads from the normalized pair, so the text comes out in document order whatever
			// direction the selection was made in.
			get
			{
				return SyntaxEditorUtilities.GetTextBetweenSnapshotPoints(
					this.DocumentView.CurrentSnapshot,
					this.SelectionStartNormalized, 
					this.SelectionEndNormalized);
			}
			// Replaces the selection inside one undo transaction. The transaction starts with a
			// selection undo unit, so undoing the replace restores the old anchor and caret ends
			// along with the text. AddChange must follow StartTransaction so that the unit joins
			// this transaction.
			set
			{
				TextDocument document = this.SyntaxEditor.Document;
				document.UndoManager.StartTransaction(null, null);
				document.UndoManager.AddChange(new SelectionUndoUnit(document, this.DocumentView, this.SelectionStart.GetTextLocation(), this.SelectionEnd.GetTextLocation(), this.IsNormalized));

				DocumentView.VerifyLineWithCaretIsFullyInViewAfterNextLayout();

				// The replace begins at the normalized start and covers SelectionLength, so a
				// backward selection replaces the same text as a forward one. An empty selection
				// with a non-empty value is a pure insert at the caret.
				document.Replace(value, this.SelectionStartNormalized.Position, this.SelectionLength);

				document.UndoManager.CurrentTransaction.Commit();

				// ChangeCaseOfSelectedText sets _preserveSelectionOnSelectedTextSet through
				// SetSelectedText, which keeps the selection around the replaced text. Otherwise
				// the selection collapses. For a backward selection the end is copied onto the
				// start, and for a forward one the start is copied onto the end.
				if (!_preserveSelectionOnSelectedTextSet)
				{
					if (this.IsNormalized)
					{
						CancelCurrentSelection(true);
					}
					else
					{
						CancelCurrentSelection(false);
					}
				}
				RaisePropertyChanged("SelectedText");

                // Update commands status
                this.UpdateCommandsStatus();
            }
		}
		#endregion //SelectedText

		#region SelectionEnd

		/// <summary>
		/// Gets or sets the location that marks the end of the selection anchor.
		/// </summary>
		public SnapshotPoint SelectionEnd
		{
			get
			{
				return _selectionEnd;
			}
			// Setting the end also moves the caret to it, unless _bypassCaretPositionUpdates is
			// set. Nothing happens when the validated point equals the current end, so setting the
			// same value twice raises no events and does not move the caret.
			set
			{
				SnapshotPoint newEndPoint = SyntaxEditorUtilities.EnsureSnapshotPointIsValid(value);
				if (newEndPoint != _selectionEnd)
				{
					_selectionEnd = newEndPoint;
                    UpdateNormalizedLocations();
					if (!_suppressPropertyChangedNotifications)
						RaisePropertyChanged("SelectionEnd");

					if (!_bypassCaretPositionUpdates)
					{

						// The point is revalidated as a text location against the document's
						// current snapshot before it is used to look up a view line. The point may
						// belong to an older snapshot whose line no longer exists.
						TextLocation newEndLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(this.SyntaxEditor.Document.CurrentSnapshot, newEndPoint.GetTextLocation());

						EditorDocumentView documentView = this.DocumentView;
						DocumentViewLine viewLineWithNewCaretLocation = documentView.ViewLineFromLineIndex(newEndLocation.Line);

						// When the target line has no realized view line, the caret is not moved
						// here. The line is scrolled into view, and only the scroll-into-view and
						// selection-changed steps wait for the next layout pass. Callers therefore
						// see SelectionEnd updated before the scroll has happened.
						if (viewLineWithNewCaretLocation == null)
						{
							documentView.BringLineIntoView(newEndLocation.Line, true);
							
							// local var so that we can unsubscribe it from LayoutChanged
							EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
							// The handler removes itself after its first run, so each out-of-view
							// set reacts to exactly one LayoutChanged. The local variable is
							// assigned null first so that the lambda can refer to itself.
							layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
							{
								EnsureSelectionEndCharacterIsInView();
								
								// unsubscribe the handler
								documentView.LayoutChanged -= layoutChanged;
								
								// This flag is read when the layout callback runs, not when the
								// handler was queued. A suppression scope that has already ended
								// by then no longer applies.
								if (!_suppressSelectionChangedEvents)
									RaiseSelectionChangedEvents();
							};
							documentView.LayoutChanged += layoutChanged;
						}
						else
						{
							documentView.Caret.SetSnapshotPoint(newEndLocation, false);
							EnsureSelectionEndCharacterIsInView();
							if (!_suppressSelectionChangedEvents)
								RaiseSelectionChangedEvents();
						}

					}

                    this.UpdateCommandsStatus();
                }
			}
		}
		#endregion //SelectionEnd

		#region SelectionEndNormalized

		/// <summary>
		/// Gets the logical ending point of a selection anchor (see <see cref="IsNormalized"/>).
		/// </summary>
		public SnapshotPoint SelectionEndNormalized
		{
			get { return _selectionEndNormalized; }
			private set { _selectionEndNormalized = value; }
		}
		 
		#endregion //SelectionEndNormalized

		#region SelectionLength

		/// <summary>
		/// Gets the length in code points of the selected text.
		/// </summary>
		public int SelectionLength
		{
			get 
			{ 
				return SyntaxEditorUtilities.GetLengthBetweenSnapshotPoints(this.SelectionStartNormalized, this.SelectionEndNormalized);
			}
		}
		#endregion //SelectionLength

		#region SelectionStart

		/// <summary>
		/// Gets or sets the location that marks the start of the selection anchor.
		/// </summary>
		public SnapshotPoint SelectionStart
		{
			get
			{
				return _selectionStart;
			}
			set
			{
				SnapshotPoint newStartPoint = SyntaxEditorUtilities.EnsureSnapshotPointIsValid(value);
				if (newStartPoint != _selectionStart)
				{
					_selectionStart = newStartPoint;
					UpdateNormalizedLocations();
					if (!_suppressPropertyChangedNotifications)
						RaisePropertyChanged("SelectionStart");

                    this.UpdateCommandsStatus();
                }
			}
		} 
		#endregion //SelectionStart

		#region SelectionStartNormalized

		/// <summary>
		/// Gets the logical starting point of a selection anchor (see <see cref="IsNormalized"/>).
		/// </summary>
		public SnapshotPoint SelectionStartNormalized
		{
			get { return _selectionStartNormalized; }
			private set { _selectionStartNormalized = value; }
		} 
		#endregion //SelectionStartNormalized

		#endregion //Public Members

		#region Internal Members

		#region DocumentView

		private EditorDocumentView DocumentView { get; set; } 
		#endregion //DocumentView

		#region IsMouseSelectionInProgress

		internal bool IsMouseSelectionInProgress
		{
			get { return _isMouseSelectionInProgress; }
			private set
			{
				_isMouseSelectionInProgress = value;
				if (!_suppressPropertyChangedNotifications)
					RaisePropertyChanged("IsMouseSelectionInProgress");
			}
		}

		#endregion //IsMouseSelectionInProgress

		#region IsNormalized

		private bool IsNormalized
		{
			get { return _isNormalized; }
			set { _isNormalized = value; }
		}
		#endregion //IsNormalized

		#region TotalLinesSpannedBySelection

		/// <summary>
		/// Counts the document lines touched by the selection, which indent and outdent use. A
		/// selection that ends at character 0 of a line does not count that line, because none of
		/// its text is selected. For example, start (2,5) and end (4,0) give last line 3 and a
		/// count of 2. The Max clamps keep the count at least 1, and an empty selection counts as
		/// 1.
		/// </summary>
		internal int TotalLinesSpannedBySelection
		{
			get
			{
				if (this.SelectionLength == 0)
					return 1;

				int lastLine = this.SelectionEndNormalized.GetTextLocation().Character != 0 ? 
					this.SelectionEndNormalized.GetTextLocation().Line :
					Math.Max(this.SelectionStartNormalized.GetTextLocation().Line, this.SelectionEndNormalized.GetTextLocation().Line - 1);

				return Math.Max(1, lastLine - this.SelectionStartNormalized.GetTextLocation().Line + 1);
			}
		}
		#endregion //TotalLinesSpannedBySelection

		#region SyntaxEditor

		private XamSyntaxEditor SyntaxEditor { get; set; }
		#endregion //SyntaxEditor

		#region Timer

		/// <summary>
		/// Created lazily on first use and reused. The 100 ms interval sets the auto-scroll rate,
		/// since each tick scrolls by a distance-based amount.
		/// </summary>
		private DispatcherTimer Timer
		{
			get
			{
				if (_timer == null)
				{
					_timer = new DispatcherTimer();
					_timer.Interval = TimeSpan.FromMilliseconds(100);
					_timer.Tick += new EventHandler(OnTimerTick);
				}
				return _timer;
			}
		}
		#endregion //Timer

		#endregion //Internal Members

		#region ICommandTarget Members		

		#region ConvertToLowercase
	
		/// <summary>
		/// Converts the selected text to lower-case characters, preserving the current selection. Does nothing if all selected characters are already lower-case.
		/// </summary>
        public void ConvertToLowercase()
		{
			this.ChangeCaseOfSelectedText(false);
		}

		#endregion // ConvertToLowercase	
    
		#region ConvertToUppercase
	
		/// <summary>
		/// Converts the selected text to upper-case characters, preserving the current selection.  Does nothing if all selected characters are already upper-case.
		/// </summary>
        public void ConvertToUppercase()
		{
			this.ChangeCaseOfSelectedText(true);	
		}
		#endregion // ConvertToUppercase

		#region	Copy
	
		/// <summary>
		/// Copies the currently selected text to the clipboard, provided there is an active selection.
		/// </summary>
        public void Copy()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;

			// Reads the editor's active view manager, not necessarily this instance.
			ViewSelectionManager manager = editor.ActiveDocumentView.SelectionManager;

			// Empty selections are ignored, so the Executing event is raised only when there is
			// text. A handler can cancel by setting Cancel. The clipboard receives the data
			// object's text, so changes a handler made to the data object are used.
			if (manager.SelectionLength > 0)
			{
				SyntaxEditorDataObject dataObject = new SyntaxEditorDataObject(manager.SelectedText, SyntaxEditorDataFormats.Text);

				// Fire the ClipboardOperationExecutingEvent
				ClipboardOperationExecutingEventArgs e = new ClipboardOperationExecutingEventArgs(ClipboardOperation.Copy, dataObject);
				editor.RaiseClipboardOperationExecuting(e);

				if (!e.Cancel)
				{
					// Set the clipboard contents
					editor.ClipboardManager.SetText(dataObject.GetData(SyntaxEditorDataFormats.Text) as string);

					// Fire the ClipboardOperationExecutedEvent
					editor.RaiseClipboardOperationExecuted(new ClipboardOperationExecutedEventArgs(ClipboardOperation.Copy, dataObject));
				}
			}
		}
		#endregion // Copy	
    
		#region	Cut
	
		/// <summary>
		/// Removes the selected text from the current document and copies it to the clipboard, provided there is an active selection.
		/// </summary>
        public void Cut()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;

			if (editor.Document == null)
				return;

			// Don't cut anything if the document is flagged read-only
			if (editor.Document.IsReadOnly)
				return;

			ViewSelectionManager manager = editor.ActiveDocumentView.SelectionManager;

			if (manager.SelectionLength > 0)
			{
				SyntaxEditorDataObject dataObject = new SyntaxEditorDataObject(manager.SelectedText, SyntaxEditorDataFormats.Text);

				// Fire the ClipboardOperationExecutingEvent
				ClipboardOperationExecutingEventArgs e = new ClipboardOperationExecutingEventArgs(ClipboardOperation.Cut, dataObject);
				editor.RaiseClipboardOperationExecuting(e);

				if (!e.Cancel)
				{
					// The composition is ended only after the Executing handlers have allowed the
					// cut. The clipboard is written before the text is removed, so a failing
					// removal still leaves the copy.
					this.EndCompositionIfActive();

					// Set the clipboard text
					editor.ClipboardManager.SetText(dataObject.GetData(SyntaxEditorDataFormats.Text) as string);

					manager.SelectedText = String.Empty;

					// Fire the ClipboardOperationExecutedEvent
					editor.RaiseClipboardOperationExecuted(new ClipboardOperationExecutedEventArgs(ClipboardOperation.Cut, dataObject));
				}
			}
		}
		#endregion // Cut
    
		#region DecreaseIndent
	
		/// <summary>
		/// Outdents all visible lines currently spanned by a selection anchor.
		/// </summary>
        public void DecreaseIndent()
		{
			this.SyntaxEditor.Document.OutdentLines(this.SelectionStartNormalized.GetTextLocation().Line, this.TotalLinesSpannedBySelection);
		} 

		#endregion // DecreaseIndent

		#region DeleteCurrentCharacter

		/// <summary>
		/// Deletes the character directly to the right of the caret, or the current selection if <see cref="SelectionLength"/> is greater than 0.
		/// </summary>
        public void DeleteCurrentCharacter()
		{
			this.DeleteCharacterHelper(false);
		}
		#endregion // DeleteCurrentCharacter

		#region DeletePreviousCharacter

		/// <summary>
		/// Deletes the character directly to the left of the caret, or the current selection if <see cref="SelectionLength"/> is greater than 0.
		/// </summary>
        public void DeletePreviousCharacter()
		{
			this.DeleteCharacterHelper(true);
		}
		#endregion // DeletePreviousCharacter	

		#region DeleteToBeginningOfCurrentWord

		/// <summary>
		/// Deletes the current selection, or from the end of the current token to the beginning of the current word, based on current caret position.
		/// </summary>
        public void DeleteToBeginningOfCurrentWord()
		{
			this.DeleteWordHelper(true);
		}
		#endregion // DeleteToBeginningOfCurrentWord

		#region DeleteToEndOfCurrentWord	
    
		/// <summary>
		/// Deletes the current selection or from the current caret position to the end of the current word.
		/// </summary>
        public void DeleteToEndOfCurrentWord()
		{
			this.DeleteWordHelper(false);
		}
		#endregion // DeleteToEndOfCurrentWord

		#region IncreaseIndent
	
		/// <summary>
		/// Indents all visible lines currently spanned by a selection anchor.
		/// </summary>
        public void IncreaseIndent()
		{
			this.SyntaxEditor.Document.IndentLines(this.SelectionStartNormalized.GetTextLocation().Line, TotalLinesSpannedBySelection);
		}
		#endregion // IncreaseIndent

		#region MoveDown

		/// <summary>
		/// Cancels any existing selection and moves the caret down to the line immediately below it.
		/// </summary>			
        public void MoveDown()
		{
			this.MoveUpDown(false, false);
		}
		#endregion // MoveDown

		#region MovePageDown
	
		/// <summary>
		/// Cancels any existing selection and moves the caret down one page.
		/// </summary>
        public void MovePageDown()
		{
			this.MovePageUpDown(false, false, false);
		}
		#endregion // MovePageDown
		
		#region MovePageUp

		/// <summary>
		/// Cancels any existing selection and moves the caret up one page.
		/// </summary>
        public void MovePageUp()
		{
			this.MovePageUpDown(true, false, false);
		}
		#endregion // MovePageUp

		#region MoveToBottomOfPage

		/// <summary>
		/// Cancels any existing selection and sets the caret to the first character currently displayed on the last line of the text editor display.
		/// </summary>
		public void MoveToBottomOfPage()
		{
			MovePageUpDown(false, false, true);
		}
		#endregion // MoveToBottomOfPage

		#region MoveToNextCharacter

		/// <summary>
		/// Cancels any existing selection and attempts to move the caret to the right by one character.
		/// </summary>

        public void MoveToNextCharacter()
		{
			this.MoveLeftRight(false, false, false);
		}
		#endregion // MoveToNextCharacter

		#region MoveToNextWord

		/// <summary>
		/// Cancels any existing selection and moves the caret to the closest adjacent token or word to the right of the caret.
		/// </summary>
        public void MoveToNextWord()
		{
			this.MoveLeftRight(false, true, false);
		}
		#endregion // MoveToNextWord

		#region MoveToPreviousCharacter

		/// <summary>
		/// Cancels any existing selection and attempts to move the caret to the left by one character.
		/// </summary>
        public void MoveToPreviousCharacter()
		{
			this.MoveLeftRight(true, false, false);
		}
		#endregion // MoveToPreviousCharacter

		#region MoveToPreviousWord

		/// <summary>
		/// Cancels any existing selection and moves the caret to the closest adjacent token or word to the left of the caret.
		/// </summary>
        public void MoveToPreviousWord()
		{
			this.MoveLeftRight(true, true, false);
		}
		#endregion // MoveToPreviousWord
	
		#region MoveToEndOfDocument

		/// <summary>
		/// Cancels any existing selection and moves the caret to the last character of the last line of the document.
		/// </summary>
        public void MoveToEndOfDocument()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			TextDocumentSnapshot snapshot = this.DocumentView.Document.CurrentSnapshot;
			this.DocumentView.GoToTextLocation(snapshot.LocationFromOffset(snapshot.Length));
		}
		#endregion // MoveToEndOfDocument
    
		#region MoveToEndOfLine

		/// <summary>
		/// Cancels any existing selection and moves the caret to the last character of the current line.
		/// </summary>
        public void MoveToEndOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			Caret caret = documentView.Caret;
			DocumentViewLine viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (viewLineWithCaret == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

					if (viewLineWithCaret != null)
					{
						caret.SetSnapshotPoint(viewLineWithCaret.LineEndTextLocation, true);
						caret.PreferredCharacterPosition = viewLineWithCaret.LineEndTextLocation.Character;
						documentView.EnsureXOffsetInView(viewLineWithCaret.GetXOffsetFromCharacterIndex(viewLineWithCaret.LineEndTextLocation.Character));
					}

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				caret.SetSnapshotPoint(viewLineWithCaret.LineEndTextLocation, true);
				caret.PreferredCharacterPosition = viewLineWithCaret.LineEndTextLocation.Character;
				documentView.EnsureXOffsetInView(viewLineWithCaret.GetXOffsetFromCharacterIndex(viewLineWithCaret.LineEndTextLocation.Character));

			}
		}
		#endregion // MoveToEndOfLine

		#region MoveToFirstNonWhitespaceOnLine

		/// <summary>
		/// Cancels any existing selection and moves the caret to the first non-whitespace character on the current line, or if the first such iteration, then the first character in the line.
		/// </summary>
        public void MoveToFirstNonWhitespaceOnLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			TextDocumentSnapshot snapshot = document.CurrentSnapshot;

			TextLocation foundLocation = SyntaxEditorUtilities.GetLocationOfFirstNonWhitespaceTokenOnLine(snapshot, caret.TextLocation.Line);

			TextLocation newTextLocation;

			// A repeated press flips between the first non-whitespace column and column 0.
			if (caret.TextLocation.Character == foundLocation.Character)
				newTextLocation = new TextLocation(caret.TextLocation.Line, 0);
			else
				newTextLocation = foundLocation;

            DocumentViewLine line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (line == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

					if (line != null)
					{
						caret.SetSnapshotPoint(newTextLocation, true);
						caret.PreferredCharacterPosition = newTextLocation.Character;
						documentView.EnsureXOffsetInView(line.GetXOffsetFromCharacterIndex(newTextLocation.Character));
					}

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				caret.SetSnapshotPoint(newTextLocation, true);
				caret.PreferredCharacterPosition = newTextLocation.Character;
				documentView.EnsureXOffsetInView(line.GetXOffsetFromCharacterIndex(newTextLocation.Character));
			}			
		}

		#endregion // MoveToFirstNonWhitespaceOnLine
    
		#region MoveToStartOfDocument

		/// <summary>
		/// Cancels any existing selection and moves the caret to the first character of the first line of the document.
		/// </summary>
        public void MoveToStartOfDocument()
		{
			if ( this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			
			TextDocumentSnapshot snapshot = documentView.Document.CurrentSnapshot;
			
			Caret caret = documentView.Caret;

            // The caret is placed only after layout, on the line shown at the top of the viewport,
            // which may not be document line 0.
            documentView.FirstVisibleLineNumber = 0;

            // local var so that we can unsubscribe it from LayoutChanged
            EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
            layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
			{
                // We need to use the ViewLine at the top position instead of using line 0 because it could have been bookmarked.
                DocumentViewLine startingLine = documentView.ViewLineFromVerticalOffset(0);
                TextLocation firstVisibleTextLocation = new TextLocation(startingLine.SnapshotLineInfo.LineIndex, 0);

                caret.SetSnapshotPoint(firstVisibleTextLocation, true);
                caret.PreferredCharacterPosition = 0;

                // unsubscribe the handler
                documentView.LayoutChanged -= layoutChanged;
			};

            documentView.LayoutChanged += layoutChanged;
		}
		#endregion // MoveToStartOfDocument
    
		#region MoveToStartOfLine

		/// <summary>
		/// Cancels any existing selection and moves the caret to the first character of the current line.
		/// </summary>
        public void MoveToStartOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;
			DocumentViewLine viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (viewLineWithCaret == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

					if (viewLineWithCaret != null)
					{
						caret.SetSnapshotPoint(viewLineWithCaret.LineStartTextLocation, true);
						caret.PreferredCharacterPosition = 0;
						documentView.EnsureXOffsetInView(viewLineWithCaret.GetXOffsetFromCharacterIndex(viewLineWithCaret.LineStartTextLocation.Character));
					}

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};
				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				caret.SetSnapshotPoint(viewLineWithCaret.LineStartTextLocation, true);
				caret.PreferredCharacterPosition = 0;
				documentView.EnsureXOffsetInView(viewLineWithCaret.GetXOffsetFromCharacterIndex(viewLineWithCaret.LineStartTextLocation.Character));
			}
		}
		#endregion // MoveToStartOfLine

		#region MoveToTopOfPage
	
		/// <summary>
		/// Cancels any existing selection and sets the caret to the first character currently displayed on the first line of the text editor display.
		/// </summary>
        public void MoveToTopOfPage()
		{
			this.MovePageUpDown(true, false, true);
		}
		#endregion // MoveToTopOfPage

		#region MoveUp

		/// <summary>
		/// Cancels any existing selection and moves the caret up to to the line immediately above it.
		/// </summary>
        public void MoveUp()
		{
			this.MoveUpDown(true, false);
		}
		#endregion // MoveUp

		#region Paste

		/// <summary>
		/// Replaces the current selection with the text currently on the clipboard, if the text on the clipboard contains any text.
		/// </summary>
        public void Paste()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;

			if (editor.Document == null)
				return;

			// Don't paste anything if the document is flagged read-only
			if (editor.Document.IsReadOnly)
				return;

			if (editor.ClipboardManager.ContainsText())
			{
				SyntaxEditorDataObject dataObject = new SyntaxEditorDataObject(editor.ClipboardManager.GetText(), SyntaxEditorDataFormats.Text);

				// Fire the ClipboardOperationExecutingEvent
				ClipboardOperationExecutingEventArgs e = new ClipboardOperationExecutingEventArgs(ClipboardOperation.Paste, dataObject);
				editor.RaiseClipboardOperationExecuting(e);

				if (!e.Cancel)
				{
					this.EndCompositionIfActive();

					// Pastes through the SelectedText setter, so the paste is a single undo
					// transaction and the selection collapses after it.
					editor.ActiveDocumentView.SelectionManager.SelectedText = dataObject.GetData(SyntaxEditorDataFormats.Text) as string;

					// Fire the ClipboardOperationExecutedEvent
					editor.RaiseClipboardOperationExecuted(new ClipboardOperationExecutedEventArgs(ClipboardOperation.Paste, dataObject));
				}
			}
		}
		#endregion // Paste	
	
		#region	Redo
	
		/// <summary>
		/// Redoes the last change made to the document visible in the editor, if available.
		/// </summary>
		public void Redo()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;

			if (editor.Document == null)
				return;

			// Don't redo anything if the document is flagged read-only
			if (editor.Document.IsReadOnly)
				return;

			UndoManager undoManager = editor.Document.UndoManager;

			if (undoManager.CanRedo)
				undoManager.Redo(1);
		}
		#endregion // Redo

		#region SelectDown

		/// <summary>
		/// Selects from the current caret position to the line immediately below it.
		/// </summary>
        public void SelectDown()
		{
			this.MoveUpDown(false, true);
		}
		#endregion // SelectDown

		#region SelectLine

		/// <summary>
		/// Selects an entire line, including the newline character.
		/// </summary>
        public void SelectLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			DocumentViewLine viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (viewLineWithCaret == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

					if (viewLineWithCaret != null)
					{
						// Selects the whole view line from its start to its end text location.
						this.SelectionStart = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineStartTextLocation, document.CurrentSnapshot);
						this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineEndTextLocation, document.CurrentSnapshot);
					}

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};
				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionStart = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineStartTextLocation, document.CurrentSnapshot);
				this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineEndTextLocation, document.CurrentSnapshot);
			}
		}

		#endregion // SelectLine

		#region SelectNextCharacter

		/// <summary>
		/// Selects from the caret to the closest adjacent character to the right.
		/// </summary>
        public void SelectNextCharacter()
		{
			this.MoveLeftRight(false, false, true);
		}
		#endregion // SelectNextCharacter

		#region SelectNextWord

		/// <summary>
		/// Selects from the caret to the closest adjacent token or word to the right of the caret.
		/// </summary>
        public void SelectNextWord()
		{
			this.MoveLeftRight(false, true, true);
		}
		#endregion // SelectNextWord

		#region SelectPageDown

		/// <summary>
		/// Selects from the current caret position to the same character position one full page below it.
		/// </summary>
        public void SelectPageDown()
		{
			this.MovePageUpDown(false, true, false);
		}
		#endregion // SelectPageDown

		#region SelectPageUp

		/// <summary>
		/// Selects from the current caret position to the same character position one full page above it.
		/// </summary>
        public void SelectPageUp()
		{
			this.MovePageUpDown(true, true, false);
		}
		#endregion // SelectPageUp

		#region SelectPreviousCharacter

		/// <summary>
		/// Selects from the caret to the closest adjacent character to the left.
		/// </summary>
        public void SelectPreviousCharacter()
		{
			this.MoveLeftRight(true, false, true);
		}
		#endregion // SelectPreviousCharacter

		#region SelectPreviousWord

		/// <summary>
		/// Selects from the caret to the closest adjacent token or word to the left of the caret.
		/// </summary>
        public void SelectPreviousWord()
		{
			this.MoveLeftRight(true, true, true);
		}
		#endregion // SelectPreviousWord

		#region SelectToBottomOfPage
	
		/// <summary>
		/// Selects from the current caret position to the same character position on the last character on the current page.
		/// </summary>
        public void SelectToBottomOfPage()
		{
			MovePageUpDown(false, true, true);
		}
		#endregion // SelectToBottomOfPage

		#region SelectToEndOfDocument

		/// <summary>
		/// Selects from the current caret position to the end of the last line of the document.
		/// </summary>
        public void SelectToEndOfDocument()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			TextDocumentSnapshot snapshot = document.CurrentSnapshot;
			// The selection end goes to the end of the last line. The caret line itself may stay
			// out of view.
			int lastLineIndex = snapshot.LineCount - 1;

			DocumentViewLine viewLineWithCaret = documentView.ViewLineFromLineIndex(lastLineIndex); 

			if (viewLineWithCaret == null)
			{
				documentView.BringLineIntoView(lastLineIndex, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					viewLineWithCaret = documentView.ViewLineFromLineIndex(lastLineIndex);

					if (viewLineWithCaret != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineEndTextLocation, document.CurrentSnapshot);
					}

					// This runs even when the view line never appeared, and then keeps the caret's
					// current column.
					caret.PreferredCharacterPosition = caret.TextLocation.Character;

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineEndTextLocation, document.CurrentSnapshot);
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}
		#endregion // SelectToEndOfDocument

		#region SelectToEndOfLine

		/// <summary>
		/// Selects from the current caret position to the last character of the current line.
		/// </summary>
        public void SelectToEndOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

            DocumentViewLine viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (viewLineWithCaret == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

					if (viewLineWithCaret != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineEndTextLocation, document.CurrentSnapshot);
					}

					caret.PreferredCharacterPosition = caret.TextLocation.Character;

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};
				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineEndTextLocation, document.CurrentSnapshot);
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		} 
		#endregion // SelectToEndOfLine

		#region SelectToFirstNonWhitespaceOnLine

		/// <summary>
		/// Selects from the current caret position to the first non-whitespace character on the current line, or if the first such iteration, then the first character in the line.
		/// </summary>
		public void SelectToFirstNonWhitespaceOnLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			TextDocumentSnapshot snapshot = document.CurrentSnapshot;

			TextLocation foundLocation = SyntaxEditorUtilities.GetLocationOfFirstNonWhitespaceTokenOnLine(snapshot, caret.TextLocation.Line);

			TextLocation newTextLocation;

			// The same alternation as the caret move: at the first non-whitespace column the end
			// goes to column 0 instead.
			if (caret.TextLocation.Character == foundLocation.Character)
				newTextLocation = new TextLocation(caret.TextLocation.Line, 0);
			else
				newTextLocation = foundLocation;

            DocumentViewLine line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (line == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

					if (line != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
					}

					caret.PreferredCharacterPosition = caret.TextLocation.Character;

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}

		#endregion // SelectToFirstNonWhitespaceOnLine

		#region SelectToStartOfDocument

		/// <summary>
		/// Selects from the current caret position to the first character of the first line of the document.
		/// </summary>
        public void SelectToStartOfDocument()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			// Only line 0 is checked, so the end is set when that line is realized.
			DocumentViewLine viewLineWithCaret = documentView.ViewLineFromLineIndex(0); 

			if (viewLineWithCaret == null)
			{
				documentView.BringLineIntoView(0, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					viewLineWithCaret = documentView.ViewLineFromLineIndex(0);

					if (viewLineWithCaret != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(new TextLocation(0, 0), document.CurrentSnapshot);
					}

					caret.PreferredCharacterPosition = caret.TextLocation.Character;

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};
				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(new TextLocation(0, 0), document.CurrentSnapshot); 
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}
		#endregion // SelectToStartOfDocument

		#region SelectToStartOfLine

		/// <summary>
		/// Selects from the current caret position to the first character of the current line.
		/// </summary>
        public void SelectToStartOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			TextDocument document = documentView.Document;

			Caret caret = documentView.Caret;

            DocumentViewLine viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (viewLineWithCaret == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					viewLineWithCaret = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

					if (viewLineWithCaret != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineStartTextLocation, document.CurrentSnapshot);
					}

					caret.PreferredCharacterPosition = caret.TextLocation.Character;

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};
				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(viewLineWithCaret.LineStartTextLocation, document.CurrentSnapshot);
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}
		#endregion // SelectToStartOfLine

		#region SelectToTopOfPage

		/// <summary>
		/// Selects from the current caret position to the first character currently displayed on the first line of the text editor display.
		/// </summary>
        public void SelectToTopOfPage()
		{
			this.MovePageUpDown(true, true, true);
		}
		#endregion // SelectToTopOfPage

		#region SelectUp

		/// <summary>
		/// Selects from the current caret position to the line immediately above it.
		/// </summary>
        public void SelectUp()
		{
			this.MoveUpDown(true, true);
		}
		#endregion // SelectUp

		#region Undo

		/// <summary>
		/// Undoes the last change made to the document visible in the editor, if available.
		/// </summary>
        public void Undo()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;

			if (editor.Document == null)
				return;

			// Don't undo anything if the document is flagged read-only
			if (editor.Document.IsReadOnly)
				return;

			UndoManager undoManager = editor.Document.UndoManager;

			if (undoManager.CanUndo)
				undoManager.Undo(1);
		}
		#endregion // Undo

		#endregion //ICommandTarget Members

		#region Internal Methods

		#region CancelCurrentSelection

		/// <summary>
		/// With preserveCaretPosition the selection collapses onto the end, which is where the
		/// caret is. The start setter does not announce SelectionEnd or raise the selection-changed
		/// event, so they are raised explicitly here. Without it, the collapse goes onto the start
		/// through the end setter, which also moves the caret.
		/// </summary>
		internal void CancelCurrentSelection(bool preserveCaretPosition)
		{
			if (preserveCaretPosition)
			{
				this.SelectionStart = this.SelectionEnd;

				RaiseAllNotificationsHelper();
			}
			else
			{
				this.SelectionEnd = this.SelectionStart;
			}
		}
		#endregion // CancelCurrentSelection

        /// <summary>
        /// Both bounds are inclusive, so a point exactly at either end of the selection, or at the
        /// caret when the selection is empty, counts as inside.
        /// </summary>
        internal static bool GetIsSnapshotPointInSelection(SnapshotPoint snapshotPoint, EditorDocumentView documentView)
        {
            if (snapshotPoint.Position < documentView.SelectionManager.SelectionStartNormalized.Position)
                return false;

            if (snapshotPoint.Position > documentView.SelectionManager.SelectionEndNormalized.Position)
                return false;

            return true;
        }

        internal static bool GetIsTextAreaPointInSelection(Point pointInTextAreaCoordinates, EditorDocumentView documentView)
        {
            SnapshotPoint point = documentView.SnapshotPointFromScreenPoint(pointInTextAreaCoordinates);

            return ViewSelectionManager.GetIsSnapshotPointInSelection(point, documentView);
        }

		#region OnMouseDown

        /// <summary>
        /// Captures the mouse after the press point has been processed, so move and up events keep
        /// arriving while the pointer is outside the presenter. That is what makes drag-selection
        /// and auto-scroll possible.
        /// </summary>
        internal void OnMouseLeftButtonDown(MouseButtonEventArgs e, bool mouseDownOriginatedInLineNumberMargin)
		{
			_mouseIsDown = true;
			_mouseDownPointInTextAreaCoordinates = e.GetPosition(this.DocumentView.Presenter.TextArea);
			_mouseDownOriginatedInLineNumberMargin = mouseDownOriginatedInLineNumberMargin;
			this.ProcessMouseDownPoint(_mouseDownPointInTextAreaCoordinates);

            this.DocumentView.Presenter.CaptureMouse();
        }
		#endregion //OnMouseDown	

		#region OnMouseUp

        /// <summary>
        /// Stops the auto-scroll timer and releases capture on every button-up, even when no drag
        /// took place.
        /// </summary>
        internal void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			_mouseIsDown = false;
			this.IsMouseSelectionInProgress = false;
			this.Timer.Stop();
			this.DocumentView.Presenter.ReleaseMouseCapture();

			// Do not allow an mouse event generated by an ime composition to draw an explicit text
			// selection so if a selection did occur try and remove it
			EditorDocumentView documentView = this.DocumentView;
			if (documentView.ImeEditorHelperState.IsInComposition && this.SelectionLength > 0)
			{
				// The selection is saved as plain offsets because ending the composition changes
				// the snapshot. The points are then rebuilt on the new snapshot from those
				// offsets. This assumes the commit does not shift text in front of them.
				int selStart = (int)this.SelectionStart;
				int selEnd = (int)this.SelectionEnd;

				documentView.ForceImeCompositionEnd();
				this.SelectionStart = new SnapshotPoint(documentView.CurrentSnapshot, selStart);
				this.SelectionEnd = new SnapshotPoint(documentView.CurrentSnapshot, selEnd);
			}
		} 
		#endregion // OnMouseUp	
    
		#region OnMouseMove

		/// <summary>
		/// Does nothing unless a left-button press is active. Inside the text area, or anywhere on
		/// its rows for a margin drag, the selection end follows the mouse and the timer is
		/// stopped. Beside, above or below the text area the auto-scroll timer takes over.
		/// IsMouseSelectionInProgress is set on every move while the button is held.
		/// </summary>
		internal void OnMouseMove(MouseEventArgs e)
		{
			if (!_mouseIsDown)
			{
				return;
			}

			EditorDocumentView documentView = this.DocumentView;
			EditorDocumentViewTextArea textArea = documentView.Presenter.TextArea;
			Point mouseMovePointInTextAreaCoordinates = e.GetPosition(textArea);
			_lastMouseMovePointInTextAreaCoordinates = mouseMovePointInTextAreaCoordinates;
	
			if (textArea.ContainsPoint(mouseMovePointInTextAreaCoordinates) || (_mouseDownOriginatedInLineNumberMargin && textArea.ContainsY(mouseMovePointInTextAreaCoordinates)))
			{
				if (this.Timer.IsEnabled)
				{
					this.Timer.Stop();	
				}

				TextLocation newTextLocation = documentView.TextLocationFromScreenPoint(mouseMovePointInTextAreaCoordinates);

				// A margin drag selects whole lines. Dragging at or below the start line puts the
				// end at the start of the following line, so the line under the mouse is included.
				// On the last line, which has no following line, the end goes to the line end
				// instead, using int.MaxValue clamped by EnsureTextLocationIsValid. Dragging above
				// the start line puts the end at column 0 of the line under the mouse.
				if (_mouseDownOriginatedInLineNumberMargin)
				{
					newTextLocation = new TextLocation(newTextLocation.Line, 0);

					if (newTextLocation.Line >= this.SelectionStart.GetTextLocation().Line)
					{
						if (newTextLocation.Line < documentView.CurrentSnapshot.LineCount - 1)
						{
							newTextLocation = new TextLocation(newTextLocation.Line + 1, 0);
						}
						else
						{
							newTextLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(
								documentView.CurrentSnapshot,
								new TextLocation(newTextLocation.Line, int.MaxValue));
						}
					}
					else
					{
						newTextLocation = new TextLocation(newTextLocation.Line, 0);
					}
				}

				this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, documentView.CurrentSnapshot);
				// The column the mouse lands on becomes the remembered column, so later up and
				// down moves keep it.
				documentView.Caret.PreferredCharacterPosition = documentView.Caret.TextLocation.Character;
			}
			else if (textArea.ContainsY(mouseMovePointInTextAreaCoordinates) && !textArea.ContainsX(mouseMovePointInTextAreaCoordinates) || 
				textArea.IsPointAbove(mouseMovePointInTextAreaCoordinates) || 
				textArea.IsPointBelow(mouseMovePointInTextAreaCoordinates))
			{
				if (!this.Timer.IsEnabled)
				{
					this.Timer.Start();
				}
			}	
			
			this.IsMouseSelectionInProgress = true;
		} 
		#endregion //OnMouseMove	
    
		#region ProcessMouseDownPoint

		/// <summary>
		/// A press in the line number margin leaves the selection untouched, because row selection
		/// is driven by mouse move instead. Otherwise the selection collapses at the point under
		/// the mouse. The notifications are muted during the two assignments and then raised once
		/// as a batch.
		/// </summary>
		internal void ProcessMouseDownPoint(Point pointInTextAreaCoordinates)
		{
			if (_mouseDownOriginatedInLineNumberMargin)
			{
				return;
			}

			_suppressPropertyChangedNotifications = true;
			_suppressSelectionChangedEvents = true;
            try
            {
				// The chained assignment sets the end first and then the start, so the caret move
				// happens through the SelectionEnd setter.
				this.SelectionStart = this.SelectionEnd = this.DocumentView.SnapshotPointFromScreenPoint(pointInTextAreaCoordinates);

				// This sits inside the suppression scope, but RaisePropertyChanged does not check
				// the flag. The property events still reach listeners once. The selection-changed
				// event is raised only if the new end differs from the last reported point.
				this.RaiseAllNotificationsHelper();
			}
			finally
			{
				_suppressPropertyChangedNotifications = false;
				_suppressSelectionChangedEvents = false;
			}
		}
		#endregion //ProcessMouseDownPoint

		#region RaiseSelectionChangedEvents

		/// <summary>
		/// Raises the event only when the end has moved since the last time it was raised. Repeated
		/// calls for the same caret end are therefore collapsed, even when only the start changed.
		/// The view event is raised before the editor event.
		/// </summary>
		internal void RaiseSelectionChangedEvents()
		{
			if (this.SelectionEnd != _lastEventSnapshotPoint)
			{
				this.DocumentView.RaiseSelectionChanged(new SyntaxEditorSelectionChangedEventArgs(this.DocumentView));
				this.SyntaxEditor.RaiseSelectionChanged(new SyntaxEditorSelectionChangedEventArgs(this.DocumentView));
				_lastEventSnapshotPoint = this.SelectionEnd;
			}
		}
		#endregion //RaiseSelectionChangedEvents	
    
		#region SelectAll

		/// <summary>
		/// The collapse to 0 comes first, so the start is pinned to 0 before the end is moved to
		/// the snapshot length. Without it, the end setter alone would leave the old start in
		/// place.
		/// </summary>
		internal void SelectAll()
		{
			TextDocumentSnapshot snapshot = this.DocumentView.Document.CurrentSnapshot;

			this.SelectionStart = this.SelectionEnd = new SnapshotPoint(snapshot, 0);
            this.SelectionEnd = new SnapshotPoint(snapshot, snapshot.Length);
		} 
		#endregion //SelectAll	
						
		#region TranslateStartEndPointsToCurrentSnapshot

        /// <summary>
        /// Moves both raw ends onto the view's current snapshot after an edit. An end whose
        /// snapshot is not compatible with the new one is left as it is. The normalized pair is
        /// then rebuilt with change events suppressed, so observers see nothing here.
        /// </summary>
        internal void TranslateStartEndPointsToCurrentSnapshot()
        {
            TextDocumentSnapshot newSnapshot = this.DocumentView.CurrentSnapshot;

            if (this._selectionStart.Snapshot.IsCompatibleWith(newSnapshot))
            {
                // While lines are being indented, the start tracks negatively, so text inserted
                // exactly at the start lands inside the selection instead of pushing the start
                // past it. At all other times the start tracks positively, the same as the end.
                if (this.DocumentView.IsLineIndentingInProgress)
                    this._selectionStart = this._selectionStart.TranslateTo(newSnapshot, PointTrackingMode.Negative);
                else
                    this._selectionStart = this._selectionStart.TranslateTo(newSnapshot, PointTrackingMode.Positive);
            }

            if (this._selectionEnd.Snapshot.IsCompatibleWith(newSnapshot))
                this._selectionEnd = this._selectionEnd.TranslateTo(newSnapshot, PointTrackingMode.Positive);

            // The suppression flag is reset in finally, so an exception thrown while normalizing
            // cannot leave every later change notification silenced.
            this._suppressPropertyChangedNotifications = true;
            try
            {
                this.UpdateNormalizedLocations();
            }
            finally
            {
                this._suppressPropertyChangedNotifications = false;
            }
        }
		#endregion //TranslateStartEndPointsToCurrentSnapshot
    
		#region UpdateSelectionWithCaretLocation
    
		/// <summary>
		/// Collapses the selection onto the caret after the caret was moved by other code.
		/// _bypassCaretPositionUpdates stops the SelectionEnd setter from writing the caret back,
		/// which would otherwise loop between caret and selection. The flags mute per-property
		/// events so that one batch of notifications is raised afterwards.
		/// </summary>
		internal void UpdateSelectionWithCaretLocation()
		{
			_bypassCaretPositionUpdates = true;
			_suppressPropertyChangedNotifications = true;
			_suppressSelectionChangedEvents = true;
            try
            {
				// _selectionStart is assigned to the field directly, so its own setter is skipped.
				// That skips SelectionStart validation, its change event and its command update.
				// The SelectionEnd setter on the left then normalizes, unless the caret point
				// equals the old end. The explicit UpdateNormalizedLocations call below covers
				// that case.
				this.SelectionEnd = _selectionStart = this.DocumentView.Caret.SnapshotPoint;

				// Runs while the suppression flags are still set. RaisePropertyChanged ignores
				// those flags, but RaiseSelectionChangedEvents raises only when the end differs
				// from the last reported point.
				this.RaiseAllNotificationsHelper();
				this.UpdateNormalizedLocations();
			}
			finally
			{
				_bypassCaretPositionUpdates = false;
				_suppressPropertyChangedNotifications = false;
				_suppressSelectionChangedEvents = false;
			}
		}
		#endregion //UpdateSelectionWithCaretLocation	
    
		#endregion //Internal Methods

		#region Private Methods

		#region ChangeCaseOfSelectedText

		/// <summary>
		/// With no selection this case-converts the one character after the caret and then
		/// collapses onto the end, so the caret steps right past it. At the end of the snapshot it
		/// does nothing. With a selection the text is replaced and the selection is kept.
		/// </summary>
		private void ChangeCaseOfSelectedText(bool toUpper)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;

			if (document.IsReadOnly)
				return;

			if (this.SelectionLength == 0)
			{
				// Get the character at the position
				SnapshotPoint currentLocation = this.SelectionStart;
				if (currentLocation.Position + 1 <= this.SelectionStart.Snapshot.Length)
				{
					this.SelectionEnd = this.SelectionStart + 1;
					// Preserve is false here, yet the length-1 selection still ends up empty,
					// because the next line copies the end onto the start.
					this.SetSelectedText((toUpper ? this.SelectedText.ToUpper() : this.SelectedText.ToLower()), false);
					this.SelectionStart = this.SelectionEnd;
				}
			}
			else
			{
				this.SetSelectedText((toUpper ? this.SelectedText.ToUpper() : this.SelectedText.ToLower()), true);
			}
		}
		#endregion // ChangeCaseOfSelectedText

		#region DeleteCharacterHelper

		/// <summary>
		/// With a selection this deletes it. Otherwise it deletes one unit at the caret. A
		/// backspace at column 0 deletes the previous line's newline characters, and nothing on
		/// line 0.
		/// </summary>
		private void DeleteCharacterHelper(bool previous)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			if (document.IsReadOnly)
				return;

			// Check to see if there is currently an active selection
			if(this.SelectionLength > 0)
			{
				// delete the current selection
				this.SelectedText = "";
			}
			// Otherwise delete the character directly to the left of the caret (Previous == true), or directly to the right of the caret (Previous == false).
			else
			{
				TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;

				// If the caret snapshot doesn't match the current snapshot translate it.
				if (caret.SnapshotPoint.Snapshot.Version.VersionNumber != currentSnapshot.Version.VersionNumber)
					caret.SnapshotPoint = caret.SnapshotPoint.TranslateTo(currentSnapshot);

                SnapshotLineInfo viewLIneWithCaret = currentSnapshot.LineFromIndex(caret.TextLocation.Line);

				if (!previous)
				{
					// delete the current character to the right of the caret
					SyntaxEditorUtilities.ReplaceTextHelper(
						documentView, 
						document, 
						caret.SnapshotPoint,
						String.Empty,
                        Math.Max(0, viewLIneWithCaret.OverallOffset + caret.TextLocation.Character),
						1);
				}
				else
				{
					TextLocation caretLocation = caret.TextLocation;

					if (caretLocation.Character == 0)
					{
						if (caretLocation.Line != 0)
						{
							SnapshotLineInfo lineBeforeLocationOfCurrentChar = currentSnapshot.LineFromIndex(caretLocation.Line - 1);
							// The previous line's last token carries its terminator. For a CRLF
							// ending this gives 2, so one backspace joins the lines completely.
							Token lastTokenBeforeCurrentChar = lineBeforeLocationOfCurrentChar.GetTokenAtIndex(lineBeforeLocationOfCurrentChar.TokenCount - 1, true);
							// determine how many multi-units to delete for a newline
							int numMultiUnitsToDelete = lastTokenBeforeCurrentChar.LexerToken.NewLineCharCount;

							// if it is zero at the beginning of a line that isn't the first line, then backspace onto the previous line - remove the last character of the newline
							SyntaxEditorUtilities.ReplaceTextHelper(
								documentView, 
								document, 
								caret.SnapshotPoint,
								String.Empty,
								Math.Max(0, viewLIneWithCaret.OverallOffset + caretLocation.Character - numMultiUnitsToDelete),
								numMultiUnitsToDelete);
						}
					}
					else
					{
						// delete the character to the left of the caret
						SyntaxEditorUtilities.ReplaceTextHelper(
							documentView, 
							document, 
							caret.SnapshotPoint,
							String.Empty,
                            Math.Max(0, viewLIneWithCaret.OverallOffset + caretLocation.Character - 1),
							1);
					}
				}
			}
		}
		#endregion // DeleteCharacterHelper	

		#region DeleteWordHelper

		/// <summary>
		/// With a selection this deletes it. Forward deletion removes text from the caret to the
		/// end of the current word or token. Backward deletion removes text from the word start to
		/// the caret. At a word start it removes the whole previous word, and at column 0 also the
		/// previous line's newline.
		/// </summary>
		private void DeleteWordHelper(bool previous)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			if (document.IsReadOnly)
				return;

			// Check to see if there is currently an active selection
			if (this.SelectionLength > 0)
			{
				// delete the current selection
				this.SelectedText = "";
			}
			else
			{	
				TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;

				TextLocation caretLocation = caret.TextLocation;

				TextSpan currentToken = SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(currentSnapshot, caretLocation);

				if (!previous)
				{
					int charsToDelete = currentToken.End - caret.SnapshotPoint.Position;

					SyntaxEditorUtilities.ReplaceTextHelper(
						documentView, 
						document, 
						caret.SnapshotPoint,
						String.Empty,
						caret.SnapshotPoint.Position,
						charsToDelete);
				}
				else
				{
					int charsToDelete = 0;

					if (caret.SnapshotPoint.Position == currentToken.Start)
					{
						/* 
						 * If we're going to delete backwards and unchanged start characters, we need
						 * to delete a maxumim of the last token on the previous line plus whatever the
						 * character offset to the previous word that starts at the previous line (e.g.
						 * the word we're actually starting from
						 * 
						 */
                        SnapshotLineInfo viewLineWithCaret = currentSnapshot.LineFromIndex(caret.TextLocation.Line);

                        if (caretLocation.Character == 0)
						{
                            if (caretLocation.Line != 0)
                            {
                                SnapshotLineInfo lineBeforeCaret = document.CurrentSnapshot.LineFromIndex(caretLocation.Line - 1);
                                Token lastTokenBeforeCaret = lineBeforeCaret.GetTokenAtIndex(lineBeforeCaret.TokenCount - 1, true);

                                // The deletion starts at the previous line's last word and runs
                                // across the newline to the caret. Its length is the word length
                                // plus the newline characters.
                                charsToDelete += lastTokenBeforeCaret.LexerToken.NewLineCharCount;
                                // determine the TextLocation of the last character in the word directly above this one and get its span
                                TextLocation tokenOrWordPreLocation = new TextLocation(lineBeforeCaret.LineIndex, Math.Max(0, lineBeforeCaret.TextLength - 1));
                                TextSpan tokenOrWordPreSpan = SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(currentSnapshot, tokenOrWordPreLocation);
                                charsToDelete += tokenOrWordPreSpan.Length;

                                SyntaxEditorUtilities.ReplaceTextHelper(
                                    documentView,
                                    document,
                                    caret.SnapshotPoint,
                                    String.Empty,
                                    tokenOrWordPreSpan.Offset,
                                    charsToDelete);
                            }
						}
						else
						{
							// At a word start the previous word is found by looking one character
							// to the left of the caret.
							TextLocation tokenOrWordPreLocation = new TextLocation(caretLocation.Line, caretLocation.Character - 1);
							TextSpan tokenOrWordPreSpan = SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(currentSnapshot, tokenOrWordPreLocation);
							charsToDelete = tokenOrWordPreSpan.Length;

							SyntaxEditorUtilities.ReplaceTextHelper(
								documentView, 
								document, 
								caret.SnapshotPoint,
								String.Empty,
								tokenOrWordPreSpan.Offset,
								charsToDelete);
						}
					}
					else
                    {
                        // determine how many characters are between the starting word and the caret,
                        // since we're deleting backwards those become the number of characers to delete
                        charsToDelete = caret.SnapshotPoint.Position - currentToken.Start;

                        SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, string.Empty, 
							caret.SnapshotPoint.Position - charsToDelete, charsToDelete);
                    }
                }					
            }
		}
		#endregion // DeleteWordHelper

		#region EndCompositionIfActive

		/// <summary>
		/// Commits any IME composition in progress before clipboard edits. The selection is saved
		/// as offsets and rebuilt on the snapshot that results from committing the composition.
		/// </summary>
		private void EndCompositionIfActive()
		{
			if (this.DocumentView.ImeEditorHelperState.IsInComposition)
			{
				EditorDocumentView docView = this.DocumentView;

				int selStart = (int)this.SelectionStart;
				int selEnd = (int)this.SelectionEnd;

				docView.ForceImeCompositionEnd();

				this.SelectionStart = new SnapshotPoint(docView.CurrentSnapshot, selStart);
				this.SelectionEnd = new SnapshotPoint(docView.CurrentSnapshot, selEnd);
			}
		}
		#endregion // EndCompositionIfActive

		#region EnsureSelectionEndCharacterIsInView

		/// <summary>
		/// Queued to the dispatcher so it runs after the layout pass. The view line and
		/// _selectionEnd are read when the callback runs, not when it is queued. If the line has no
		/// view line by then, no scroll is done.
		/// </summary>
		private void EnsureSelectionEndCharacterIsInView()
		{
			// We need to delay calling EnsureCharacterInView till after the layout
			// manager has performed it updated vertical and horizontal layout.
			// This is because without this the EnsureCharacterInView may be using
			// a stale document snapshot (both vertically and horizontally) when
			// determining what scrolling, if any, to do.
			this.SyntaxEditor.Dispatcher.BeginInvoke(
				new Action(() =>
					{
						DocumentViewBase documentView = this.DocumentView;

						DocumentViewLine viewLineWithSelectionEnd = documentView.ViewLineFromLineIndex(this._selectionEnd.GetTextLocation().Line);

						if (viewLineWithSelectionEnd != null)
						{
							documentView.EnsureCharacterInView(viewLineWithSelectionEnd, this._selectionEnd.GetTextLocation().Character);
						}
					}
				)
			);
		}
		#endregion // EnsureSelectionEndCharacterIsInView

		#region GetPixelsToScrollFromDistance

		/// <summary>
		/// Maps pointer distance beyond the edge to a scroll speed. Under 30 gives 1, under 50
		/// gives 2, under 70 gives 3, under 100 gives 4, and anything further gives 5.
		/// </summary>
		private int GetPixelsToScrollFromDistance(double distance)
		{
			if (distance < 30)
				return 1;
			if (distance < 50)
				return 2;
			if (distance < 70)
				return 3;
			if (distance < 100)
				return 4;
			return 5;
		}
		#endregion // GetPixelsToScrollFromDistance
    
		#region GetLinesToScrollFromDistance

		/// <summary>
		/// Lines scrolled per timer tick. Under 30 gives 1, under 50 gives 3, under 70 gives 5,
		/// under 100 gives 7, and anything further gives 10. The distance is taken as non-negative.
		/// </summary>
		private int GetLinesToScrollFromDistance(double distance)
		{
			if (distance < 30)
				return 1;
			if (distance < 50)
				return 3;
			if (distance < 70)
				return 5;
			if (distance < 100)
				return 7;
			return 10;
		}
		#endregion // GetLinesToScrollFromDistance	
	
		#region MoveLeftRight

		/// <summary>
		/// Works out how far one left or right step moves in the snapshot. Crossing a line break
		/// takes as many units as the break's newline characters, read from the last token of the
		/// line being left or entered. The actual move waits for layout when the caret line is
		/// off-screen.
		/// </summary>
		private void MoveLeftRight(bool moveLeft, bool moveByWord, bool select)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			int increment = moveLeft ? -1 : 1;

			TextLocation pre = caret.TextLocation;
			// Moving left at column 0 steps back over the previous line's newline characters. On
			// line 0 there is nothing to the left, the increment stays -1, and the helper moves
			// the caret left, which has nowhere to go.
			if (increment == -1 && pre.Character == 0)
			{
				if (pre.Line != 0)
				{
					SnapshotLineInfo lineTarget = document.CurrentSnapshot.LineFromIndex(pre.Line - 1);
					Token lastTokenInLineTarget = lineTarget.GetTokenAtIndex(lineTarget.TokenCount - 1, true);
					// If the previous line's last token has no newline characters, the increment
					// becomes 0 and the helper returns without doing anything.
					increment *= lastTokenInLineTarget.LexerToken.NewLineCharCount;
				}
			}
			else
			{
				// No need to pass in useSnapshotOffsets as false since we are using a 
				// snapshot line index, and hence the tokens are from the same snapshot
				SnapshotLineInfo lineSource = document.CurrentSnapshot.LineFromIndex(pre.Line);
				Token lastTokenInLineSource = lineSource.GetTokenAtIndex(lineSource.TokenCount - 1, true);

				if (increment == 1)
				{
					// No need to pass in useSnapshotOffsets as false since we calculated lastTokenInLineSource's
					// OverallOffset based on the config passed in to the line snapshot above
                    if (document.CurrentSnapshot.OffsetFromLocation(pre) == lastTokenInLineSource.OverallOffset)
					{
						// if it will move right, and it's at the last character of the line, set the increment to the number of 'newline' characters.
						increment = lastTokenInLineSource.LexerToken.NewLineCharCount;
					}
				}		
			}

			// ensure the corresponding view line is in view
			if (!documentView.GetIsLineInView(pre.Line, false))
			{
				documentView.BringLineIntoView(pre.Line, true);

				// local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					this.MoveLeftRightHelper(document, increment, caret, moveByWord, select);

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.MoveLeftRightHelper(document, increment, caret, moveByWord, select);
			}
		}
		#endregion // MoveLeftRight	
    
		#region MoveLeftRightHelper

		/// <summary>
		/// Applies a computed step. A plain character move with a selection only collapses it to
		/// the side in the direction of travel, which is the start for left and the end for right,
		/// and leaves the caret otherwise unmoved. A selecting move shifts only the end. A word
		/// move asks for the adjacent word location relative to the selection end.
		/// </summary>
		private void MoveLeftRightHelper(TextDocument document, int increment, Caret caret, bool moveByWord, bool select)
		{
			if (increment == 0)
			{
				return;
			}

			if (!moveByWord && !select && this.SelectionLength > 0)
			{
				// Left keeps the document-earlier end. For a backward selection that is the end,
				// which is also where the caret is. For a forward selection it is the start.
				if (increment < 0)
				{
					if (this.IsNormalized)
					{
						this.SelectionStart = this.SelectionEnd;
						RaiseAllNotificationsHelper();
					}
					else
					{
						CancelCurrentSelection(false);
					}
				}
				else
				{
					if (this.IsNormalized)
						CancelCurrentSelection(false);
					else
					{
						this.SelectionStart = this.SelectionEnd;
						RaiseAllNotificationsHelper();
					}
				}
			}
			else if (!moveByWord && select)
			{
				this.SelectionEnd = SyntaxEditorUtilities.NewSnapshotPointFromOldSnapshotPointAddingCharacters(document.CurrentSnapshot, this.SelectionEnd, increment);
			}
			else
			{
				if (moveByWord)
				{
					TextLocation newTextLocation = SyntaxEditorUtilities.GetAdjacentTokenOrWordLocation(
						document.CurrentSnapshot, 
						this.SelectionEnd.GetTextLocation(), 
						(increment > 0));
					
					if (!select)
					{
						// A plain word move first collapses the selection onto the caret end, so
						// the relative caret move starts from that end.
						if (this.SelectionLength > 0)
							CancelCurrentSelection(true);

						// Only allow lines to be expanded if needed since they may be collapsed.
						caret.Move(newTextLocation.Line - caret.TextLocation.Line , newTextLocation.Character - caret.TextLocation.Character, true, true); 
					}
					
					else
						this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
					}
				else
				{
					if (increment < 0)
						caret.MoveLeft();
					else
						caret.MoveRight(); 
				}

				DocumentViewLine viewLineWithCaret = this.DocumentView.ViewLineFromLineIndex(caret.TextLocation.Line);

				if (viewLineWithCaret != null)
					this.DocumentView.EnsureCharacterInView(viewLineWithCaret, caret.TextLocation.Character, PointTrackingMode.Positive, true);
			}
			
			// The column reached by any horizontal move becomes the remembered column for later up
			// and down moves.
			caret.PreferredCharacterPosition = caret.TextLocation.Character;
		}
		#endregion // MoveLeftRightHelper	

		#region MovePageUpDown

		/// <summary>
		/// restrictToCurrentPage handles Top and Bottom of page. It goes to the first or last
		/// visible line without scrolling, and does nothing when the caret, or the selection end
		/// when selecting, is already there. Otherwise the view scrolls a page, and the caret is
		/// placed again after layout at the same pixel position it had before the scroll.
		/// </summary>
		private void MovePageUpDown(bool moveUp, bool select, bool restrictToCurrentPage)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			Point oldCaretPixelLocation = caret.PixelLocation;

			// When the document edge is already visible, the move goes straight to the first or
			// last line at the remembered column, clamped to the line, and no scroll is done.
			if (moveUp && documentView.IsFirstLineInView)
			{
				TextLocation newTextLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(
					document.CurrentSnapshot, 
					new TextLocation(0, caret.PreferredCharacterPosition));

				if(select)
					this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
				else
					caret.SetSnapshotPoint(newTextLocation, true);					

				return;
			}
			if (!moveUp && documentView.IsLastLineInView)
			{
				TextLocation newTextLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(
					document.CurrentSnapshot,
					new TextLocation(document.CurrentSnapshot.LineCount - 1, caret.PreferredCharacterPosition));

				if (select)
					this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
				else
					caret.SetSnapshotPoint(newTextLocation, true);	
				
				return;
			}

			if (restrictToCurrentPage)
			{
				// If the page is restricted, then don't go beyond the first and last whole view lines on the current page
				if (select)
				{
					// if we're moving up, and the selection end is at the expected new caret location (at the view line that will be in view after moving up a page), return.
					if (moveUp && this.SelectionEnd.GetTextLocation().Line == documentView.FirstVisibleLineNumber)
						return;

					// if we're moving down, and the selection end is at the expected new caret location (at the view line that will be in view after moving down a page), return.
					if (!moveUp && this.SelectionEnd.GetTextLocation().Line == documentView.LastVisibleLineNumber)
						return;
				}
				else
				{
					// if we're moving up, and the caret is at the expected new caret location (at the view line that will be in view after moving up a page), return.
					if (moveUp && caret.TextLocation.Line == documentView.FirstVisibleLineNumber)
						return;

					// if we're moving down, and the caret is at the expected new caret location (at the view line that will be in view after moving down a page), return.
					if (!moveUp && caret.TextLocation.Line == documentView.LastVisibleLineNumber)
						return;
				}
			}

			if (!restrictToCurrentPage)
			{
				if (moveUp)
					documentView.ScrollManager.ScrollPageUp();
				else
					documentView.ScrollManager.ScrollPageDown();

                // local var so that we can unsubscribe it from LayoutChanged
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
				{
					MovePageUpDownHelper(moveUp, select, restrictToCurrentPage, documentView, document, this, caret, oldCaretPixelLocation);

					// unsubscribe the handler
					documentView.LayoutChanged -= layoutChanged;
				};
				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				MovePageUpDownHelper(moveUp, select, restrictToCurrentPage, documentView, document, this, caret, oldCaretPixelLocation);
			}
		}

		private void MovePageUpDownHelper(bool moveUp, bool select, bool restrictToCurrentPage, EditorDocumentView documentView, TextDocument document, ViewSelectionManager selectionManager, Caret caret, Point oldCaretPixelLocation)
		{
			// Uses the caret's old pixel Y so that, after a page scroll, the caret keeps the same
			// screen row and lands on whatever text now sits under it.
			DocumentViewLine startLine = documentView.ViewLineFromVerticalOffset(oldCaretPixelLocation.Y);

            // Make sure the textLocation is valid since it may cross the 0 line boundary for moveUp
            // and the bottom visible line for moveDown
            TextLocation newTextLocation;
			if (restrictToCurrentPage)
				newTextLocation = moveUp ?
					SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, new TextLocation(documentView.FirstVisibleLineNumber, caret.PreferredCharacterPosition))	:
					SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, new TextLocation(documentView.LastVisibleLineNumber, caret.PreferredCharacterPosition));
			else
				newTextLocation = startLine.TextLocationFromPoint(oldCaretPixelLocation);

			DocumentViewLineCollection viewLines = documentView.VisibleLines;
			if (moveUp && viewLines.Count > 0)
			{
				// When the top visible line is document line 0, the pixel mapping may land lower,
				// so line 0 is forced while the column is kept.
				if (viewLines[0].SnapshotLineInfo.LineIndex == 0)
				{
					// if it's on the first line, just move to the first line, which won't necessarily work from the above step
 					newTextLocation = new TextLocation(0, newTextLocation.Character);
				} 				
			}

			if(select)
			{
				selectionManager.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
			}
			else
			{
				caret.SetSnapshotPoint(newTextLocation, true);
			}
		}
		#endregion // MovePageUpDown	

		#region MoveUpDown

		/// <summary>
		/// When selecting, the step is taken from the selection end and the remembered column. If
		/// the end is on an edge visible line, the view scrolls one line first, and the new end is
		/// applied after layout. A plain move goes through the caret and first brings the caret
		/// line into view if it is off-screen.
		/// </summary>
		private void MoveUpDown(bool moveUp, bool select)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			int increment = moveUp ? -1 : 1;

			if (select)
			{
                // Since we could scroll vertically below we need to capture things
                // like the textLocation before doing the vertical scroll since the
                // inner lambda below needs to use these values created from the
                // initial snapshot.
				TextLocation oldLocation = SelectionEnd.GetTextLocation();
                DocumentViewLine viewLineWithcaret = documentView.ViewLineFromLineIndex(oldLocation.Line);

				bool needsScroll = false;
				if (viewLineWithcaret == null)
				{
					// figure out which line to bring into view based on the direction the caret is moving.
					if (increment == 1)
						documentView.BringLineIntoView(oldLocation.Line + 1, true);
					else
						documentView.BringLineIntoView(oldLocation.Line - 1, true);

					needsScroll = true;
				}
				else
				{
					// If the view line isn't the first or last one then there is no
					// reason to scroll yet so make sure that if we are at the first or
					// last visible line we want return a flag to inditcate that we
					// then scroll to the next or prev line
					if (increment == 1 && viewLineWithcaret.IsLastVisibleLine && !viewLineWithcaret.IsLastLine)
					{
						documentView.ScrollManager.ScrollLineDown();
						needsScroll = true;
					}
					else if (increment == -1 && viewLineWithcaret.IsFirstVisibleLine && !viewLineWithcaret.IsFirstLine)
					{
						documentView.ScrollManager.ScrollLineUp();
						needsScroll = true;
					}
				}

				// The end is built from the pre-scroll snapshot captured here. This keeps the line
				// arithmetic in the layout callback tied to the text the old location was measured
				// against.
				TextLocation newTextLocation = new TextLocation(oldLocation.Line, caret.PreferredCharacterPosition);
				
				TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;

				if (needsScroll)
				{
					EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
					layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
					{
						// update the existing selection
						this.SelectionEnd = SyntaxEditorUtilities.SnapshotPointFromTextLocationAddingLines(
							currentSnapshot,
							newTextLocation,
							increment);

						// unsubscribe the handler
						documentView.LayoutChanged -= layoutChanged;
					};

					documentView.LayoutChanged += layoutChanged;
				}
				else
				{
					// update the existing selection
					this.SelectionEnd = SyntaxEditorUtilities.SnapshotPointFromTextLocationAddingLines(currentSnapshot, newTextLocation, increment);
				}
			}
			else
			{
				TextLocation originalCaretLocation = caret.TextLocation;

				// ensure the corresponding view line is in view
				if (!documentView.GetIsLineInView(originalCaretLocation.Line, false))
				{
					documentView.BringLineIntoView(originalCaretLocation.Line, true);

					// local var so that we can unsubscribe it from LayoutChanged
					EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
					layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
					{
						this.MoveUpDownHelper(increment, caret);

						// unsubscribe the handler
						documentView.LayoutChanged -= layoutChanged;
					};

					documentView.LayoutChanged += layoutChanged;
				}
				else
				{
					this.MoveUpDownHelper(increment, caret);
				}
			}
		}

		private void MoveUpDownHelper(int increment, Caret caret)
		{
			// An increment of -1 moves up, and any other value moves down.
			if (increment == -1)
			{
				caret.MoveUp();
			}
			else
			{
				caret.MoveDown();					
			}

			DocumentViewLine viewLineWithCaret = this.DocumentView.ViewLineFromLineIndex(caret.TextLocation.Line);

            // If there isn't a view line about to come into view (i.e. the LineCollection
            // is out of sync with the viewport) then it's ok to just skip the call to
            // EnsureCharacterInView if we get a null view line.
			if (viewLineWithCaret != null)
				this.DocumentView.EnsureCharacterInView(viewLineWithCaret, caret.TextLocation.Character, PointTrackingMode.Positive, true); 
		}
		#endregion // MoveUpDown

		#region OnTimerTick

        /// <summary>
        /// Auto-scroll step, run every 100 ms while the mouse is held outside the text area.
        /// Vertical distance picks a number of lines, and horizontal distance is tripled into a
        /// pixel count. The selection end is then moved to the newly exposed edge.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            int pixelsToScroll = 1;

            EditorDocumentView documentView = this.DocumentView;
            EditorDocumentViewTextArea textArea = documentView.Presenter.TextArea;

            bool mouseAboveTextArea = textArea.IsPointAbove(_lastMouseMovePointInTextAreaCoordinates);
            bool mouseBelowTextArea = textArea.IsPointBelow(_lastMouseMovePointInTextAreaCoordinates);
            bool mouseLeftTextArea = textArea.IsPointLeft(_lastMouseMovePointInTextAreaCoordinates);
            bool mouseRightTextArea = textArea.IsPointRight(_lastMouseMovePointInTextAreaCoordinates);

            double leftPixelsToScroll = 0;
            double rightPixelsToScroll = 0;

            if (mouseAboveTextArea)
            {
                // pixelsToScroll holds a line count here, taken from the distance table. For
                // example, a pointer 40 px above the top scrolls 3 lines per tick.
                pixelsToScroll = this.GetLinesToScrollFromDistance(Math.Abs(_lastMouseMovePointInTextAreaCoordinates.Y));

                documentView.ScrollManager.ScrollLinesUp(pixelsToScroll);
            }
            else if (mouseBelowTextArea)
            {
                // The distance is measured from the bottom edge. For example, Y = 420 in a
                // 400-pixel-high area gives 20, which scrolls 1 line.
                pixelsToScroll = this.GetLinesToScrollFromDistance((_lastMouseMovePointInTextAreaCoordinates.Y - textArea.ActualHeight));

                documentView.ScrollManager.ScrollLinesDown(pixelsToScroll);
            }
            else if (_mouseDownOriginatedInLineNumberMargin)
            {
                TextLocation mouseLocation = documentView.TextLocationFromScreenPoint(_lastMouseMovePointInTextAreaCoordinates);

                if (mouseLocation.Line >= this.SelectionStart.GetTextLocation().Line)
                {
                    if (mouseLocation.Line < documentView.CurrentSnapshot.LineCount - 1)
                    {
                        mouseLocation = new TextLocation(mouseLocation.Line + 1, 0);
                    }
                    else
                    {
                        mouseLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(
                            documentView.CurrentSnapshot,
                            new TextLocation(mouseLocation.Line, int.MaxValue));
                    }
                }
                else
                {
                    mouseLocation = new TextLocation(mouseLocation.Line, 0);
                }

                this.SelectionEnd = SnapshotPoint.FromTextLocation(mouseLocation, documentView.CurrentSnapshot);
            }

            if (mouseLeftTextArea && !_mouseDownOriginatedInLineNumberMargin)
            {
                // Scrolls three times as far as the pointer sits past the left edge, after
                // adjusting for the horizontal line offset. For example, 10 px past the edge
                // scrolls 30 px, and the selection end is taken 30 px further left.
                leftPixelsToScroll = 3 * Math.Abs(textArea.AdjustTextAreaPointForHorizontalLineOffset(_lastMouseMovePointInTextAreaCoordinates).X);

                documentView.ScrollManager.ScrollLeft(leftPixelsToScroll);

                this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(
                    new Point(_lastMouseMovePointInTextAreaCoordinates.X - leftPixelsToScroll, _lastMouseMovePointInTextAreaCoordinates.Y));
            }
            else if (mouseRightTextArea && !_mouseDownOriginatedInLineNumberMargin)
            {
                DocumentViewLine mouseLine = documentView.ViewLineFromVerticalOffset(_lastMouseMovePointInTextAreaCoordinates.Y);

                // check to see if it's already at the end of the line; if so, don't call (causes thrashing)
                double remainingPixelsInLine = mouseLine.LineWidth - textArea.ActualWidth;
                if (remainingPixelsInLine > 0 && documentView.HorizontalLineOffset < remainingPixelsInLine)
                {
                    rightPixelsToScroll = 3 * (textArea.AdjustTextAreaPointForHorizontalLineOffset(_lastMouseMovePointInTextAreaCoordinates).X - textArea.ActualWidth);

                    documentView.ScrollManager.ScrollRight(rightPixelsToScroll);

                    this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(
                        new Point(_lastMouseMovePointInTextAreaCoordinates.X + rightPixelsToScroll, _lastMouseMovePointInTextAreaCoordinates.Y));
                }
            }

            // This ensures the selection continues to be updated after a vertical scroll, because it might have run out of paintable area during mouse move.
            // local var so that we can unsubscribe it from LayoutChanged
            EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
            // After a vertical scroll the new edge line exists only after layout. The selection
            // end is therefore set in a one-shot layout handler. The handler does nothing if the
            // button was released or the timer stopped in the meantime.
            layoutChanged = new EventHandler<DocumentViewLayoutChangedEventArgs>((object s, DocumentViewLayoutChangedEventArgs args) =>
                {
                    if (this.Timer.IsEnabled && _mouseIsDown)
                    {
                        DocumentViewLineCollection viewLines = documentView.VisibleLines;
                        if (_mouseDownOriginatedInLineNumberMargin)
                        {
                            // We don't need the x coordinate so simply use 0 so that we don't
                            // get horizontal scrolling
                            Point bottomCoord = mouseAboveTextArea ? new Point(0,0) : new Point(0,viewLines[viewLines.Count - 1].Bounds.Top);
							TextLocation mouseLocation = documentView.TextLocationFromScreenPoint(bottomCoord);

                            if (mouseLocation.Line >= this.SelectionStart.GetTextLocation().Line)
                            {
                                if (mouseLocation.Line < documentView.CurrentSnapshot.LineCount - 1)
                                {
                                    mouseLocation = new TextLocation(mouseLocation.Line + 1, 0);
                                }
                                else
                                {
                                    mouseLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(
                                        documentView.CurrentSnapshot,
                                        new TextLocation(mouseLocation.Line, int.MaxValue));
                                }
                            }
                            else
                            {
                                mouseLocation = new TextLocation(mouseLocation.Line, 0);
                            }

                            this.SelectionEnd = SnapshotPoint.FromTextLocation(mouseLocation, documentView.CurrentSnapshot);
                        }
                        else if (mouseAboveTextArea)
                        {
                            this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(new Point(_lastMouseMovePointInTextAreaCoordinates.X, 0));
                        }
                        else if (mouseBelowTextArea)
                        {
                            this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(
                                new Point(_lastMouseMovePointInTextAreaCoordinates.X, viewLines[viewLines.Count - 1].Bounds.Top));
                        }
                    }

                    // unsubscribe the handler
                    documentView.LayoutChanged -= layoutChanged;                    
                });

            // The layout handler is attached only for vertical scrolling. Horizontal scrolling has
            // already placed the end directly above.
            if (mouseAboveTextArea || mouseBelowTextArea)
                documentView.LayoutChanged += layoutChanged;
        }

		#endregion //OnTimerTick

		#region RaiseAllNotificationsHelper

		private void RaiseAllNotificationsHelper()
		{
			RaisePropertyChanged("SelectionStart");
			RaisePropertyChanged("SelectionEnd");
			RaiseSelectionChangedEvents();
		} 
		#endregion // RaiseAllNotificationsHelper	
    
		#region SetSelectedText

		/// <summary>
		/// The flag is cleared in finally, so an exception in the replace cannot leave every later
		/// SelectedText set keeping its selection.
		/// </summary>
		private void SetSelectedText(string text, bool preserveSelection)
		{
			_preserveSelectionOnSelectedTextSet = true;

            try
            {
                this.SelectedText = text;
            }
            finally
            {
                _preserveSelectionOnSelectedTextSet = false;
            }
        }
		#endregion // SetSelectedText	
    
		#region UpdateCommandsStatus

        /// <summary>
        /// Any change to the selection can enable or disable editor commands such as Cut and Copy,
        /// so every SyntaxEditorCommand re-queries CanExecute.
        /// </summary>
        private void UpdateCommandsStatus()
        {
            // Just raise the CanExecuteChanged event for all registered commands for this group type. 
            CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));
        }
		#endregion // UpdateCommandsStatus	
    
		#region UpdateNormalizedLocations

		/// <summary>
		/// Orders the anchor and caret ends so that the normalized start never lies after the
		/// normalized end. IsNormalized is true only when the raw start lies after the raw end,
		/// which means the selection was made backwards. For example, start 10 and end 4 give
		/// normalized start 4, normalized end 10 and IsNormalized true. Start 4 and end 10 give the
		/// same normalized pair with IsNormalized false. Equal points also count as not normalized.
		/// </summary>
		private void UpdateNormalizedLocations()
		{
			if (SyntaxEditorUtilities.IsFirstSnapshotPointAfterSecondSnapshotPoint(this.SelectionStart, this.SelectionEnd))
			{
				// The normalized fields are written only when they differ from the ordered pair.
				// The change notifications below are still raised on every call unless they are
				// suppressed.
				if (this.SelectionEndNormalized != this.SelectionStart || this.SelectionStartNormalized != this.SelectionEnd)
				{
					this.SelectionEndNormalized = this.SelectionStart;
					this.SelectionStartNormalized = this.SelectionEnd;
				}
				this.IsNormalized = true;
			}
			else
			{
				if (this.SelectionEndNormalized != this.SelectionEnd || this.SelectionStartNormalized != this.SelectionStart)
				{
					this.SelectionEndNormalized = this.SelectionEnd;
					this.SelectionStartNormalized = this.SelectionStart;
				}
				this.IsNormalized = false;
			}

			// Callers that set _suppressPropertyChangedNotifications, such as the snapshot
			// translation and the mouse-down path, receive no normalized change events from this
			// method.
			if (!_suppressPropertyChangedNotifications)
			{
				RaisePropertyChanged("SelectionStartNormalized");
				RaisePropertyChanged("SelectionEndNormalized");
			}
		}
		#endregion //UpdateNormalizedLocations	
    
		#endregion //Private Methods
		
		#region INotifyPropertyChanged implementation

		///<summary>
		///Event raised when a property has changed.
		///</summary>
		///<remarks>
		///<seealso cref="RaisePropertyChanged(string)"/>
		///</remarks>
		public event PropertyChangedEventHandler PropertyChanged;		
	
		#region RaisePropertyChangedEvent

		/// <summary>
		/// Raised unconditionally. Callers decide whether to suppress.
		/// </summary>
		private void RaisePropertyChanged(string propertyName)
		{
			if(this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		} 
		#endregion //RaisePropertyChangedEvent

        #endregion // INotifyPropertyChanged implementation
    }
}
