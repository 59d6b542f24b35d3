using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis;
using System.Drawing;

using Synetors.Documents.Excel;
using BRASATEC.Application;
using System.Windows.Media;
using System.Windows;
using System.Globalization;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    #region Simulator Custom Styles for ReportGrid Cells
#if false // other version: SimulatorSettings.cs holds this enum

    /// <summary>
    /// The custom values start at 128 so they do not overlap the ReportGridCellStyles flags that
    /// may be combined with them.
    /// </summary>
    [Flags]
    internal enum SimulatorGridCellStyles
    {
        Normal = BRASATEC.Analysis.ReportGridCellStyles.Normal,
        PercentOnly = 128,
        Percentage = 256,
        Currency = 512
    }


#endif
    #endregion

    /// <summary>
    /// Writes report cells sequentially into an Excel workbook, using a row/column cursor. Merges
    /// and auto-widths are collected per sheet and applied only when the sheet is left or writing
    /// finishes.
    /// </summary>
    internal class SynetorsReportGridData : ISimulatorReportGrid, BRASATEC.Analysis.IReportGrid
    {
        private int row;
        private int col;
        private int maxcol;

        private Workbook workbook;
        private WorksheetCollection sheets;
        private Worksheet currentsheet;
        private CultureInfo locale;

        /// <summary>
        /// Returns the names of the tabs in the current workbook.
        /// </summary>
        public IEnumerable<string> TabLabels
        {
            get
            {
                return sheets.Select(s => s.Name);
            }
        }

        /// <summary>
        /// Returns the Synetors Excel document that is being written to
        /// </summary>
        public Workbook Workbook
        {
            get
            {
                return workbook;
            }
        }

        /// <summary>
        /// Returns the Synetors sheet that is currently being written to
        /// </summary>
        public Worksheet CurrentSheet
        {
            get
            {
                return currentsheet;
            }
        }

        private Dictionary<int, int> dicAutoWidthColumns = new Dictionary<int, int>();
        private Dictionary<int, int> dicAutoHeightRows = new Dictionary<int, int>();
        private Dictionary<int, int> dicMergedRows = new Dictionary<int, int>();
        private int iPrecision = 2;

        /// <summary>
        /// Instances are made only through CreateNew or Attach, which set the workbook and sheet
        /// collection.
        /// </summary>
        private SynetorsReportGridData()
        {
            locale = CultureInfo.InvariantCulture;
        }

        public static SynetorsReportGridData CreateNew(CultureInfo locale, WorkbookFormat format = WorkbookFormat.Excel2007)
        {
            SynetorsReportGridData grid = new SynetorsReportGridData();
            grid.locale = locale;
            grid.workbook = new Workbook();
            grid.workbook.Culture = locale;
            grid.workbook.SetCurrentFormat(format);
            grid.sheets = grid.workbook.Worksheets;
            return grid;
        }

        public static SynetorsReportGridData Attach(Workbook book)
        {
            SynetorsReportGridData grid = new SynetorsReportGridData();
            grid.locale = book.Culture;
            grid.workbook = book;
            grid.sheets = grid.workbook.Worksheets;
            return grid;
        }

        #region IReportGrid Interface
        public int Precision
        {
            get { return iPrecision; }
            set
            {
                if (value != iPrecision)
                {
                    iPrecision = value;
                }
            }
        }

        /// <summary>
        /// Erases the current report 
        /// </summary>
        public void Clear()
        {
            sheets.Clear();
        }

        /// <summary>
        /// Signals that writing has begun.
        /// </summary>
        /// <param name="bAddTab">True if a new tab is to be created upon beginning to write</param>
        /// <param name="strTitle">Initial title for the report</param>
        public void BeginWriting(bool bAddTab, string strTitle = "")
        {
            // Writing always starts from an empty workbook, so any existing tabs are removed.
            Clear();
            if (bAddTab)
                AddTab(strTitle);            
        }

        /// <summary>
        /// Adds a new tab
        /// </summary>
        /// <param name="strTitle">Title of the new tab</param>
        public void AddTab(string strTitle = "")
        {
            //  Apply styles like auto merge or auto width
            if (currentsheet != null)
            {
                //  Mergered Cells
                foreach (int rowindx in dicMergedRows.Keys)
                    currentsheet.MergedCellsRegions.Add(rowindx, dicMergedRows[rowindx], rowindx, maxcol);

                //  Wide Columns
                foreach (int colindx in dicAutoWidthColumns.Keys)
                    currentsheet.Columns[colindx].SetWidth(dicAutoWidthColumns[colindx] + 2, WorksheetColumnWidthUnit.Character);
            }

            // An empty title becomes "Tab" plus the next sheet number; with 2 existing sheets it
            // becomes "Tab3".
            if (string.IsNullOrEmpty(strTitle))
            {
                strTitle = string.Format("Tab{0}", sheets.Count + 1);
            }

            //Excel tab names are constrained to <32 chars and invalid chars like *, [, ], etc, therefore:
            strTitle = strTitle.StripAll(':', '\\', '/', '?', '*', '[', ']');
            // Excel limits sheet names to 31 characters; trimming to 25 leaves room for the suffix
            // that Uniqueify may add.
            if (strTitle.Length > 25) //leave 3 chars to play with for uniqueifying
                strTitle = strTitle.Substring(0, 25);

            //Tab names must also be unique
            UniqueLabelManager ulm = new UniqueLabelManager();
            ulm.AddRange(this.sheets.Select(s => s.Name), true);
            strTitle = ulm.Uniqueify(strTitle, true);

            currentsheet = sheets.Add(strTitle);
            // The cursor and the pending merge and width records belong to one sheet, so they are
            // reset for each new tab.
            row = 0;
            col = 0;
            maxcol = 0;
            dicMergedRows.Clear();
            dicAutoWidthColumns.Clear();
            dicAutoHeightRows.Clear();
            currentsheet.DisplayOptions.ShowRowAndColumnHeaders = true;
            currentsheet.DisplayOptions.ShowGridlines = true;
        }

        /// <summary>
        /// Writes a cell of data to the Reportgrid using default cell styling.
        /// </summary>
        /// <param name="obj">Value to be written into the cell</param>
        public void Write(object obj, ReportGridAlignment alignment = ReportGridAlignment.Near, ReportGridFontStyle fstyle = ReportGridFontStyle.Normal, ReportGridCellStyles cstyle = ReportGridCellStyles.Normal)
        {
            Write(obj, alignment, fstyle, cstyle, SimulatorGridCellStyles.Normal);
        }

        /// <summary>
        /// Skips the current cell of the Reportgrid.
        /// </summary>
        public void Write()
        {
            Write(1);
        }

        private void Write(int columncount = 1)
        {
            // maxcol records the rightmost column used; AutoMerge regions extend to it. Writing 3
            // columns from col 2 sets maxcol to at least 4.
            maxcol = Math.Max(maxcol, col + columncount - 1);
            col += columncount;
        }

        /// <summary>
        /// Feeds a new line in the Reportgrid
        /// </summary>
        public void LineFeed(int iNumRows = 1)
        {
            row += iNumRows;
            col = 0;
        }

        /// <summary>
        /// Signals that writing has ended.
        /// </summary>
        public void FinishedWriting()
        {
            // Deferred merges and widths for the last sheet are applied here, because AddTab and
            // SetCurrentSheet only apply them to the sheet being left.
            if (currentsheet != null)
            {
                //  Mergered Cells
                foreach (int rowindx in dicMergedRows.Keys)
                    currentsheet.MergedCellsRegions.Add(rowindx, dicMergedRows[rowindx], rowindx, maxcol);

                //  Wide Columns
                foreach (int colindx in dicAutoWidthColumns.Keys)
                    currentsheet.Columns[colindx].SetWidth(dicAutoWidthColumns[colindx] + 2, WorksheetColumnWidthUnit.Character);

            }
        }
        #endregion

        #region ISimulatorReportGrid Interface
        /// <summary>
        /// Writes a cell of data to the Reportgrid
        /// </summary>
        /// <param name="obj">Value to be written into the cell</param>
        /// <param name="alignment">alignment of the text</param>
        /// <param name="fstyle">text format setting</param>
        /// <param name="cstyle">cell layout setting</param>
        /// <param name="dstyle">Custom cell layout setting for percentage and currency</param>
        /// <param name="fontsize">Font size of text in the cell</param>
        /// <param name="foreground">Colour of the text in the cell</param>
        /// <param name="mergedcellcount">The number of cells to consolidate into a single merged cell</param>
        /// <param name="isformula">Whether the input value is meant to be a set of instructions to be evaluated in excel</param>
        public void Write(object obj, ReportGridAlignment alignment = ReportGridAlignment.Near, ReportGridFontStyle fstyle = ReportGridFontStyle.Normal, ReportGridCellStyles cstyle = ReportGridCellStyles.Normal, SimulatorGridCellStyles dstyle = SimulatorGridCellStyles.Normal, int? fontsize = null, System.Windows.Media.Color? foreground = null, int? mergedcellcount = null, bool isformula = false)
        {
            WorksheetCell cell = currentsheet.Rows[row].Cells[col];
            if (isformula)
            {
                cell.ApplyFormula((string)obj);
            }
            else
            {
                // Double.Epsilon is used as a sentinel for an unavailable value and is written as
                // "N/A".
                if (obj is double && (double)obj == Double.Epsilon)
                {
                    cell.Value = "N/A";
                }
                else
                {
                    cell.Value = obj;
                }
            }

            if (obj is double || obj is float || isformula)
            {
                cell.CellFormat.FormatOptions = WorksheetCellFormatOptions.ApplyNumberFormatting;
                // Builds a grouped number format in the workbook's culture with Precision
                // decimals. With "," and "." and Precision 2 it is "#,##0.00".
                cell.CellFormat.FormatString = "#" + locale.NumberFormat.NumberGroupSeparator + "##0" + locale.NumberFormat.NumberDecimalSeparator + new string('0', Precision);
                // Percentage is checked before Currency, so if both flags are set, Currency wins.
                if (dstyle.HasFlag(SimulatorGridCellStyles.Percentage))
                {
                    cell.CellFormat.FormatString = "#0" + locale.NumberFormat.NumberDecimalSeparator + new string('0', Precision) + " %";
                }
                if (dstyle.HasFlag(SimulatorGridCellStyles.Currency))
                {
                    cell.CellFormat.FormatString = GetCurrencyFormatString();
                }
            }

            int rowindex = row;
            int colindex = col;

            // The cast relies on ReportGridAlignment sharing its numeric values with
            // StringAlignment; any other value leaves the default alignment.
            switch ((StringAlignment)alignment)
            {
                case StringAlignment.Near:
                    cell.CellFormat.Alignment = HorizontalCellAlignment.Left;
                    break;

                case StringAlignment.Center:
                    cell.CellFormat.Alignment = HorizontalCellAlignment.Center;
                    break;

                case StringAlignment.Far:
                    cell.CellFormat.Alignment = HorizontalCellAlignment.Right;
                    break;
            }

            if (fstyle.HasFlag(ReportGridFontStyle.Bold))
            {
                cell.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
            }

            if (fstyle.HasFlag(ReportGridFontStyle.Italic))
            {
                cell.CellFormat.Font.Italic = ExcelDefaultableBoolean.True;
            }

            if (fstyle.HasFlag(ReportGridFontStyle.Strikethrough))
            {
                cell.CellFormat.Font.Strikeout = ExcelDefaultableBoolean.True;
            }

            if (cstyle.HasFlag(ReportGridCellStyles.AutoMerge))
            {
                // Only one merge start is kept per row; a later AutoMerge cell in the same row
                // replaces the earlier one.
                dicMergedRows[rowindex] = colindex;
            }

            if (cstyle.HasFlag(ReportGridCellStyles.AutoWidth))
            {
                int iWidth = 0;
                if (obj is double || obj is float)
                {
                    double dValue = Convert.ToDouble(obj);

                    // The width estimate uses the current thread culture's N format, not the
                    // workbook locale. 1234.5 at Precision 2 gives "1,234.50", which is 8
                    // characters.
                    string strFormat = "{0:N" + Precision + "}";

                    iWidth = string.Format(strFormat, dValue).Length;
                    if (dstyle.HasFlag(SimulatorGridCellStyles.Percentage) || dstyle.HasFlag(SimulatorGridCellStyles.Currency))
                    {
                        // Adds room for the % sign or currency symbol.
                        iWidth += 2;
                    }
                }
                else
                {
                    // A null value counts as empty text when AutoWidth is requested.
                    iWidth = Convert.ToString(obj).Length;
                }

                if (dicAutoWidthColumns.ContainsKey(colindex))
                    dicAutoWidthColumns[colindex] = Math.Max(dicAutoWidthColumns[colindex], iWidth);
                else
                    dicAutoWidthColumns[colindex] = iWidth;
            }

            if (cstyle.HasFlag(ReportGridCellStyles.AutoHeight))
            {
                string strObj = Convert.ToString(obj);
                if (dicAutoHeightRows.ContainsKey(rowindex))
                    dicAutoHeightRows[rowindex] = Math.Max(dicAutoHeightRows[rowindex], strObj.Length);
                else
                    dicAutoHeightRows[rowindex] = strObj.Length;
            }

            if (cstyle.HasFlag(ReportGridCellStyles.LeftBorder))
            {
                cell.CellFormat.LeftBorderStyle = CellBorderLineStyle.Thick;
                cell.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            if (cstyle.HasFlag(ReportGridCellStyles.RightBorder))
            {
                cell.CellFormat.RightBorderStyle = CellBorderLineStyle.Thick;
                cell.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            if (cstyle.HasFlag(ReportGridCellStyles.TopBorder))
            {
                cell.CellFormat.TopBorderStyle = CellBorderLineStyle.Thick;
                cell.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            if (cstyle.HasFlag(ReportGridCellStyles.BottomBorder))
            {
                cell.CellFormat.BottomBorderStyle = CellBorderLineStyle.Thin;
                cell.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            if (foreground != null)
            {
                cell.CellFormat.Font.ColorInfo = new WorkbookColorInfo(System.Drawing.Color.FromArgb(foreground.Value.A, foreground.Value.R, foreground.Value.G, foreground.Value.B));
            }
            if (fontsize != null)
            {
                // Excel font height is in twentieths of a point, so 11 becomes 220.
                cell.CellFormat.Font.Height = fontsize.Value * 20;
            }

            if (mergedcellcount != null)
            {
                currentsheet.MergedCellsRegions.Add(rowindex, colindex, rowindex, colindex + mergedcellcount.Value - 1);
                // The cursor moves past every merged column so that the next write lands after the
                // merge.
                Write(mergedcellcount.Value);
            }
            else
            {
                Write();
            }
        }

        /// <summary>
        /// Flushes deferred styles on the sheet being left, then resets the cursor for the named
        /// sheet. Sheets are addressed by name, so the name must exist.
        /// </summary>
        public void SetCurrentSheet(string sheetname)
        {
            if (currentsheet != null)
            {
                //  Mergered Cells
                foreach (int rowindx in dicMergedRows.Keys)
                    currentsheet.MergedCellsRegions.Add(rowindx, dicMergedRows[rowindx], rowindx, maxcol);

                //  Wide Columns
                foreach (int colindx in dicAutoWidthColumns.Keys)
                    currentsheet.Columns[colindx].SetWidth(dicAutoWidthColumns[colindx] + 2, WorksheetColumnWidthUnit.Character);
            }
            currentsheet = sheets[sheetname];
            row = 0;
            col = 0;
            maxcol = 0;
            dicMergedRows.Clear();
            dicAutoWidthColumns.Clear();
            dicAutoHeightRows.Clear();
            currentsheet.DisplayOptions.ShowRowAndColumnHeaders = true;
            currentsheet.DisplayOptions.ShowGridlines = true;
        }
        /// <summary>
        /// Only moves the cursor. It does not update maxcol.
        /// </summary>
        public void SetPosition(int r, int c)
        {
            row = r;
            col = c;
        }

        public int GetRow()
        {
            return row;
        }

        public int GetColumn()
        {
            return col;
        }
        #endregion

        /// <summary>
        /// Builds a currency format from the locale. "$" is used as is; other symbols use Excel's
        /// [$symbol] form.
        /// </summary>
        private string GetCurrencyFormatString()
        {
            string group2 = locale.NumberFormat.CurrencySymbol;
            if (group2 != "$")
            {
                group2 = "[$" + locale.NumberFormat.CurrencySymbol + "]";
            }

            group2 += " #";  
            for (int i = 0; i < locale.NumberFormat.CurrencyGroupSizes.Length; i++)
            {
                group2 += locale.NumberFormat.CurrencyGroupSeparator + new string('#', locale.NumberFormat.CurrencyGroupSizes[i]);
            }

            // Replaces the final '#' with '0' so that a zero still shows one digit. With group
            // sizes {3} the result is "$ #,##0.00" at Precision 2.
            group2 = group2.Remove(group2.Length - 1, 1) + "0";

            group2 += locale.NumberFormat.CurrencyDecimalSeparator;
            group2 += new string('0', Precision);

            return group2;
        }
    }
}
