/*
 * Copies workbook content to and from a data object under the format name in Format. Saving writes
 * the context's workbook into a memory stream, and loading parses that stream back with
 * Workbook.Load. During a save, a nested filter that the workbook's Save consults limits output to
 * the context's worksheets, to the merged regions inside the cell region map's source, and to the
 * rows of its source row ranges. When the context reports selected columns, the row queries go to
 * the default filter instead. Rows are produced lazily, range by range, and the end of each range
 * feeds into the start calculation for the next one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;
using Synetors.Undo;
using System.Collections.Generic;

namespace Synetors.Controls.Grids.Primitives
{
    internal class IGExcelSerializationProvider : ExcelWorkbookSerializationProvider
    {
        internal const string Format = "IGExcel";

        internal IGExcelSerializationProvider()
            : base(new string[] { Format })
        {
        }

        /// <summary>
        /// Returns false when the format is missing or its data is not a Stream. Otherwise the
        /// whole stream is parsed as a workbook and passed to LoadFromWorkbook, and that call's
        /// result is returned.
        /// </summary>
        public override bool Load(WorkbookDataObjectLoadContext context)
        {
            if (context.GetDataPresent(Format))
            {
                Stream contentStream = 
                    context.GetData(Format) as Stream;

                if (contentStream != null)
                {
                    Workbook workbook = Workbook.Load(contentStream);

                    return this.LoadFromWorkbook(context, workbook, false);
                }
            }

            return false;
        }

        public override void Save(WorkbookDataObjectSaveContext context)
        {
            MemoryStream contentStream = new MemoryStream();

            WorkbookSaveOptions options = new WorkbookSaveOptions();
            // Save asks this filter which worksheets, rows and merged regions to write, so the
            // context decides the content of the stream.
            options.Filter = new SelectionWorkbookSaveFilter(context);
            context.Workbook.Save(contentStream, options);

            // Save leaves the position at the end of what it wrote. Rewinding lets a reader of the
            // data object start at the first byte instead of seeing an empty stream.
            contentStream.Position = 0;
            context.AddData(Format, contentStream);
        }

        private class SelectionWorkbookSaveFilter : WorkbookSaveFilter
        {
            private WorkbookDataObjectSaveContext _context;

            internal SelectionWorkbookSaveFilter(WorkbookDataObjectSaveContext saveContext)
            {
                _context = saveContext;
            }

            /// <summary>
            /// Sums, for each source row range, the rows GetItemsInRange returns between its start
            /// and end, both inclusive.
            /// </summary>
            public override int GetAllocatedRowCount(Worksheet worksheet)
            {
                if (this.HasColumnSelection(worksheet))
                    return WorkbookSaveFilter.Default.GetAllocatedRowCount(worksheet);

                int allocatedRowCount = 0;
                foreach (Range<int> range in _context.CellRegionMap.SourceRows)
                {
                    allocatedRowCount += 
                        worksheet.Rows.GetItemsInRange(range.Start, range.End).Count();
                }

                return allocatedRowCount;
            }

            public override int GetMaxRowCount(Worksheet worksheet)
            {
                if (this.HasColumnSelection(worksheet))
                    return WorkbookSaveFilter.Default.GetMaxRowCount(worksheet);

                // Without a column selection, the maximum row count is the height of the source
                // region and not the worksheet's.
                return _context.CellRegionMap.SourceHeight;
            }

            public override IEnumerable<WorksheetMergedCellsRegion> GetMergedCells(Worksheet worksheet)
            {
                // Keeps only the merged regions whose whole address the map's source contains.
                foreach (WorksheetMergedCellsRegion mergeRegion in worksheet.MergedCellsRegions)
                    if (_context.CellRegionMap.DoesSourceContain(mergeRegion.Address))
                        yield return mergeRegion;
            }

            public override IEnumerable<WorksheetRow> GetRows(Worksheet worksheet, bool forceRowAllocation)
            {
                if (this.HasColumnSelection(worksheet))
                    return WorkbookSaveFilter.Default.GetRows(worksheet, forceRowAllocation);

                // Forced allocation visits every index in each range, while the other path visits
                // only the rows the collection returns for the range.
                if (forceRowAllocation)
                    return this.GetAllRows(worksheet);
                else
                    return this.GetAllocatedRows(worksheet);
            }

            public override IList<Worksheet> GetWorksheets(Workbook workbook)
            {
                // Only the context's worksheets are offered to Save.
                return _context.Worksheets;
            }

            [System.Diagnostics.Conditional("DEBUG")]
            private void AssertWorkbook(Workbook wb)
            {
            }

            [System.Diagnostics.Conditional("DEBUG")]
            private void AssertWorkbook(Worksheet ws)
            {
            }

            /// <summary>
            /// Runs lazily, so SourceRows is read only when the caller enumerates the result.
            /// </summary>
            private IEnumerable<WorksheetRow> GetAllocatedRows(Worksheet ws)
            {
                WorksheetRowCollection irc = ws.Rows;

                int lastProcessedRow = -1;

                foreach (Range<int> rowRange in _context.CellRegionMap.SourceRows)
                {
                    int firstRowIndex = IGExcelSerializationProvider.SelectionWorkbookSaveFilter.GetStartingRow(rowRange.Start, lastProcessedRow, irc);

                    foreach (WorksheetRow row in irc.GetItemsInRange(firstRowIndex, rowRange.End))
                        yield return row;

                    lastProcessedRow = rowRange.End;
                }
            }

            /// <summary>
            /// Yields the indexer's row for every index from the adjusted start through the range
            /// end, including the end.
            /// </summary>
            private IEnumerable<WorksheetRow> GetAllRows(Worksheet ws)
            {
                WorksheetRowCollection irc = ws.Rows;

                int lastProcessedRow = -1;

                foreach (Range<int> rowRange in _context.CellRegionMap.SourceRows)
                {
                    int firstRowIndex = GetStartingRow(rowRange.Start, lastProcessedRow, irc);

                    for (int i = firstRowIndex; i <= rowRange.End; i++)
                        yield return irc[i];

                    lastProcessedRow = rowRange.End;
                }
            }

            /// <summary>
            /// Moves a range's start back so that it includes the first row of an array formula
            /// that begins above the range. This only happens when the range starts past the row
            /// right after the previous range. Example: lastProcessedRow 2, range start 10, and an
            /// array formula at row 10 spanning rows 7 to 12; the start becomes 7, which is not
            /// below 3, so 7 is kept. On the first call lastProcessedRow is -1, so a range starting
            /// at row 0 skips the check.
            /// </summary>
            private static int GetStartingRow(int rowIndex, int lastProcessedRow, WorksheetRowCollection rows)
            {
                int firstRowIndex = rowIndex;

                if (firstRowIndex > lastProcessedRow + 1)
                {
                    // if there are blank rows in the middle of the range,
                    // check if they contain array formulas
                    // (similar to regular blank rows in middle of range)
                    WorksheetRow firstRow = rows.GetIfCreated(firstRowIndex);
                    if (firstRow != null)
                    {
                        // The smallest first row over all array formulas found in this row wins.
                        foreach (CellDataContext cdc in firstRow.GetCellsWithData(0, int.MaxValue))
                        {
                            if (cdc.HasValue)
                            {
                                if (cdc.DataType == WorksheetCellBlock.DataType.Formula &&
                                    cdc.CellValue.DataTypeEncoded == WorksheetCellBlock.DataTypeEncoded.FormulaArray)
                                {
                                    // Get the worksheet formula instance of the cell's original formula
                                    Formula fbase = firstRow.GetCellFormulaInternal(cdc.ColumnIndex);
                                    if (fbase.Type == FormulaType.Array)
                                    {
                                        // Get its range 
                                        ArrayFormula af = (ArrayFormula)fbase;
                                        firstRowIndex = Math.Min(firstRowIndex, af.CellRange.FirstRow);
                                    }
                                }
                            }
                        }
                    }

                    // The start never drops back into rows the previous range already covered.
                    // Example: a formula starting at row 1 after lastProcessedRow 2 gives 3.
                    if (firstRowIndex < lastProcessedRow + 1)
                        firstRowIndex = lastProcessedRow + 1;
                }

                return firstRowIndex;
            }

            private bool HasColumnSelection(Worksheet ws)
            {
                // The answer comes from the context alone, so it is the same for every worksheet
                // passed in.
                return _context.HasSelectedColumns;
            }
        }
    }
}
