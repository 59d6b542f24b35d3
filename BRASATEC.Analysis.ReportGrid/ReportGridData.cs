using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BRASATEC.Analysis
{
    /// <summary>
    /// A report grid kept in memory as text: sheets of rows of cells. Numbers are written with
    /// Precision decimals in the invariant culture; ToString gives each sheet's title line and its
    /// rows with the cells separated by tabs.
    /// </summary>
    public class ReportGridData : IReportGrid
    {
        public class Sheet
        {
            public string Title { get; set; }
            public List<List<string>> Rows { get; } = new List<List<string>> { new List<string>() };
        }

        public int Precision { get; set; } = 4;

        public List<Sheet> Sheets { get; } = new List<Sheet>();

        public bool IsWriting { get; private set; }

        private Sheet Current
        {
            get
            {
                if (Sheets.Count == 0)
                    Sheets.Add(new Sheet { Title = string.Empty });
                return Sheets[Sheets.Count - 1];
            }
        }

        public void Clear()
        {
            Sheets.Clear();
        }

        public void BeginWriting(bool bAddTab, string strTitle = "")
        {
            IsWriting = true;
            if (bAddTab || Sheets.Count == 0)
                AddTab(strTitle);
        }

        public void AddTab(string strTitle = "")
        {
            Sheets.Add(new Sheet { Title = strTitle ?? string.Empty });
        }

        public void Write(object obj, ReportGridAlignment alignment = ReportGridAlignment.Automatic, ReportGridFontStyle fstyle = ReportGridFontStyle.Automatic, ReportGridCellStyles cstyle = ReportGridCellStyles.Automatic)
        {
            var rows = Current.Rows;
            rows[rows.Count - 1].Add(Format(obj));
        }

        public void Write()
        {
            Write(null);
        }

        public void LineFeed(int iNumRows = 1)
        {
            for (int i = 0; i < iNumRows; i++)
                Current.Rows.Add(new List<string>());
        }

        public void FinishedWriting()
        {
            IsWriting = false;
        }

        /// <summary>
        /// The text of the cell in the given sheet, row and column, or null past the row's end.
        /// </summary>
        public string GetCell(int sheet, int row, int column)
        {
            var cells = Sheets[sheet].Rows[row];
            return column < cells.Count ? cells[column] : null;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            foreach (var sheet in Sheets)
            {
                if (sheet.Title.Length > 0)
                    builder.AppendLine(sheet.Title);

                // A trailing empty row is the one the last LineFeed opened.
                int rowCount = sheet.Rows.Count;
                if (rowCount > 0 && sheet.Rows[rowCount - 1].Count == 0)
                    rowCount--;

                foreach (var row in sheet.Rows.Take(rowCount))
                    builder.AppendLine(string.Join("\t", row));
            }

            return builder.ToString();
        }

        private string Format(object obj)
        {
            switch (obj)
            {
                case null:
                    return string.Empty;
                case double d:
                    return d.ToString("F" + Precision, CultureInfo.InvariantCulture);
                case float f:
                    return f.ToString("F" + Precision, CultureInfo.InvariantCulture);
                case decimal m:
                    return m.ToString("F" + Precision, CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return obj.ToString();
            }
        }
    }
}
