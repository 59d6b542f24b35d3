/*
 * Runs drag and drop of selected text in the syntax editor, both as the source of a drag and as a
 * drop target across the editor's views. StartDrag records the active view, its selection manager
 * and caret, marks the drag in progress and blocks in DoDragDrop, while the enter, leave, over and
 * drop handlers here do the target-side work. Drag-over moves the caret of the view under the
 * pointer, picks the effect from the Control key and runs a 100 ms timer that auto-scrolls near
 * text area edges. Drop inserts the text, removes the source on a move and selects the inserted
 * text; a drag that ends without a drop here is finished back in StartDrag.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents;
using System.Windows.Threading;

namespace Synetors.Controls.Editors
{
    internal class SelectionDragManager
    {
		#region Private/Internal Members
		XamSyntaxEditor _syntaxEditor = null;
		ViewSelectionManager _activeViewSelectionManager = null;
		EditorDocumentView _activeDocumentView = null;
		/// <summary>
		/// Caret location captured when the drag starts; the caret returns here when the pointer
		/// leaves the text area, rests on the selection, or the drag is cancelled.
		/// </summary>
		SnapshotPoint _activeViewCaretPositionAtStartOfDrag;
		bool _isDragInProgress = false;
		DispatcherTimer _timer = null;
		/// <summary>
		/// Last drag-over pointer position in the text area coordinates of
		/// _lastDragOverDocumentView; the auto-scroll timer reads both on each tick.
		/// </summary>
		Point _lastDragOverPointInTextAreaCoordinates;
		EditorDocumentView _lastDragOverDocumentView;
		SyntaxEditorDataObject _dataObject;
		/// <summary>
		/// Set by every drag-over and checked at drop: a drop with no prior drag-over is handled as
		/// a caret move instead of an insert.
		/// </summary>
		bool _dragOverReceived = false;
		/// <summary>
		/// Set when ProcessDrop runs, so StartDrag can tell after DoDragDrop returns whether this
		/// control already completed the drop.
		/// </summary>
		bool _dropReceived = false;

		internal SelectionDragManager(XamSyntaxEditor syntaxEditor)
		{
			CoreUtilities.ValidateNotNull(syntaxEditor, "syntaxEditor");
			_syntaxEditor = syntaxEditor;
		}

		internal SyntaxEditorDataObject DataObject
		{
			get
			{
				return _dataObject;
			}
		}

		internal bool IsDragInProgress
		{
			get
			{
				return _isDragInProgress;
			}
			// Turning the flag on reads _activeDocumentView, so that field must be assigned first,
			// as StartDrag does.
			private set
			{
				_isDragInProgress = value;

				if(value)
				{
					// HACK: Due to Text Highlighter overlapping Selected Text Background, there
					// is no way to cause the selection to become transparent while we are moving it. 
					// So, just hide those backgrounds for now just for the selected text area. 
					_activeDocumentView.Presenter.TextArea.AdornmentLayersManager
						.GetAdornmentLayer(AdornmentLayerInfo.TextForeground).Background = Brushes.Transparent;
				}
				else
				{
					if(_activeDocumentView != null)
					{
						// HACK: Due to Text Highlighter overlapping Selected Text Background, there
						// is no way to cause the selection to become transparent while we are moving it. 
						// So, just hide those backgrounds for now just for the selected text area. 
						_activeDocumentView.Presenter.TextArea.AdornmentLayersManager
							.GetAdornmentLayer(AdornmentLayerInfo.TextForeground).ClearValue(System.Windows.Controls.Panel.BackgroundProperty);
					}
				}
			}
		}

		/// <summary>
		/// Created on first use; ticks every 100 milliseconds while the pointer stays in an
		/// auto-scroll area.
		/// </summary>
		private DispatcherTimer Timer
		{
			get
			{
				if(_timer == null)
				{
					_timer = new DispatcherTimer();
					_timer.Interval = TimeSpan.FromMilliseconds(100);
					_timer.Tick += new EventHandler(OnTimerTick);
				}

				return _timer;
			}
		}

		#endregion //Private/Internal Members

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Restores the caret to its drag-start location, clears forced caret visibility in every
		/// view, drops the active view references and stops auto-scrolling; does nothing when no
		/// drag is running.
		/// </summary>
		internal void CancelDrag()
		{
			if(_isDragInProgress)
			{
				_activeDocumentView.Caret.SetSnapshotPoint(_activeViewCaretPositionAtStartOfDrag, false);

				this.UpdateCaretVisibilityForSelectionDrag(null, false);

				this.IsDragInProgress = false;
				_activeDocumentView = null;
				_activeViewSelectionManager = null;

				if(this.Timer.IsEnabled)
					this.Timer.Stop();
			}
		}

		#region Drag/Drop Conversion Helpers

		/// <summary>
		/// Maps only the Copy and Move flags; any other flag is dropped, so Copy|Link becomes Copy.
		/// </summary>
		internal static SelectionDragDropEffects ConvertFromDragDropEffects(DragDropEffects dragDropEffects)
		{
			SelectionDragDropEffects effects = SelectionDragDropEffects.None;

			if(dragDropEffects.HasFlag(DragDropEffects.Copy))
				effects |= SelectionDragDropEffects.Copy;

			if(dragDropEffects.HasFlag(DragDropEffects.Move))
				effects |= SelectionDragDropEffects.Move;

			return effects;
		}

		internal static DragDropEffects ConvertToDragDropEffects(SelectionDragDropEffects selectionDragDropEffects)
		{
			DragDropEffects effects = DragDropEffects.None;

			if(selectionDragDropEffects.HasFlag(SelectionDragDropEffects.Copy))
				effects |= DragDropEffects.Copy;

			if(selectionDragDropEffects.HasFlag(SelectionDragDropEffects.Move))
				effects |= DragDropEffects.Move;

			return effects;
		}



		#endregion //Drag/Drop Conversion Helpers

		#region Event Handlers

		internal void OnDragEnter(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			this.ProcessDragEnter(pointInSyntaxEditorCoordinates, effects, data);
		}

		internal void OnDragLeave(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			this.ProcessDragLeave(pointInSyntaxEditorCoordinates, effects, data);
		}

		internal SelectionDragDropEffects OnDragOver(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			return this.ProcessDragOver(pointInSyntaxEditorCoordinates, effects, data);
		}

		internal SelectionDragDropEffects OnDrop(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			return this.ProcessDrop(pointInSyntaxEditorCoordinates, effects, data);
		}


		#endregion //Event Handlers

		/// <summary>
		/// Returns false without starting when a drag is already running or the active view's
		/// selection is empty; otherwise returns true after the blocking DoDragDrop call ends.
		/// </summary>
		internal bool StartDrag(SyntaxEditorDataObject dataObject)
		{
			if(this.IsDragInProgress)
				return false;

			_activeDocumentView = _syntaxEditor.ActiveDocumentView;
			_activeViewSelectionManager = _activeDocumentView.SelectionManager;
			_activeViewCaretPositionAtStartOfDrag = _activeDocumentView.Caret.SnapshotPoint;

			if(_activeViewSelectionManager.SelectionLength < 1)
				return false;

			this.IsDragInProgress = true;
			_dataObject = dataObject;
			_dragOverReceived = false;
			_dropReceived = false;

			// Only plain text in the standard Text format is offered to the system, while the full
			// data object stays here for drops inside the editor; both copy and move are
			// permitted.
			var effect = DragDrop.DoDragDrop(_syntaxEditor, 
				new DataObject(DataFormats.Text, dataObject.GetData(SyntaxEditorDataFormats.Text)), 
				DragDropEffects.Copy | DragDropEffects.Move);

			// When no drop reached this control the drag went elsewhere or was abandoned, so the
			// reported effect decides whether the source text is removed before the state is
			// reset.
			if(!_dropReceived)
			{ 
				// If the drop was not handled by this control but the drag ended as a move,
				// the selected text is removed here (unless the document is read-only).
				if(effect.HasFlag(DragDropEffects.Move) && !_activeDocumentView.Document.IsReadOnly)
					_activeViewSelectionManager.SelectedText = "";

				this.CancelDrag();
			}

			return true;
		}

		/// <summary>
		/// Control held means copy, otherwise move; the result is None when that effect is not
		/// among those the source allows, so Control against a move-only source gives None.
		/// </summary>
		private SelectionDragDropEffects GetAllowedEffectResolved(SelectionDragDropEffects effectsAllowedByDragSource)
		{
			var currentEffect = SelectionDragDropEffects.None;

			bool controlDown = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);

			// Determine the allowed Drag drop based upon the modifier keys.
			if(controlDown)
				currentEffect = SelectionDragDropEffects.Copy;
			else
				currentEffect = SelectionDragDropEffects.Move;
			
			if(currentEffect == SelectionDragDropEffects.Copy && effectsAllowedByDragSource.HasFlag(SelectionDragDropEffects.Copy))
				return currentEffect;
			
			if(currentEffect == SelectionDragDropEffects.Move && effectsAllowedByDragSource.HasFlag(SelectionDragDropEffects.Move))
				return currentEffect;

			return SelectionDragDropEffects.None;
		}

		/// <summary>
		/// Stops at the first editor document view whose text area contains the point, filling in
		/// that view and the snapshot point under the pointer. isOverTextArea stays true even when
		/// the drop is refused because AllowDrop is off, the document is read-only, or the pointer
		/// lies on the active view's selection during this control's own drag.
		/// </summary>
		private bool GetIsPointOverValidDropArea(Point pointInSyntaxEditorCoordinates, ref EditorDocumentView documentView, ref SnapshotPoint snapshotPoint, ref bool isOverTextArea)
		{
			isOverTextArea = false;

			foreach(var viewBase in _syntaxEditor.Views)
			{
				var view = viewBase as EditorDocumentView;

				if(view != null)
				{
					var textArea = view.Presenter.TextArea;
					var pointInTextAreaCoordinates = this.TransformSyntaxEditorPointToTextAreaPoint(pointInSyntaxEditorCoordinates, textArea);

					if(textArea.ContainsPoint(pointInTextAreaCoordinates))
					{
						isOverTextArea = true;
						documentView = view;
						snapshotPoint = view.SnapshotPointFromScreenPoint(pointInTextAreaCoordinates);

						if (!_syntaxEditor.AllowDrop)
							return false;

						if(documentView.Document.IsReadOnly)
							return false;

						if(view.IsActive && this.IsDragInProgress && ViewSelectionManager.GetIsTextAreaPointInSelection(pointInTextAreaCoordinates, view))
							return false;

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Maps how deep the pointer sits in the auto-scroll band to a line count: 0.1 gives 1, 0.3
		/// gives 3, 0.6 gives 5 and 0.8 or more gives 7.
		/// </summary>
		private int GetLinesToScrollFromAutoScrollAreaPenetration(double penetrationPercentage)
		{
			// Scroll more lines the deeper the point is in the auto scroll area.
			if(penetrationPercentage < 0.25)
				return 1;

			if(penetrationPercentage < 0.5)
				return 3;

			if(penetrationPercentage < 0.75)
				return 5;

			return 7;
		}

		/// <summary>
		/// Vertical and horizontal auto-scroll are chosen separately, so a pointer in a corner
		/// scrolls both ways in one tick; -1 means the point is outside that edge's band.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			var linesToScroll = 1;
			var view = _lastDragOverDocumentView;
			var textArea = view.Presenter.TextArea;

			var topPenetrationPct = textArea.GetTopAutoScrollAreaPenetrationPct(_lastDragOverPointInTextAreaCoordinates);
			var bottomPenetrationPct = textArea.GetBottomAutoScrollAreaPenetrationPct(_lastDragOverPointInTextAreaCoordinates);
			var leftPenetrationPct = textArea.GetLeftAutoScrollAreaPenetrationPct(_lastDragOverPointInTextAreaCoordinates);
			var rightPenetrationPct = textArea.GetRightAutoScrollAreaPenetrationPct(_lastDragOverPointInTextAreaCoordinates);

			if(topPenetrationPct != -1)
			{
				linesToScroll = this.GetLinesToScrollFromAutoScrollAreaPenetration(topPenetrationPct);
				view.ScrollManager.ScrollLinesUp(linesToScroll);
			}
			else if(bottomPenetrationPct != -1)
			{
				linesToScroll = this.GetLinesToScrollFromAutoScrollAreaPenetration(bottomPenetrationPct);
				view.ScrollManager.ScrollLinesDown(linesToScroll);
			}

			if(leftPenetrationPct != -1)
				view.ScrollManager.ScrollLeft(view.HorizontalLineOffset * leftPenetrationPct * .4);
			else if(rightPenetrationPct != -1)
			{
				// Right scrolling is limited by the line under the pointer: with a 900-pixel line
				// in a 600-pixel area, offset 100 and depth 0.5, it scrolls (300-100)*0.5*0.4 = 40
				// pixels.
				var viewLine = view.ViewLineFromVerticalOffset(_lastDragOverPointInTextAreaCoordinates.Y);
				var extentOfLongestLine = viewLine.LineWidth - textArea.ActualWidth;

				if(extentOfLongestLine > 0)
				{
					if(view.HorizontalLineOffset < extentOfLongestLine)
						view.ScrollManager.ScrollRight((extentOfLongestLine - view.HorizontalLineOffset) * rightPenetrationPct * .4);
				}
			}
		}

		private void ProcessDragEnter(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			this.UpdateActiveViewCaretPosition(pointInSyntaxEditorCoordinates);
		}

		private void ProcessDragLeave(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			// Puts the source caret back if the pointer has left its text area, then stops
			// auto-scrolling.
			this.UpdateActiveViewCaretPosition(pointInSyntaxEditorCoordinates);

			if(this.Timer.IsEnabled)
				this.Timer.Stop();
		}

		/// <summary>
		/// Returns the Control-key effect only over a valid drop spot; over a refused text area it
		/// still tracks the pointer for auto-scrolling but reports None, and outside every text
		/// area it stops the timer and reports None.
		/// </summary>
		private SelectionDragDropEffects ProcessDragOver(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			var currentEffect = this.GetAllowedEffectResolved(effects);
			EditorDocumentView documentView = null;
			SnapshotPoint snapshotPoint = new SnapshotPoint();
			var isOverValidSpot = false;
			var isOverTextArea = false;

			_dragOverReceived = true;

			isOverValidSpot = this.GetIsPointOverValidDropArea(pointInSyntaxEditorCoordinates, ref documentView, ref snapshotPoint, ref isOverTextArea);
			
			if(isOverValidSpot || isOverTextArea)
			{
				if(isOverValidSpot)
				{
					// Moves the target view's caret to the drop point and forces it visible there
					// while carets in the other views are hidden.
					documentView.Caret.SetSnapshotPoint(snapshotPoint, false);

					this.UpdateCaretVisibilityForSelectionDrag(documentView, true);
				}
				else
				{
					this.UpdateCaretVisibilityForSelectionDrag(documentView, false);
					this.UpdateActiveViewCaretPosition(pointInSyntaxEditorCoordinates);
					
					currentEffect = SelectionDragDropEffects.None;
				}

				_lastDragOverDocumentView = documentView;

				var textArea = documentView.Presenter.TextArea;
				var pointInTextAreaCoordinates = this.TransformSyntaxEditorPointToTextAreaPoint(pointInSyntaxEditorCoordinates, textArea);

				_lastDragOverPointInTextAreaCoordinates = pointInTextAreaCoordinates;

				// The timer runs only while the pointer is in an auto-scroll band, and is started
				// once rather than on every drag-over.
				if(documentView.Presenter.TextArea.IsPointInAnyAutoScrollArea(_lastDragOverPointInTextAreaCoordinates))
				{
					if(!this.Timer.IsEnabled)
						this.Timer.Start();
				}
				else if(this.Timer.IsEnabled)
				{
					this.Timer.Stop();
				}

				return currentEffect;
			}
			else
			{
				this.UpdateCaretVisibilityForSelectionDrag(documentView, false);
				this.UpdateActiveViewCaretPosition(pointInSyntaxEditorCoordinates);

				if(this.Timer.IsEnabled)
					this.Timer.Stop();
			}

			return SelectionDragDropEffects.None;
		}

		/// <summary>
		/// Marks the drop as received and ends the drag state whatever the outcome, returning the
		/// effect applied, or None when nothing was inserted.
		/// </summary>
		private SelectionDragDropEffects ProcessDrop(Point pointInSyntaxEditorCoordinates, SelectionDragDropEffects effects, SyntaxEditorDataObject data)
		{
			var currentEffect = this.GetAllowedEffectResolved(effects);
			EditorDocumentView documentView = null;
			SnapshotPoint snapshotPoint = new SnapshotPoint();
			TextDocument document = _syntaxEditor.Document;
			var isOverTextArea = false;
			_dropReceived = true;

			if(this._syntaxEditor.AllowDrop)
			{
				// HACK: This can happen if it is an external drag operation (i.e. some file over the editor drag drop case).
				if(!_dragOverReceived)
				{
					// With no drag-over seen, the drop acts like a click: the active view's
					// selection is cancelled, its caret moves to the drop point, and nothing is
					// inserted.
					var view = _activeDocumentView;
					var selectionManager = view.SelectionManager;
					selectionManager.CancelCurrentSelection(true);

					var textAreaPoint = this.TransformSyntaxEditorPointToTextAreaPoint(pointInSyntaxEditorCoordinates, view.Presenter.TextArea);
					view.Caret.SetSnapshotPoint(view.TextLocationFromScreenPoint(textAreaPoint), true);

					currentEffect = SelectionDragDropEffects.None;
				}
				else
				{
					if(this.Timer.IsEnabled)
						this.Timer.Stop();

					if(this.GetIsPointOverValidDropArea(pointInSyntaxEditorCoordinates, ref documentView, ref snapshotPoint, ref isOverTextArea))
					{
						// The arguments carry the target view, the data, the drop point, whether
						// the data came from outside this control's drag, and whether it is a
						// move; a handler can cancel the insert.
						var dropping = new SelectionDroppingEventArgs(documentView, data, snapshotPoint, (this.IsDragInProgress == false), currentEffect == SelectionDragDropEffects.Move);
						_syntaxEditor.RaiseSelectionDropping(dropping);

						if(!dropping.Cancel)
						{
							// Remove the previous text
							if(currentEffect == SelectionDragDropEffects.Move && this.IsDragInProgress)
								_activeDocumentView.SelectionManager.SelectedText = "";

							// Positive tracking keeps the point after text inserted at the same
							// spot; the later Negative translation keeps it before the inserted
							// text so it marks the run's start.
							var textPosition = snapshotPoint.TranslateTo(document.CurrentSnapshot, PointTrackingMode.Positive);
							var text = data.GetData(SyntaxEditorDataFormats.Text) as string;

							SyntaxEditorUtilities.InsertTextHelper(documentView, document, textPosition, text, textPosition.Position);

							// Dropping into another view makes that view active and clears the old
							// view's selection.
							if(documentView != _activeDocumentView)
							{
								if(_activeDocumentView != null)
									_activeDocumentView.SelectionManager.CancelCurrentSelection(true);

								_syntaxEditor.ActiveDocumentView = documentView;
							}
								
							textPosition = textPosition.TranslateTo(document.CurrentSnapshot, PointTrackingMode.Negative);

							// Assign the new selection start and end to the dropped text.
							documentView.SelectionManager.SelectionStart = textPosition;
							// The new selection spans the inserted text: dropping "abc" at
							// position 10 selects 10 to 13.
							documentView.SelectionManager.SelectionEnd = new SnapshotPoint(textPosition.Snapshot, textPosition.Position + text.Length);
						}
						else
						{
							currentEffect = SelectionDragDropEffects.None;
						}
					}
				}
			}

			this.IsDragInProgress = false;
			_activeDocumentView = null;
			_activeViewSelectionManager = null;
			this.UpdateCaretVisibilityForSelectionDrag(null, false);

			return currentEffect;
		}

		private Point TransformSyntaxEditorPointToTextAreaPoint(Point pointInSyntaxEditorCoordinates, EditorDocumentViewTextArea textArea)
		{
			// Points arrive relative to the editor and are mapped into the given text area, since
			// each view's text area has its own origin.
			var transform = _syntaxEditor.TransformToVisual(textArea);
			return transform.Transform(pointInSyntaxEditorCoordinates);
		}

		private void UpdateActiveViewCaretPosition(Point currentMousePointInSyntaxEditorCoordinates)
		{
			// Acts only during this control's own drag, when a source view and start caret exist.
			if(!this.IsDragInProgress)
				return;

			var textArea = _activeDocumentView.Presenter.TextArea;
			Point pointInTextAreaCoordinates = this.TransformSyntaxEditorPointToTextAreaPoint(currentMousePointInSyntaxEditorCoordinates, textArea);

			// Update the caret position back to the original one if it is either not in the control
			// or over the selection itself.
			if(!textArea.ContainsPoint(pointInTextAreaCoordinates) || ViewSelectionManager.GetIsTextAreaPointInSelection(pointInTextAreaCoordinates, _activeDocumentView))
				_activeDocumentView.Caret.SetSnapshotPoint(_activeViewCaretPositionAtStartOfDrag, false);
		}

		/// <summary>
		/// With a null target every view gets forceVisible; otherwise only the target gets it and
		/// all others are cleared, after which each caret recomputes its visibility.
		/// </summary>
		private void UpdateCaretVisibilityForSelectionDrag(EditorDocumentView targetDocumentView, bool forceVisible)
		{
			foreach(var viewBase in _syntaxEditor.Views)
			{
				var view = viewBase as EditorDocumentView;

				if(view != null)
				{
					// This will enabled the caret to be always visible for the hottest view, but hidden
					// for all other views during a drag operation (i.e. regardless if the drag operation
					// was a move or a copy).
					if(targetDocumentView == null || view == targetDocumentView)
						view.Caret.IsRequiredToBeVisibleForSelectionDrag = forceVisible;
					else
						view.Caret.IsRequiredToBeVisibleForSelectionDrag = false;

					view.Caret.UpdateVisibility();
				}
			}
		}

		#endregion //Internal Methods

		#region Private Methods

		#region Private Enums

		// These need to be ordered so we can cast to an appropriate ordered index in an array.
		private enum SelectionDragCursor : int
		{
			NoDrop = 0,
			Copy = 1,
			Move = 2,
		}


		#endregion //Private Enums

		#endregion //Private Methods	
		#endregion //Methods
    }
}
