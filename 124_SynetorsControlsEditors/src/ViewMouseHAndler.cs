/*
 * Turns mouse input over an editor document view into caret moves, selections, dragging of
 * selected text and wheel scrolling. On each left press the handler stores the press point in
 * text-area coordinates and whether it began in the line number margin; the move and release
 * handlers read those fields again. A press inside a non-empty selection only sets a pending-drag
 * flag. The next move then starts a drag once the pointer leaves a small square around the press
 * point, or the release applies the press as an ordinary click. Double-click and modifier clicks
 * share the private word or token selection helpers, and a nested helper turns wheel deltas into
 * line counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using Synetors.SyntaxParsing;

namespace Synetors.Controls.Editors
{
	internal class ViewMouseHandler
	{
		#region Private Members

		/// <summary>
		/// Half the side of the square around the press point; a press at (10,10) gives a square
		/// spanning 8 to 12 on both axes, and moves that stay inside it don't start a drag.
		/// </summary>
		private const double SELECTION_DRAG_THRESHOLD = 2.0;

		private MouseWheelHelper _mouseWheelHelper;

		/// <summary>
		/// Written on every left press and read by OnMouseMove for the drag threshold and by
		/// OnMouseLeftButtonUp for the deferred click. X is set to 0 when the press began in the
		/// margin.
		/// </summary>
		private Point _mouseDownPointInTextAreaCoordinates;
		private bool _mouseDownOriginatedInLineNumberMargin;
		/// <summary>
		/// Set only when a press lands in a non-empty selection and drag is allowed. Cleared by the
		/// first move that leaves the threshold square, or by the release.
		/// </summary>
		private bool _selectionDragPending;

		#endregion Private Members

		#region Constructor

		internal ViewMouseHandler(EditorDocumentView documentView)
		{
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			CoreUtilities.ValidateNotNull(documentView.SyntaxEditor, "documentView.SyntaxEditor");

			this.DocumentView = documentView;
			this.SyntaxEditor = documentView.SyntaxEditor;
			_mouseWheelHelper = new MouseWheelHelper();
		}

		#endregion Constructor

		#region Private Properties

		private EditorDocumentView DocumentView
		{
			get;
			set;
		}

		private XamSyntaxEditor SyntaxEditor
		{
			get;
			set;
		}

		#endregion Private Properties

		#region Internal Methods

		/// <summary>
		/// Selects around the caret's current location rather than converting the click position,
		/// so the result follows wherever the earlier press left the caret.
		/// </summary>
		internal void OnMouseDoubleClick(MouseButtonEventArgs e)
		{
			if (this.SyntaxEditor == null || this.SyntaxEditor.Document == null)
				return;

			var view = this.DocumentView;

			var currentSnapshot = this.SyntaxEditor.Document.CurrentSnapshot;

			var textArea = view.Presenter.TextArea;

			var location = e.GetPosition(textArea);

			// Double-clicks outside the text area leave the selection unchanged.
			if (textArea.ContainsPoint(location))
			{
				SelectWordOrTokenAtTextLocation(currentSnapshot, view.Caret.TextLocation);
			}
		}

		internal void OnMouseEnter(MouseEventArgs e)
		{
		}

		internal void OnMouseLeave(MouseEventArgs e)
		{
		}

		/// <summary>
		/// Checks run in a fixed order. A margin press first selects the whole line. Inside the
		/// text area, Shift extends the selection, Control selects a word, and Control with Shift
		/// extends by whole words. Any other press either pends a drag or goes to the caret and
		/// selection manager.
		/// </summary>
		internal void OnMouseLeftButtonDown(MouseButtonEventArgs e, bool mouseDownOriginatedInLineNumberMargin)
		{
			var view = this.DocumentView;
			var textArea = view.Presenter.TextArea;
			var syntaxEditor = this.SyntaxEditor;
			var dragManager = syntaxEditor.SelectionDragManager;

			_mouseDownPointInTextAreaCoordinates = e.GetPosition(textArea);
			_mouseDownOriginatedInLineNumberMargin = mouseDownOriginatedInLineNumberMargin;

			if(mouseDownOriginatedInLineNumberMargin)
			{
				// Moving X to 0 makes later lookups treat a margin press as lying at the left edge
				// of the text area.
				_mouseDownPointInTextAreaCoordinates = new Point(0.0, _mouseDownPointInTextAreaCoordinates.Y);
				var viewLine = view.ViewLineFromVerticalOffset(_mouseDownPointInTextAreaCoordinates.Y);
				if (viewLine != null)
				{
					view.Caret.SetSnapshotPoint(SnapshotPoint.FromTextLocation(viewLine.LineStartTextLocation, view.CurrentSnapshot), setPreferredCharacterPosition: true);
					view.SelectionManager.SelectLine();
				}
			}

			if (textArea.ContainsPoint(_mouseDownPointInTextAreaCoordinates))
			{
				bool isDragInProgress = dragManager.IsDragInProgress;

				if (!mouseDownOriginatedInLineNumberMargin &&
					!isDragInProgress &&
					PresentationUtilities.IsModifierPressed(ModifierKeys.Shift, ModifierKeys.None))
				{
					var snapshotPointShiftClicked = view.SnapshotPointFromScreenPoint(_mouseDownPointInTextAreaCoordinates);
					// Only the end moves, so the existing selection start stays as the anchor.
					view.SelectionManager.SelectionEnd = snapshotPointShiftClicked;
					view.Caret.SetSnapshotPoint(snapshotPointShiftClicked, setPreferredCharacterPosition: false);
				}
				else if (!mouseDownOriginatedInLineNumberMargin &&
						 !isDragInProgress &&
						 !ViewSelectionManager.GetIsTextAreaPointInSelection(_mouseDownPointInTextAreaCoordinates, view) &&
						 PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None))
				{
					var location = view.TextLocationFromScreenPoint(_mouseDownPointInTextAreaCoordinates);
					SelectWordOrTokenAtTextLocation(view.CurrentSnapshot, location);
				}
				else if (!mouseDownOriginatedInLineNumberMargin &&
						 !isDragInProgress &&
						 PresentationUtilities.IsModifierPressed(ModifierKeys.Control | ModifierKeys.Shift, ModifierKeys.None))
				{
					// create a text selection based on the entire anchor word or token
					var activeLocation = view.SelectionManager.SelectionStart.GetTextLocation();
					var location = view.TextLocationFromScreenPoint(_mouseDownPointInTextAreaCoordinates);

					// A newline token yields TextSpan.Empty here, and the selection is left alone
					// if either span is empty.
					var anchorRange = this.GetSpanOfWordOrTokenAtLocation(view.CurrentSnapshot, activeLocation, false);
					var targetRange = this.GetSpanOfWordOrTokenAtLocation(view.CurrentSnapshot, location, false);

					if (anchorRange != TextSpan.Empty &&
						targetRange != TextSpan.Empty)
					{
						// see if the text click point is ahead of or behind the active selection point
						// and adjust the selection accordingly
						if (SyntaxEditorUtilities.IsFirstTextLocationAfterSecondTextLocation(view.CurrentSnapshot, location, activeLocation))
						{
							// If the anchor word spans 10 to 15 and the click lands in a word
							// spanning 30 to 34, the selection becomes 10 to 34. A click in a word
							// spanning 2 to 6 would instead give 2 to 15.
							view.SelectionManager.SelectionStart = new SnapshotPoint(view.CurrentSnapshot, anchorRange.Start);
							view.SelectionManager.SelectionEnd = new SnapshotPoint(view.CurrentSnapshot, targetRange.End);
						}
						else
						{
							view.SelectionManager.SelectionStart = new SnapshotPoint(view.CurrentSnapshot, targetRange.Start);
							view.SelectionManager.SelectionEnd = new SnapshotPoint(view.CurrentSnapshot, anchorRange.End);
						}
					}
				}
				else
				{
					if (!mouseDownOriginatedInLineNumberMargin &&
						!isDragInProgress &&
						view.SelectionManager.SelectionLength > 0 &&
						syntaxEditor.AllowDrag &&
						ViewSelectionManager.GetIsTextAreaPointInSelection(_mouseDownPointInTextAreaCoordinates, view))
					{
						// this flag will be used in MouseMove
						_selectionDragPending = true;
						// Returning skips the caret and selection manager, so the current
						// selection survives until a move or release decides between drag and
						// click.
						return;
					}

					// A margin press skips caret processing because the caret was already placed
					// at the line start above.
					if (!mouseDownOriginatedInLineNumberMargin)
					{
						view.Caret.ProcessMouseLeftButtonDownInView(view, e);
					}

					view.SelectionManager.OnMouseLeftButtonDown(e, mouseDownOriginatedInLineNumberMargin);
				}

				// don't set the Handled flag to true here or the TextBox template
				// won't be able to set the focused state and the caret
			}
		}

		internal void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			var view = this.DocumentView;

			// The drag never started, so the press is applied now. It uses the stored press point
			// rather than the release position.
			if (_selectionDragPending)
			{
				_selectionDragPending = false;
				view.Caret.ProcessMouseLeftButtonDownInView(view, e);
				view.SelectionManager.ProcessMouseDownPoint(_mouseDownPointInTextAreaCoordinates);
			}
			else
			{
				view.SelectionManager.OnMouseLeftButtonUp(e);
			}
		}

		internal void OnMouseMove(MouseEventArgs e)
		{
			var dragManager = this.SyntaxEditor.SelectionDragManager;
			var view = this.DocumentView;
			var textArea = view.Presenter.TextArea;
			var pt = e.GetPosition(textArea);
			var syntaxEditor = this.SyntaxEditor;

			if (_selectionDragPending)
			{
				// watch for a sufficient drag to support dragging
				Rect dragRange = new Rect(_mouseDownPointInTextAreaCoordinates.X - SELECTION_DRAG_THRESHOLD,
					_mouseDownPointInTextAreaCoordinates.Y - SELECTION_DRAG_THRESHOLD,
					SELECTION_DRAG_THRESHOLD * 2.0, SELECTION_DRAG_THRESHOLD * 2.0);

				// Moves inside the square keep waiting with the flag still set.
				if (dragRange.Contains(pt))
					return;

				_selectionDragPending = false;

				// Only the selected text, in the plain text format, is offered to the drag.
				SyntaxEditorDataObject dataObject = new SyntaxEditorDataObject(view.SelectionManager.SelectedText, SyntaxEditorDataFormats.Text);

				SelectionDraggingEventArgs e2 = new SelectionDraggingEventArgs(view, dataObject);

				// Handlers may set Cancel. When they do, the pending flag is already cleared, and
				// the method carries on as an ordinary move.
				syntaxEditor.RaiseSelectionDragging(e2);

				if (!e2.Cancel)
				{
					dragManager.StartDrag(dataObject);
					return;
				}
			}

			// A drag still reported as in progress when a move arrives here is cancelled.
			if (dragManager.IsDragInProgress)
			{
				dragManager.CancelDrag();
			}

			// Shows an arrow over a non-empty selection to hint that it can be dragged, and an
			// I-beam everywhere else.
			if (this.SyntaxEditor.AllowDrag && !dragManager.IsDragInProgress)
			{
				if (view.SelectionManager.SelectionLength > 0 && ViewSelectionManager.GetIsTextAreaPointInSelection(pt, view))
				{
					if (textArea.Cursor != Cursors.Arrow)
					{
						textArea.Cursor = Cursors.Arrow;
					}
				}
				else
				{
					if (textArea.Cursor != Cursors.IBeam)
					{
						textArea.Cursor = Cursors.IBeam;
					}
				}
			}

			// Reached by every move that neither waits inside the threshold square nor starts a
			// drag.
			view.SelectionManager.OnMouseMove(e);
		}

		internal void OnMouseWheel(MouseWheelEventArgs e)
		{
			// Use MouseWheelHelper class to determine delta and ceil it to one line for a single wheel click.
			int delta = _mouseWheelHelper.GetLinesToScrollForDelta(e.Delta);

			// A negative Delta scrolls down; a positive or zero Delta scrolls up by the same line
			// count.
			if (e.Delta < 0)
				DocumentView.ScrollManager.ScrollLinesDown(delta);
			else
				DocumentView.ScrollManager.ScrollLinesUp(delta);
		}

		#endregion Internal Methods

		#region Private Methods

		/// <summary>
		/// With allowNewline false, a newline token at the location returns TextSpan.Empty, so
		/// pointing past a line's end selects nothing. Every caller in this handler passes false.
		/// </summary>
		private TextSpan GetSpanOfWordOrTokenAtLocation(TextDocumentSnapshot snapshot, TextLocation location, bool allowNewline)
		{
			if (allowNewline == false)
			{
				var token = SyntaxEditorUtilities.GetTokenAtLocation(snapshot, location);

				if (token.HasValue)
				{
					if (token.Value.IsNewLine == true)
						return TextSpan.Empty;
				}
			}

			return SyntaxEditorUtilities.GetSpanOfWordOrTokenAtLocation(snapshot, location);
		}

		private void SelectWordOrTokenAtTextLocation(TextDocumentSnapshot snapshot, TextLocation location)
		{
			var span = this.GetSpanOfWordOrTokenAtLocation(snapshot, location, false);

			if (span != TextSpan.Empty)
			{
				this.DocumentView.SelectionManager.SelectionStart = new SnapshotPoint(snapshot, span.Start);
				this.DocumentView.SelectionManager.SelectionEnd = new SnapshotPoint(snapshot, span.End);
				// Copies the caret's column into the preferred column; the caret itself is not
				// moved here.
				this.DocumentView.Caret.PreferredCharacterPosition = this.DocumentView.Caret.TextLocation.Character;
			}
		}

		#endregion Private Methods

		#region Private Classes

		/// <summary>
		/// Kept for the handler's lifetime, so the deltas it has seen build up across all wheel
		/// events.
		/// </summary>
		private class MouseWheelHelper
		{
			#region Private Members

			private int? _mouseWheelDeltaMinimum;
			private int? _mouseWheelDeltaMaximum;
			private List<int> _mouseWheelDeltasSeen;

			#endregion Private Members

			#region Constructor

			internal MouseWheelHelper()
			{
				_mouseWheelDeltasSeen = new List<int>();
			}

			#endregion Constructor

			#region Internal Methods

			/// <summary>
			/// Returns 1 plus the rank of the delta's magnitude among every distinct magnitude seen
			/// so far. A first 120 gives [120] and 1. A later 240 gives [120, 240] and 2. A later
			/// 60 gives [60, 120, 240] and 1, after which 120 yields 2. A zero delta is recorded
			/// like any other value.
			/// </summary>
			internal int GetLinesToScrollForDelta(int delta)
			{
				int increment = 1;

				// Determine minimum and maximum wheel deltas and ceiling
				// up to the max
				// IMPORTANT: this isn't perfect but should be good enough
				// for most use cases.
				//
				// First put delta in a local so we can use absolute value
				// and alter it if necessary
				delta = Math.Abs(delta);

				if (_mouseWheelDeltasSeen.Contains(delta) == false)
				{
					_mouseWheelDeltasSeen.Add(delta);
					// Sorting after each new value keeps the IndexOf position equal to the
					// magnitude's rank.
					_mouseWheelDeltasSeen.Sort();
				}

				if (_mouseWheelDeltaMinimum == null)
				{
					// The first call seeds both bounds with the same magnitude; later calls only
					// widen them.
					_mouseWheelDeltaMaximum = _mouseWheelDeltaMinimum = delta;
				}
				else
				{
					if (delta < _mouseWheelDeltaMinimum)
						_mouseWheelDeltaMinimum = delta;

					if (delta > _mouseWheelDeltaMaximum)
						_mouseWheelDeltaMaximum = delta;
				}

				increment = _mouseWheelDeltasSeen.IndexOf(delta) + 1;

				return increment;
			}

			#endregion Internal Methods
		}

		#endregion Private Classes
	}
}
