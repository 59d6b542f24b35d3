/*
 * Defines the hooks through which saving reads a workbook's sheets, each worksheet's rows and row
 * counts, and merged regions. A subclass can narrow or reshape what gets written without touching
 * the workbook itself. DefaultWorkbookSaveFilter is a single shared instance that passes the
 * workbook's own collections straight through.
 */
using System.Collections.Generic;

namespace Synetors.Documents.Excel
{
    internal abstract class WorkbookSaveFilter
    {
        public abstract int GetAllocatedRowCount(Worksheet worksheet);

        public abstract int GetMaxRowCount(Worksheet worksheet);

        /// <summary>
        /// The only hook with a base implementation: it returns the worksheet's merged regions
        /// unchanged unless a subclass overrides it.
        /// </summary>
        public virtual IEnumerable<WorksheetMergedCellsRegion> GetMergedCells(Worksheet worksheet)
        {
            return worksheet.MergedCellsRegions;
        }

        public abstract IEnumerable<WorksheetRow> GetRows(Worksheet worksheet, bool forceRowAllocation);

        public abstract IList<Sheet> GetSheets(Workbook workbook);
    }

    internal class DefaultWorkbookSaveFilter : WorkbookSaveFilter
    {
        /// <summary>
        /// Shared stateless instance; the private constructor keeps it the only one.
        /// </summary>
        internal static readonly WorkbookSaveFilter Instance = new DefaultWorkbookSaveFilter();

        private DefaultWorkbookSaveFilter()
        {
        }

        public override int GetAllocatedRowCount(Worksheet worksheet)
        {
            return worksheet.Rows.Count;
        }

        public override int GetMaxRowCount(Worksheet worksheet)
        {
            return worksheet.Rows.MaxCount;
        }

        /// <summary>
        /// When forceRowAllocation is true, rows come from GetAllItemsEnumerator; otherwise the
        /// Rows collection itself is enumerated.
        /// </summary>
        public override IEnumerable<WorksheetRow> GetRows(Worksheet worksheet, bool forceRowAllocation)
        {
            if (forceRowAllocation)
            {
                return worksheet.Rows.GetAllItemsEnumerator();
            }
            else
            {
                return worksheet.Rows;
            }
        }

        public override IList<Sheet> GetSheets(Workbook workbook)
        {
            return workbook.Sheets;
        }
    }
}
