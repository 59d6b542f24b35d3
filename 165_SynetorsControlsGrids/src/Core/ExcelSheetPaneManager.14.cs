/*
 * Applies one border style and color to chosen edges of cell formats, defines flag sets for
 * pending change work and internal state, and lazily walks cell ranges yielding one representative
 * cell per block. The border helper keeps its style, color and requested borders in fields, so one
 * instance gives every edge it writes the same look. For a merged region, it treats an edge as
 * outer or inside by comparing the region's bounds with the selection's bounds. The cell walk asks
 * the worksheet for the block around each scanned cell and then jumps past that block, so a block
 * spanning several columns is visited once per row.
 */
namespace Synetors.Controls.Grids.Core {
    using Synetors.Controls.Menus;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using System.Xml.Serialization;
    
    internal partial class ExcelSheetPaneManager : Synetors.PropertyChangeNotifierExtended, Synetors.Controls.Grids.Core.ISpreadsheetPaneOwner {
        
        internal partial class SetBorderHelper {
            
            /// <summary>
            /// Each Set* method only assigns the shared _style and _color to the named edges and
            /// reads nothing back, so calling two of them on one format gives both edges the same
            /// look.
            /// </summary>
            public void SetLeft(Synetors.Documents.Excel.IWorksheetCellFormat format) {
                format.LeftBorderStyle = this._style;
                format.LeftBorderColorInfo = this._color;
            }
            
            public void SetRight(Synetors.Documents.Excel.IWorksheetCellFormat format) {
                format.RightBorderStyle = this._style;
                format.RightBorderColorInfo = this._color;
            }
            
            public void SetTop(Synetors.Documents.Excel.IWorksheetCellFormat format) {
                format.TopBorderStyle = this._style;
                format.TopBorderColorInfo = this._color;
            }
            
            public void SetLeftAndRight(Synetors.Documents.Excel.IWorksheetCellFormat format) {
                format.LeftBorderStyle = this._style;
                format.LeftBorderColorInfo = this._color;
                format.RightBorderStyle = this._style;
                format.RightBorderColorInfo = this._color;
            }
            
            public void SetTopAndBottom(Synetors.Documents.Excel.IWorksheetCellFormat format) {
                format.TopBorderStyle = this._style;
                format.TopBorderColorInfo = this._color;
                format.BottomBorderStyle = this._style;
                format.BottomBorderColorInfo = this._color;
            }
            
            /// <summary>
            /// The format is fetched from the row at colIndex and handed to SetDiagonal, so the
            /// diagonal is written on that row cell's own format.
            /// </summary>
            public void SetDiagonalOnRowCell(Synetors.Documents.Excel.WorksheetRow row, Synetors.Documents.Excel.WorksheetCellFormatData data, short colIndex) {
                this.SetDiagonal(row.GetCellFormatInternal(colIndex));
            }
            
            /// <summary>
            /// An edge that lies on the selection's outer boundary needs the matching outer flag
            /// (TopBorder, BottomBorder, LeftBorder, RightBorder); any other edge needs the inside
            /// flag. Example: selection rows 1 to 5, region rows 1 to 2, _borders = TopBorder |
            /// InsideHorizontal; the top edge is on row 1 and gets TopBorder; the bottom edge is
            /// row 2, not 5, so InsideHorizontal decides it and it is set too.
            /// </summary>
            public void SetMergedCellBorders(Synetors.Documents.Excel.WorksheetMergedCellsRegion mergedCell, Synetors.Documents.Excel.WorksheetRegionAddress selectionRange, bool horizontalBorders, bool verticalBorders) {
                if (horizontalBorders) {
                    if ((mergedCell.FirstRow == selectionRange.FirstRowIndex)) {
                        if (((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.TopBorder) 
                                    == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.TopBorder)) {
                            this.SetTop(mergedCell.CellFormat);
                        }
                    }
                    else {
                        if (((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideHorizontal) 
                                    == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideHorizontal)) {
                            this.SetTop(mergedCell.CellFormat);
                        }
                    }
                    if ((mergedCell.LastRow == selectionRange.LastRowIndex)) {
                        if (((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.BottomBorder) 
                                    == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.BottomBorder)) {
                            this.SetBottom(mergedCell.CellFormat);
                        }
                    }
                    else {
                        if (((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideHorizontal) 
                                    == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideHorizontal)) {
                            this.SetBottom(mergedCell.CellFormat);
                        }
                    }
                }
                if (verticalBorders) {
                    if ((mergedCell.FirstColumn == selectionRange.FirstColumnIndex)) {
                        if (((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.LeftBorder) 
                                    == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.LeftBorder)) {
                            this.SetLeft(mergedCell.CellFormat);
                        }
                    }
                    else {
                        if (((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideVertical) 
                                    == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideVertical)) {
                            this.SetLeft(mergedCell.CellFormat);
                        }
                    }
                    // Same outer-or-inside rule as the other edges, written as an if/else-if pair:
                    // at most one SetRight call is made, and nothing is written when the matching
                    // flag is absent.
                    if (((mergedCell.LastColumn == selectionRange.LastColumnIndex) 
                                && ((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.RightBorder) == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.RightBorder))) {
                        this.SetRight(mergedCell.CellFormat);
                    }
                    else if (((mergedCell.LastColumn != selectionRange.LastColumnIndex) 
                                && ((this._borders & Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideVertical) == Synetors.Controls.Grids.Core.SpreadsheetCellRangeBorders.InsideVertical))) {
                        this.SetRight(mergedCell.CellFormat);
                    }
                }
            }
        }
        
        private enum ProtectedActionResult {
            
            SkipOperation = 0,
            
            ContinueWithoutValidation = 1,
            
            ReverifyProtection = 2,
        }
        
        /// <summary>
        /// Several values include other bits: DirtyUsedRange 3 = 2|1, ClearCellInfos 5 = 4|1,
        /// DirtyRangeSizes 9 = 8|1, DirtyPaneSettings 17 = 16|1 and StyleChanged 257 = 256|1. Each
        /// of these therefore also sets DirtyLayout, and a test such as (x &amp; DirtyLayout) ==
        /// DirtyLayout is true for any of them.
        /// </summary>
        [System.FlagsAttribute()]
        private enum ChangeActions {
            
            None = 0,
            
            DirtyLayout = 1,
            
            DirtyUsedRange = 3,
            
            ClearCellInfos = 5,
            
            DirtyRangeSizes = 9,
            
            DirtyPaneSettings = 17,
            
            /// <summary>
            /// 49 = 32|16|1, so a zoom change also carries every bit of DirtyPaneSettings and
            /// DirtyLayout.
            /// </summary>
            ZoomChanged = 49,
            
            DirtyActiveCell = 64,
            
            HeaderSettings = 128,
            
            StyleChanged = 257,
            
            /// <summary>
            /// 515 = 512|2|1, which includes DirtyUsedRange; this value differs from
            /// InternalFlags.RedrawShapes (8388608), so a cast between the two enums does not map
            /// one onto the other.
            /// </summary>
            RedrawShapes = 515,
            
            UpdateCachedProperties = 1024,
            
            SelectUnlockedCell = 2048,
            
            ValidationRulesChanged = 4096,
        }
        
        /// <summary>
        /// Each member is a single bit, from 1 up to 67108864, so members can be combined and
        /// tested independently.
        /// </summary>
        [System.FlagsAttribute()]
        private enum InternalFlags {
            
            HasVerticalScrollBar = 1,
            
            HasHorizontalScrollBar = 2,
            
            HasScrollBarChanged = 4,
            
            HasPaneSettingsChanged = 8,
            
            HasUsedRangeChanged = 16,
            
            HasRangeSizesChanged = 32,
            
            IsInitializingScrollInfo = 64,
            
            HasSingleSelectionWithAllRowsAndColumns = 128,
            
            IsVerifyingState = 256,
            
            HasSelectionChanged = 512,
            
            HasActiveCellChanged = 1024,
            
            HasFrozenPanes = 2048,
            
            HasResourceProviderChanged = 4096,
            
            HadCellValueChanged = 8192,
            
            IsVerifyPaneInfo = 16384,
            
            ProcessingPendingChanges = 32768,
            
            HasPendingChangeNotifications = 65536,
            
            HasZoomChanged = 131072,
            
            SkipNextScrollSnapshot = 262144,
            
            IsSelectionZoom = 524288,
            
            IsUpdatingExcelScrollOffsets = 1048576,
            
            NeedsExcelSelectionUpdate = 2097152,
            
            HasHeaderPropertiesChanged = 4194304,
            
            RedrawShapes = 8388608,
            
            VerifyActiveCellPane = 16777216,
            
            VerifyActiveCellInputMessage = 33554432,
            
            HasValidationRulesChanged = 67108864,
            
            /// <summary>
            /// The five bits sum to 1024 + 16 + 8 + 16777216 + 33554432 = 50332696.
            /// </summary>
            InitialFlags = ((((HasActiveCellChanged 
                        | HasUsedRangeChanged) 
                        | HasPaneSettingsChanged) 
                        | VerifyActiveCellPane) 
                        | VerifyActiveCellInputMessage),
        }
        
        /// <summary>
        /// Deferred iterator: no work happens until the caller enumerates. Ranges are scanned row
        /// by row, left to right. Nothing removes duplicates, so overlapping input ranges can yield
        /// the same cell more than once.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Synetors.Controls.Grids.Core.SpreadsheetCell> EnumerateCells(System.Collections.Generic.IEnumerable<Synetors.Controls.Grids.Core.SpreadsheetCellRange> ranges, Synetors.Documents.Excel.Worksheet ws, System.Action<Synetors.Controls.Grids.Core.SpreadsheetCellRange> rangeInitializer) {
            foreach (Synetors.Controls.Grids.Core.SpreadsheetCellRange range in ranges) {
                // Because of deferred execution, the initializer runs for a range only when
                // enumeration reaches it, just before that range's first cell is scanned.
                if ((rangeInitializer != null)) {
                    rangeInitializer(range);
                }
                for (int row = range.FirstRow; (row <= range.LastRow); row++) {
                    for (int column = range.FirstColumn; (column <= range.LastColumn); column++) {
                        Synetors.Controls.Grids.Core.SpreadsheetCellRange cellRange = Synetors.Controls.Grids.Core.ExcelSheetPaneManager.GetCellRange(row, column, ws);
                        Synetors.Controls.Grids.Core.SpreadsheetCell cell = cellRange.UpperLeft;
                        // For a multi-cell block, the first visible cell stands in for the block,
                        // and UpperLeft is kept when none is found. Example: if B2:D3 reports C3
                        // as its first visible cell, the scan at row 2 skips the block on the row
                        // test, and at row 3, column B, C3 passes both tests and is yielded.
                        if ((cellRange.IsSingleCell == false)) {
                            System.Nullable<Synetors.Controls.Grids.Core.SpreadsheetCell> visibleCell = Synetors.Controls.Grids.Core.ExcelSheetPaneManager.GetFirstVisibleCell(cellRange, ws);
                            if (visibleCell.HasValue) {
                                cell = visibleCell.Value;
                            }
                        }
                        // A cell is yielded only when the scan is on its row and has not passed
                        // its column. Worked case for a block B2:D3 with every cell visible: B2 is
                        // yielded at row 2, column B and the scan then moves past the block, and
                        // row 3 fails on the row test.
                        if (((cell.Row == row) 
                                    && (cell.Column >= column))) {
                            yield return cell;
                            // The loop's column++ then moves to the first column after the block.
                            // If the block ends past range.LastColumn, the row ends there.
                            column = cellRange.LastColumn;
                        }
                        else {
                            // The scan still jumps past the block when the cell is not yielded.
                            // Example: range C1:E1 with block B1:D1 fully visible: at C1 the cell
                            // is B1, and column B is less than C, so B1 is not yielded; the scan
                            // jumps to D and continues at E.
                            column = cellRange.LastColumn;
                        }
                    }
                }
            }
        }
    }
}
