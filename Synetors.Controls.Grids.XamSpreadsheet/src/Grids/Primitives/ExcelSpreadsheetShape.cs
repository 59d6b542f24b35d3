/*
 * Adapts a WorksheetShape from the Excel document model to the abstract SpreadsheetShape that the
 * grid reads when it places shapes. The adapter reports the shape's anchor cells, the offsets
 * inside those cells, rotation, visibility and flip flags. Each getter reads the wrapped shape
 * again on every access, so edits to the shape show up without a refresh step. DrawVersion is the
 * only writable state, and it lives on the base class for callers to set. CalculateOffset is a
 * separate static helper that scales a 0–100 percentage onto the 0–255 byte range.
 */
using System;
using System.Windows;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Abstract view of a placed shape: a cell span from top/left to bottom/right indices, plus
    /// double offsets inside the corner cells and orientation flags.
    /// </summary>
    internal abstract class SpreadsheetShape
    {
        internal abstract float Rotation { get; }
        internal abstract int TopRowIndex { get; }
        internal abstract int BottomRowIndex { get; }
        internal abstract Int16 LeftColumnIndex { get; }
        internal abstract Int16 RightColumnIndex { get; }
        internal abstract double LeftColumnOffset { get; }
        internal abstract double TopColumnOffset { get; }
        internal abstract double RightColumnOffset { get; }
        internal abstract double BottomColumnOffset { get; }
        internal abstract bool IsVisible { get; }
        internal abstract bool FlipHorizontally { get; }
        internal abstract bool FlipVertically { get; }

        /// <summary>
        /// Plain read/write counter kept on the base class; nothing in this file reads or changes
        /// it.
        /// </summary>
        internal int DrawVersion
        {
            get;
            set;
        }
    }

    internal class ExcelSpreadsheetShape : SpreadsheetShape
    {
        /// <summary>
        /// Wrapped document shape; every override below reads straight through it.
        /// </summary>
        internal readonly WorksheetShape Shape;

        internal ExcelSpreadsheetShape(Synetors.Documents.Excel.WorksheetShape shape)
        {
            Shape = shape;
        }

        /// <summary>
        /// Row of the top-left anchor cell; BottomRowIndex pairs it with the bottom-right anchor.
        /// </summary>
        internal override int TopRowIndex
        {
            get
            {
                return Shape.TopLeftCornerCellInternal.RowIndex;
            }
        }

        internal override int BottomRowIndex
        {
            get
            {
                return Shape.BottomRightCornerCellInternal.RowIndex;
            }
        }

        internal override short LeftColumnIndex
        {
            get
            {
                return Shape.TopLeftCornerCellInternal.ColumnIndex;
            }
        }

        internal override short RightColumnIndex
        {
            get
            {
                return Shape.BottomRightCornerCellInternal.ColumnIndex;
            }
        }

        /// <summary>
        /// The four offsets take the X and Y of the corner positions inside the top-left and
        /// bottom-right anchor cells, under the names as declared.
        /// </summary>
        internal override double LeftColumnOffset
        {
            get
            {
                return Shape.TopLeftCornerPosition.X;
            }
        }

        internal override double TopColumnOffset
        {
            get
            {
                return Shape.TopLeftCornerPosition.Y;
            }
        }

        internal override double RightColumnOffset
        {
            get
            {
                return Shape.BottomRightCornerPosition.X;
            }
        }

        internal override double BottomColumnOffset
        {
            get
            {
                return Shape.BottomRightCornerPosition.Y;
            }
        }

        internal override bool IsVisible
        {
            get
            {
                return Shape.Visible;
            }
        }

        internal override float Rotation
        {
            get
            {
                return Shape.Rotation;
            }
        }

        internal override bool FlipHorizontally
        {
            get
            {
                return Shape.FlippedHorizontally;
            }
        }

        internal override bool FlipVertically
        {
            get
            {
                return Shape.FlippedVertically;
            }
        }

        /// <summary>
        /// Linear map from percent to byte, clamped at both ends: 0 or below gives 0, 100 or above
        /// gives 255.
        /// </summary>
        internal static byte CalculateOffset(float percent)
        {
            if (percent <= 0)
                return 0;

            if (percent >= 100f)
                return byte.MaxValue;
            // Values in between are scaled by 2.55 and truncated by the cast, e.g. 50 → 127.5 →
            // 127 and 99.9 → 254.7 → 254.
            return (byte)(percent * 2.55);
        }
    }
}
