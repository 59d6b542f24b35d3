/*
 * Turns raw mouse events over the editor's text area into caret moves, selection changes,
 * selection drags and scrolling, passing the work on to the view's caret, selection manager, drag
 * manager and scroll manager. A left-button press records its point in text-area coordinates and
 * may only mark a drag as pending. The following move or release reads that shared state. A move
 * that leaves a small box around the press starts a drag, while a release without such a move
 * applies the deferred caret and selection update at the recorded point. Wheel events are scaled
 * by a nested helper that ranks the wheel delta sizes it has seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows;
using Synetors.Documents.Parsing;
using Synetors.Documents.Utility;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using Synetors.Controls.Editors.Commands;
using Synetors.Documents.Model.Text;

namespace Synetors.Controls.Editors
{
    internal class ViewMouseHandler
    {
        #region Private Members
        /// <summary>
        /// Half the side of the square around the press point that a pending drag must leave before
        /// it starts, so a value of 2 gives a 4 by 4 box.
        /// </summary>
        private const double SELECTION_DRAG_THRESHOLD = 2d;

        private MouseWheelHelper _mouseWheelHelper;
        /// <summary>
        /// Read again by later move and release events, so it must stay in text-area coordinates;
        /// after a press in the line-number margin its X is forced to 0.
        /// </summary>
        private Point _mouseDownPointInTextAreaCoordinates;
        private bool _mouseDownOriginatedInLineNumberMargin;
        /// <summary>
        /// Set only by a press inside a non-empty selection while dragging is allowed, and cleared
        /// when the mouse leaves the threshold box or the button is released.
        /// </summary>
        private bool _selectionDragPending;
        #endregion //Private Members	
        
        #region Constructor

        /// <summary>
        /// Both the view and its editor are checked for null here, so the later handlers use them
        /// without checks.
        /// </summary>
        internal ViewMouseHandler(EditorDocumentView documentView)
        {
            CoreUtilities.ValidateNotNull(documentView, "documentView");
            CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

            this.DocumentView = documentView;
            this.SyntaxEditor = documentView.SyntaxEditor;
            this._mouseWheelHelper = new MouseWheelHelper();
        }

        #endregion //Constructor	
        
        #region Properties

        #region Public Properties

        #region DocumentView

        private EditorDocumentView DocumentView { get; set; }

        #endregion //DocumentView

        #region SyntaxEditor

        private XamSyntaxEditor SyntaxEditor { get; set; }

        #endregion //SyntaxEditor 
   
        #endregion //Public Properties	
    
        #endregion //Properties	
        
        #region Methods

        #region Internal Methods

        #region OnMouseDoubleClick

        internal void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            // With no editor or document there is nothing to select, so the event is ignored.
            if (this.SyntaxEditor == null || this.SyntaxEditor.Document == null)
                return;

            EditorDocumentView view = this.DocumentView;
            TextDocumentSnapshot snapshot = this.SyntaxEditor.Document.CurrentSnapshot;
            EditorDocumentViewTextArea textArea = view.Presenter.TextArea;
            Point pt = e.GetPosition(textArea);

            // The click point only decides whether the text area was hit; the word chosen is the
            // one at the caret's location, not at the click point.
            if (textArea.ContainsPoint(pt))
                this.SelectWordOrTokenAtTextLocation(snapshot, view.Caret.TextLocation);
        }

        #endregion //OnMouseDoubleClick

        #region OnMouseEnter

        internal void OnMouseEnter(MouseEventArgs e)
        {
        }

        #endregion //OnMouseEnter

        #region OnMouseLeave

        internal void OnMouseLeave(MouseEventArgs e)
        {
        }

        #endregion //OnMouseLeave

        #region OnMouseLeftButtonDown

        /// <summary>
        /// Tries the branches in order: margin line selection, Shift extension, Ctrl word
        /// selection, Ctrl+Shift whole-word extension, then a pending drag or a normal caret and
        /// selection press. All modifier branches and the drag branch skip margin presses.
        /// </summary>
        internal void OnMouseLeftButtonDown(MouseButtonEventArgs e, bool mouseDownOriginatedInLineNumberMargin)
        {
            EditorDocumentView view = this.DocumentView;
            EditorDocumentViewTextArea textArea = view.Presenter.TextArea;
            XamSyntaxEditor editor = this.SyntaxEditor;
            SelectionDragManager selectionDragManager = editor.SelectionDragManager;

            this._mouseDownPointInTextAreaCoordinates = e.GetPosition(textArea);
            this._mouseDownOriginatedInLineNumberMargin = mouseDownOriginatedInLineNumberMargin;

            if (mouseDownOriginatedInLineNumberMargin)
            {
                // Moving the point to X = 0 puts a margin press on the text area's left edge, so
                // the containment test and the selection manager treat it as a text-area press on
                // that line.
                this._mouseDownPointInTextAreaCoordinates = new Point
                {
                    X = 0.0,
                    Y = this._mouseDownPointInTextAreaCoordinates.Y
                };

                DocumentViewLine line = view.ViewLineFromVerticalOffset(this._mouseDownPointInTextAreaCoordinates.Y);

                if (line != null)
                {
                    // Places the caret at the start of the pressed line before selecting that
                    // line; if no line lies at that height, nothing is changed here.
                    view.Caret.SetSnapshotPoint(SnapshotPoint.FromTextLocation(line.LineStartTextLocation, view.CurrentSnapshot), true);
                    view.SelectionManager.SelectLine();
                }
            }

            // A press outside the text area is recorded above but otherwise ignored.
            if (textArea.ContainsPoint(this._mouseDownPointInTextAreaCoordinates))
            {
                if (!mouseDownOriginatedInLineNumberMargin
                    && !selectionDragManager.IsDragInProgress
                    && PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None))
                {
                    // Only the selection end and the caret move, so the existing selection start
                    // stays as the anchor.
                    SnapshotPoint selectionEnd = view.SnapshotPointFromScreenPoint(this._mouseDownPointInTextAreaCoordinates);
                    view.SelectionManager.SelectionEnd = selectionEnd;
                    view.Caret.SetSnapshotPoint(selectionEnd, false);
                    return;
                }
                else if (!mouseDownOriginatedInLineNumberMargin
                    && !selectionDragManager.IsDragInProgress
                    && !ViewSelectionManager.GetIsTextAreaPointInSelection(this._mouseDownPointInTextAreaCoordinates, view)
                    && PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None))
                {
                    // A Ctrl press inside the current selection fails this test and falls to the
                    // later branches instead.
                    TextLocation location = view.TextLocationFromScreenPoint(this._mouseDownPointInTextAreaCoordinates);
                    TextDocumentSnapshot snapshot = view.CurrentSnapshot;
                    this.SelectWordOrTokenAtTextLocation(snapshot, location);
                    return;
                }
                else if (!mouseDownOriginatedInLineNumberMargin
                    && !selectionDragManager.IsDragInProgress
                    && PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None))
                {
                    TextLocation selectionStartLocation = view.SelectionManager.SelectionStart.GetTextLocation();
                    TextLocation potentialSelectionEndLocation = view.TextLocationFromScreenPoint(this._mouseDownPointInTextAreaCoordinates);

                    // We need to ignore whitespace.
                    TextSpan startWordSpan = this.GetSpanOfWordOrTokenAtLocation(view.CurrentSnapshot, selectionStartLocation, false);
                    // Passing false makes a newline-only token give an empty span, so the branch
                    // below does nothing when either end lies on a line break.
                    TextSpan endWordSpan = this.GetSpanOfWordOrTokenAtLocation(view.CurrentSnapshot, potentialSelectionEndLocation, false);

                    if (startWordSpan != TextSpan.Empty && endWordSpan != TextSpan.Empty)
                    {
                        // Widens both ends to whole words. With the anchor word at 10–13 and the
                        // clicked word at 20–23, the selection becomes 10→23. With the clicked
                        // word at 2–5, it becomes 2→13: the start is the clicked word and the end
                        // is the anchor word.
                        if (SyntaxEditorUtilities.IsFirstTextLocationAfterSecondTextLocation(view.CurrentSnapshot, potentialSelectionEndLocation, selectionStartLocation))
                        {
                            view.SelectionManager.SelectionStart = new SnapshotPoint(view.CurrentSnapshot, startWordSpan.Start);
                            view.SelectionManager.SelectionEnd = new SnapshotPoint(view.CurrentSnapshot, endWordSpan.End);
                            return;
                        }

                        view.SelectionManager.SelectionStart = new SnapshotPoint(view.CurrentSnapshot, endWordSpan.Start);
                        view.SelectionManager.SelectionEnd = new SnapshotPoint(view.CurrentSnapshot, startWordSpan.End);
                        return;
                    }
                }
                else
                {
                    if (!mouseDownOriginatedInLineNumberMargin
                        && !selectionDragManager.IsDragInProgress
                        && view.SelectionManager.SelectionLength > 0
                        && editor.AllowDrag
                        && ViewSelectionManager.GetIsTextAreaPointInSelection(this._mouseDownPointInTextAreaCoordinates, view))
                    {
                        // Returns before the caret or selection is touched, so the selection
                        // survives for a possible drag; the release or the next move settles it.
                        this._selectionDragPending = true;
                        return;
                    }

                    // Margin presses already placed the caret on the line start above, so only
                    // text-area presses move it here.
                    if (!mouseDownOriginatedInLineNumberMargin)
                        view.Caret.ProcessMouseLeftButtonDownInView(view, e);

                    // The margin flag is passed on so the selection manager can handle a press
                    // that started in the margin.
                    view.SelectionManager.OnMouseLeftButtonDown(e, mouseDownOriginatedInLineNumberMargin);
                }
            }
        }

        #endregion //OnMouseLeftButtonDown

        #region OnMouseLeftButtonUp

        /// <summary>
        /// Releases the button and finishes whatever the press started.
        /// </summary>
        internal void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            EditorDocumentView view = this.DocumentView;

            // A pending drag here means the press in the selection became a plain click, so the
            // caret and selection updates deferred at press time are applied now at the recorded
            // press point.
            if (this._selectionDragPending)
            {
                this._selectionDragPending = false;

                view.Caret.ProcessMouseLeftButtonDownInView(view, e);
                view.SelectionManager.ProcessMouseDownPoint(this._mouseDownPointInTextAreaCoordinates);
            }
            else
            {
                // Otherwise the selection manager finishes any selection made by pressing and
                // dragging.
                view.SelectionManager.OnMouseLeftButtonUp(e);
            }
        }

        #endregion //OnMouseLeftButtonUp

        #region OnMouseMove

        /// <summary>
        /// Handles each mouse move: it starts or cancels a selection drag, sets the cursor over a
        /// selection, and updates the selection.
        /// </summary>
        internal void OnMouseMove(MouseEventArgs e)
        {
            SelectionDragManager dragManager = this.SyntaxEditor.SelectionDragManager;
            EditorDocumentView view = this.DocumentView;
            EditorDocumentViewTextArea textArea = view.Presenter.TextArea;
            Point pt = e.GetPosition(textArea);
            XamSyntaxEditor editor = this.SyntaxEditor;

            if (this._selectionDragPending)
            {
                // Centers a square on the press point. A press at (50, 20) gives X 48–52 and Y
                // 18–22, so a move to (51, 21) keeps the drag pending.
                Rect dragStartRect = new Rect
                {
                    X = this._mouseDownPointInTextAreaCoordinates.X - SELECTION_DRAG_THRESHOLD,
                    Y = this._mouseDownPointInTextAreaCoordinates.Y - SELECTION_DRAG_THRESHOLD,
                    Width = 2 * SELECTION_DRAG_THRESHOLD,
                    Height = 2 * SELECTION_DRAG_THRESHOLD
                };

                // If they are still within the drag threshold of where they pressed the left button then we are
                // not going to start the drag since they might have just been wobbling the mouse while clicking.
                if (dragStartRect.Contains(pt))
                    return;

                // Cleared before the event is raised, so each press makes at most one drag attempt
                // even if handlers cancel it.
                this._selectionDragPending = false;

                // The dragged data holds the selected text in the editor's text format.
                SyntaxEditorDataObject dataObject = new SyntaxEditorDataObject(view.SelectionManager.SelectedText, SyntaxEditorDataFormats.Text);

                SelectionDraggingEventArgs eventArgs = new SelectionDraggingEventArgs(view, dataObject);
                editor.RaiseSelectionDragging(eventArgs);

                // If they didn't cancel the dragging, let it happen.
                //
                if (!eventArgs.Cancel)
                {
                    // Returning after the drag starts skips the cursor and selection updates
                    // below.
                    dragManager.StartDrag(dataObject);
                    return;
                }
            }

            // IsDragInProgress might change the result of subsequent processing, so we cancel it now.
            if (dragManager.IsDragInProgress)
                dragManager.CancelDrag();

            // An arrow over a non-empty selection shows that it can be dragged, and an I-beam
            // shows elsewhere. The cursor is assigned only when it differs from the wanted one.
            if (this.SyntaxEditor.AllowDrag && !dragManager.IsDragInProgress)
            {
                if (view.SelectionManager.SelectionLength > 0
                    && ViewSelectionManager.GetIsTextAreaPointInSelection(pt, view))
                {
                    if (textArea.Cursor != Cursors.Arrow) { textArea.Cursor = Cursors.Arrow; }
                }
                else if (textArea.Cursor != Cursors.IBeam) { textArea.Cursor = Cursors.IBeam; }
            }

            // Update the selection
            //
            view.SelectionManager.OnMouseMove(e);
        }

        #endregion //OnMouseMove

        #region OnMouseWheel

        /// <summary>
        /// Only the sign of the delta sets the direction; a zero delta takes the upward branch,
        /// scrolling one line the first time that size is seen.
        /// </summary>
        internal void OnMouseWheel(MouseWheelEventArgs e)
        {
            // The level of scrolling should depend on how far the user has moved the mouse. Some mouse wheels move a 
            // lot farther in one scroll and others move only a little.
            int linesToScroll = this._mouseWheelHelper.GetLinesToScrollForDelta(e.Delta);

            // Positive delta means moving the mouse wheel away from the user, which is to scroll up.
            if (e.Delta < 0)
            {
                this.DocumentView.ScrollManager.ScrollLinesDown(linesToScroll);
            }
            else
            {
                this.DocumentView.ScrollManager.ScrollLinesUp(linesToScroll);
            }
        }

        #endregion //OnMouseWheel 
   
        #endregion //Internal Methods	

        #region Private Methods

        #region GetSpanOfWordOrTokenAtLocation

        /// <summary>
        /// When allowNewline is false, a token made only of newline characters gives
        /// TextSpan.Empty, so callers treat a line end as having no word. Otherwise the shared
        /// utility finds the span.
        /// </summary>
        private TextSpan GetSpanOfWordOrTokenAtLocation(TextDocumentSnapshot snapshot, TextLocation location, bool allowNewline)
        {
            if (allowNewline == false)
            {
                Token? token = SyntaxEditorUtilities.GetTokenAtLocation(snapshot, location);

                if (token != null)
                {
                    if (SyntaxEditorUtilities.ContainsOnlyNewLineChars(token.Value))
                        return TextSpan.Empty; 
                }
            }

            return SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(snapshot, location);
        }

        #endregion //GetSpanOfWordOrTokenAtLocation	
        
        #region SelectWordOrTokenAtTextLocation

        /// <summary>
        /// Selects the word or token that is at the location.
        /// </summary>
        /// <param name="snapshot">The snapshot to search for the token at the specified location.</param>
        /// <param name="location">The line and character position in the snapshot to search for the token.</param>
        private void SelectWordOrTokenAtTextLocation(TextDocumentSnapshot snapshot, TextLocation location)
        {
            // Newlines are excluded, so double-clicking or Ctrl-clicking at a line end selects
            // nothing.
            TextSpan selectionSpan = this.GetSpanOfWordOrTokenAtLocation(snapshot, location, false);

            // An empty span leaves both the selection and the caret untouched.
            if (selectionSpan != TextSpan.Empty)
            {
                this.DocumentView.SelectionManager.SelectionStart = new SnapshotPoint(snapshot, selectionSpan.Start);
                this.DocumentView.SelectionManager.SelectionEnd = new SnapshotPoint(snapshot, selectionSpan.End);

                // We should set the preferred character position when we adjust the selection by whole tokens.
                this.DocumentView.Caret.PreferredCharacterPosition = this.DocumentView.Caret.TextLocation.Character;
            }
        }

        #endregion //SelectWordOrTokenAtTextLocation	
        
        #endregion //Private Methods	

        #endregion //Methods	

        #region MouseWheelHelper [Nested Class]

        /// <summary>
        /// Maps a wheel delta to a line count by its rank among the distinct delta sizes seen by
        /// this handler.
        /// </summary>
        private class MouseWheelHelper
        {
            #region Private Members

            private int? _mouseWheelDeltaMinimum;
            private int? _mouseWheelDeltaMaximum;
            /// <summary>
            /// Holds distinct absolute deltas in ascending order, one entry per size seen.
            /// </summary>
            private List<int> _mouseWheelDeltasSeen; 

            #endregion //Private Members	
 
            #region Constructors

            internal MouseWheelHelper()
            {
                this._mouseWheelDeltasSeen = new List<int>();
            }

            #endregion //Constructors	

            #region Methods

            #region Internal Methods

            /// <summary>
            /// The result is the delta's one-based rank in the sorted list. First 120 gives [120]
            /// and returns 1, then 240 gives [120, 240] and returns 2. A later 60 gives [60, 120,
            /// 240], so 60 returns 1 and 120 now returns 2; the counts for known sizes shift as
            /// smaller sizes appear.
            /// </summary>
            internal int GetLinesToScrollForDelta(int delta)
            {
                // lowest value is 1
                int linesToScroll = 1;

                // We don't want to deal with negative deltas.
                delta = Math.Abs(delta);

                // Keep a list of delta values and then sort them.
                if(this._mouseWheelDeltasSeen.Contains(delta) == false)
                {
                    this._mouseWheelDeltasSeen.Add(delta);
                    // Sorting after each new entry keeps the list ascending, so an index is a
                    // rank.
                    this._mouseWheelDeltasSeen.Sort();
                }

                // See if this is a new minimum delta for this session.
                if (this._mouseWheelDeltaMinimum == null)
                {
                    // Just got the first value, so use it for both min and max.
                    this._mouseWheelDeltaMinimum = this._mouseWheelDeltaMaximum = delta;
                }
                else
                {
                    // Are we less than the minimum?
                    if (delta < this._mouseWheelDeltaMinimum)
                    {
                        this._mouseWheelDeltaMinimum = delta;
                    }

                    // Are we greater than the maximum?
                    if (delta > this._mouseWheelDeltaMaximum)
                    {
                        this._mouseWheelDeltaMaximum = delta;
                    }
                }

                // The number of lines to scroll is the position of the delta in our sorted list.
                linesToScroll = this._mouseWheelDeltasSeen.IndexOf(delta) + 1;

                // The delta is always in the list by this point, so IndexOf never returns -1 and
                // the result is at least 1.
                return linesToScroll;
            }

            #endregion //Internal Methods	
            
            #endregion //Methods	
        }
        #endregion //MouseWheelHelper [Nested Class]
    } 
}
