/*
 * Holds the per-draw state that ExcelSpreadsheetShapeDrawingVisitor reads: the open drawing
 * context, the local drawing rect, the visual being filled and the accumulated flip flags. Draw
 * places a shape from its anchor cells through the pane's column and row scroll regions. It
 * redraws the shape's visual only when needed, by running the visitor inside RenderOpen. On every
 * call it then sets the visual's flip and rotation transform and its offset. Groups call Draw
 * again from inside a visit, so Draw saves the current state before a redraw and restores it
 * afterwards, letting nested shapes use their own visual and rect.
 */
using System;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Core
{
    internal class SpreadsheetShapeDrawingContext
    {
        protected readonly SpreadsheetPane Pane;
        private DrawingContext _currentContext;
        private Rect _currentRect;
        private ShapeDrawingVisual _currentVisual;
        private bool _currentFlippedHorizontally;
        private bool _currentFlippedVertically;

        internal SpreadsheetShapeDrawingContext(SpreadsheetPane pane)
        {
            Pane = pane;
        }

        internal DrawingContext CurrentDrawingContext
        {
            get { return _currentContext; }
        }
        internal bool CurrentFlippedHorizontally
        {
            get { return _currentFlippedHorizontally; }
        }
        internal bool CurrentFlippedVertically
        {
            get { return _currentFlippedVertically; }
        }

        internal Rect CurrentRect
        {
            get { return _currentRect; }
        }

        internal ShapeDrawingVisual CurrentVisual
        {
            get { return _currentVisual; }
        }

        /// <summary>
        /// Returns null when the pane has no owner.
        /// </summary>
        internal SpreadsheetRenderCache RenderCache
        {
            get
            {
                if (Pane.Owner == null) return null;
                return Pane.Owner.RenderCache;
            }
        }

        internal ShapeDrawingVisual Draw(ShapeDrawingVisual previousVisual, SpreadsheetShape shape, Boolean forceRedraw = false)
        {
            // Returns null for a hidden shape without touching previousVisual.
            if (!shape.IsVisible)
                return null;

            // Prepare location for new drawing
            var left = Pane.ColumnScrollRegion.GetRelativeOffset(shape.LeftColumnIndex, shape.LeftColumnOffset);
            // Right and bottom are clamped to at least left and top, so width and height are never
            // negative.
            var right = Math.Max(Pane.ColumnScrollRegion.GetRelativeOffset(shape.RightColumnIndex, shape.RightColumnOffset), left);
            var top = Pane.RowScrollRegion.GetRelativeOffset(shape.TopRowIndex, shape.TopColumnOffset);
            var bottom = Math.Max(Pane.RowScrollRegion.GetRelativeOffset(shape.BottomRowIndex, shape.BottomColumnOffset), top);
            // When this is true, the content is drawn with width and height swapped: a 200 by 100
            // anchor gives a 100 by 200 drawing.
            var rotated = SpreadsheetUtilities.ShouldAdjustShapeRectForRotation(shape.Shape);
            var width = right - left;
            var height = bottom - top;

            // Prepare new drawing if needed
            if (null == previousVisual || forceRedraw || ShouldRedraw(shape, previousVisual))
            {
                var drawingWidth = rotated ? height : width;
                var drawingHeight = rotated ? width : height;
                var prevContext = _currentContext;
                var prevRect = _currentRect;
                var prevVisual = _currentVisual;
                var prevFlippedHorizontally = _currentFlippedHorizontally;
                var prevFlippedVertically = _currentFlippedVertically;

                // The flags toggle instead of being set, so a flipped child inside a flipped group
                // counts as unflipped for the visitor's text correction.
                if (shape.FlipHorizontally)
                {
                    _currentFlippedHorizontally = !_currentFlippedHorizontally;
                }
                if (shape.FlipVertically)
                {
                    _currentFlippedVertically = !_currentFlippedVertically;
                }

                // Drawing coordinates start at the origin; placement comes only from Offset below.
                _currentRect = new Rect(0, 0, drawingWidth, drawingHeight);
                if (null == previousVisual)
                {
                    previousVisual = CreateVisual(shape);
                }
                else
                {
                    // A reused visual drops its children, which a group's visit adds again.
                    previousVisual.Children.Clear();
                    previousVisual.Shape = shape;
                }
                _currentVisual = previousVisual;
                previousVisual.Center = new Point(drawingWidth/2, drawingHeight/2);
                previousVisual.DrawVersion = shape.DrawVersion;

                // Disposing the DrawingContext in the finally block closes it and commits what the
                // visitor drew.
                var dc = _currentContext = previousVisual.RenderOpen();
                try
                {
                    shape.Shape.Accept(ExcelSpreadsheetShapeDrawingVisitor.Instance, this);
                }
                finally
                {
                    if (null != dc)
                        dc.Dispose();
                }

                _currentContext = prevContext;
                _currentRect = prevRect;
                _currentVisual = prevVisual;
                _currentFlippedHorizontally = prevFlippedHorizontally;
                _currentFlippedVertically = prevFlippedVertically;
            }

            // Rotation is taken modulo 360, so 360 or 720 with no flip needs no transform.
            var drawingRequiresRotation = shape.Rotation % 360.0 != 0 || shape.FlipHorizontally || shape.FlipVertically;
            var transform = previousVisual.Transform as MatrixTransform;
            if ( drawingRequiresRotation )
            {
                // Rotate via MatrixTransform.
                if (null == transform)
                {
                    previousVisual.Transform = transform = new MatrixTransform();
                }

                // The flip is applied about the drawing centre first and the rotation about the
                // same centre second. When neither applies, an existing MatrixTransform is reset
                // to identity and left in place.
                var matrix = Matrix.Identity;
                matrix.ScaleAt(shape.FlipHorizontally ? -1 : 1, shape.FlipVertically ? -1 : 1, previousVisual.Center.X, previousVisual.Center.Y);
                matrix.RotateAt(shape.Rotation, previousVisual.Center.X, previousVisual.Center.Y);
                transform.Matrix = matrix;
            }
            else if (transform != null)
            {
                transform.Matrix = Matrix.Identity;
            }

            // Children of a group are placed relative to the group's top-left, because they are
            // added as children of the group's visual.
            var parentLocation = GetParentLocation(shape);
            var offset = new Vector(left - parentLocation.X, top - parentLocation.Y);

            if (rotated)
            {
                // A rotated drawing is centred on the anchor rect: width 200 and height 100 give X
                // = left + 50 and Y = top - 50, so the 100 by 200 drawing shares its centre with
                // the anchor.
                offset.X = left + width/2 - height/2;
                offset.Y = top + height/2 - width/2;
            }

            previousVisual.Offset = offset;
            return previousVisual;
        }

		protected virtual ShapeDrawingVisual CreateVisual(SpreadsheetShape shape)
		{
			return new ShapeDrawingVisual(shape);
		}

		/// <summary>
		/// Returns the pane-relative top-left of the owning WorksheetShapeGroup when there is one,
		/// otherwise (0, 0).
		/// </summary>
		protected virtual Point GetParentLocation(SpreadsheetShape shape)
        {
			var collection = shape.Shape.Collection;
			var wsg = null != collection ? collection.Owner as WorksheetShapeGroup : null;
			if (null != wsg)
			{
				var p = Pane;
				var address = wsg.TopLeftCornerCellInternal;
				var offset = wsg.TopLeftCornerPosition;
				var x = p.ColumnScrollRegion.GetRelativeOffset(address.ColumnIndex, offset.X);
				var y = p.RowScrollRegion.GetRelativeOffset(address.RowIndex, offset.Y);
				return new Point(x, y);
			}
			return new Point();
		}

        protected virtual bool ShouldAdjustRectForRotation(SpreadsheetShape shape)
        {
            // Group children never get the rect adjustment; other shapes defer to
            // Utilities.IsRotatedShapeAngle.
            if (shape.Shape.Collection.Owner is WorksheetShapeGroup)
            {
                return false;
            }
            return Utilities.IsRotatedShapeAngle(shape.Rotation);
        }

        protected virtual bool ShouldRedraw(SpreadsheetShape shape, ShapeDrawingVisual visual)
        {
            // A different shape instance or a changed draw version both count as stale.
            return visual.Shape != shape || visual.DrawVersion != shape.DrawVersion;
        }
    }

    internal interface IShapeLayer
    {
        bool HasVisibleShapes { get; }
        void Invalidate();
    }
}
