/*
 * Keeps one editor caret's position, size, brush and visibility for a document view and reports
 * each change through PropertyChanged. The position is stored as a SnapshotPoint; assigning it
 * derives the TextLocation, which in turn updates the raw and tab-adjusted columns. Keyboard moves
 * go through Move, which wraps lines and clamps to the document. When the target line is off
 * screen, Move scrolls first and finishes in a one-shot LayoutChanged handler. MoveHelper clamps
 * the column and calls SetSnapshotPoint, which sets the pixel location and can sync the selection.
 * Property trackers rerun UpdateColor, UpdateExtents and UpdateVisibility when the watched values
 * change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Synetors.Documents.Parsing;
using Synetors.Windows.Internal;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using System.Text.RegularExpressions;
using System.Windows.Threading;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Represents the cursor location for a <see cref="XamSyntaxEditor"/>.
    /// </summary>
    public class Caret : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 1; the TextLocation setter recomputes it whenever the location changes.
        /// </summary>
        private int _characterDisplayColumn = 1;

        #region Constructor
        internal Caret(EditorDocumentView documentView)
        {
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

            // DocumentView and SyntaxEditor must be assigned before InitializeLocation, because
            // setting the snapshot point runs the TextLocation setter, which reads both.
            // InitializeLocation must precede UpdateExtents, which reads SnapshotPoint.
            this.DocumentView = documentView;
            this.SyntaxEditor = documentView.SyntaxEditor;
            this.InitializeLocation();
            this.UpdateExtents();
            this.Brush = this.SyntaxEditor.CaretBrush;

            // Each tracker watches one property and calls the given method when it changes: caret
            // brush goes to UpdateColor, text update mode goes to UpdateExtents, and active
            // document view and keyboard focus within the presenter go to UpdateVisibility.
            this._caretBrushTracker = new PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.CaretBrushProperty), this.UpdateColor);
            this._textUpdateModeTracker = new PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.TextUpdateModeProperty), this.UpdateExtents);
            this._activeDocumentViewTracker = new PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.ActiveDocumentViewProperty), this.UpdateVisibility);
            this._focusTracker = new PropertyValueTracker(this.DocumentView.Presenter, UIElement.IsKeyboardFocusWithinProperty, this.UpdateVisibility);


        } 
        #endregion //Constructor

        #region Properties

        #region Private

        private static Regex FirstNonWhitespaceRegex
        {
            get
            {
                // Compiled once per thread, because the backing field is ThreadStatic. The pattern
                // matches any single non-whitespace character.
                if (s_firstNonWhitespaceRegex == null)
                    s_firstNonWhitespaceRegex = Synetors.Documents.Utilities.CreateRegexCompiled(@"[\S]", RegexOptions.None);

                return s_firstNonWhitespaceRegex;
            }
        }

        #endregion //Private

        #region Internal

        /// <summary>
        /// When true, UpdateVisibility shows the caret regardless of focus or the active view.
        /// </summary>
        internal bool IsRequiredToBeVisibleForSelectionDrag
        {
            get;
            set;
        }

        /// <summary>
        /// Column remembered from the last horizontal move or click. Vertical moves aim for it, so
        /// the caret returns to the same column after passing over a shorter line.
        /// </summary>
        internal int PreferredCharacterPosition
        {
            get;
            set;
        }

        internal Synetors.Controls.Editors.Primitives.SyntaxEditorCaretPresenter Presenter
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_caretPresenter == null)
                {
                    _caretPresenter = new Synetors.Controls.Editors.Primitives.SyntaxEditorCaretPresenter(this);
                }
                return _caretPresenter;
            }
        }

        internal SnapshotPoint SnapshotPoint
        {
            get { return _snapshotPoint; }
            set
            {
                // Always stores the value and raises a notification, even for an equal value; the
                // TextLocation setter below only reacts when the location actually differs.
                _snapshotPoint = value;

                TextLocation = value.GetTextLocation();

                RaisePropertyChanged("SnapshotPoint");
            }
        }

        internal EditorDocumentView DocumentView
        {
            get;
            private set;
        }

        internal XamSyntaxEditor SyntaxEditor
        {
            get;
            private set;
        } 

        #endregion //Internal

        #region Public

        /// <summary>
        /// Returns the <see cref="Brush"/> used to draw the cursor.
        /// </summary>
        public Brush Brush
        {
            get { return this._brush; }
            private set
            {
                if (value != this._brush)
                {
                    this._brush = value;
                    this.RaisePropertyChanged("Brush");
                }
            }
        }

        /// <summary>
        /// Returns the current character index of the cursor on the current line.
        /// </summary>
        public int CharacterColumn
        {
            get { return _characterColumn; }
            internal set
            {
                // Raises both notifications because CharacterColumnNormalized is derived from this
                // value.
                if (value != _characterColumn)
                {
                    _characterColumn = value;
                    RaisePropertyChanged("CharacterColumn");
                    RaisePropertyChanged("CharacterColumnNormalized");
                }
            }
        }

        /// <summary>
        /// Returns a normalized value indicating the one-based character index for the caret on the current line.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CharacterColumnNormalized { get { return this.CharacterColumn + 1; } }


        /// <summary>
        /// Returns the horizontal character index of the cursor on the current line adjusted for the tab size used when displaying the text.
        /// </summary>
        public int CharacterDisplayColumn
        {
            get { return _characterDisplayColumn; }
            internal set
            {
                if (value != _characterDisplayColumn)
                {
                    _characterDisplayColumn = value;
                    RaisePropertyChanged("CharacterDisplayColumn");
                }
            }
        }

        /// <summary>
        /// Returns the height of the cursor in pixels.
        /// </summary>
        public double Height
        {
            get { return _height; }
            private set
            {
                if (value != _height)
                {
                    _height = value;
                    RaisePropertyChanged("Height");
                }
            }
        }

        /// <summary>
        /// Gets whether the caret is visible.
        /// </summary>
        public bool IsVisible
        {
            get { return this._isVisible; }
            private set
            {
                this._isVisible = value;
                this.RaisePropertyChanged("IsVisible");
            }
        }


        /// <summary>
        /// Returns the <see cref="Point"/> of the current cursor location, relative to the document view in which the caret is currently being displayed.
        /// </summary>
        public Point PixelLocation
        {
            get { return _pixelLocation; }
            private set
            {
                _pixelLocation = value;
                RaisePropertyChanged("PixelLocation");
            }
        }

        /// <summary>
        /// Returns a <see cref="TextLocation"/> that identifies the current cursor location.
        /// </summary>
        public TextLocation TextLocation
        {
            get { return this._textLocation; }
            private set
            {
                if (value != this._textLocation)
                {
                    this._textLocation = value;

                    // CharacterColumn is the raw character index, while CharacterDisplayColumn
                    // expands tabs using the document's TabExtent, so one tab before the caret can
                    // count as several display columns.
                    this.CharacterColumn = this.TextLocation.Character;

                    this.CharacterDisplayColumn = SyntaxEditorUtilities.GetDisplayColumnFromTextLocation(this.DocumentView.CurrentSnapshot, value, this.SyntaxEditor.Document.TabExtent);

                    this.RaisePropertyChanged("TextLocation");
                    this.RaisePropertyChanged("TextLocationNormalized");
                }
            }
        }

        /// <summary>
        /// Gets a <see cref="TextLocation"/> that identifies the normalized current cursor location.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TextLocation TextLocationNormalized
        {
            get
            {
                var textLocation = this.TextLocation;
                return new Synetors.Documents.Parsing.TextLocation(textLocation.Line + 1, this.TextLocation.Character + 1);
            }
        }

        /// <summary>
        /// Returns the width of the cursor in pixels.
        /// </summary>
        public double Width
        {
            get { return _width; }
            private set
            {
                if (value != _width)
                {
                    _width = value;
                    RaisePropertyChanged("Width");
                }
            }
        }

        #endregion //Public

        #endregion //Properties

        #region Methods

        #region Private

        private void EnsureCharacterInView(PointTrackingMode pointTrackingMode)
        {
            var documentView = this.DocumentView;
            // Scrolls the caret's line and character into view; the tracking mode chooses which
            // edge of the character must be visible.
            var viewLine = documentView.ViewLineFromLineIndex(this.TextLocation.Line);
            documentView.EnsureCharacterInView(viewLine, this.TextLocation.Character, pointTrackingMode);
        }

        private void MoveHelper(DocumentViewLine newLine, int linesToMove, int characterPositionsToMove, TextDocumentSnapshot snapshot)
        {
            TextLocation currentLocation = this.TextLocation;
            int charIndex = currentLocation.Character;
            // For horizontal moves the sum is done in long, so int.MaxValue or int.MinValue used
            // as "to line end" or "to line start" cannot overflow. For example, character 5 plus
            // int.MaxValue on a 20-character line clamps to 20, and 5 plus int.MinValue clamps to
            // 0. The result becomes the new preferred column.
            if (characterPositionsToMove != 0)
            {
                SnapshotLineInfo lineInfo = newLine.SnapshotLineInfo;
                charIndex = (int)Math.Min((long)lineInfo.TextLength, Math.Max(0L, (long)currentLocation.Character + characterPositionsToMove));

                this.PreferredCharacterPosition = charIndex;
            }
            // We need to use the same preferred character position if the user is moving up/down.
            else
            {
                // For vertical moves with a preferred column of 12, a 4-character line puts the
                // caret at 4, and a following 30-character line brings it back to 12.
                charIndex = Math.Min(newLine.SnapshotLineInfo.TextLength, this.PreferredCharacterPosition);
            }

            TextLocation newLocation = new TextLocation(
                Math.Min(snapshot.LineCount, Math.Max(0, currentLocation.Line + linesToMove)),
                charIndex);

            newLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(snapshot, newLocation);

            this.SetSnapshotPoint(newLocation, true);
            // Rightward moves keep the leading edge of the character in view; all other moves keep
            // the trailing edge.
            this.EnsureCharacterInView(characterPositionsToMove > 0 ? PointTrackingMode.LeadingEdgeOfFirstCharacter : PointTrackingMode.TrailingEdgeOfSecondCharacter);
        }

        private void MoveToFirstNonWhitespaceCharacterHelper(int offsetFromCurrentCaretLine)
        {
            var lineInfo = this.DocumentView.CurrentSnapshot.LineFromIndex(this.TextLocation.Line + offsetFromCurrentCaretLine);
            string lineText = lineInfo.GetText(false);

            // The first non-whitespace match gives the target column. A line that is empty or
            // holds only whitespace puts the caret at the line's end.
            var match = FirstNonWhitespaceRegex.Match(lineText);

            int character = 0;

            if (match.Success)
            {
                character = match.Index;
            }
            else
            {
                character = Math.Max(0, lineText.Length);
            }

            this.SetSnapshotPoint(new TextLocation(this.TextLocation.Line + offsetFromCurrentCaretLine, character), true);
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion //Private

        #region Internal

        internal void InitializeLocation()
        {
            // Resets the caret to position 0 of the current snapshot. The pixel location is reset
            // through the field, so no PixelLocation notification is raised here.
            this.SnapshotPoint = new SnapshotPoint(this.DocumentView.Document.CurrentSnapshot, 0);
            this._pixelLocation = new Point(0, 0);

            if (this.DocumentView != null)
            {
                // The selection update is queued on the dispatcher, so it runs after the current
                // work, such as construction, has finished.
                this.SyntaxEditor.Dispatcher.BeginInvoke(new Action(() => this.DocumentView.SelectionManager.UpdateSelectionWithCaretLocation()));
            }
        }

        internal void Move(int linesToMove, int characterPositionsToMove, bool wrapToAdjacentLineWhenNecessary, bool clearCurrentSelectionBeforeMove)
        {
            // A zero move does nothing, which also makes MoveToLineStart a no-op when the caret is
            // already at column 0.
            if (linesToMove == 0 && characterPositionsToMove == 0)
                return;

            var docView = this.DocumentView;
            var snapshot = docView.CurrentSnapshot;

            // clear all previous selection
            if (clearCurrentSelectionBeforeMove)
            {
                // Only a non-empty selection is cancelled.
                var selectionManager = docView.SelectionManager;
                if (selectionManager.SelectionLength > 0)
                    selectionManager.CancelCurrentSelection(true);
            }

            // Wrapping applies only to purely horizontal moves.
            if (wrapToAdjacentLineWhenNecessary && characterPositionsToMove != 0 && linesToMove == 0)
            {
                // if we are on the first character of the line then move to the previous
                // line end
                if (characterPositionsToMove < 0 && this.TextLocation.Character == 0 && this.TextLocation.Line > 0)
                {
                    linesToMove = -1;
                    characterPositionsToMove = int.MaxValue;
				}
				else
				{
					DocumentViewLine oldViewLine = docView.ViewLineFromLineIndex(this.TextLocation.Line);

					// Moving right from at or past the end of any line but the last becomes "one
					// line down, to its start"; MoveHelper later clamps int.MinValue to 0.
					if (characterPositionsToMove > 0 && this.TextLocation.Character >= oldViewLine.SnapshotLineInfo.TextLength && this.TextLocation.Line < docView.CurrentSnapshot.LineCount - 1)
					{
						linesToMove = 1;
						characterPositionsToMove = int.MinValue;
					}
				}
            }

			if (this.TextLocation.Line + linesToMove < 0)
			{
				linesToMove = -this.TextLocation.Line;
			}
            else if (this.TextLocation.Line + linesToMove >= snapshot.LineCount)
            {
                linesToMove = snapshot.LineCount - 1 - this.TextLocation.Line;
            }

            // If the target line is not visible, the view scrolls first and the move itself waits
            // for the next layout pass.
            bool isLineInView = docView.GetIsLineInView(this.TextLocation.Line + linesToMove, true);

            // if the line is not in view then bring it into view - i.e. don't start movement until visible.
            if (!isLineInView)
            {
                // Only use the smooth scroll if we're only moving by 1 line.
                if (Math.Abs(linesToMove) == 1)
                {
                    if (linesToMove < 0)
                        docView.ScrollManager.ScrollLineUp();
                    else
                        docView.ScrollManager.ScrollLineDown();
                }
                else
                {
                    int targetLine = this.TextLocation.Line + linesToMove;
                    docView.BringLineIntoView(targetLine, true);
                }

                // also navigate to the target column once the layout has been updated
                EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
                // The handler is declared null first so the lambda can refer to itself and
                // unsubscribe after running once. It recomputes the line from the caret's location
                // at that moment plus the captured linesToMove, and it reuses the snapshot
                // captured before scrolling.
                layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
                {
                    int line = docView.GetNormalizedLineIndex(this.TextLocation.Line + linesToMove);

                    DocumentViewLine newLine = docView.ViewLineFromLineIndex(line);

                    if (newLine != null)
                        this.MoveHelper(newLine, linesToMove, characterPositionsToMove, snapshot);

                    docView.LayoutChanged -= layoutChanged;
                };

                docView.LayoutChanged += layoutChanged;
            }
            else
            {
                // When the target line is visible, the move happens at once. A missing view line
                // leaves the caret where it is.
                var newLine = docView.ViewLineFromLineIndex(this.TextLocation.Line + linesToMove);

                if (newLine != null)
                    this.MoveHelper(newLine, linesToMove, characterPositionsToMove, snapshot);
            }

        }

        internal void MoveDown()
        {
            // MoveDown and MoveUp pass 0 characters, so MoveHelper uses
            // PreferredCharacterPosition.
            this.Move(1, 0, false, true);
        }

        internal void MoveLeft()
        {
            // Left and right moves by default wrap across line boundaries and clear any selection.
            this.Move(0, -1, true, true);
        }

        internal void MoveLeft(bool wrapToAdjacentLineWhenNecessary)
        {
            this.Move(0, -1, wrapToAdjacentLineWhenNecessary, true);
        }

        internal void MoveLeft(bool wrapToAdjacentLineWhenNecessary, bool clearCurrentSelectionBeforeMove)
        {
            this.Move(0, -1, wrapToAdjacentLineWhenNecessary, clearCurrentSelectionBeforeMove);
        }

        internal void MoveRight()
        {
            this.Move(0, 1, true, true);
        }

        internal void MoveRight(bool wrapToAdjacentLineWhenNecessary)
        {
            this.Move(0, 1, wrapToAdjacentLineWhenNecessary, true);
        }

        internal void MoveRight(bool wrapToAdjacentLineWhenNecessary, bool clearCurrentSelectionBeforeMove)
        {
            this.Move(0, 1, wrapToAdjacentLineWhenNecessary, clearCurrentSelectionBeforeMove);
        }

        internal void MoveToFirstNonWhitespaceCharacterOnLine()
        {
            // Offset 0 targets the caret's own line; the next-line and previous-line variants use
            // +1 and -1.
            this.MoveToFirstNonWhitespaceCharacterHelper(0);
        }

        internal void MoveToFirstNonWhitespaceCharacterOnNextLine()
        {
            this.MoveToFirstNonWhitespaceCharacterHelper(1);
        }

        internal void MoveToFirstNonWhitespaceCharacterOnPreviousLine()
        {
            this.MoveToFirstNonWhitespaceCharacterHelper(-1);
        }

        internal void MoveToLineEnd()
        {
            // MoveHelper clamps int.MaxValue to the line length.
            this.Move(0, int.MaxValue, false, true);
        }

        internal void MoveToLineStart()
        {
            // Moving by minus the current column lands exactly on column 0.
            this.Move(0, -this.TextLocation.Character, false, true);
        }

        internal void MoveToNextLineStart()
        {
            // Moves one line down; int.MinValue is clamped to column 0.
            this.Move(1, int.MinValue, false, true);
        }

        internal void MoveToPreviousLineEnd()
        {
            this.Move(-1, int.MaxValue, false, true);
        }

        internal void MoveToPreviousLineStart()
        {
            this.Move(-1, int.MinValue, false, true);
        }

        internal void OnAmbientPropertyChanged()
        {
            // Extents use the new appearance right away. The pixel position is recomputed once, on
            // the next LayoutChanged, and the handler then unsubscribes itself.
            UpdateExtents();

            var documentView = this.DocumentView;

			// We need to track layout since the words might have been remeasured after
			// we've updated pixel locations among other things.
            EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
            layoutChanged = (object sender, DocumentViewLayoutChangedEventArgs args) =>
            {
                if (documentView.VisibleLines.Count > 0)
                {
                    DocumentViewLine viewLine = documentView.ViewLineFromLineIndex(this.TextLocation.Line);
                    // If the caret's line has no view line, the last visible line supplies the
                    // pixel position.
                    if (viewLine == null)
                        viewLine = documentView.VisibleLines[documentView.VisibleLines.Count - 1];

                    this.PixelLocation = viewLine.PointFromCharacterIndex(this.TextLocation.Character);
                }

                documentView.LayoutChanged -= layoutChanged;
            };

            documentView.LayoutChanged += layoutChanged;
        }

        internal void MoveUp()
        {
            this.Move(-1, 0, false, true);
        }

        internal void ProcessMouseLeftButtonDownInView(EditorDocumentView documentView, MouseButtonEventArgs e)
        {
            bool ctrlKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);
            bool shiftKey = PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None);
            // justClick is true only when neither Ctrl nor Shift is held; only such a plain click
            // syncs the selection to the new caret position.
            bool justClick = PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None) == false &&
                shiftKey == false &&
                ctrlKey == false;

            // convert the view position to a document location. note, the
            // view only knows about the text area so that fact has been used
            Point mousePosition = e.GetPosition(documentView.Presenter.TextArea);
            DocumentViewLine viewLine = documentView.ViewLineFromVerticalOffset(mousePosition.Y);

            if (viewLine != null)
            {
                // The clicked point is mapped to a text location on the line under the mouse, and
                // the preferred column is reset to where the caret lands.
                this.SetSnapshotPoint(SnapshotPoint.FromTextLocation(viewLine.TextLocationFromPoint(mousePosition), this.DocumentView.CurrentSnapshot), justClick);

                this.PreferredCharacterPosition = this.TextLocation.Character;
            }
            else
            {
                // When no line lies at the click's vertical offset, the caret goes to the default
                // TextLocation and the preferred column becomes 0.
                this.SetSnapshotPoint(new TextLocation(), justClick);

                this.PreferredCharacterPosition = 0;
            }
        }

        internal void SetSnapshotPoint(TextLocation textLocation, bool syncSelection)
        {
            // The text location is turned into a point on the document's current snapshot.
            this.SetSnapshotPoint(SnapshotPoint.FromTextLocation(textLocation, this.DocumentView.Document.CurrentSnapshot), syncSelection);
        }

        internal void SetSnapshotPoint(SnapshotPoint snapshotPoint, bool syncSelection)
        {
            EditorDocumentView docView = this.DocumentView;
            TextDocument document = docView.Document;
            TextDocumentSnapshot snapshot = document.CurrentSnapshot;
            // The text location, and so the pixel location below, come from the incoming point
            // before any translation.
            TextLocation textLocation = snapshotPoint.GetTextLocation();

            // If the snapshot is not compatible with the current snapshot, use position as is.
            if(!snapshot.IsCompatibleWith(snapshotPoint.Snapshot))
            {
                this.SnapshotPoint = new SnapshotPoint(snapshot, snapshotPoint.Position);
            }
            else
            {
                // The point is carried across edits to the current snapshot using
                // LeadingEdgeOfFirstCharacter tracking.
                this.SnapshotPoint = snapshotPoint.TranslateTo(snapshot, PointTrackingMode.LeadingEdgeOfFirstCharacter);
            }

            DocumentViewLine viewLine = docView.ViewLineFromLineIndex(textLocation.Line);

            // The pixel location stays unchanged when the line has no view line.
            if (viewLine != null)
                this.PixelLocation = viewLine.PointFromCharacterIndex(textLocation.Character);

            if (syncSelection)
            {
                this.DocumentView.SelectionManager.UpdateSelectionWithCaretLocation();
            }
        }

        internal void UpdateExtents()
        {
            // Actually set the measurements of the label
            TextDocumentAppearance appearance = this.SyntaxEditor.ControlAppearance;
            // The caret is as tall as an "I" plus 2 pixels.
            Size size = appearance.GetStringSize("I");

            this.Height = size.Height + 2;

            // In insert mode, or with a selection longer than one character, the caret is a
            // 1-pixel bar.
            if (this.SyntaxEditor.TextUpdateMode == TextUpdateMode.Insert ||
                this.DocumentView.SelectionManager.SelectionLength > 1)
            {
                // set the width as the width of a caret
                this.Width = 1;
            }
            else
            {
                // otherwise, as long as the caret is not at the end of the document, we
                // need to calculate the width based on the char at the caret
                TextDocumentSnapshot snapshot = this.DocumentView.Document.CurrentSnapshot;
                string text;

                SnapshotPoint snapshotPoint = this.SnapshotPoint;
                // In overwrite mode the caret covers a character. At the document's end it takes
                // the width of "I"; elsewhere it takes the width of the character under it, but
                // never less than an "i".
                if (snapshotPoint.Position >= snapshot.Length)
                {
                    this.Width = size.Width;
                }
                else
                {
                    text = this.DocumentView.Document.CurrentSnapshot.GetText(this.SnapshotPoint.Position, 1);
                    this.Width = Math.Max(appearance.GetStringSize(text).Width, appearance.GetStringSize("i").Width);
                }
            }
        } //UpdateExtents

        internal void UpdateVisibility()
        {
            // Design mode always hides the caret, and a selection drag forces it on. Otherwise it
            // shows only while its view is active and its presenter has focus.
            if (DesignerProperties.GetIsInDesignMode(this.SyntaxEditor))
            {
                this.IsVisible = false;
            }
            else if (this.IsRequiredToBeVisibleForSelectionDrag)
            {
                this.IsVisible = true;
            }
            else
            {
                this.IsVisible = this.DocumentView.IsActive && this.DocumentView.Presenter.HasFocusResolved;
            }
        }

        internal void VerifyPixelLocation()
        {
            // ensure the snapshot point and text location are relative to the current snapshot
            var docView = this.DocumentView;
            // The location is checked against the current snapshot. If it changed,
            // SetSnapshotPoint resets the position, pixel location and selection together.
            TextLocation textLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(docView.CurrentSnapshot, this.TextLocation);

            if (textLocation != this.TextLocation)
            {
                this.SetSnapshotPoint(textLocation, true);
            }
            else
            {
                // Otherwise only the pixel location is recomputed. With no view line, the caret is
                // placed at y = -100, above the view's top edge.
                var association = docView.ViewLineFromLineIndex(SyntaxEditorUtilities.EnsureTextLocationIsValid(docView.CurrentSnapshot, this.TextLocation).Line);

                if (association != null)
                    this.PixelLocation = association.PointFromCharacterIndex(this.TextLocation.Character);
                else
                    this.PixelLocation = new Point(0, -100);
            }
        } 
        #endregion //Internal

        #region Event Invokers
        internal void UpdateColor()
        {
            // Called by the brush tracker when the editor's CaretBrush changes.
            this.Brush = this.SyntaxEditor.CaretBrush;
        }
        #endregion //Event Invokers

        #endregion //Methods

        #region Events

        #region PropertyChangedEventHandler

        /// <summary>
        /// Raised when the value of any dependency property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //PropertyChangedEventHandler

        #endregion //Events

        #region Member Variables

        private Brush _brush;
        private int _characterColumn;
        private Point _pixelLocation;
        private TextLocation _textLocation;
        private bool _isVisible;
        private double _height;
        private double _width;

        private Synetors.Controls.Editors.Primitives.SyntaxEditorCaretPresenter _caretPresenter;

        private PropertyValueTracker _textUpdateModeTracker, _activeDocumentViewTracker, _caretBrushTracker;
        private PropertyValueTracker _focusTracker;

        [ThreadStatic]
        private static Regex s_firstNonWhitespaceRegex;

        private SnapshotPoint _snapshotPoint; 
        #endregion //Member Variables
    }
}
