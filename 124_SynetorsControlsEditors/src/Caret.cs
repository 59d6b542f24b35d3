using System;
using System.ComponentModel;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using Synetors.SyntaxParsing;
using Synetors.Windows.Internal;
using regex = System.Text.RegularExpressions;
using api = System.Windows;
using media = System.Windows.Media;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// 	<para class="body">
    /// Represents the location in the code editor where typed text will be inserted.
    ///  Applies also to selections, which are driven by the caret, which always
    ///  occupies one end of a selection.
    /// 	</para>
    /// </summary>
    public class Caret : INotifyPropertyChanged
    {
        Primitives.CaretPresenter _caretPresenter;
        int _characterColumn;
        media.Brush _brush;
        double _height;
        bool _isVisible;
        api.Point _pixelLocation;
        SnapshotPoint _snapshotPoint;
        TextLocation _textLocation;
        double _width;
        PropertyValueTracker _textUpdateModeTracker;
        PropertyValueTracker _activeDocumentViewTracker;
        PropertyValueTracker _caretBrushTracker;
        PropertyValueTracker _focusTracker;

        /// <summary>
        /// ThreadStatic fields are initialized only on the first thread that runs the static
        /// initializer; on any other thread this field starts null and is created on first use.
        /// </summary>
        [ThreadStatic]
        private static regex::Regex s_firstNonWhitespaceRegex = Synetors.SyntaxParsing.Utilities.CreateRegexCompiled("[\\S]");

        /// <summary>
        /// Called by the view, so it can later keep track of when various properties
        /// change that may affect things (such as when focus changes)
        /// </summary>
        internal Caret(EditorDocumentView documentView)
        {
            // Both checks run before any member is touched, so a view without an editor fails here
            // rather than inside InitializeLocation or UpdateExtents.
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

            this.DocumentView = documentView;
            this.SyntaxEditor = documentView.SyntaxEditor;

            // Location must be set before UpdateExtents, which reads SnapshotPoint.Position and
            // the selection length when sizing an overtype caret.
            this.InitializeLocation();

            this.UpdateExtents();

            this.Brush = this.SyntaxEditor.CaretBrush;
            // Each tracker re-runs its callback when the watched property changes: brush edits
            // recolor, TextUpdateMode edits resize, and active view or keyboard focus changes
            // recompute visibility.
            _caretBrushTracker = new PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.CaretBrushProperty), UpdateColor);
            _textUpdateModeTracker = new PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.TextUpdateModeProperty), UpdateExtents);
            _activeDocumentViewTracker = new PropertyValueTracker(this.SyntaxEditor, DependencyPropertyUtilities.GetName(XamSyntaxEditor.ActiveDocumentViewProperty), UpdateVisibility);
            _focusTracker = new PropertyValueTracker(this.DocumentView.Presenter, api.UIElement.IsKeyboardFocusWithinProperty, UpdateVisibility);
        }
        #region Private/Internal

        #region Properties
        #region Private

        #region Brush

        /// <summary>
        /// Returns the <see cref="media::Brush"/> used for drawing the caret.
        /// </summary>
        /// <remarks>
        /// <para class="note">Note: this property is kept in sync with the <see cref="XamSyntaxEditor.CaretBrush"/> value.</para>
        /// </remarks>
        /// <value>The <see cref="XamSyntaxEditor.CaretBrush"/> value.</value>
        public media::Brush Brush
        {
            get { return _brush; }
            // Setting the same brush again raises no notification.
            private set
            {
                if (value != _brush)
                {
                    _brush = value;
                    this.RaisePropertyChanged("Brush");
                }
            }
        }

        #endregion //Brush

        #region CharacterColumn

        /// <summary>
        /// Returns the (zero-based) character index within the line on which the caret is positioned.
        /// </summary>
        /// <seealso cref="CharacterColumnNormalized"/>
        public int CharacterColumn
        {
            get { return _characterColumn; }
            // Both CharacterColumn and CharacterColumnNormalized are announced, because the
            // normalized value is derived from this field.
            internal set
            {
                // Only do any work if value needs to be changed
                if (value != _characterColumn)
                {
                    // Store the new value and cause the dependents to update.
                    _characterColumn = value;
                    this.RaisePropertyChanged("CharacterColumn");
                    this.RaisePropertyChanged("CharacterColumnNormalized");
                }
            }
        }

        #endregion //CharacterColumn

        #region CharacterColumnNormalized

        /// <summary>
        /// Returns the one-based character index within the line on which the caret is positioned.
        /// </summary>
        /// <seealso cref="CharacterColumn"/>
        public int CharacterColumnNormalized
        {
            get
            {
                // Example: CharacterColumn 0 is reported as column 1.
                return this.CharacterColumn + 1;
            }
        }

        #endregion //CharacterColumnNormalized

        #region Height

        /// <summary>
        /// Returns the height of the caret in pixels.
        /// </summary>
        /// <remarks>
        /// <para class="body">This is not actually user-settable programmatically.</para>
        /// </remarks>
        public double Height
        {
            get { return _height; }
            private set
            {
                // Only do any work if value needs to be changed
                if (value != _height)
                {
                    _height = value;

                    this.RaisePropertyChanged("Height");
                }
            }
        }

        #endregion //Height

        #region IsVisible

        /// <summary>
        /// Returns true if the caret is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            // Unlike the size setters, this always raises IsVisible, even when the value is
            // unchanged.
            private set
            {
                _isVisible = value;
                this.RaisePropertyChanged("IsVisible");
            }
        }

        #endregion //IsVisible

        #region PixelLocation

        /// <summary>
        /// 	<para class="body">
        /// Returns a <see cref="api::Point"/> representing the pixel location of the caret in the <see 
        /// cref="XamSyntaxEditor"/> control's scrolling area.
        /// 	</para>
        /// </summary>
        public api.Point PixelLocation
        {
            get { return _pixelLocation; }
            // Always raises PixelLocation, even when the point is unchanged.
            private set
            {
                _pixelLocation = value;
                this.RaisePropertyChanged("PixelLocation");
            }
        }

        #endregion //PixelLocation

        #region TextLocation

        /// <summary>
        /// Gets the text location of the caret in the document.
        /// </summary>
        public TextLocation TextLocation
        {
            get { return _textLocation; }
            // The column is copied into CharacterColumn before TextLocation is announced, so
            // listeners to TextLocation already see the matching column.
            private set
            {
                if (value != _textLocation)
                {
                    _textLocation = value;
                    this.CharacterColumn = this.TextLocation.Character;
                    this.RaisePropertyChanged("TextLocation");
                    this.RaisePropertyChanged("TextLocationNormalized");
                }
            }
        }

        #endregion //TextLocation

        #region TextLocationNormalized

        /// <summary>
        /// Returns the normalized location of the caret (line and character index are one-based instead of zero-based).
        /// </summary>
        public TextLocation TextLocationNormalized
        {
            get
            {
                TextLocation textLocation = this.TextLocation;
                // Both parts shift by one; for example (0,0) becomes (1,1).
                return new TextLocation(textLocation.Line + 1, this.TextLocation.Character + 1);
            }
        }

        #endregion //TextLocationNormalized

        #region Width

        /// <summary>
        /// Returns the width of the caret in pixels.
        /// </summary>
        /// <remarks>
        /// <para class="body">This is not actually user-settable programmatically.</para>
        /// </remarks>
        public double Width
        {
            get { return _width; }
            private set
            {
                // Only do any work if value needs to be changed
                if (value != _width)
                {
                    _width = value;

                    this.RaisePropertyChanged("Width");
                }
            }
        }

        #endregion //Width

        #endregion //Private

        #region Internal

        /// <summary>
        /// When true, UpdateVisibility shows the caret whatever the focus or active-view state is.
        /// </summary>
        internal bool IsRequiredToBeVisibleForSelectionDrag { get; set; }

        /// <summary>
        /// Used by the code to make sure that when the user moves the caret up/down, it can remember the original 
        /// character position.
        /// </summary>
        internal int PreferredCharacterPosition { get; set; }

        internal Primitives.CaretPresenter Presenter
        {
            get
            {
                // The presenter is created on first use and then reused for the life of the caret.
                if (_caretPresenter == null)
                {
                    _caretPresenter = new Primitives.CaretPresenter(this);
                }
                return _caretPresenter;
            }
        }

        internal SnapshotPoint SnapshotPoint
        {
            get { return _snapshotPoint; }
            // The setter keeps TextLocation and CharacterColumn consistent with the point, but
            // leaves PixelLocation and the selection alone; SetSnapshotPoint updates those.
            set
            {
                _snapshotPoint = value;
                this.TextLocation = value.GetTextLocation();
                this.RaisePropertyChanged("SnapshotPoint");
            }
        }

        internal EditorDocumentView DocumentView { get; private set; }

        internal XamSyntaxEditor SyntaxEditor { get; private set; }

        #endregion //Internal
        #endregion  // Properties

        #region Methods

        #region Private

        /// <summary>
        /// Ensures that the caret is right on the visible character and doesn't overlap with horizontal scroll percentage.
        /// </summary>
        private void EnsureCharacterInView(PointTrackingMode pointTrackingMode)
        {
            EditorDocumentView documentView;
            DocumentViewLine viewLine;

            documentView = this.DocumentView;
            viewLine = documentView.ViewLineFromLineIndex(this.TextLocation.Line);

            // The tracking mode tells the view which side to scroll toward when the column is off
            // screen.
            documentView.EnsureCharacterInView(viewLine, this.TextLocation.Character, pointTrackingMode);
        }

        /// <summary>
        /// Moves to a clamped (line, column) on newLine and scrolls that column into view. A
        /// nonzero character delta sets PreferredCharacterPosition; a pure vertical move reuses it.
        /// </summary>
        private void MoveHelper(DocumentViewLine newLine, int linesToMove, int characterPositionsToMove, TextDocumentSnapshot snapshot)
        {
            TextLocation currentLocation = this.TextLocation;
            int character;

            if (characterPositionsToMove != 0)
            {
                // The sum is done in long so that a delta of int.MaxValue or int.MinValue cannot
                // overflow. The result is clamped to 0..TextLength; for example, column 3 plus
                // int.MaxValue on a 10-character line gives 10.
                character = (int)Math.Min(newLine.SnapshotLineInfo.TextLength, Math.Max(0L, (long)currentLocation.Character + characterPositionsToMove));
                this.PreferredCharacterPosition = character;
            }
            else
            {
                // On a vertical move the remembered column is capped by the new line's length. For
                // example, a preferred column of 12 lands at 5 on a 5-character line, and the
                // preference stays 12 for later lines.
                character = Math.Min(newLine.SnapshotLineInfo.TextLength, this.PreferredCharacterPosition);
            }

            // The line is clamped to 0..LineCount, which allows one past the last line;
            // EnsureTextLocationIsValid then adjusts the location to the snapshot.
            TextLocation newLocation = new TextLocation(Math.Min(snapshot.LineCount, Math.Max(0, currentLocation.Line + linesToMove)), character);
            newLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(snapshot, newLocation);

            this.SetSnapshotPoint(newLocation, true);
            // A zero or negative delta scrolls with Negative tracking; only a rightward move uses
            // Positive.
            this.EnsureCharacterInView(characterPositionsToMove > 0 ? PointTrackingMode.Positive : PointTrackingMode.Negative);
        }

        #endregion //Private

        #region Internal

        internal void SetSnapshotPoint(TextLocation textLocation, bool syncSelection)
        {
            // The location is resolved against the current snapshot of the view's document.
            this.SetSnapshotPoint(SnapshotPoint.FromTextLocation(textLocation, this.DocumentView.Document.CurrentSnapshot), syncSelection);
        }

        internal void SetSnapshotPoint(SnapshotPoint snapshotPoint, bool syncSelection)
        {
            EditorDocumentView documentView = this.DocumentView;
            TextDocument document = documentView.Document;
            TextDocumentSnapshot currentSnapshot = document.CurrentSnapshot;
            // The pixel position below is computed from the location in the caller's point, read
            // before it is translated to the current snapshot.
            TextLocation caretTextLocation = snapshotPoint.GetTextLocation();

            // Do some error checking to make sure the caller is being smart.
            if (currentSnapshot.IsCompatibleWith(snapshotPoint.Snapshot) == false)
            {
                // A point from an incompatible snapshot cannot be translated, so only its raw
                // position is kept against the current snapshot.
                this.SnapshotPoint = new SnapshotPoint(currentSnapshot, snapshotPoint.Position);
            }
            else
            {
                // Positive tracking moves the point past text inserted exactly at its position.
                this.SnapshotPoint = snapshotPoint.TranslateTo(currentSnapshot, PointTrackingMode.Positive);
            }

            DocumentViewLine viewLine = documentView.ViewLineFromLineIndex(caretTextLocation.Line);
            // A line that is not laid out (off screen) leaves PixelLocation unchanged.
            if (viewLine != null)
            {
                this.PixelLocation = viewLine.PointFromCharacterIndex(caretTextLocation.Character);
            }

            // When false, the selection keeps its anchor and extent; mouse clicks with Ctrl or
            // Shift rely on this.
            if (syncSelection)
                this.DocumentView.SelectionManager.UpdateSelectionWithCaretLocation();
        }

        internal void UpdateExtents()
        {
            TextDocumentAppearance textDocumentAppearance = this.SyntaxEditor.ControlAppearance;
            // The caret height comes from the height of the text "I" in the control appearance.
            api.Size characterSize = textDocumentAppearance.GetStringSize("I");
            this.Height = characterSize.Height;

            bool isInOverstrike = this.SyntaxEditor.TextUpdateMode == TextUpdateMode.Overtype;
            // The caret is 1 pixel wide in insert mode, and also in overtype mode when more than
            // one character is selected.
            if (isInOverstrike == false || DocumentView.SelectionManager.SelectionLength > 1)
            {
                this.Width = 1;
            }
            else
            {
                TextDocumentSnapshot currentSnapshot = this.DocumentView.Document.CurrentSnapshot;
                // At or past the end of the snapshot there is no character to cover, so the width
                // of "I" is used.
                if (this.SnapshotPoint.Position >= currentSnapshot.Length)
                {
                    this.Width = characterSize.Width;
                }
                else
                {
                    string text = this.DocumentView.Document.CurrentSnapshot.GetText(this.SnapshotPoint.Position, 1);
                    // The width is at least the width of "i", so narrow or zero-width characters
                    // still get a visible block caret.
                    this.Width = Math.Max(textDocumentAppearance.GetStringSize(text).Width,
                                          textDocumentAppearance.GetStringSize("i").Width);
                }
            }
        }

        internal void UpdateVisibility()
        {
            // The caret is never shown on a design surface.
            if (DesignerProperties.GetIsInDesignMode(this.SyntaxEditor))
            {
                this.IsVisible = false;
                return;
            }

            if (this.IsRequiredToBeVisibleForSelectionDrag)
            {
                // Force it to be visible so we can do the selection drag.
                this.IsVisible = true;
                return;
            }

            // Outside a selection drag, the caret shows only when this view is active and has
            // resolved focus.
            this.IsVisible = this.DocumentView.IsActive && this.DocumentView.Presenter.HasFocusResolved;
        }

        internal void InitializeLocation()
        {
            this.SnapshotPoint = new SnapshotPoint(this.DocumentView.Document.CurrentSnapshot, 0);
            // The backing field is written directly, so no PixelLocation change is raised during
            // construction.
            _pixelLocation = new api.Point(0, 0);

            if (DocumentView != null)
            {
                // Syncing the selection is posted to the dispatcher rather than done here, since
                // this runs from the constructor before the view's setup finishes.
                this.SyntaxEditor
                    .Dispatcher
                    .BeginInvoke(new Action(() =>
                                            DocumentView.SelectionManager.UpdateSelectionWithCaretLocation()));
            }
        }

        /// <summary>
        /// Moves the caret in the specified direction.
        /// </summary>
        /// <param name="linesToMove">The relative number of lines to move the caret. Can be positive (down) or
        /// negative (up).</param>
        /// <param name="characterPositionsToMove">The number of characters to move. Can be positive (right) or negative (left).</param>
        /// <param name="wrapToAdjacentLineWhenNecessary">If set to <b>true</b> will wrap to the previous/next line when moving beyond 
        /// the first/last character position on a line and linesToMove is zero.</param>
        /// <param name="clearCurrentSelectionBeforeMove">If set to <b>true</b> will clear the current selection.</param>
        internal void Move(int linesToMove, int characterPositionsToMove, bool wrapToAdjacentLineWhenNecessary, bool clearCurrentSelectionBeforeMove)
        {
            // No point in continuing if there is nothing to do.
            if (linesToMove == 0 && characterPositionsToMove == 0)
                return;

            EditorDocumentView documentView = this.DocumentView;
            TextDocumentSnapshot snapshot = documentView.CurrentSnapshot;

            // If we are moving the caret whether there is a selection (which was not otherwise extended) we want to clear them.
            if (clearCurrentSelectionBeforeMove)
            {
                ViewSelectionManager selectionManager = documentView.SelectionManager;
                if (selectionManager.SelectionLength > 0)
                {
                    // Passing true to CancelCurrentSelection is required here; the meaning of that
                    // flag is defined in ViewSelectionManager.
                    selectionManager.CancelCurrentSelection(true);
                }
            }

            // If we were asked to go left/right and we don't need to move any lines (vertically) then we need to make
            // sure we go to the proper character based on wrapping rules.
            if (wrapToAdjacentLineWhenNecessary && characterPositionsToMove != 0 && linesToMove == 0)
            {
                // If we want to move left, check if we are at the beginning of the line.
                if (characterPositionsToMove < 0)
                {
                    if (this.TextLocation.Character == 0)
                    {
                        if (this.TextLocation.Line > 0) // Is there a line above us?
                        {
                            // Move up one line and store the value as if the user pressed end (i.e., set the
                            // PreferredCharacterPosition to MaxValue)
                            linesToMove = -1;
                            // int.MaxValue makes MoveHelper clamp to the line's text length, so
                            // the caret lands at the end of the previous line.
                            characterPositionsToMove = int.MaxValue;
                        }
                    }
                }
                else // this means characterPositionsToMove > 0.
                {
                    // Check if we are on the last character of last line.
                    DocumentViewLine viewLine = documentView.ViewLineFromLineIndex(this.TextLocation.Line);
// ReSharper disable ConditionIsAlwaysTrueOrFalse
                    if (this.TextLocation.Character >= viewLine.SnapshotLineInfo.TextLength)
// ReSharper restore ConditionIsAlwaysTrueOrFalse
                    {
                        if (this.TextLocation.Line < documentView.CurrentSnapshot.LineCount - 1)
                        {
                            // Add one to the line and set the preferred character position to MinValue.
                            linesToMove = 1;
                            // int.MinValue makes MoveHelper clamp to column 0 of the next line.
                            characterPositionsToMove = int.MinValue;
                        }
                    }
                }
            }

            // Update lines to move to make sure it doesn't go beyond first/last line.
            if (this.TextLocation.Line + linesToMove < 0)
            {
                // For example, on line 2 with linesToMove -5, the delta becomes -2, which stops at
                // the first line.
                linesToMove = -this.TextLocation.Line;
            }
            else if (this.TextLocation.Line + linesToMove >= snapshot.LineCount)
            {
                // This clamps the target to the last line index, LineCount - 1.
                linesToMove = snapshot.LineCount - 1 - this.TextLocation.Line;
            }

            // Vertical moves into lines not laid out need scrolling first; ViewLineFromLineIndex
            // returns null for them.
            bool isLineInView = documentView.GetIsLineInView(this.TextLocation.Line + linesToMove, true);
            if (isLineInView == false)
            {
                // A one-line step scrolls by a single line, so arrowing past the edge scrolls
                // smoothly instead of jumping.
                if (Math.Abs(linesToMove) == 1)
                {
                    if (linesToMove < 0)
                    {
                        documentView.ScrollManager.ScrollLineUp();
                    }
                    else
                    {
                        documentView.ScrollManager.ScrollLineDown();
                    }
                }
                else
                {
                    documentView.BringLineIntoView(this.TextLocation.Line + linesToMove, true);
                }
                // We need to wait for the line to be in view before we can move the caret there.  So we will add an
                // evnet handler for LayoutChanged and kill it when done.
                EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
                // This runs once after the next layout pass. The target is recomputed from the
                // caret line at that time, and a normalized index guards against out-of-range
                // values.
                layoutChanged = (sender, args) =>
                                    {
                                        // Now find out the position where the line we want to move to is now.
                                        int targetLineIndex = documentView.GetNormalizedLineIndex(this.TextLocation.Line + linesToMove);
                                        DocumentViewLine targetLine = documentView.ViewLineFromLineIndex(targetLineIndex);
                                        if (targetLine != null)
                                        {
                                            this.MoveHelper(targetLine, linesToMove, characterPositionsToMove, snapshot);
                                        }

                                        // The handler is removed from the captured document view, since the caret
                                        // may have been moved to a different document view in the meantime.
                                        documentView.LayoutChanged -= layoutChanged;
                                    };
                // If no layout pass follows, the move is never applied and the handler stays
                // attached.
                documentView.LayoutChanged += layoutChanged;
            }
            else
            {
                // We'll allow out of range target lines here, MoveHelper will determine the actual target (e.g. this
                // allow pressing down arrow to move the caret to the end of the snapshot, even if there's no actual
                // line there).
                var newLine = documentView.ViewLineFromLineIndex(this.TextLocation.Line + linesToMove);
                // A target that is not laid out gives null, and the move is silently dropped.
                if (newLine != null)
                {
                    this.MoveHelper(newLine, linesToMove, characterPositionsToMove, snapshot);
                }
            }
        }

        /// <summary>
        /// Moves the caret down one line.
        /// </summary>
        internal void MoveDown()
        {
            this.Move(1, 0, false, true);
        }

        /// <summary>
        /// Moves the caret to the left one character.
        /// </summary>
        internal void MoveLeft()
        {
            this.Move(0, -1, true, true);
        }

        /// <summary>
        /// Moves the caret to the left one character.
        /// </summary>
        /// <param name="wrapToAdjacentLineWhenNecessary">If set to <b>true</b> will wrap to the previous line when moving beyond 
        /// the first character position of a line.</param>
        internal void MoveLeft(bool wrapToAdjacentLineWhenNecessary)
        {
            this.Move(0, -1, wrapToAdjacentLineWhenNecessary, true);
        }

        /// <summary>
        /// Moves the caret to the left one character.
        /// </summary>
        /// <param name="wrapToAdjacentLineWhenNecessary">If set to <b>true</b> will wrap to the previous line when moving beyond 
        /// the first character position of a line.</param>
        /// <param name="clearCurrentSelectionBeforeMove">If set to <b>true</b> will clear the current selection.</param>
        internal void MoveLeft(bool wrapToAdjacentLineWhenNecessary, bool clearCurrentSelectionBeforeMove)
        {
            this.Move(0, -1, wrapToAdjacentLineWhenNecessary, clearCurrentSelectionBeforeMove);
        }

        /// <summary>
        /// Moves the caret right one character.
        /// </summary>
        internal void MoveRight()
        {
            this.Move(0, 1, true, true);
        }

        /// <summary>
        /// Moves the caret right one character.
        /// </summary>
        /// <param name="wrapToAdjacentLineWhenNecessary">If set to <b>true</b> will wrap to the next line when moving beyond 
        /// the last character position of a line.</param>
        internal void MoveRight(bool wrapToAdjacentLineWhenNecessary)
        {
            this.Move(0, 1, wrapToAdjacentLineWhenNecessary, true);
        }

        /// <summary>
        /// Moves the caret right one character.
        /// </summary>
        /// <param name="wrapToAdjacentLineWhenNecessary">If set to <b>true</b> will wrap to the next line when moving beyond 
        /// the last character position of a line.</param>
        /// <param name="clearCurrentSelectionBeforeMove">If set to <b>true</b> will clear the current selection.</param>
        internal void MoveRight(bool wrapToAdjacentLineWhenNecessary, bool clearCurrentSelectionBeforeMove)
        {
            this.Move(0, 1, wrapToAdjacentLineWhenNecessary, clearCurrentSelectionBeforeMove);
        }

        /// <summary>
        /// Moves the caret to the first-non-whitespace character on the current line.
        /// </summary>
        internal void MoveToFirstNonWhitespaceCharacterOnLine()
        {
            this.MoveToFirstNonWhitespaceCharacterHelper(0);
        }

        /// <summary>
        /// Moves the caret to the first-non-whitespace character on the next line.
        /// </summary>
        internal void MoveToFirstNonWhitespaceCharacterOnNextLine()
        {
            this.MoveToFirstNonWhitespaceCharacterHelper(1);
        }

        /// <summary>
        /// Moves the caret to the first-non-whitespace character on the previous line.
        /// </summary>
        internal void MoveToFirstNonWhitespaceCharacterOnPreviousLine()
        {
            this.MoveToFirstNonWhitespaceCharacterHelper(-1);
        }

        /// <summary>
        /// Moves the caret to the end of the line.
        /// </summary>
        internal void MoveToLineEnd()
        {
            this.Move(0, int.MaxValue, false, true);
        }

        /// <summary>
        /// Moves the caret to the start of the line.
        /// </summary>
        internal void MoveToLineStart()
        {
            // This will always work because the caret can never go before 0.
            this.Move(0, -this.TextLocation.Character, false, true);
        }

        private void MoveToFirstNonWhitespaceCharacterHelper(int offsetFromCurrentCaretLine)
        {
            TextDocumentSnapshot snapshot = this.DocumentView.CurrentSnapshot;
            // LineFromIndex with offset ±1 is not clamped here, so behavior on the first or last
            // line depends on how SnapshotLineInfo handles out-of-range indexes.
            SnapshotLineInfo line = snapshot.LineFromIndex(this.TextLocation.Line + offsetFromCurrentCaretLine);
            string text = line.GetText(false);
            if (s_firstNonWhitespaceRegex == null)
            {
                s_firstNonWhitespaceRegex = Synetors.SyntaxParsing.Utilities.CreateRegexCompiled("[\\S]");
            }
            regex::Match match = s_firstNonWhitespaceRegex.Match(text);
            int column = 0;

            if (match.Success)
            {
                column = match.Index;
            }
            else
            {
                // A line that is empty or all whitespace places the caret at the line's end.
                column = Math.Max(0, text.Length);
            }

            TextLocation location = new TextLocation(this.TextLocation.Line + offsetFromCurrentCaretLine, column);
            // Unlike Move, this method does not update PreferredCharacterPosition or scroll into
            // view.
            this.SetSnapshotPoint(location, true);
        }

        /// <summary>
        /// Moves the caret to the starting character of the next line.
        /// </summary>
        internal void MoveToNextLineStart()
        {
            // Moving down one line with int.MinValue lands at column 0 of the next line.
            this.Move(1, int.MinValue, false, true);
        }

        /// <summary>
        /// Moves the caret to the ending character of the previous line.
        /// </summary>
        internal void MoveToPreviousLineEnd()
        {
            this.Move(-1, int.MaxValue, false, true);
        }

        /// <summary>
        /// Moves the caret to the starting character of the previous line.
        /// </summary>
        internal void MoveToPreviousLineStart()
        {
            this.Move(-1, int.MinValue, false, true);
        }

        /// <summary>
        /// Process property changed events for values that will affect the caret.
        /// </summary>
        internal void OnAmbientPropertyChanged()
        {
            // Size is updated right away, but the pixel position waits for the next layout, since
            // line geometry is not final until then.
            this.UpdateExtents();

            EditorDocumentView view = this.DocumentView;
            EventHandler<DocumentViewLayoutChangedEventArgs> layoutChanged = null;
            layoutChanged = (sender, args) =>
            {
                if (view.VisibleLines.Count > 0)
                {
                    DocumentViewLine visibleViewLine = view.ViewLineFromLineIndex(this.TextLocation.Line);
                    if (visibleViewLine == null)
                    {
                        // If the caret line is off screen, the last visible line is used so the
                        // caret still has a position.
                        visibleViewLine = view.VisibleLines[view.VisibleLines.Count - 1];
                    }
                    this.PixelLocation = visibleViewLine.PointFromCharacterIndex(this.TextLocation.Character);
                }
                // The handler removes itself, so each call updates the position for exactly one
                // layout pass.
                view.LayoutChanged -= layoutChanged;
            };
            view.LayoutChanged += layoutChanged;
        }

        /// <summary>
        /// Moves the caret up one line.
        /// </summary>
        internal void MoveUp()
        {
            this.Move(-1, 0, false, true);
        }

        /// <summary>
        /// Positions the caret at the location where the left mouse button was pressed in the view.
        /// </summary>
        /// <param name="documentView">The document view in which the mouse button was pressed.</param>
        /// <param name="e">The mouse event arguments.</param>
        internal void ProcessMouseLeftButtonDownInView(EditorDocumentView documentView, api.Input.MouseButtonEventArgs e)
        {
            // Check if user is extending the selection.  If so, don't use new selection.
            bool ctrlKey = PresentationUtilities.IsModifierPressed(api.Input.ModifierKeys.Control, api.Input.ModifierKeys.None);
            bool shiftKey = PresentationUtilities.IsModifierPressed(api.Input.ModifierKeys.Shift, api.Input.ModifierKeys.None);
            bool ctrlShift = PresentationUtilities.IsModifierPressed(api.Input.ModifierKeys.Control | api.Input.ModifierKeys.Shift, api.Input.ModifierKeys.None);
            
            // Check if we need to start a new selection or continue with an existing one
            bool defaultSelectSyncAction = !ctrlKey && !shiftKey && !ctrlShift;

            api.Point position = e.GetPosition(documentView.Presenter.TextArea);
            DocumentViewLine newViewLine = documentView.ViewLineFromVerticalOffset(position.Y);
            if (newViewLine == null)
            {
                // A click below or outside all lines moves the caret to the default TextLocation.
                this.SetSnapshotPoint(new TextLocation(), defaultSelectSyncAction);
                this.PreferredCharacterPosition = 0;
            }
            else
            {
                this.SetSnapshotPoint(SnapshotPoint.FromTextLocation(newViewLine.TextLocationFromPoint(position), this.DocumentView.CurrentSnapshot), defaultSelectSyncAction);
                // The column that was clicked becomes the preferred column for later up and down
                // moves.
                this.PreferredCharacterPosition = TextLocation.Character;
            }
        }

        internal void UpdateColor()
        {
            this.Brush = this.SyntaxEditor.CaretBrush;
        }

        /// <summary>
        /// Determines if the character in the underlying TextLocation has grown out of the view.
        /// </summary>
        internal void VerifyPixelLocation()
        {
            // Once the document shrinks, the caret location may exceed it; a corrected location
            // moves the caret and syncs the selection instead of just redrawing.
            TextLocation validLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(this.DocumentView.CurrentSnapshot, this.TextLocation);
            if (validLocation != this.TextLocation)
            {
                this.SetSnapshotPoint(validLocation, true);
                return;
            }

            // If the text location is greater than the snapshot the line will be empty
            DocumentViewLine line = this.DocumentView.ViewLineFromLineIndex(SyntaxEditorUtilities.EnsureTextLocationIsValid(this.DocumentView.CurrentSnapshot, this.TextLocation).Line);
            if (line != null)
            {
                this.PixelLocation = line.PointFromCharacterIndex(this.TextLocation.Character);
            }
            else
            {
                // With no laid-out line, the caret is placed at y = -100, above the visible area.
                this.PixelLocation = new System.Windows.Point(0, -100);
            }
        }
        #endregion //Internal
        #endregion //Methods
        #endregion //Private/Internal

        #region INotifyPropertyChanged

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is read twice, so removing the last subscriber between the check and the
            // call would throw.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Occurs after a property value changes.  This includes changes to properties such as <see cref="Height"/>,
        /// <see cref="Width"/>, and <see cref="PixelLocation"/>.
        /// </summary>
        /// <seealso cref="P:Synetors.Controls.Editors.Caret.Height"/>
        /// <seealso cref="P:Synetors.Controls.Editors.Caret.PixelLocation"/>
        /// <seealso cref="P:Synetors.Controls.Editors.Caret.Width"/>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //INotifyPropertyChanged
    }
}
