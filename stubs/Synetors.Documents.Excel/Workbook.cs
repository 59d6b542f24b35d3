// A small working stand-in for the Synetors Excel workbook, written from its callers in 016 and 240
// (report grids that write formatted cells into sheets and save them) and 169 (a worksheet read as
// flat data). The workbook is kept in memory; Save writes it as a real .xlsx through ClosedXML or,
// in the 97-2003 format, as a real .xls through NPOI; Load reads an .xlsx through ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Synetors.Documents.Excel
{
    public enum WorkbookFormat { Excel97To2003, Excel2007 }

    public enum ExcelDefaultableBoolean { Default, True, False }

    /// <summary>
    /// Default is the ordinary thin line drawn when a border is asked for without a style.
    /// </summary>
    public enum CellBorderLineStyle { Default, None, Thin, Medium, Thick }

    public enum HorizontalCellAlignment { Default, Left, Center, Right }

    public enum WorksheetColumnWidthUnit { Character, Character256 }

    [Flags]
    public enum WorksheetCellFormatOptions { None = 0, ApplyNumberFormatting = 1 }

    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
        }

        /// <summary>
        /// The culture the number format strings are written in.
        /// </summary>
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

        public WorkbookFormat CurrentFormat { get; private set; } = WorkbookFormat.Excel2007;

        public WorksheetCollection Worksheets { get; }

        public WorkbookWindowOptions WindowOptions { get; } = new WorkbookWindowOptions();

        /// <summary>
        /// Whether date serial numbers count from 1904 rather than 1900.
        /// </summary>
        internal bool Use1904DateSystem { get; set; }

        /// <summary>
        /// Reads an Excel 2007 (.xlsx) workbook: sheet names, cell values and number formats.
        /// </summary>
        public static Workbook Load(Stream stream)
        {
            return XlsxReader.Load(stream);
        }

        public void SetCurrentFormat(WorkbookFormat format)
        {
            CurrentFormat = format;
        }

        /// <summary>
        /// Writes the workbook to a file in its current format: Excel 2007 (.xlsx) or 97-2003 (.xls).
        /// </summary>
        public void Save(string fileName)
        {
            if (CurrentFormat == WorkbookFormat.Excel97To2003)
                XlsWriter.Save(this, fileName);
            else
                XlsxWriter.Save(this, fileName);
        }
    }

    /// <summary>
    /// How the workbook opens: the sheet shown first.
    /// </summary>
    public class WorkbookWindowOptions
    {
        public Worksheet SelectedWorksheet { get; set; }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();
        private readonly Workbook _workbook;

        internal WorksheetCollection(Workbook workbook)
        {
            _workbook = workbook;
        }

        public int Count => _sheets.Count;

        public Worksheet this[int index] => _sheets[index];

        public Worksheet this[string name] => _sheets.First(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Exists(string name) => _sheets.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(_workbook, name);
            _sheets.Add(sheet);
            return sheet;
        }

        public void Clear() => _sheets.Clear();

        internal void Move(Worksheet sheet, int index)
        {
            _sheets.Remove(sheet);
            _sheets.Insert(index, sheet);
        }

        public IEnumerator<Worksheet> GetEnumerator() => _sheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Worksheet
    {
        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
            Rows = new WorksheetRowCollection(this);
            MergedCellsRegions = new WorksheetMergedCellsRegionCollection(this);
        }

        public Workbook Workbook { get; }

        public string Name { get; set; }

        public WorksheetRowCollection Rows { get; }

        /// <summary>
        /// Puts the sheet at this position among the workbook's sheets.
        /// </summary>
        public void MoveToIndex(int index)
        {
            Workbook.Worksheets.Move(this, index);
        }

        public WorksheetColumnCollection Columns { get; } = new WorksheetColumnCollection();

        public WorksheetMergedCellsRegionCollection MergedCellsRegions { get; }

        public WorksheetDisplayOptions DisplayOptions { get; } = new WorksheetDisplayOptions();

        internal List<WorksheetRegion> ArrayFormulaRegions { get; } = new List<WorksheetRegion>();
    }

    /// <summary>
    /// Rows are made when first asked for by index; enumeration and Count give the rows made so far
    /// in order. Rows are not added or removed through the collection interface.
    /// </summary>
    public class WorksheetRowCollection : ICollection<WorksheetRow>
    {
        private readonly SortedDictionary<int, WorksheetRow> _rows = new SortedDictionary<int, WorksheetRow>();
        private readonly Worksheet _sheet;

        internal WorksheetRowCollection(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public WorksheetRow this[int index]
        {
            get
            {
                if (!_rows.TryGetValue(index, out var row))
                    _rows[index] = row = new WorksheetRow(_sheet, index);
                return row;
            }
        }

        public int Count => _rows.Count;

        public IEnumerator<WorksheetRow> GetEnumerator() => _rows.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        bool ICollection<WorksheetRow>.IsReadOnly => true;
        bool ICollection<WorksheetRow>.Contains(WorksheetRow item) => _rows.ContainsValue(item);
        void ICollection<WorksheetRow>.CopyTo(WorksheetRow[] array, int arrayIndex) => _rows.Values.CopyTo(array, arrayIndex);
        void ICollection<WorksheetRow>.Add(WorksheetRow item) => throw new NotSupportedException();
        bool ICollection<WorksheetRow>.Remove(WorksheetRow item) => throw new NotSupportedException();
        void ICollection<WorksheetRow>.Clear() => throw new NotSupportedException();
    }

    public class WorksheetRow
    {
        internal WorksheetRow(Worksheet sheet, int index)
        {
            Worksheet = sheet;
            Index = index;
            Cells = new WorksheetCellCollection(this);
        }

        public Worksheet Worksheet { get; }

        public int Index { get; }

        public WorksheetCellCollection Cells { get; }

        /// <summary>
        /// The format applied to the whole row.
        /// </summary>
        public WorksheetCellFormat CellFormat { get; } = new WorksheetCellFormat();

        /// <summary>
        /// In twips (1/20 point); -1 keeps the default height.
        /// </summary>
        public int Height { get; set; } = -1;
    }

    /// <summary>
    /// Cells are made when first asked for by column; enumeration and Count give the cells made so
    /// far in order.
    /// </summary>
    public class WorksheetCellCollection : ICollection<WorksheetCell>
    {
        private readonly SortedDictionary<int, WorksheetCell> _cells = new SortedDictionary<int, WorksheetCell>();
        private readonly WorksheetRow _row;

        internal WorksheetCellCollection(WorksheetRow row)
        {
            _row = row;
        }

        public WorksheetCell this[int columnIndex]
        {
            get
            {
                if (!_cells.TryGetValue(columnIndex, out var cell))
                {
                    _cells[columnIndex] = cell = new WorksheetCell(_row, columnIndex);
                    // Asking for a cell makes its column known, as the copy loops count columns.
                    _ = _row.Worksheet.Columns[columnIndex];
                }
                return cell;
            }
        }

        public int Count => _cells.Count;

        public IEnumerator<WorksheetCell> GetEnumerator() => _cells.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        bool ICollection<WorksheetCell>.IsReadOnly => true;
        bool ICollection<WorksheetCell>.Contains(WorksheetCell item) => _cells.ContainsValue(item);
        void ICollection<WorksheetCell>.CopyTo(WorksheetCell[] array, int arrayIndex) => _cells.Values.CopyTo(array, arrayIndex);
        void ICollection<WorksheetCell>.Add(WorksheetCell item) => throw new NotSupportedException();
        bool ICollection<WorksheetCell>.Remove(WorksheetCell item) => throw new NotSupportedException();
        void ICollection<WorksheetCell>.Clear() => throw new NotSupportedException();
    }

    public class WorksheetCell
    {
        private WorksheetCellFormat _format;

        internal WorksheetCell(WorksheetRow row, int columnIndex)
        {
            Row = row;
            ColumnIndex = columnIndex;
        }

        public WorksheetRow Row { get; }

        public int RowIndex => Row.Index;

        public int ColumnIndex { get; }

        public object Value { get; set; }

        /// <summary>
        /// The formula text, as given to ApplyFormula; null for a plain value.
        /// </summary>
        public string Formula { get; private set; }

        public bool HasCellFormat => _format != null;

        public WorksheetCellFormat CellFormat => _format ?? (_format = new WorksheetCellFormat());

        public void ApplyFormula(string formula)
        {
            Formula = formula;
            Value = null;
        }
    }

    public class WorksheetColumnCollection : IEnumerable<WorksheetColumn>
    {
        private readonly SortedDictionary<int, WorksheetColumn> _columns = new SortedDictionary<int, WorksheetColumn>();

        public WorksheetColumn this[int index]
        {
            get
            {
                if (!_columns.TryGetValue(index, out var column))
                    _columns[index] = column = new WorksheetColumn(index);
                return column;
            }
        }

        public IEnumerator<WorksheetColumn> GetEnumerator() => _columns.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class WorksheetColumn
    {
        internal WorksheetColumn(int index)
        {
            Index = index;
        }

        public int Index { get; }

        /// <summary>
        /// In 1/256 of a character; -1 keeps the default width.
        /// </summary>
        public int Width { get; set; } = -1;

        internal bool AutoFit { get; private set; }

        public void SetWidth(double value, WorksheetColumnWidthUnit unit)
        {
            Width = unit == WorksheetColumnWidthUnit.Character ? (int)Math.Round(value * 256) : (int)Math.Round(value);
            AutoFit = false;
        }

        /// <summary>
        /// The width is fitted to the column's contents when the workbook is saved.
        /// </summary>
        public void AutoFitWidth()
        {
            AutoFit = true;
        }
    }

    public class WorksheetCellFormat
    {
        public WorksheetCellFormatOptions FormatOptions { get; set; }

        /// <summary>
        /// A number format in the notation of the workbook's culture.
        /// </summary>
        public string FormatString { get; set; }

        public HorizontalCellAlignment Alignment { get; set; }

        public ExcelDefaultableBoolean ShrinkToFit { get; set; }

        public ExcelDefaultableBoolean WrapText { get; set; }

        public WorkbookFont Font { get; } = new WorkbookFont();

        public CellFill Fill { get; set; }

        public CellBorderLineStyle LeftBorderStyle { get; set; } = CellBorderLineStyle.None;
        public CellBorderLineStyle RightBorderStyle { get; set; } = CellBorderLineStyle.None;
        public CellBorderLineStyle TopBorderStyle { get; set; } = CellBorderLineStyle.None;
        public CellBorderLineStyle BottomBorderStyle { get; set; } = CellBorderLineStyle.None;

        public WorkbookColorInfo LeftBorderColorInfo { get; set; }
        public WorkbookColorInfo RightBorderColorInfo { get; set; }
        public WorkbookColorInfo TopBorderColorInfo { get; set; }
        public WorkbookColorInfo BottomBorderColorInfo { get; set; }
    }

    public class WorkbookFont
    {
        public ExcelDefaultableBoolean Bold { get; set; }
        public ExcelDefaultableBoolean Italic { get; set; }
        public ExcelDefaultableBoolean Strikeout { get; set; }

        /// <summary>
        /// In twips (1/20 point); -1 keeps the default size.
        /// </summary>
        public int Height { get; set; } = -1;

        public WorkbookColorInfo ColorInfo { get; set; }
    }

    public class WorkbookColorInfo
    {
        public WorkbookColorInfo(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class CellFill
    {
        private CellFill(Color color)
        {
            Color = color;
        }

        public Color Color { get; }

        public static CellFill CreateSolidFill(Color color) => new CellFill(color);
    }

    public class WorksheetRegion
    {
        public WorksheetRegion(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            Worksheet = worksheet;
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        public Worksheet Worksheet { get; }
        public int FirstRow { get; }
        public int FirstColumn { get; }
        public int LastRow { get; }
        public int LastColumn { get; }

        internal string ArrayFormula { get; private set; }

        /// <summary>
        /// One formula over the whole region, entered as an array formula.
        /// </summary>
        public void ApplyArrayFormula(string formula)
        {
            ArrayFormula = formula;
            Worksheet.ArrayFormulaRegions.Add(this);
        }
    }

    public class WorksheetMergedCellsRegion : WorksheetRegion
    {
        internal WorksheetMergedCellsRegion(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
            : base(worksheet, firstRow, firstColumn, lastRow, lastColumn)
        {
        }
    }

    public class WorksheetMergedCellsRegionCollection : IEnumerable<WorksheetMergedCellsRegion>
    {
        private readonly List<WorksheetMergedCellsRegion> _regions = new List<WorksheetMergedCellsRegion>();
        private readonly Worksheet _sheet;

        internal WorksheetMergedCellsRegionCollection(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public WorksheetMergedCellsRegion Add(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            var region = new WorksheetMergedCellsRegion(_sheet, firstRow, firstColumn, lastRow, lastColumn);
            _regions.Add(region);
            return region;
        }

        public IEnumerator<WorksheetMergedCellsRegion> GetEnumerator() => _regions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class WorksheetDisplayOptions
    {
        public bool ShowRowAndColumnHeaders { get; set; } = true;
        public bool ShowGridlines { get; set; } = true;
        public FrozenPaneSettings FrozenPaneSettings { get; } = new FrozenPaneSettings();
    }

    public class FrozenPaneSettings
    {
        public int FrozenRows { get; set; }
        public int FrozenColumns { get; set; }
    }
}
