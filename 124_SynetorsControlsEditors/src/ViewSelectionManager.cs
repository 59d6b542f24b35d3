using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Synetors;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using Synetors.SyntaxParsing;
using Synetors.Undo;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Manages selection of the text in a <see cref="XamSyntaxEditor"/> and provides commands for moving the caret around as well as modifying its text.
	/// </summary>
	public class ViewSelectionManager : INotifyPropertyChanged
	{
		private bool _isMouseSelectionInProgress;

		// TFS 72167 : if the mouse was clicked, we want the selection to remain where it was... Even if a 
		// a text changed event occurs (for one reason or another, and that event tries to move the caret),
		// we want this to happen. So we ignore caret movements in the selection manager.
		private bool _bypassCaretPositionUpdates;

		// TFS 73288 : When selected text is set to an empty string, bypass behavior of normalizing selection
		private bool _preserveSelectionOnSelectedTextSet;

		// TFS 72167 : when both selection start and end get set, we don't want the double repetition of
		// property changed notifications to go out and sync with the caret location. It is possible
		// now that that is out of whack, and therefore we need to suppress some notifications.
		private bool _suppressPropertyChangedNotifications;

		// TFS 72167 : attach functionality to detect mouse down and left mouse button pressed on presenter
		private bool _mouseIsDown;

		// TFS 73648 : Added
		private bool _suppressSelectionChangedEvents;

		// TFS 4055 : These are used when the mouse button is down and the mouse wanders a little too far out of the text area.
		private DispatcherTimer _timer;
		private Point _lastMouseMovePointInTextAreaCoordinates;
		private Point _mouseDownPointInTextAreaCoordinates;

		// TFS 57192, 56040, 57191
		private SnapshotPoint _selectionStart;
		private SnapshotPoint _selectionStartNormalized;
		private SnapshotPoint _selectionEnd;
		private SnapshotPoint _selectionEndNormalized;
		private bool _isNormalized;

		// TFS 61663 : This prevents multiple events being raised for changes to the selection end
		private SnapshotPoint _lastEventSnapshotPoint;

		// TFS 73628 : The left mouse down on the line number margin needs to be tracked.
		private bool _mouseDownOriginatedInLineNumberMargin;


		#region Construction and Destruction

		internal ViewSelectionManager(EditorDocumentView documentView)
		{
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

			this.DocumentView = documentView;
			this.SyntaxEditor = documentView.SyntaxEditor;
			// The manager starts with an empty selection at the caret.
			_selectionStart = documentView.Caret.SnapshotPoint;
			_selectionEnd = _selectionStart;

			UpdateNormalizedLocations();
		}
		#endregion

		#region Properties

		#region Private Properties

		private EditorDocumentView DocumentView { get; set; }
		private bool IsNormalized
		{
			get
			{
				return _isNormalized;
			}
			set
			{
				_isNormalized = value;
			}
		}
		private XamSyntaxEditor SyntaxEditor { get; set; }

		private DispatcherTimer Timer
		{
			get
			{
				if (_timer == null)
				{
					_timer = new DispatcherTimer();
					// During a drag outside the text area, the timer fires every 100 ms and
					// scrolls once per tick.
					_timer.Interval = TimeSpan.FromMilliseconds(100);
					_timer.Tick += new EventHandler(OnTimerTick);
				}

				return _timer;
			}
		}
		#endregion //Private Properties

		#region Public Properties

		/// <summary>
		/// Gets or sets the text that is selected.
		/// </summary>
		public string SelectedText
		{
			get
			{
				return SyntaxEditorUtilities.GetTextBetweenSnapshotPoints(DocumentView.CurrentSnapshot, this.SelectionStartNormalized, this.SelectionEndNormalized);
			}
			set
			{
				TextDocument document = this.SyntaxEditor.Document;
				document.UndoManager.StartTransaction(null, null);

				// The selection undo unit is added inside the same transaction as the replace, so
				// one undo restores both the text and the old selection, including its direction.
				document.UndoManager.AddChange(new SelectionUndoUnit(document, this.DocumentView,
					this.SelectionStart.GetTextLocation(),
					this.SelectionEnd.GetTextLocation(), this.IsNormalized));

				this.DocumentView.VerifyLineWithCaretIsFullyInViewAfterNextLayout();

				// The replaced range starts at the normalized start and spans SelectionLength
				// characters, so a backward selection replaces the same text as a forward one. An
				// empty selection makes this an insert at the caret.
				document.Replace(value, this.SelectionStartNormalized.Position, this.SelectionLength);

				document.UndoManager.CurrentTransaction.Commit();

				// TFS 61333
				if (!_preserveSelectionOnSelectedTextSet)
				{
					if (this.IsNormalized)
						CancelCurrentSelection(true);
					else
						CancelCurrentSelection(false);
				}


				this.RaisePropertyChanged("SelectedText");
				this.UpdateCommandsStatus();
			}
		}
		/// <summary>
		/// Gets or sets the end point of the selection.
		/// </summary>
		public SnapshotPoint SelectionEnd
		{
			get
			{
				return _selectionEnd;
			}
			set
			{
				SnapshotPoint point = SyntaxEditorUtilities.EnsureSnapshotPointIsValid(value);

				// The value is stored only when it changes, so setting the same point raises
				// nothing and does not move the caret.
				if (point != _selectionEnd)
				{
					_selectionEnd = point;
					this.UpdateNormalizedLocations();

					if (_suppressPropertyChangedNotifications == false)
						this.RaisePropertyChanged("SelectionEnd");

					// When bypassed, only the selection moves. The caret keeps its place, and no
					// selection changed event is raised from this setter.
					if (_bypassCaretPositionUpdates == false)
					{
						TextLocation textLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(this.SyntaxEditor.Document.CurrentSnapshot, point.GetTextLocation());
						EditorDocumentView documentView = this.DocumentView;

						DocumentViewLine viewLine = documentView.ViewLineFromLineIndex(textLocation.Line);

						// If the end's line is not realized yet, the caret cannot be placed until
						// after the next layout. The handler removes itself, so it runs once per
						// scroll.
						if (viewLine == null)
						{
							documentView.BringLineIntoView(textLocation.Line, true);
							EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
							// TFS 32217 : New Caret positions will not be set until after next layout.
							layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
							{
								this.EnsureSelectionEndCharacterIsInView();
								documentView.LayoutChanged -= layoutChanged;
								// TFS 73648
								if (!_suppressSelectionChangedEvents)
									this.RaiseSelectionChangedEvents();
							};

							documentView.LayoutChanged += layoutChanged;
						}
						else
						{
							// The caret is set without the flag the move commands pass as true.
							// The caret then follows the selection end, and the preferred column
							// is left for the caller to set.
							documentView.Caret.SetSnapshotPoint(textLocation, false);
							this.EnsureSelectionEndCharacterIsInView();
							// TFS 73648
							if (!_suppressSelectionChangedEvents)
								this.RaiseSelectionChangedEvents();
						}
					}
					this.UpdateCommandsStatus();
				}
			}
		}
		/// <summary>
		/// Gets the normalized end point of the selection.
		/// </summary>
		public SnapshotPoint SelectionEndNormalized
		{
			get
			{
				return _selectionEndNormalized;
			}
			private set
			{
				_selectionEndNormalized = value;
			}
		}

		/// <summary>
		/// Gets the length of the selection in characters.
		/// </summary>
		public int SelectionLength
		{
			get
			{
				return SyntaxEditorUtilities.GetLengthBetweenSnapshotPoints(this.SelectionStartNormalized, this.SelectionEndNormalized);
			}
		}
		/// <summary>
		/// Gets or sets the start point of the selection.
		/// </summary>
		public SnapshotPoint SelectionStart
		{
			get
			{
				return _selectionStart;
			}
			set
			{
				SnapshotPoint point = SyntaxEditorUtilities.EnsureSnapshotPointIsValid(value);
				if (point != _selectionStart)
				{
					_selectionStart = point;
					this.UpdateNormalizedLocations();

					if (_suppressPropertyChangedNotifications == false)
						this.RaisePropertyChanged("SelectionStart");

					this.UpdateCommandsStatus();
				}
			}
		}
		/// <summary>
		/// Gets the start point of the selection.
		/// </summary>
		public SnapshotPoint SelectionStartNormalized
		{
			get
			{
				return _selectionStartNormalized;
			}
			private set
			{
				_selectionStartNormalized = value;
			}
		}

		internal bool IsMouseSelectionInProgress
		{
			get
			{
				return _isMouseSelectionInProgress;
			}
			private set
			{
				_isMouseSelectionInProgress = value;

				if (_suppressPropertyChangedNotifications == false)
					this.RaisePropertyChanged("IsMouseSelectionInProgress");
			}
		}

		internal int TotalLinesSpannedBySelection
		{
			get
			{
				// An empty selection still counts as one line, so indent and outdent act on the
				// caret's line.
				if (SelectionLength == 0)
					return 1;

				int lastLineSpanned;
				TextLocation normalizedEndLocation = this.SelectionEndNormalized.GetTextLocation();
				// A selection that ends at column 0 does not count the line it ends on. Lines 2 to
				// 5 with the end at (5,0) span 3 lines, not 4, but never fewer than 1.
				if (normalizedEndLocation.Character != 0)
				{
					lastLineSpanned = this.SelectionEndNormalized.GetTextLocation().Line;
				}
				else
				{
					lastLineSpanned = Math.Max(this.SelectionStartNormalized.GetTextLocation().Line, this.SelectionEndNormalized.GetTextLocation().Line - 1);
				}

				return Math.Max(1, lastLineSpanned - this.SelectionStartNormalized.GetTextLocation().Line + 1);
			}
		}

		#endregion //Public Properties
		#endregion //Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Changes the selected text to lowercase.
		/// </summary>
		public void ConvertToLowercase()
		{
			ChangeCaseOfSelectedText(false);
		}

		/// <summary>
		/// Changes the selected text to uppercase.
		/// </summary>
		public void ConvertToUppercase()
		{
			ChangeCaseOfSelectedText(true);
		}

		/// <summary>
		/// Copies text in the editor to the clipboard.
		/// </summary>
		public void Copy()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;
			ViewSelectionManager selectionManager = editor.ActiveDocumentView.SelectionManager;

			// TFS 53568: clipboard text is no longer compressed here, it has already been compressed in ActiveDocumentView.
			if (selectionManager.SelectionLength > 0)
			{
				editor.ClipboardManager.SetText(selectionManager.SelectedText);
			}
		}

		/// <summary>
		/// Cuts text from the editor and places it in the clipboard.
		/// </summary>
		public void Cut()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;
			if (editor.Document == null)
				return;

			if (editor.Document.IsReadOnly)
				return;

			// TFS 53568
			ViewSelectionManager selectionManager = editor.ActiveDocumentView.SelectionManager;
			if (selectionManager.SelectionLength > 0)
			{
				editor.ClipboardManager.SetText(selectionManager.SelectedText);
				selectionManager.SelectedText = "";
			}

		}
		/// <summary>
		/// Decreases the indent of the lines spanned by the current selection.
		/// </summary>
		public void DecreaseIndent()
		{
			this.SyntaxEditor.Document.OutdentLines(
				this.SelectionStartNormalized.GetTextLocation().Line,
				this.TotalLinesSpannedBySelection);
		}

		/// <summary>
		/// Deletes the character after the caret or the selected text if the current selection is not empty.
		/// </summary>
		public void DeleteCurrentCharacter()
		{
			DeleteCharacterHelper(false);
		}

		/// <summary>
		/// Deletes the character before the caret or the selected text if the current selection is not empty.
		/// </summary>
		public void DeletePreviousCharacter()
		{
			DeleteCharacterHelper(true);
		}
		/// <summary>
		/// Deletes text from where the caret is to the beginning of its current word or the selected text if the current selection is not empty.
		/// </summary>

		public void DeleteToBeginningOfCurrentWord()
		{
			DeleteWordHelper(true);
		}

		/// <summary>
		/// Deletes text from where the caret is to the end of its current word or the selected text if the current selection is not empty.
		/// </summary>
		public void DeleteToEndOfCurrentWord()
		{
			DeleteWordHelper(false);
		}

		/// <summary>
		/// Increases the indent of the lines spanned by the current selection.
		/// </summary>
		public void IncreaseIndent()
		{
			this.SyntaxEditor.Document.IndentLines(
				this.SelectionStartNormalized.GetTextLocation().Line,
				this.TotalLinesSpannedBySelection);
		}

		/// <summary>
		/// Moves the caret down to the next line.
		/// </summary>
		public void MoveDown()
		{
			this.MoveUpDown(false, false);
		}

		/// <summary>
		/// Moves the caret down by one page.
		/// </summary>
		public void MovePageDown()
		{
			this.MovePageUpDown(false, false, false);
		}

		/// <summary>
		/// Moves the caret up by one page.
		/// </summary>
		public void MovePageUp()
		{
			this.MovePageUpDown(true, false, false);
		}

		/// <summary>
		/// Places the caret at the bottom of the current page.
		/// </summary>
		public void MoveToBottomOfPage()
		{
			this.MovePageUpDown(false, false, true);
		}

		/// <summary>
		/// Moves the caret next one character.
		/// </summary>
		public void MoveToNextCharacter()
		{
			this.MoveLeftRight(false, false, false);
		}

		/// <summary>
		/// Moves the caret to the next word.
		/// </summary>
		public void MoveToNextWord()
		{
			this.MoveLeftRight(false, true, false);
		}

		/// <summary>
		/// Moves the caret back one character.
		/// </summary>
		public void MoveToPreviousCharacter()
		{
			this.MoveLeftRight(true, false, false);
		}

		/// <summary>
		/// Moves the caret back to the previous word.
		/// </summary>
		public void MoveToPreviousWord()
		{
			this.MoveLeftRight(true, true, false);
		}
		/// <summary>
		/// Moves the caret to the end of the document.
		/// </summary>
		public void MoveToEndOfDocument()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocumentSnapshot snapshot = this.DocumentView.Document.CurrentSnapshot;

			// TFS 57271 : Added a GoToTextLocation method to TextDocumentView, which is the right way to do this.
			documentView.GoToTextLocation(snapshot.LocationFromOffset(snapshot.Length));
		}

		/// <summary>
		/// Moves the caret to the end of the line it occupies.
		/// </summary>
		public void MoveToEndOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;

			Caret caret = documentView.Caret;

			DocumentViewLine line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (line == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (line != null)
					{
						caret.SetSnapshotPoint(line.LineEndTextLocation, true);
						caret.PreferredCharacterPosition = line.LineEndTextLocation.Character;
						documentView.EnsureXOffsetInView(line.GetXOffsetFromCharacterIndex(line.LineEndTextLocation.Character));
					}

					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				caret.SetSnapshotPoint(line.LineEndTextLocation, true);
				caret.PreferredCharacterPosition = line.LineEndTextLocation.Character;
				documentView.EnsureXOffsetInView(line.GetXOffsetFromCharacterIndex(line.LineEndTextLocation.Character));
			}
		}
		/// <summary>
		/// Moves the caret to the first character on the line it currently occupies that isn't whitespace.
		/// </summary>
		public void MoveToFirstNonWhitespaceOnLine()
		{
			// TFS 73801
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			// Get the token location (line and column index) of the first non-whitespace token on this line.
			TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;
			TextLocation firstNonWhitespaceTokenLocation =
				SyntaxEditorUtilities.GetLocationOfFirstNonWhitespaceTokenOnLine(currentSnapshot, this.DocumentView.Caret.TextLocation.Line);

			TextLocation newTextLocation;
			// If the caret is already on that token, go back to column 0.
			if (this.DocumentView.Caret.TextLocation.Character == firstNonWhitespaceTokenLocation.Character)
			{
				// Go to the beginning of the line.
				newTextLocation = new TextLocation(caret.TextLocation.Line, 0);
			}
			else
			{
				// Otherwise, we go to the first non-whitespace token.
				newTextLocation = firstNonWhitespaceTokenLocation;
			}

			// Make sure the new caret spot is in the view. This is similar to how we do it in MoveToEndOfLine.
			DocumentViewLine viewLine = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (viewLine == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					viewLine = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (viewLine != null)
					{
						caret.SetSnapshotPoint(newTextLocation, true);
						caret.PreferredCharacterPosition = newTextLocation.Character;
						documentView.EnsureXOffsetInView(viewLine.GetXOffsetFromCharacterIndex(newTextLocation.Character));
					}

					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				caret.SetSnapshotPoint(newTextLocation, true);
				caret.PreferredCharacterPosition = newTextLocation.Character;
				documentView.EnsureXOffsetInView(viewLine.GetXOffsetFromCharacterIndex(newTextLocation.Character));
			}
		}

		/// <summary>
		/// Moves the caret to the top of the document.
		/// </summary>
		public void MoveToStartOfDocument()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocumentSnapshot currentSnapshot = documentView.Document.CurrentSnapshot;
			Caret caret = documentView.Caret;

			// first scroll to top.
			documentView.FirstVisibleLineNumber = 0;

			// Wait until layout to set caret location so you can be sure that the new TextDocumentViewLine is available.
			EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;

			// TFS 32217 : New Caret position will not be set until after next layout.
			layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
			{
				// After the scroll to the top, the line at vertical offset 0 is the first visible
				// line, so the caret goes to its column 0.
				DocumentViewLine line = documentView.ViewLineFromVerticalOffset(0);
				TextLocation startOfLine = new TextLocation(line.SnapshotLineInfo.LineIndex, 0);
				caret.SetSnapshotPoint(startOfLine, true);
				caret.PreferredCharacterPosition = 0;
				documentView.LayoutChanged -= layoutChanged;
			};

			documentView.LayoutChanged += layoutChanged;
		}

		/// <summary>
		/// Moves the caret to the beginning of the line it currently occupies.
		/// </summary>
		public void MoveToStartOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			DocumentViewLine line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (line == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (line != null)
					{
						caret.SetSnapshotPoint(line.LineStartTextLocation, true);
						caret.PreferredCharacterPosition = 0;
						documentView.EnsureXOffsetInView(line.GetXOffsetFromCharacterIndex(line.LineStartTextLocation.Character));
					}

					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				caret.SetSnapshotPoint(line.LineStartTextLocation, true);
				caret.PreferredCharacterPosition = 0;
				documentView.EnsureXOffsetInView(line.GetXOffsetFromCharacterIndex(line.LineStartTextLocation.Character));
			}
		}

		/// <summary>
		/// Places the caret at the top of the current page.
		/// </summary>
		public void MoveToTopOfPage()
		{
			this.MovePageUpDown(true, false, true);
		}

		/// <summary>
		/// Moves the caret up to the previous line.
		/// </summary>
		public void MoveUp()
		{
			this.MoveUpDown(true, false);
		}

		/// <summary>
		/// Pastes the contents of the editor's clipboard into the document at the current caret location or replacing the current selection.
		/// </summary>
		public void Paste()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;
			if (editor.Document == null)
				return;

			if (editor.Document.IsReadOnly)
				return;


			if (editor.ClipboardManager.ContainsText())
			{
				// TFS 53568: This has already been adjusted for compression in DocumentViewBase.
				editor.ActiveDocumentView.SelectionManager.SelectedText = editor.ClipboardManager.GetText();
			}
		}
		/// <summary>
		/// Redoes the last document change.
		/// </summary>
		public void Redo()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;
			if (editor.Document == null)
				return;

			if (editor.Document.IsReadOnly)
				return;

			UndoManager undoManager = editor.Document.UndoManager;
			if (undoManager.CanRedo)
			{
				undoManager.Redo(1);
			}
		}

		/// <summary>
		/// Expands the selection to the next line.
		/// </summary>
		public void SelectDown()
		{
			this.MoveUpDown(false, true);
		}
		/// <summary>
		/// Selects the line that the caret is located on.
		/// </summary>
		public void SelectLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			DocumentViewLine line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (line == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (line != null)
					{
						this.SelectionStart = SnapshotPoint.FromTextLocation(line.LineStartTextLocation, document.CurrentSnapshot);
						this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineEndTextLocation, document.CurrentSnapshot);
					}

					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionStart = SnapshotPoint.FromTextLocation(line.LineStartTextLocation, document.CurrentSnapshot);
				this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineEndTextLocation, document.CurrentSnapshot);
			}
		}

		/// <summary>
		/// Expands the selection to the next character.
		/// </summary>
		public void SelectNextCharacter()
		{
			this.MoveLeftRight(false, false, true);
		}

		/// <summary>
		/// Expands the selection to the next word.
		/// </summary>
		public void SelectNextWord()
		{
			this.MoveLeftRight(false, true, true);
		}
		/// <summary>
		/// Selects the page below the caret.
		/// </summary>
		public void SelectPageDown()
		{
			this.MovePageUpDown(false, true, false);
		}

		/// <summary>
		/// Selects the page above the caret.
		/// </summary>
		public void SelectPageUp()
		{
			this.MovePageUpDown(true, true, false);
		}

		/// <summary>
		/// Expands the selection back one character.
		/// </summary>
		public void SelectPreviousCharacter()
		{
			this.MoveLeftRight(true, false, true);
		}

		/// <summary>
		/// Expands the selection back to the previous word.
		/// </summary>
		public void SelectPreviousWord()
		{
			this.MoveLeftRight(true, true, true);
		}

		/// <summary>
		/// Selects all the text from the caret to the bottom of the current page.
		/// </summary>
		public void SelectToBottomOfPage()
		{
			this.MovePageUpDown(false, true, true);
		}

		/// <summary>
		/// Selects all the text from the caret to the end of the document.
		/// </summary>
		public void SelectToEndOfDocument()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;
			int lastLineIndex = currentSnapshot.LineCount - 1;

			DocumentViewLine line = documentView.ViewLineFromLineIndex(lastLineIndex);

			if (line == null)
			{
				documentView.BringLineIntoView(lastLineIndex, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					line = documentView.ViewLineFromLineIndex(lastLineIndex);
					if (line != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineEndTextLocation, document.CurrentSnapshot);
					}

					caret.PreferredCharacterPosition = caret.TextLocation.Character;
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineEndTextLocation, document.CurrentSnapshot);
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}

		/// <summary>
		/// Selects all the text from the caret to the end of the line the caret occupies.
		/// </summary>
		public void SelectToEndOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			DocumentViewLine line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (line == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (line != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineEndTextLocation, document.CurrentSnapshot);
					}
					caret.PreferredCharacterPosition = caret.TextLocation.Character;
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineEndTextLocation, document.CurrentSnapshot);
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}
		/// <summary>
		/// Selects all text from the caret to the first non-whitespace character on the line it currently occupies.
		/// </summary>
		public void SelectToFirstNonWhitespaceOnLine()
		{
			// TFS 73801
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			// Get the token location (line and column index) of the first non-whitespace token on this line.
			TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;
			TextLocation firstNonWhitespaceTokenLocation =
				SyntaxEditorUtilities.GetLocationOfFirstNonWhitespaceTokenOnLine(currentSnapshot, this.DocumentView.Caret.TextLocation.Line);

			TextLocation newTextLocation;
			// If the caret is already on that token, go back to column 0.
			if (this.DocumentView.Caret.TextLocation.Character == firstNonWhitespaceTokenLocation.Character)
			{
				// Go to the beginning of the line.
				newTextLocation = new TextLocation(caret.TextLocation.Line, 0);
			}
			else
			{
				// Otherwise, we go to the first non-whitespace token.
				newTextLocation = firstNonWhitespaceTokenLocation;
			}

			// Make sure the new caret spot is in the view. This is similar to how we do it in MoveToEndOfLine.
			DocumentViewLine viewLine = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (viewLine == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					viewLine = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (viewLine != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
					}
					caret.PreferredCharacterPosition = caret.TextLocation.Character;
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

		/// <summary>
		/// Selects all the text from the caret to the beginning of the document.
		/// </summary>
		public void SelectToStartOfDocument()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			DocumentViewLine line = documentView.ViewLineFromLineIndex(0);

			if (line == null)
			{
				documentView.BringLineIntoView(0, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					line = documentView.ViewLineFromLineIndex(0);
					if (line != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(new TextLocation(0, 0), document.CurrentSnapshot);
					}

					caret.PreferredCharacterPosition = caret.TextLocation.Character;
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

		/// <summary>
		/// Selects all the text from the caret to the beginning of the line the caret occupies.
		/// </summary>
		public void SelectToStartOfLine()
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			DocumentViewLine line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);

			if (line == null)
			{
				documentView.BringLineIntoView(caret.TextLocation.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
				// TFS 32217 : New Caret positions will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					line = documentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (line != null)
					{
						this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineStartTextLocation, document.CurrentSnapshot);
					}
					caret.PreferredCharacterPosition = caret.TextLocation.Character;
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.SelectionEnd = SnapshotPoint.FromTextLocation(line.LineStartTextLocation, document.CurrentSnapshot);
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}

		/// <summary>
		/// Selects all the text from the caret to the first visible line of the current page.
		/// </summary>
		public void SelectToTopOfPage()
		{
			this.MovePageUpDown(true, true, true);
		}

		/// <summary>
		/// Expands the selection to the previous line.
		/// </summary>
		public void SelectUp()
		{
			this.MoveUpDown(true, true);
		}

		/// <summary>
		/// Undoes the last document change.
		/// </summary>
		public void Undo()
		{
			XamSyntaxEditor editor = this.SyntaxEditor;
			if (editor.Document == null)
				return;

			if (editor.Document.IsReadOnly)
				return;

			UndoManager undoManager = editor.Document.UndoManager;
			if (undoManager.CanUndo)
			{
				undoManager.Undo(1);
			}
		}
		#endregion //Public Methods
		#region Internal Methods

		/// <summary>
		/// preserveCaretPosition keeps the end, which is the caret side. False keeps the start, and
		/// the end setter then moves the caret there.
		/// </summary>
		internal void CancelCurrentSelection(bool preserveCaretPosition)
		{
			if (preserveCaretPosition)
			{
				// The start setter raises no selection changed events, so this path raises them by
				// hand.
				SelectionStart = SelectionEnd;
				RaiseAllNotificationsHelper();
			}
			else
			{
				SelectionEnd = SelectionStart;
			}
		}

		internal static bool GetIsTextAreaPointInSelection(Point pointInTextAreaCoordinates, EditorDocumentView documentView)
		{
			SnapshotPoint point = documentView.SnapshotPointFromScreenPoint(pointInTextAreaCoordinates);
			return ViewSelectionManager.GetIsSnapshotPointInSelection(point, documentView);
		}

		internal static bool GetIsSnapshotPointInSelection(SnapshotPoint snapshotPoint, EditorDocumentView documentView)
		{
			// Both ends are inclusive, so a point exactly at either edge counts as inside. An
			// empty selection therefore contains the caret point.
			return snapshotPoint.Position >= documentView.SelectionManager.SelectionStartNormalized.Position &&
						   snapshotPoint.Position <= documentView.SelectionManager.SelectionEndNormalized.Position;
		}

		internal void OnMouseLeftButtonDown(MouseButtonEventArgs e, bool mouseDownOriginatedInLineNumberMargin)
		{
			_mouseIsDown = true;
			_mouseDownPointInTextAreaCoordinates = e.GetPosition(DocumentView.Presenter.TextArea);
			_mouseDownOriginatedInLineNumberMargin = mouseDownOriginatedInLineNumberMargin;
			ProcessMouseDownPoint(_mouseDownPointInTextAreaCoordinates);
			// TFS 71674
			DocumentView.Presenter.CaptureMouse();
		}

		internal void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			_mouseIsDown = false;
			this.IsMouseSelectionInProgress = false;
			Timer.Stop();
			// Capture is released on button up, together with stopping the timer, so no
			// auto-scroll continues after the drag ends.
			DocumentView.Presenter.ReleaseMouseCapture();
		}

		internal void OnMouseMove(MouseEventArgs e)
		{
			if (_mouseIsDown == true)
			{
				EditorDocumentView documentView = this.DocumentView;
				EditorDocumentViewTextArea textArea = documentView.Presenter.TextArea;
				Point localPoint = e.GetPosition(textArea);
				_lastMouseMovePointInTextAreaCoordinates = localPoint;

				// TFS 73628
				if (textArea.ContainsPoint(localPoint) ||
					_mouseDownOriginatedInLineNumberMargin == true && textArea.ContainsY(localPoint))
				{
					if (this.Timer.IsEnabled)
						this.Timer.Stop();

					TextLocation textLocation = documentView.TextLocationFromScreenPoint(localPoint);

					// Margin drags select whole lines. Dragging down from the anchor line ends at
					// column 0 of the next line, so the anchor's line is included. On the last
					// line there is no next line, so the end is clamped to that line's end through
					// int.MaxValue. Dragging up ends at column 0.
					if (_mouseDownOriginatedInLineNumberMargin == true)
					{
						textLocation = new TextLocation(textLocation.Line, 0);

						// TFS 82283
						if (textLocation.Line >= this.SelectionStart.GetTextLocation().Line)
						{
							if (textLocation.Line < documentView.CurrentSnapshot.LineCount - 1)
							{
								textLocation = new TextLocation(textLocation.Line + 1, 0);	
							}
							else
							{
								textLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(documentView.CurrentSnapshot, 
									new TextLocation(textLocation.Line, int.MaxValue));
							}
						}
						else
						{
							textLocation = new TextLocation(textLocation.Line, 0);
						}
					}

					this.SelectionEnd = SnapshotPoint.FromTextLocation(textLocation, documentView.CurrentSnapshot);
					documentView.Caret.PreferredCharacterPosition = documentView.Caret.TextLocation.Character;
				}
				else if ((textArea.ContainsY(localPoint) && !textArea.ContainsX(localPoint)) ||
					textArea.IsPointAbove(localPoint) ||
					textArea.IsPointBelow(localPoint))
				{
					if (this.Timer.IsEnabled == false)
						this.Timer.Start();
				}

				this.IsMouseSelectionInProgress = true;
			}
		}

		internal void ProcessMouseDownPoint(Point pointInTextAreaCoordinates)
		{
			// TFS 73628 : No need to work with selections if this is a line number margin mouse down...
			if (_mouseDownOriginatedInLineNumberMargin == true)
				return;

			// Both flags stay set only for the duration of the try block, so only this collapse is
			// silenced.
			_suppressPropertyChangedNotifications = true;

			// TFS 73648 : Change of Approach...
			_suppressSelectionChangedEvents = true;

			try
			{
				// The chained assignment sets SelectionEnd first and then SelectionStart. Both
				// setters run with notifications suppressed, and RaiseAllNotificationsHelper then
				// sends one combined set of notifications.
				this.SelectionStart = this.SelectionEnd = this.DocumentView.SnapshotPointFromScreenPoint(pointInTextAreaCoordinates);

				this.RaiseAllNotificationsHelper();
			}
			finally
			{
				_suppressPropertyChangedNotifications = false;

				// TFS 73648 : Change of Approach...
				_suppressSelectionChangedEvents = false;
			}
		}

		// TFS 73648
		internal void RaiseSelectionChangedEvents()
		{
			// TFS 61663 : Don't bother raising this more than once per snapshot point movement per document.
			if (this.SelectionEnd != _lastEventSnapshotPoint)
			{
				this.DocumentView.RaiseSelectionChanged(new SelectionChangedEventArgs(this.DocumentView));
				this.SyntaxEditor.RaiseSelectionChanged(new SelectionChangedEventArgs(this.DocumentView));

				_lastEventSnapshotPoint = this.SelectionEnd;
			}
		}

		internal void SelectAll()
		{
			TextDocumentSnapshot snapshot = this.DocumentView.Document.CurrentSnapshot;

			// The selection is collapsed to 0 first and then the end is moved, so the document end
			// becomes the caret end.
			this.SelectionStart = this.SelectionEnd = new SnapshotPoint(snapshot, 0);
			this.SelectionEnd = new SnapshotPoint(snapshot, snapshot.Length);
		}

		// TFS 57192, 56040, 57191 (Added)
		internal void TranslateStartEndPointsToCurrentSnapshot()
		{
			TextDocumentSnapshot snapshot = this.DocumentView.CurrentSnapshot;
			
			// TFS 73273 : Wrote e the code this way first, so that we don't have similar code in every path.
			if (_selectionStart.Snapshot.IsCompatibleWith(snapshot))
			{
				// When the text is being indented, and a tracked point lies directly in white space, the truth is
				// it should move along with the text, not stay with it.

				// TFS 72530...
				if (this.DocumentView.IsLineIndentingInProgress)
					_selectionStart = _selectionStart.TranslateTo(snapshot, PointTrackingMode.MaxPositionAffinity);
				else
					_selectionStart = _selectionStart.TranslateTo(snapshot, PointTrackingMode.MinPositionAffinity);
			}

			if (_selectionEnd.Snapshot.IsCompatibleWith(snapshot))
			{
				// On selection end we want the truth, which is that the caret ALWAYS moves along with the text.
				_selectionEnd = _selectionEnd.TranslateTo(snapshot, PointTrackingMode.MaxPositionAffinity);
			}

			// TFS 72167 : Added support for suppression, and extended suppression support here.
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

		// TFS 72167 : Refactored to do this all in a nice tidy little method, and takes care of suppression.
		internal void UpdateSelectionWithCaretLocation()
		{
			_bypassCaretPositionUpdates = true;
			this._suppressPropertyChangedNotifications = true;

			// TFS 73648
			this._suppressSelectionChangedEvents = true;

			try
			{
				// _selectionStart is written straight to the field, so it skips the start setter's
				// validation, normalization and notifications. SelectionEnd then goes through its
				// setter, and _bypassCaretPositionUpdates stops that setter from moving the caret
				// back onto itself.
				this.SelectionEnd = this._selectionStart = this.DocumentView.Caret.SnapshotPoint;

				// This runs while _suppressSelectionChangedEvents is set, but
				// RaiseAllNotificationsHelper raises the selection events directly, so listeners
				// hear one change instead of one per setter.
				this.RaiseAllNotificationsHelper();

				// Fills in the normalized properties
				this.UpdateNormalizedLocations();
			}
			finally
			{
				// All three flags are reset in finally, so an exception from a setter cannot leave
				// caret syncing or notifications switched off for good.
				_bypassCaretPositionUpdates = false;
				this._suppressPropertyChangedNotifications = false;
				this._suppressSelectionChangedEvents = false;
			}
		}
		#endregion //Internal Methods
		#region Private Methods

		private void ChangeCaseOfSelectedText(bool toUpper)
		{
			// TFS 56040 : Moving this to a general spot.
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;

			if (document.IsReadOnly == true)
				return;

			// With no selection, the change of case is applied to the one character after the
			// caret. The selection is widened to that character, replaced, and then collapsed at
			// its end, so the caret moves one character forward. At the end of the document
			// nothing happens.
			if (this.SelectionLength == 0)
			{
				SnapshotPoint currentSnapshotPoint = this.SelectionStart;
				// Position + 1 must not exceed the snapshot length, because there has to be a
				// character after the caret.
				if (currentSnapshotPoint.Position + 1 <= this.SelectionStart.Snapshot.Length)
				{
					this.SelectionEnd = this.SelectionStart + 1;
					this.SetSelectedText(toUpper ? this.SelectedText.ToUpper() : this.SelectedText.ToLower(), false);
					this.SelectionStart = this.SelectionEnd;

				}
			}
			else
			{
				this.SetSelectedText(toUpper ? this.SelectedText.ToUpper() : this.SelectedText.ToLower(), true);
			}
		}

		private void DeleteCharacterHelper(bool previous)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			if (document.IsReadOnly == true)
				return;

			if (this.SelectionLength > 0)
				this.SelectedText = "";
			else
			{
				// TFS 57192, 56040, 57191
				// Even though the first thing we will do is make sure that the current snapshot is
				// the same as the caret position, our original caret position is not to be changed.
				// Therefore, we must make a local variable for the caret position.
				// TFS 68890 : Fixed bug, where the AnchorTag feature would break the tracking of
				// the text buffer version numbers.
				TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;

				// TFS7664
				// Verify that the snapshot is set on the caret.
				if (caret.SnapshotPoint.Snapshot.Version.VersionNumber != currentSnapshot.Version.VersionNumber)
				{
					caret.SnapshotPoint = caret.SnapshotPoint.TranslateTo(currentSnapshot, PointTrackingMode.MinPositionAffinity);
				}

				SnapshotLineInfo lineInfo = currentSnapshot.LineFromIndex(caret.TextLocation.Line);

				if (previous == false)
				{
					SyntaxEditorUtilities.ReplaceTextHelper(
						documentView,
						document,
						caret.SnapshotPoint,
						"",
						Math.Max(0, lineInfo.OverallOffset + caret.TextLocation.Character),
						1);
				}
				else
				{
					TextLocation currentLocation = caret.TextLocation;

					// Backspace at column 0 removes the last token of the line above, which is
					// taken to be the line break. Its length can be more than 1, for example 2 for
					// a CR LF pair, so both characters go in one step. Nothing happens on line 0.
					if (currentLocation.Character == 0)
					{
						if (currentLocation.Line != 0)
						{
							SnapshotLineInfo lineAboveInfo = currentSnapshot.LineFromIndex(currentLocation.Line - 1);
							Token tokenAbove = lineAboveInfo.GetTokenAtIndex(lineAboveInfo.TokenCount - 1);
							int length = tokenAbove.Length;

							SyntaxEditorUtilities.ReplaceTextHelper(
								documentView,
								document,
								caret.SnapshotPoint,
								"",
								Math.Max(0, lineInfo.OverallOffset + currentLocation.Character - length),
								length);
						}
					}
					else
					{
						SyntaxEditorUtilities.ReplaceTextHelper(
							documentView,
							document,
							caret.SnapshotPoint,
							"",
							Math.Max(0, lineInfo.OverallOffset + currentLocation.Character - 1),
							1);
					}
				}
			}

		}

		private void DeleteWordHelper(bool previous)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;

			if (document.IsReadOnly == true)
				return;


			if (this.SelectionLength > 0)
				this.SelectedText = "";
			else
			{
				Caret caret = documentView.Caret;

				// TFS 68890 : Previously created snapshots loses their version number information.
				// We can't use CurrentSnapshot here, because we are going to use a local copy of the
				// snapshot version number (when the previous value is true), and therefore, will throw
				// exceptions. It used to work, because we didn't address things in terms of strings,
				// because we were constantly changing the snapshot, and therefore needed the version number
				// information to be in tact.... it no longer is.
				// We need to store this value. Getting the word location, because it relies on information
				// only in the current snapshot. Just a precaution, really.
				TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;

				TextLocation currentLocation = caret.TextLocation;

				TextSpan span = SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(currentSnapshot, currentLocation);

				if (previous == false)
				{
					// With forward deletion, everything from the caret to the end of the word or
					// token span is removed. If the caret is already at span.End, this is 0.
					int amountToDelete = span.End - caret.SnapshotPoint.Position;

					SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, "", caret.SnapshotPoint.Position, amountToDelete);
				}
				else
				{
					int length = 0;
					// If we are already at the beginning of the word, do special logic.
					if (caret.SnapshotPoint.Position == span.Start)
					{
						currentSnapshot.LineFromIndex(caret.TextLocation.Line);

						if (currentLocation.Character == 0)
						{
							if (currentLocation.Line != 0)
							{
								SnapshotLineInfo lineInfo = document.CurrentSnapshot.LineFromIndex(currentLocation.Line - 1);
								Token token = lineInfo.GetTokenAtIndex(lineInfo.TokenCount - 1);
								length = token.Length;
								// Here Character is the last character of the line above, found
								// from TextLength - 1 and clamped to 0 for an empty line.
								TextLocation location = new TextLocation(lineInfo.LineIndex, Math.Max(0, lineInfo.TextLength - 1));

								TextSpan spanAbove = SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(currentSnapshot, location);
								length += spanAbove.Length;

								SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, "", spanAbove.Offset, length);
							}
						}
						else
						{
							TextLocation locationForToken = new TextLocation(currentLocation.Line, currentLocation.Character - 1);
							TextSpan spanOfToken = SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(currentSnapshot, locationForToken);
							length = spanOfToken.Length;

							SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, "", spanOfToken.Offset, length);
						}
					}
					else
					{
						length = caret.SnapshotPoint.Position - span.Start;
						SyntaxEditorUtilities.ReplaceTextHelper(documentView, document, caret.SnapshotPoint, "", 
							caret.SnapshotPoint.Position - length, length);
					}
				}
			}
		}

		private void EnsureSelectionEndCharacterIsInView()
		{
			// Deferred through the dispatcher, so the line is looked up after the caret and layout
			// have settled. If the line is still not realized, nothing happens.
			this.SyntaxEditor.Dispatcher.BeginInvoke(new Action(
				delegate
				{
					DocumentViewBase viewToUpdate = this.DocumentView;

					DocumentViewLine line = viewToUpdate.ViewLineFromLineIndex(_selectionEnd.GetTextLocation().Line);

					if (line != null)
						viewToUpdate.EnsureCharacterInView(line, _selectionEnd.GetTextLocation().Character, PointTrackingMode.MinPositionAffinity);

				})
				);
		}

		/// <summary>
		/// The returned step grows with distance in bands: under 30 gives 1, under 50 gives 2,
		/// under 70 gives 3, under 100 gives 4, and otherwise 5.
		/// </summary>
		private int GetPixelsToScrollFromDistance(double distance)
		{
			if (distance < 30)
				return 1;
			else
				if (distance < 50)
					return 2;
				else
					if (distance < 70)
						return 3;
					else
						if (distance < 100)
							return 4;
						else
							return 5;
		}


		/// <summary>
		/// The line count grows with distance: under 30 gives 1, under 50 gives 3, under 70 gives
		/// 5, under 100 gives 7, and otherwise 10.
		/// </summary>
		private int GetLinesToScrollFromDistance(double distance)
		{
			if (distance < 30)
				return 1;
			else
				if (distance < 50)
					return 3;
				else
					if (distance < 70)
						return 5;
					else
						if (distance < 100)
							return 7;
						else
							return 10;
		}

		private void MoveLeftRight(bool moveLeft, bool moveByWord, bool select)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			int increment = moveLeft ? -1 : 1;

			// TFS7813
			// Adjust the increment if we've reached the edge of a line
			// and we are expecting to pass over to another line.
			// 
			
			TextLocation loc = caret.TextLocation;
			// At column 0, moving left steps over the whole line break token of the line above,
			// for example 2 characters for CR LF. Moving right from the start of the line's last
			// token (the line break) steps over its full length.
			if ( increment < 0 && loc.Character == 0 )
			{
				if ( loc.Line != 0 )
				{
					SnapshotLineInfo lineInfo = document.CurrentSnapshot.LineFromIndex(loc.Line - 1);
					Token lastToken = lineInfo.GetTokenAtIndex(lineInfo.TokenCount - 1);
					increment = -1 * lastToken.Length;
				}
			}
			else
			{
				SnapshotLineInfo lineInfo = document.CurrentSnapshot.LineFromIndex(loc.Line);
				Token lastToken = lineInfo.GetTokenAtIndex(lineInfo.TokenCount - 1);
				if ( increment == 1 &&
					document.CurrentSnapshot.OffsetFromLocation( loc ) == lastToken.OverallOffset )
				{
					increment = lastToken.Length;
				}
			}

			// TFS 69090 : If the caret's line is not in view, we scroll to it first and move the caret
			// after the next layout.
			if (documentView.GetIsLineInView(loc.Line, false) == false)
			{
				documentView.BringLineIntoView(loc.Line, true);
				EventHandler<DocumentViewLayoutChangedEventArgs> callback = null;
				callback = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					this.MoveLeftRightHelper(document, increment, caret, moveByWord, select);
					documentView.LayoutChanged -= callback;
				};
				documentView.LayoutChanged += callback;					
				return;
			}

			MoveLeftRightHelper(document, increment, caret, moveByWord, select);
		}

		private void MoveLeftRightHelper(TextDocument document, int increment, Caret caret, 
			bool moveByWord, bool select)
		{
			// A plain left or right move with text selected only collapses the selection. Left
			// goes to the lower edge and right to the upper edge, whatever the direction the
			// selection was made in, and the caret does not step further.
			if (moveByWord == false && select == false && this.SelectionLength > 0)
			{
				if (increment < 0)
				{
					// TFS 56040, 57192 : Use normalized point!
					if (this.IsNormalized == true)
					{
						this.SelectionStart = this.SelectionEnd;
						RaiseAllNotificationsHelper();
					}
					else
					{
						this.CancelCurrentSelection(false);
					}
				}
				else
				{
					if (this.IsNormalized == true)
					{
						this.CancelCurrentSelection(false);
					}
					else
					{
						this.SelectionStart = this.SelectionEnd;
						RaiseAllNotificationsHelper();
					}
				}
			}
			else
			{
				if (moveByWord == false && select == true)
				{
					// TFS 80668
					this.SelectionEnd = SyntaxEditorUtilities.NewSnapshotPointFromOldSnapshotPointAddingCharacters(document.CurrentSnapshot, this.SelectionEnd, increment);
				}
				else
				{
					// Word moves are always measured from SelectionEnd, which is the caret side of
					// the selection.
					TextLocation locationToUse = SyntaxEditorUtilities.GetAdjacentTokenOrWordLocation(document.CurrentSnapshot, this.SelectionEnd.GetTextLocation(), increment > 0 ? true : false);

					if (moveByWord == true && select == false)
					{
						// TFS 61678 : When text is selected and you attempt to move the caret somewhere else, the selection should vanish, and the caret
						// should appear
						if (this.SelectionLength > 0)
						{
							this.CancelCurrentSelection(true);
						}

						caret.Move(locationToUse.Line - caret.TextLocation.Line, locationToUse.Character - caret.TextLocation.Character, true, true);
					}
					else
					{
						if (moveByWord == true && select == true)
						{
							this.SelectionEnd = SnapshotPoint.FromTextLocation(locationToUse, document.CurrentSnapshot);
						}
						else
						{
							if (increment < 0)
							{
								caret.MoveLeft();
							}
							else
							{
								caret.MoveRight();
							}
						}
					}

					DocumentViewLine line = this.DocumentView.ViewLineFromLineIndex(caret.TextLocation.Line);
					if (line != null)
					{
						this.DocumentView.EnsureCharacterInView(line, caret.TextLocation.Character, PointTrackingMode.MinPositionAffinity, true);
					}
				}

				// The preferred column follows each horizontal move, so later up and down moves
				// keep this column.
				caret.PreferredCharacterPosition = caret.TextLocation.Character;
			}
		}

		private void MovePageUpDown(bool moveUp, bool select, bool restrictToCurrentPage)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			// TFS 57390 : Added a way to store if we are increasing or not. At the moment, boolean.
			int increment = moveUp ? -1 : 1;

			Point oldCaretPixelLocation = caret.PixelLocation;

			// On the first or last page, page up or down goes to the first or last line at the
			// preferred column, clamped to the line's length, with no scrolling.
			if (moveUp && documentView.IsFirstLineInView)
			{
				TextLocation newTextLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot,
					new TextLocation(0, caret.PreferredCharacterPosition));

				// These actions are applied later if the page isn't the first page
				if (select)
				{
					this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
				}
				else
				{
					caret.SetSnapshotPoint(newTextLocation, true);
				}

				return;
			}
			else if (!moveUp && documentView.IsLastLineInView)
			{
				TextLocation newTextLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot,
					new TextLocation(document.CurrentSnapshot.LineCount - 1, caret.PreferredCharacterPosition));

				// These actions are applied later if the page isn't the last page
				if (select)
				{
					this.SelectionEnd = SnapshotPoint.FromTextLocation(newTextLocation, document.CurrentSnapshot);
				}
				else
				{
					caret.SetSnapshotPoint(newTextLocation, true);
				}

				return;
			}

			// TFS42207 Checking to see if the page up or down should actually take place.
			if (restrictToCurrentPage == true)
			{
				if (select == true)
				{
					if (moveUp == true)
					{
						TextLocation currentTextLocation = this.SelectionEnd.GetTextLocation();
						if (currentTextLocation.Line == documentView.FirstVisibleLineNumber)
							return;
					}

					if (moveUp == false)
					{
						TextLocation currentTextLocation = this.SelectionEnd.GetTextLocation();
						if (currentTextLocation.Line == documentView.LastVisibleLineNumber)
							return;
					}
				}
				else
				{
					if (moveUp == true)
					{
						TextLocation currentTextLocation = caret.TextLocation;
						if (currentTextLocation.Line == documentView.FirstVisibleLineNumber)
							return;
					}

					if (moveUp == false)
					{
						if (caret.TextLocation.Line == documentView.LastVisibleLineNumber)
							return;
					}
				}
			}

			// TFS42207
			if (restrictToCurrentPage == false)
			{
				if (moveUp)
				{
					documentView.ScrollManager.ScrollPageUp();
				}
				else
				{
					documentView.ScrollManager.ScrollPageDown();
				}

				EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;

				// TFS 32217 : New Caret position will not be set until after next layout.
				layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
				{
					this.MovePageUpDownHelper(moveUp, select, restrictToCurrentPage, documentView, document, this, caret, oldCaretPixelLocation);
					documentView.LayoutChanged -= layoutChanged;
				};

				documentView.LayoutChanged += layoutChanged;
			}
			else
			{
				this.MovePageUpDownHelper(moveUp, select, restrictToCurrentPage, documentView, document, this, caret, oldCaretPixelLocation);
			}
		}

		private void MovePageUpDownHelper(bool moveUp, bool select, bool restrictToCurrentPage,
			EditorDocumentView documentView, TextDocument document, ViewSelectionManager selectionManager, Caret caret, Point oldCaretPixelLocation)
		{
			// The old pixel position is taken after the scroll, so it now hits the line that has
			// moved into that spot.
			DocumentViewLine oldLine = documentView.ViewLineFromVerticalOffset(oldCaretPixelLocation.Y);

			TextLocation textLocationForCaretPlacement;
			if (restrictToCurrentPage == true)
			{
				if (moveUp == true)
				{
					textLocationForCaretPlacement = SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, 
						new TextLocation(documentView.FirstVisibleLineNumber, caret.PreferredCharacterPosition));
				}
				else
				{
					textLocationForCaretPlacement = SyntaxEditorUtilities.EnsureTextLocationIsValid(document.CurrentSnapshot, 
						new TextLocation(documentView.LastVisibleLineNumber, caret.PreferredCharacterPosition));
				}
			}
			else
			{
				textLocationForCaretPlacement = oldLine.TextLocationFromPoint(oldCaretPixelLocation);
			}

			DocumentViewLineCollection newCollection = documentView.VisibleLines;

			// If page up reached the top of the document, the caret snaps to line 0 and keeps its
			// column.
			if (moveUp && newCollection.Count > 0)
			{
				if (newCollection[0].SnapshotLineInfo.LineIndex == 0)
				{
					textLocationForCaretPlacement = new TextLocation(0, textLocationForCaretPlacement.Character);
				}
			}

			if (select)
			{
				selectionManager.SelectionEnd = SnapshotPoint.FromTextLocation(textLocationForCaretPlacement, document.CurrentSnapshot);
			}
			else
			{
				caret.SetSnapshotPoint(textLocationForCaretPlacement, true);
			}
		}

		private void MoveUpDown(bool moveUp, bool select)
		{
			if (this.DocumentView == null || this.DocumentView.Document == null)
				return;

			EditorDocumentView documentView = this.DocumentView;
			TextDocument document = documentView.Document;
			Caret caret = documentView.Caret;

			int increment = moveUp ? -1 : 1;

			// TFS 86088: Changed the code so that we determine the last visible line that is being changed before we move the caret anywhere
			if (select)
			{
				TextLocation oldLocation = this.SelectionEnd.GetTextLocation();
				DocumentViewLine oldLine = documentView.ViewLineFromLineIndex(oldLocation.Line);

				bool doUpdate = false;
				if (oldLine == null)
				{
					if (increment == 1)
						documentView.BringLineIntoView(oldLocation.Line + 1, true);
					else
						documentView.BringLineIntoView(oldLocation.Line - 1, true);
					doUpdate = true;
				}
				else if (increment == 1 && oldLine.IsLastVisibleLine && !oldLine.IsLastLine)
				{
					documentView.ScrollManager.ScrollLineDown();
					doUpdate = true;
				}
				else if (increment == -1 && oldLine.IsFirstVisibleLine && !oldLine.IsFirstLine)
				{
					documentView.ScrollManager.ScrollLineUp();
					doUpdate = true;
				}

				// The location uses the preferred column, not the current one, so moving across
				// short lines does not lose the column.
				TextLocation newLocation = new TextLocation(oldLocation.Line, caret.PreferredCharacterPosition);
				// The snapshot is taken now. The deferred handler uses this snapshot even if the
				// text changes before layout.
				TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;
				if (doUpdate)
				{
					EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
					// TFS 32217 : New Caret positions will not be set until after next layout.
					layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
					{
						this.SelectionEnd = SyntaxEditorUtilities.SnapshotPointFromTextLocationAddingLines(currentSnapshot, newLocation, increment);
						documentView.LayoutChanged -= layoutChanged;
					};
					documentView.LayoutChanged += layoutChanged;
				}
				else
				{
					this.SelectionEnd = SyntaxEditorUtilities.SnapshotPointFromTextLocationAddingLines(currentSnapshot, newLocation, increment);
				}
			}
			else
			{
				TextLocation currentLocation = caret.TextLocation;

				bool lineIsVisible = documentView.GetIsLineInView(currentLocation.Line, false);
				if (lineIsVisible == false)
				{
					documentView.BringLineIntoView(currentLocation.Line, true);
					EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
					// TFS 32217 : New Caret positions will not be set until after next layout.
					layoutChanged = delegate(object sender, DocumentViewLayoutChangedEventArgs args)
					{
						this.MoveUpDownHelper(increment, caret);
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
			if (increment == -1)
			{
				caret.MoveUp();
			}
			else
			{
				caret.MoveDown();
			}

			DocumentViewLine line = this.DocumentView.ViewLineFromLineIndex(caret.TextLocation.Line);
			if (line != null)
			{
				this.DocumentView.EnsureCharacterInView(line, caret.TextLocation.Character, PointTrackingMode.MinPositionAffinity, true);
			}
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			int increment = 1;

			EditorDocumentView documentView = this.DocumentView;
			EditorDocumentViewTextArea textArea = documentView.Presenter.TextArea;

			bool mouseAboveTextArea = textArea.IsPointAbove(_lastMouseMovePointInTextAreaCoordinates);
			bool mouseBelowTextArea = textArea.IsPointBelow(_lastMouseMovePointInTextAreaCoordinates);
			bool mouseLeftOfTextArea = textArea.IsPointLeft(_lastMouseMovePointInTextAreaCoordinates);
			bool mouseRightOfTextArea = textArea.IsPointRight(_lastMouseMovePointInTextAreaCoordinates);

			double horizontalIncrement = 0;
			double verticalIncrement = 0;
			if (mouseAboveTextArea == true)
			{
				// The scroll speed grows with distance, using the table in
				// GetLinesToScrollFromDistance. A pointer 45 pixels above the text area scrolls 3
				// lines per tick, and 120 pixels scrolls 10.
				increment = this.GetLinesToScrollFromDistance(Math.Abs(_lastMouseMovePointInTextAreaCoordinates.Y));
				this.DocumentView.ScrollManager.ScrollLinesUp(increment);
			}
			else if (mouseBelowTextArea == true)
			{
				increment = this.GetLinesToScrollFromDistance(_lastMouseMovePointInTextAreaCoordinates.Y - textArea.ActualHeight);
				this.DocumentView.ScrollManager.ScrollLinesDown(increment);
			}

			// Fix for TFS 73628
			// TFS 82283
			else if (_mouseDownOriginatedInLineNumberMargin == true)
			{
				TextLocation textLocation = documentView.TextLocationFromScreenPoint(_lastMouseMovePointInTextAreaCoordinates);

				if (textLocation.Line >= this.SelectionStart.GetTextLocation().Line)
				{
					if (textLocation.Line < documentView.CurrentSnapshot.LineCount - 1)
					{
						textLocation = new TextLocation(textLocation.Line + 1, 0);
					}
					else
					{
						textLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(documentView.CurrentSnapshot,
							new TextLocation(textLocation.Line, int.MaxValue));
					}
				}
				else
				{
					textLocation = new TextLocation(textLocation.Line, 0);
				}

				this.SelectionEnd = SnapshotPoint.FromTextLocation(textLocation, documentView.CurrentSnapshot);
			}

			// TFS 82283
			if (mouseLeftOfTextArea == true && !_mouseDownOriginatedInLineNumberMargin)
			{
				// Horizontal auto-scroll is 3 times the pointer's distance past the left edge,
				// after adjusting for the horizontal offset. A pointer 10 pixels left of the edge
				// scrolls 30 pixels per tick.
				horizontalIncrement = 3 * Math.Abs(textArea.AdjustTextAreaPointForHorizontalLineOffset(_lastMouseMovePointInTextAreaCoordinates).X);
				this.DocumentView.ScrollManager.ScrollLeft(horizontalIncrement);
				this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(new Point(_lastMouseMovePointInTextAreaCoordinates.X - horizontalIncrement, _lastMouseMovePointInTextAreaCoordinates.Y));

			}
			else if (mouseRightOfTextArea == true && !_mouseDownOriginatedInLineNumberMargin)
			{
				DocumentViewLine line = documentView.ViewLineFromVerticalOffset(_lastMouseMovePointInTextAreaCoordinates.Y);
				double lineWidth = line.LineWidth - textArea.ActualWidth;
				// Right scrolling only happens while the line is wider than the text area and has
				// not yet been scrolled to its end.
				if (lineWidth > 0 && documentView.HorizontalLineOffset < lineWidth)
				{
					verticalIncrement = 3 * (textArea.AdjustTextAreaPointForHorizontalLineOffset(_lastMouseMovePointInTextAreaCoordinates).X - textArea.ActualWidth);
					this.DocumentView.ScrollManager.ScrollRight(verticalIncrement);
					this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(new Point(_lastMouseMovePointInTextAreaCoordinates.X + verticalIncrement, _lastMouseMovePointInTextAreaCoordinates.Y));
				}
			}

			EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
			// TFS 32217 : New Caret positions will not be set until after next layout.
			layoutChanged = delegate(object s, DocumentViewLayoutChangedEventArgs args)
			{
				// Vertical scrolls only set the new end after layout, and only if the drag is
				// still active. The end goes to the first line when scrolling up, or the top of
				// the last visible line when scrolling down.
				if (this.Timer.IsEnabled && this._mouseIsDown)
				{
					DocumentViewLineCollection collection = documentView.VisibleLines;

					if (_mouseDownOriginatedInLineNumberMargin == true)
					{
						Point updatedPoint = mouseAboveTextArea ? new Point(0, 0) : new Point(0, collection[collection.Count - 1].Bounds.Top);
						TextLocation textLocation = documentView.TextLocationFromScreenPoint(updatedPoint);

						// TFS 82283
						if (textLocation.Line >= this.SelectionStart.GetTextLocation().Line)
						{
							if (textLocation.Line < documentView.CurrentSnapshot.LineCount - 1)
							{
								textLocation = new TextLocation(textLocation.Line + 1, 0);
							}
							else
							{
								textLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(documentView.CurrentSnapshot,
									new TextLocation(textLocation.Line, int.MaxValue));
							}
						}
						else
						{
							textLocation = new TextLocation(textLocation.Line, 0);
						}

						this.SelectionEnd = SnapshotPoint.FromTextLocation(textLocation, documentView.CurrentSnapshot);
					}

					else if (mouseAboveTextArea)
						this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(new Point(_lastMouseMovePointInTextAreaCoordinates.X, 0));
					else if (mouseBelowTextArea)
						this.SelectionEnd = documentView.SnapshotPointFromScreenPoint(new Point(_lastMouseMovePointInTextAreaCoordinates.X, collection[collection.Count - 1].Bounds.Top));
				}

				documentView.LayoutChanged -= layoutChanged;
			};

			// The layout handler is only attached when a vertical scroll happened. Horizontal
			// scrolls set SelectionEnd right away.
			if (mouseAboveTextArea == true || mouseBelowTextArea == true)
				documentView.LayoutChanged += layoutChanged;
		}

		private void RaiseAllNotificationsHelper()
		{
			RaisePropertyChanged("SelectionStart");
			RaisePropertyChanged("SelectionEnd");
			RaiseSelectionChangedEvents();
		}

		private void RaisePropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		// TFS 73288 : When selected text is set to an empty string, bypass behavior of normalizing selection
		private void SetSelectedText(string text, bool preserveSelection)
		{
			// The flag is set even when preserveSelection is false, and it is always reset in
			// finally, so the selection is never collapsed on this path.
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

		private void UpdateCommandsStatus()
		{
			// This asks every SyntaxEditorCommand to re-query whether it can execute. Cut and
			// copy, for example, depend on SelectionLength.
			Synetors.CommandSourceManager.NotifyCanExecuteChanged(typeof(SyntaxEditorCommand));
		}

		private void UpdateNormalizedLocations()
		{
			// IsNormalized means the start lies after the end, so the normalized pair holds them
			// swapped. Normalized start is therefore never after normalized end. SelectedText,
			// SelectionLength, the indent commands and the hit tests all read the normalized pair,
			// so they work for backward selections too.
			if (SyntaxEditorUtilities.IsFirstSnapshotPointAfterSecondSnapshotPoint(this.SelectionStart, this.SelectionEnd))
			{
				// If we cannot tell us what was different (the start or the end), then
				// we must update both normalized values IF they are dirty. This is generally
				// only true when the updating value differs by one thing (start or end) from our
				// dirty normalized value, but they are backwards.
				if (this.SelectionEndNormalized != this.SelectionStart ||
					this.SelectionStartNormalized != this.SelectionEnd)
				{
					this.SelectionEndNormalized = this.SelectionStart;
					this.SelectionStartNormalized = this.SelectionEnd;
				}

				IsNormalized = true;
			}
			else
			{
				if (this.SelectionEndNormalized != this.SelectionEnd ||
					this.SelectionStartNormalized != this.SelectionStart)
				{
					this.SelectionEndNormalized = this.SelectionEnd;
					this.SelectionStartNormalized = this.SelectionStart;
				}

				IsNormalized = false;
			}


			if (_suppressPropertyChangedNotifications == false)
			{
				RaisePropertyChanged("SelectionStartNormalized");
				RaisePropertyChanged("SelectionEndNormalized");
			}
		}
		#endregion //Private Methods

		#endregion //Methods

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
