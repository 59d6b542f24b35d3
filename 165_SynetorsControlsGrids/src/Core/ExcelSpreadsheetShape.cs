/*
 * Adapts a worksheet shape from the Excel document model to the grid's SpreadsheetShape
 * abstraction, so rendering code can read its anchor cells, positions within those cells,
 * visibility, rotation and flip state through one interface. Every property reads straight through
 * to the wrapped shape on each access, so nothing is cached and values follow the shape's current
 * state.
 */
#region Using directives

using Synetors.Documents.Excel;

#endregion // Using directives

namespace Synetors.Controls.Grids.Core
{
    #region ExcelSpreadsheetShape class

    internal class ExcelSpreadsheetShape : SpreadsheetShape
    {
        /// <summary>
        /// Wrapped shape, assigned once in the constructor and read by every override below.
        /// </summary>
        internal readonly WorksheetShape Shape;

        internal ExcelSpreadsheetShape( WorksheetShape shape )
        {
            this.Shape = shape;
        }

        internal override int TopRowIndex
        {
            get { return this.Shape.TopLeftCornerCellInternal.RowIndex; }
        }

        internal override int BottomRowIndex
        {
            get { return this.Shape.BottomRightCornerCellInternal.RowIndex; }
        }

        internal override short LeftColumnIndex
        {
            get { return this.Shape.TopLeftCornerCellInternal.ColumnIndex; }
        }

        internal override short RightColumnIndex
        {
            get { return this.Shape.BottomRightCornerCellInternal.ColumnIndex; }
        }

        internal override double LeftColumnOffset
        {
            get { return this.Shape.TopLeftCornerPosition.X; }
        }

        internal override double TopColumnOffset
        {
            get { return this.Shape.TopLeftCornerPosition.Y; }
        }

        internal override double RightColumnOffset
        {
            get { return this.Shape.BottomRightCornerPosition.X; }
        }

        internal override double BottomColumnOffset
        {
            get { return this.Shape.BottomRightCornerPosition.Y; }
        }

        internal override bool IsVisible
        {
            get { return this.Shape.Visible; }
        }

        internal override float Rotation
        {
            get { return this.Shape.Rotation; }
        }

        internal override bool FlipHorizontally
        {
            get { return this.Shape.FlippedHorizontally; }
        }
        internal override bool FlipVertically
        {
            get { return this.Shape.FlippedVertically; }
        }

        /// <summary>
        /// Maps a 0–100 percentage onto the 0–255 byte range and clamps input outside it. For
        /// example, 50 gives 127.5, which the cast truncates to 127, and 150 gives 255.
        /// </summary>
        internal static byte CalculateOffset( float percent )
        {
            if ( percent <= 0 )
                return 0;
            else if ( percent >= 100 )
                return byte.MaxValue;
            else
                return (byte)( percent * 2.55 );
        }
    }

    #endregion // ExcelSpreadsheetShape class
}
