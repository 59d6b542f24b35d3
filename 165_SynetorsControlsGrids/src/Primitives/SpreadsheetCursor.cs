/*
 * Cursor shapes the spreadsheet can show, covering selection, dragging, autofill, rotation, row
 * and column resizing or unhiding, pane split resizing and hyperlinks.
 */
namespace Synetors.Controls.Grids.Primitives
{
    internal enum SpreadsheetCursor
    {
        Arrow,
        AutoFill,
        DragCopy,
        DragMove,
        DragSheet,
        ResizeColumn,
        ResizeRow,
        Rotate,
        Rotating,
        SelectColumn,
        SelectMode,
        SelectRow,
        UnhideRow,
        UnhideColumn,

        ResizePaneColumnSplit,
        ResizePaneRowSplit,
        ResizePaneSplitIntersection,

        Hyperlink

    }
}
