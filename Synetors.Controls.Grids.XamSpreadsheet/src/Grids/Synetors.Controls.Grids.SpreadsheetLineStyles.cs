/*
 * Declares the option enums and two small interfaces shared by the spreadsheet control: edit,
 * selection and active-cell update modes, border sides and pen styles, diagonal borders, format
 * categories, navigation directions and kinds, edit-exit actions, editor kinds and merge
 * operations. The interfaces turn workbook color information into a WPF brush and tie an undo unit
 * to the worksheet it belongs to.
 */
using System;
namespace Synetors.Controls.Grids
{
  public enum SpreadsheetCellEditMode
  {
      NotInEditMode = 0,
      ArrowKeysNavigateBetweenCells = 1,
      ArrowKeysNavigateInCell = 2
  }
  public enum SpreadsheetCellSelectionMode
  {
      Normal = 0,
      ExtendSelection = 1,
      AddToSelection = 2
  }
  /// <summary>
  /// Each single side is its own bit, so sides combine: OutsideBorder is 1+2+4+8 = 15, InsideBorder
  /// is 16+32 = 48, and AllBorder is 63, which leaves out both diagonals (64 and 128).
  /// </summary>
  [System.Flags]
  public enum SpreadsheetCellRangeBorders
  {
    LeftBorder = 1,
    TopBorder = 2,
    RightBorder = 4,
    BottomBorder = 8,
    InsideHorizontal = 16,
    InsideVertical = 32,
    DiagonalDown = 64,
    DiagonalUp = 128,
    OutsideBorder = LeftBorder | TopBorder | RightBorder | BottomBorder,
    InsideBorder = InsideHorizontal | InsideVertical,
    AllBorder = OutsideBorder | InsideBorder
  }
  internal enum CellBorderPen
  {
      None = 0,
      Hair = 1,
      DashDotDot = 2,
      DashDot = 3,
      Dotted = 4,
      Dashed = 5,
      Thin = 6,
      MediumDashDotDot = 7,
      SlantedDashDotInner = 8,
      SlantedDashDotOuter = 9,
      SlantedDashDotDiagonal = 10,
      MediumDashDot = 11,
      MediumDashed = 12,
      Medium = 13,
      Thick = 14,
  }
  /// <summary>
  /// Stored as a byte; Both (3) equals TopLeftToBottomRight (1) combined with BottomLeftToTopRight
  /// (2) by bits, though the enum has no Flags attribute.
  /// </summary>
  internal enum CellDiagonalBorder : byte
  {
      None = 0,
      TopLeftToBottomRight = 1,
      BottomLeftToTopRight = 2,
      Both = 3
  }
  internal enum ExcelCellFormatCategory
  {
      General = 0,
      Number = 1,
      Currency = 2,
      Accounting = 3,
      Date = 4,
      Time = 5,
      Percentage = 6,
      Fraction = 7,
      Scientific = 8,
      Text = 9,
      Custom = 10
  }
  internal enum SpreadsheetActiveCellUpdateMode
  {
      Synchronous = 0,
      Asynchronous = 1
  }
  internal enum Direction
  {
      Left = 0,
      Right = 1,
      Up = 2,
      Down = 3
  }
  internal enum SpreadsheetCellExitModeAction
  {
      DiscardChanges = 0,
      UpdateActiveCell = 1,
      UpdateSelectedCells = 2,
      CreateArrayFormula = 3
  }
  internal enum SpreadsheetCellNavigationType
  {
      VisibleCells = 0,
      VisibleCellsWithData = 1,
      EdgeVisibleCellsWithData = 2
  }
  internal enum SpreadsheetCellEditorType
  {
      InPlaceEditor = 0,
      FormularBarEditor = 1
  }
  internal enum SpreadsheetCellMergeOperation
  {
      Unmerge = 0,
      Merge = 1,
      MergeAcross = 2,
      MergeAndCenter = 3
  }
  /// <summary>
  /// Takes the workbook along with the color info and returns a WPF brush.
  /// </summary>
  internal interface IWorkbookBrushFactory
  {
    System.Windows.Media.Brush CreateBrush(Synetors.Documents.Excel.Workbook workbook, Synetors.Documents.Excel.WorkbookColorInfo colorInfo);
  }
  /// <summary>
  /// Exposes the worksheet that an undo unit applies to.
  /// </summary>
  internal interface IWorksheetUndoUnit
  {
      Synetors.Documents.Excel.Worksheet Worksheet { get; }
  }
}
