using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal class ExcelSpreadsheetShapeDrawingContext : SpreadsheetShapeDrawingContext
	{
		#region Member Variables

		private ExcelSpreadsheetShapeDrawingVisitor _visitor;

		#endregion //Member Variables

		#region Constructor

		internal ExcelSpreadsheetShapeDrawingContext(SpreadsheetPane pane)
			: base(pane)
		{

			_visitor = new ExcelSpreadsheetShapeDrawingVisitor();
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Only Excel-backed shapes are drawn; any other SpreadsheetShape produces no output here.
		/// </summary>
		protected override void DrawOverride(SpreadsheetShape shape)
		{
			var sheetShape = shape as ExcelSpreadsheetShape;

			if (null != sheetShape)
				sheetShape.Shape.Accept(this._visitor, this);
		}

		// <summary>
		// Returns the location of the shape's parent.
		// </summary>
		// <param name="shape">The shape for which to get the parent location.</param>
		// <returns>Returns the location for the parent of the specified shape.</returns>
		// <remarks>
		// <p class="body">Please refer to the <see cref="M:Synetors.Controls.Grids.Primitives.SpreadsheetShapeDrawingContext.GetParentLocation"/> for details.</p>
		// </remarks>
		// <seealso cref="M:Synetors.Controls.Grids.Primitives.SpreadsheetShapeDrawingContext.GetParentLocation"/>
		protected override System.Windows.Point GetParentLocation(SpreadsheetShape shape)
		{
			// A shape inside a group is placed relative to the group's top-left corner: that
			// corner's cell index plus its offset within the cell, mapped through each scroll
			// region. Any other shape uses the base location.
			var sheetShape = shape as ExcelSpreadsheetShape;

			if (null != sheetShape)
			{
				WorksheetShapeCollection collection = sheetShape.Shape.Collection;
				WorksheetShapeGroup group = null != collection ? collection.Owner as WorksheetShapeGroup : null;

				if (null != group)
				{
					WorksheetCellAddress gcell = group.TopLeftCornerCellInternal;
					System.Windows.Point groupPos = group.TopLeftCornerPosition;

					double x = GetPosition(gcell.ColumnIndex, this.Pane.ColumnScrollRegion, groupPos.X);
					double y = GetPosition(gcell.RowIndex, this.Pane.RowScrollRegion, groupPos.Y);

					return new System.Windows.Point(x, y);
				}
			}

			return base.GetParentLocation(shape);
		}

		// <summary>
		// Indicates whether the shape should have a transform adjustment applied.
		// </summary>
		// <param name="shape">The shape in question.</param>
		// <returns>True if the rect that is revised during the DrawShape should take into account the rotation of the shape; otherwise false.</returns>
		protected override bool ShouldAdjustRectForRotation(SpreadsheetShape shape)
		{
			var sheetShape = shape as ExcelSpreadsheetShape;
			if (null != sheetShape)
			{
				// shapes owned by a group are not adjusted
				if (sheetShape.Shape.Collection.Owner is WorksheetShapeGroup)
					return false;
			}

			return Utilities.IsRotatedShapeAngle(shape.Rotation);
		}

		#endregion // Base class overrides
	}
}
