/*
 * Hosts the line visuals of a document view as its own visual children and drives their layout.
 * Measure asks the view's VisibleLinesManager to load the lines for display, which fills lists of
 * deleted, new or reformatted, and translated lines. Arrange then stacks the visible lines top to
 * bottom, setting each line's bounds and its visual's translate Y. After arranging, the caret and
 * selection are moved onto the current snapshot, and a layout-changed event carrying the three
 * lists is queued on the dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Documents;
using Synetors.Documents.Parsing;

namespace Synetors.Controls.Editors.Primitives
{
	internal class TextAdornmentLayer : AdornmentLayer
	{
		#region Private Members

		/// <summary>
		/// These lists are reset to null at the start of each measure, filled by
		/// LoadLinesForDisplay, and read when the queued layout-changed event is raised.
		/// </summary>
		private List<DocumentViewLine> _deletedLines;
		private List<DocumentViewLine> _translatedLines;
		private List<DocumentViewLine> _newOrReformattedLines;

		private VisualCollection _childVisuals;


		#endregion //Private Members

		#region Constructor

		internal TextAdornmentLayer( DocumentViewBase documentView, AdornmentLayerInfo adornmentLayerInfo )
			: base( documentView, adornmentLayerInfo )
		{
			// Parenting the collection to this layer attaches any added visual to the visual tree
			// beneath it.
			_childVisuals = new VisualCollection(this);
		}

		#endregion //Constructor

		#region Overrides

		#region ArrangeOverride
		protected override Size ArrangeOverride( Size finalSize )
		{
			this.ArrangeVisuals();

			return finalSize;
		}
		#endregion //ArrangeOverride

		#region GetVisualChild
		protected override Visual GetVisualChild( int index )
		{
			// An index outside the collection throws, which matches the contract of
			// GetVisualChild.
			if ( index < 0 || index >= _childVisuals.Count )
				throw new ArgumentOutOfRangeException();

			return _childVisuals[ index ];
		}
		#endregion //GetVisualChild

		#region MeasureOverride
		protected override Size MeasureOverride( Size availableSize )
		{
			// Clears the previous pass's lists first so that earlier results are not reported
			// again.
			_newOrReformattedLines = _deletedLines = _translatedLines = null;

			VisibleLinesManager visibleLinesManager = this.DocumentView.VisibleLinesManager;

			Size desiredSize = visibleLinesManager.LoadLinesForDisplay( this, availableSize, ref _deletedLines, ref _newOrReformattedLines, ref _translatedLines );

			return SyntaxEditorUtilities.GetNonNanSize( availableSize, desiredSize );
		}
		#endregion //MeasureOverride	
    
		#region VisualChildrenCount

		protected override int VisualChildrenCount
		{
			get { return _childVisuals.Count; }
		}
	
		#endregion //VisualChildrenCount	

		#endregion //Overrides

		#region Private Methods

		#region ArrangeVisuals
		private void ArrangeVisuals()
		{
			DocumentViewBase view = this.DocumentView;

			DocumentViewLineCollection visibleLines = view.VisibleLines;

			int lineCount = visibleLines.Count;

			// Lines are stacked with no gaps, each starting where the previous one ended; for
			// example, heights 18 and 20 put the lines at 0 and 18, and the next line at 38.
			double yPosition = 0;

			for ( int i = 0; i < lineCount; i++ )
			{
				DocumentViewLine viewLine = visibleLines[i];
				DocumentViewLineVisual visual = viewLine.AssociatedVisual;
				double height = visual.HeightWithMargins;

				// if the array went through the fast vertical translation path
				// then we need to compute the weird translation falues
				if ( viewLine.LayoutChangeType == EditorDocumentViewLayoutChangeType.Translated )
				{
					// Must run before Bounds is overwritten below, since it needs the old top; for
					// example, an old top of 54 and a new y of 36 give -18.
					viewLine.LayoutTranslationOffset = yPosition - viewLine.Bounds.Top;
				}

				viewLine.Bounds = new Rect(0, yPosition, visual.PartManager.LineWidth, height);

				// Bounds includes the top margin, but the visual is drawn below it.
				double verticalOffset = yPosition + visual.Margin.Top;

				// Only modify the translate transform Y if it isn't frozen. It should only
				// be frozen during an animation.
				//
				if (!((TranslateTransform)visual.Transform).IsFrozen)
					((TranslateTransform)visual.Transform).Y = verticalOffset;

				yPosition += height;
			}

			// in case the caret or selection point references a line that got reformatted
			// verify that the snapshot points reference the right data
			this.UpdateCaretAndSelectionSnapshotPoints();

            // The lambda reads the three list fields when it runs, not when it is queued, and the
            // event fires only after this arrange pass returns.
            var d = new Action(() =>
            {
                var args = new DocumentViewLayoutChangedEventArgs(_newOrReformattedLines, _deletedLines, _translatedLines);
                view.RaiseLayoutChanged(args);
            });

            this.Dispatcher.BeginInvoke(d);
		}

		/// <summary>
		/// Only an EditorDocumentView has a caret and selection to update. Both are translated only
		/// when the caret's snapshot is compatible with the current one.
		/// </summary>
		private void UpdateCaretAndSelectionSnapshotPoints()
		{
			EditorDocumentView editorView = this.DocumentView as EditorDocumentView;

			if ( editorView != null )
			{
				Caret caret = editorView.Caret;

				TextDocumentSnapshot snapshot = editorView.CurrentSnapshot;

				if ( caret.SnapshotPoint.Snapshot.IsCompatibleWith( snapshot ) )
				{
					// update the caret
					caret.SnapshotPoint = caret.SnapshotPoint.TranslateTo( snapshot, PointTrackingMode.MoveForwardOnInsertAtPoint );

					// update the selection
					ViewSelectionManager selectionManager = editorView.SelectionManager;

					selectionManager.TranslateStartEndPointsToCurrentSnapshot();
				}
			} 
		}
		#endregion //ArrangeVisuals

		#endregion //Private Methods

		#region Protected Internal Methods

		#region AddChild
		internal void AddChild( DependencyObject child )
		{
			_childVisuals.Add( child as Visual );
		} 
		#endregion //AddChild

		#region ClearChildren
		/// <summary>
		/// Removes all the child visuals from this <see cref="TextAdornmentLayer"/>
		/// </summary>
		internal void ClearChildren()
		{
			_childVisuals.Clear();
		} 
		#endregion //ClearChildren	
    
		#region GetLineVisuals
		/// <summary>
		/// Yields only the children that are DocumentViewLineVisual and skips any other visual
		/// type.
		/// </summary>
		internal IEnumerable<DocumentViewLineVisual> GetLineVisuals()
		{
			foreach (Visual visual in _childVisuals)
			{
				DocumentViewLineVisual lineVisual = visual as DocumentViewLineVisual;

				if (null != lineVisual)
					yield return lineVisual;
			}
		}
		#endregion // GetLineVisuals

		#region RemoveChild
		internal void RemoveChild( DependencyObject child )
		{
			_childVisuals.Remove( child as Visual );
		} 
		#endregion //RemoveChild
    
		#endregion //Protected Internal Methods	
	}
}
