using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BRASATEC.Analysis.Simulation.Conjoint.ExcelSimulator
{
    /// <summary>
    /// Formula text is assembled from static factory methods and chained arithmetic; the culture
    /// and argument separator are static, so they apply to every builder in the process.
    /// </summary>
    public class FormulaBuilder
    {
        /// <summary>
        /// Sets the culture used for number formatting and argument separators
        /// </summary>
        public static void SetLocale(CultureInfo cultureInfo)
        {
            // Only formulas created after this call pick up the new culture and separator; text
            // already held by existing builders is unchanged.
            _culture = cultureInfo;
            _argumentSeparator = _culture.TextInfo.ListSeparator;
        }

        /// <summary>
        /// Formats a numeric object as a string using the current locale.
        /// </summary>
        /// <param name="value">The numeric object to format</param>
        /// <returns>The formatted string representation of the number</returns>
        private static string FormatNumber(object value)
        {
            // Only floating-point types are formatted with the selected culture, so their decimal
            // separator follows it. Anything else, including nested builders and reference
            // strings, is taken as its own ToString() text. A null value throws.
            if (value is double || value is float || value is decimal)
            {
                // Float and decimal values are converted to double first, so a decimal can lose
                // precision beyond double range or digits.
                return Convert.ToDouble(value).ToString(_culture);
            }
            return value.ToString();
        }

        /// <summary>
        /// Converts a zero-based column index to its A1 notation letter(s).
        /// For example: 0=A, 25=Z, 26=AA, 51=AZ, 701=ZZ.
        /// </summary>
        /// <param name="columnIndex">Zero-based column index</param>
        /// <returns>The column name (e.g. "A", "Z", "AA")</returns>
        public static string ColumnName(int columnIndex)
        {
            // Negative indices would never end the loop below, so they are rejected up front.
            if (columnIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(columnIndex), "Index must be non-negative.");
            }

            var s = new StringBuilder();
            // This is bijective base-26 with no zero digit, which is why one is subtracted after
            // each division. For 27: 27 % 26 = 1 gives "B", then 27 / 26 - 1 = 0 gives "A", so the
            // result is "AB". The loop stops once the index drops below zero.
            for (; columnIndex >= 0; columnIndex = columnIndex / 26 - 1) s.Insert(0, (char)(65 + columnIndex % 26));
            return s.ToString();
        }

        /// <summary>
        /// Builds an Excel A1-style cell reference from zero-based row and column indices.
        /// Optionally includes an anchor ($) prefix on either or both dimensions and a
        /// sheet name prefix. Sheet names containing spaces are automatically wrapped in single quotes.
        /// </summary>
        /// <param name="rowIndex">Zero-based row index (converted to 1-based in the reference)</param>
        /// <param name="columnIndex">Zero-based column index (converted to letter notation)</param>
        /// <param name="anchorRow">When true, prepends $ to the row number for an absolute row reference</param>
        /// <param name="anchorColumn">When true, prepends $ to the column letter for an absolute column reference</param>
        /// <param name="sheetName">Optional sheet name. If the name contains a space it is automatically quoted with single quotes</param>
        /// <returns>A formatted cell reference string (e.g. "Sheet1!A1", "$B$2", or "'My Sheet'!$C$5")</returns>
        public static string CellReference(int rowIndex, int columnIndex, bool anchorRow = false, bool anchorColumn = false, string sheetName = null)
        {
            //Format column and row references
            var col = FormulaBuilder.ColumnName(columnIndex);
            // Rows are one-based in A1 notation, so row index 0 becomes "1".
            var row = (rowIndex + 1).ToString();

            //Add anchors if necessary
            var column = anchorColumn ? "$" + col : col;
            var rows = anchorRow ? "$" + row : row;

            // The column always comes before the row, for example "$C$5".
            var result = column + rows;

            //Format sheet name if there is one
            if (!string.IsNullOrEmpty(sheetName) && sheetName.Contains(' '))
            {
                // Only names containing a space are quoted. Other characters are left as they are.
                sheetName = "'" + sheetName + "'";
            }

            // A null or empty sheet name yields a reference without a sheet prefix.
            return !string.IsNullOrEmpty(sheetName) ? sheetName + "!" + result : result;
        }

        /// <summary>
        /// Creates a new FormulaBuilder containing a cell reference in A1 notation.
        /// Delegates to <see cref="CellReference"/> to build the reference string.
        /// </summary>
        /// <param name="rowIndex">Zero-based row index (converted to 1-based in the reference)</param>
        /// <param name="columnIndex">Zero-based column index (converted to letter notation)</param>
        /// <param name="anchorRow">When true, prepends $ to the row number for an absolute row reference</param>
        /// <param name="anchorColumn">When true, prepends $ to the column letter for an absolute column reference</param>
        /// <param name="sheetName">Optional sheet name. If the name contains a space it is automatically quoted with single quotes</param>
        /// <returns>A FormulaBuilder containing the cell reference (e.g. "Sheet1!A1", "$B$2", or "'My Sheet'!$C$5")</returns>
        public static FormulaBuilder Cell(int rowIndex, int columnIndex, bool anchorRow = false, bool anchorColumn = false, string sheetName = null)
        {
            return new FormulaBuilder(CellReference(rowIndex, columnIndex, anchorRow, anchorColumn, sheetName));
        }

        /// <summary>
        /// Creates a new FormulaBuilder from a raw cell reference string.
        /// </summary>
        /// <param name="cellReference">The cell reference string (e.g. "A1")</param>
        /// <returns>A FormulaBuilder containing the cell reference</returns>
        public static FormulaBuilder Cell(string cellReference)
        {
            return new FormulaBuilder(cellReference);
        }

        /// <summary>
        /// Creates a range reference from two start/end builders.
        /// This is to replicate the behavior of the colon operator (:) in Excel formulas, like A1:B1 or C5:D10.
        /// </summary>
        /// <param name="start">The start of the range (inclusive)</param>
        /// <param name="end">The end of the range (inclusive)</param>
        public static FormulaBuilder CellRange(object start, object end)
        {
            // Both ends are inserted through ToString(), so a FormulaBuilder contributes its text
            // without "=". For example, Cell(0,0) and Cell(1,1) give "A1:B2".
            return new FormulaBuilder(string.Format("{0}:{1}", start, end));
        }

        public static FormulaBuilder Value(object value)
        {
            return new FormulaBuilder(FormatNumber(value));
        }

        private readonly StringBuilder _formula;

        private FormulaBuilder(string expression)
        {
            // The builder owns this buffer, and the arithmetic methods change it in place.
            this._formula = new StringBuilder(expression);
        }

        /* --Conditional Functions-- */

        /// <summary>
        /// Generates formula for absolute value.
        /// </summary>
        public static FormulaBuilder Abs(object expression)
        {
            return new FormulaBuilder("ABS(" + FormatNumber(expression) + ")");
        }

        /// <summary>
        /// Generates a formula for the ADDRESS function, which returns a reference to a cell
        /// as text based on the given row and column numbers, with optional absolute/relative anchors.
        /// </summary>
        /// <param name="row">The row number (1-based) for the cell reference</param>
        /// <param name="column">The column number (1-based) for the cell reference</param>
        /// <param name="anchorRow">When true, uses absolute row reference ($); defaults to relative row reference</param>
        /// <param name="anchorColumn">When true, uses absolute column reference ($); defaults to relative column reference</param>
        /// <returns>A FormulaBuilder containing the formula =ADDRESS(row,column,type) where type is 1, 2, 3, or 4</returns>
        public static FormulaBuilder Address(int row, int column, bool anchorRow = false, bool anchorColumn = false)
        {
            // These are the ADDRESS abs_num codes: 1 makes both parts absolute, 2 only the row, 3
            // only the column, and 4 neither.
            var type = anchorRow ? (anchorColumn ? 1 : 2) : (anchorColumn ? 3 : 4);
            // Row and column are passed through as given (one-based), unlike CellReference, which
            // takes zero-based indices.
            return new FormulaBuilder(string.Format("ADDRESS({0},{1},{2})", row, column, type));
        }

        /// <summary>
        /// Generates formula that checks if all conditions are TRUE.
        /// </summary>
        /// <returns>The AND formula</returns>
        public static FormulaBuilder And(params object[] conditions)
        {
            // An empty argument list produces "AND()".
            return new FormulaBuilder("AND(" + string.Join(_argumentSeparator, conditions.Select(o => FormatNumber(o))) + ")");
        }

        /// <summary>
        /// Generates formula for calculating arithmetic average of values.
        /// </summary>
        /// <returns>The AVERAGE formula</returns>
        public static FormulaBuilder Average(params object[] values)
        {
            return new FormulaBuilder("AVERAGE(" + string.Join(_argumentSeparator, values.Select(o => FormatNumber(o))) + ")");
        }

        /// <summary>
        /// Calculates the average of cells in a range that meet a specified criteria.
        /// </summary>
        /// <returns>The AVERAGEIF formula</returns>
        public static FormulaBuilder AverageIf(object range, object criteria)
        {
            // The range is written as its text, while the criteria goes through number formatting.
            return new FormulaBuilder(string.Format("AVERAGEIF({0}{1}{2})", range, _argumentSeparator, FormatNumber(criteria)));
        }

        /// <summary>
        /// Combines the multiple text strings and/or cell references. For example, CONCATENATE("BRASATEC ", "Analysis ", "Tool"), BRASATEC Analysis Tool.
        /// </summary>
        /// <param name="values">Any number of items to be joined together. Items can be text, numbers or cell references that represent a single value.</param>
        /// <returns>The CONCATENATE formula</returns>
        public static FormulaBuilder Concatenate(params object[] values)
        {
            return new FormulaBuilder("CONCATENATE(" + string.Join(_argumentSeparator, values.Select(o => FormatNumber(o))) + ")");
        }

        /// <summary>
        /// Returns e raised to a given power. The constant e equals 2.71828182845904, the base of the natural logarithm.
        /// </summary>
        public static FormulaBuilder Exp(object expression)
        {
            return new FormulaBuilder("EXP(" + FormatNumber(expression) + ")");
        }

        /// <summary>
        /// Generates formula that converts a string reference into a valid Excel reference.
        /// </summary>
        public static FormulaBuilder Indirect(object reference)
        {
            // The reference is written as given. A literal address must already be enclosed in
            // quotes as formula text.
            return new FormulaBuilder(string.Format("INDIRECT({0})", reference));
        }

        /// <summary>
        /// Generates formula that uses boolean operation to determine which value to return.
        /// </summary>
        public static FormulaBuilder If(object condition, object trueValue, object falseValue)
        {
            // Each argument is either a culture-formatted number or the ToString() text of the
            // argument, for example a nested builder.
            return new FormulaBuilder("IF(" + FormatNumber(condition) + _argumentSeparator + FormatNumber(trueValue) + _argumentSeparator + FormatNumber(falseValue) + ")");
        }

        /// <summary>
        /// Generates formula which will return an alternate value if the expression which could otherwise produce an error
        /// </summary>
        /// <returns>The IFERROR formula</returns>
        public static FormulaBuilder IfError(object expression, object fallbackValue)
        {
            return new FormulaBuilder("IFERROR(" + FormatNumber(expression) + _argumentSeparator + FormatNumber(fallbackValue) + ")");
        }

        /// <summary>
        /// Checks to see if value is a number.
        /// </summary>
        public static FormulaBuilder IsNumber(object expression)
        {
            return new FormulaBuilder("ISNUMBER(" + FormatNumber(expression) + ")");
        }

        /// <summary>
        /// Returns a logical NOT negation of the given expression.
        /// </summary>
        /// <returns>The NOT formula </returns>
        public static FormulaBuilder Not(object expression)
        {
            return new FormulaBuilder("NOT(" + FormatNumber(expression) + ")");
        }

        /// <summary>
        /// Generates formula that checks if any conditions are TRUE.
        /// </summary>
        /// <returns>The OR formula</returns>
        public static FormulaBuilder Or(params object[] conditions)
        {
            return new FormulaBuilder("OR(" + string.Join(_argumentSeparator, conditions.Select(o => FormatNumber(o))) + ")");
        }

        /// <summary>
        /// Generates formula for square root.
        /// </summary>
        /// <returns>The SQRT formula</returns>
        public static FormulaBuilder Sqrt(object value)
        {
            return new FormulaBuilder("SQRT(" + FormatNumber(value) + ")");
        }

        /// <summary>
        /// Generates formula that adds all values together.
        /// </summary>
        /// <returns>The SUM formula</returns>
        public static FormulaBuilder Sum(params object[] values)
        {
            return new FormulaBuilder("SUM(" + string.Join(_argumentSeparator, values.Select(o => FormatNumber(o))) + ")");
        }

        /// <summary>
        /// Returns the sum of the products of the corresponding values in the ranges or arrays.
        /// </summary>
        /// <returns>The SUMPRODUCT formula</returns>
        public static FormulaBuilder SumProduct(params object[] ranges)
        {
            // Unlike Sum, the ranges are joined as their text without number formatting.
            return new FormulaBuilder("SUMPRODUCT(" + string.Join(_argumentSeparator, ranges) + ")");
        }

        /// <summary>
        /// Returns the sum of the squares of the arguments.
        /// </summary>
        public static FormulaBuilder SumSq(params object[] values)
        {
            return new FormulaBuilder("SUMSQ(" + string.Join(_argumentSeparator, values.Select(o => FormatNumber(o))) + ")");
        }

        /* --Adding/Multiplying Functions-- */

        /// <summary>
        /// Generates formulas which need to add values
        /// </summary>
        public FormulaBuilder Add(object value)
        {
            // The whole current expression is wrapped in parentheses before the operator is
            // appended, so chained calls evaluate strictly left to right. For example,
            // Cell(0,0).Add(1).Multiply(2) gives "((A1+1)*2)". This call mutates this instance and
            // returns it, so a builder that is reused elsewhere changes there too.
            this._formula.Insert(0, "(").Append("+" + FormatNumber(value) + ")");
            return this;
        }

        /// <summary>
        /// Generates formulas which need to divide
        /// </summary>
        public FormulaBuilder Divide(object value)
        {
            // A zero divisor is written as given, and the error appears in the spreadsheet.
            this._formula.Insert(0, "(").Append("/" + FormatNumber(value) + ")");
            return this;
        }

        /// <summary>
        /// Generates formulas which need to check is values equal
        /// </summary>
        public FormulaBuilder EqualTo(object value)
        {
            // This is a comparison inside the formula, not assignment. It produces, for example,
            // "(A1=3)".
            this._formula.Insert(0, "(").Append("=" + FormatNumber(value) + ")");
            return this;
        }

        /// <summary>
        /// Generates formulas which need to multiply values
        /// </summary>
        public FormulaBuilder Multiply(object value)
        {
            this._formula.Insert(0, "(").Append("*" + FormatNumber(value) + ")");
            return this;
        }

        /// <summary>
        /// Generates formulas which need to find power
        /// </summary>
        public FormulaBuilder Power(object value)
        {
            // The parentheses make the base the entire prior expression. For example,
            // Cell(0,0).Add(1).Power(2) gives "((A1+1)^2)".
            this._formula.Insert(0, "(").Append("^" + FormatNumber(value) + ")");
            return this;
        }

        /// <summary>
        /// Generates formulas which need to subtract values
        /// </summary>
        public FormulaBuilder Subtract(object value)
        {
            this._formula.Insert(0, "(").Append("-" + FormatNumber(value) + ")");
            return this;
        }

        /// <summary>
        /// Builds the formula out
        /// </summary>
        public string Build()
        {
            // Only the top-level formula gets the leading "=". Nested builders must be passed
            // directly, so that ToString() is used without it.
            return string.Format("={0}", this._formula);
        }

        public override string ToString()
        {
            // This returns the bare expression without "=", which lets a builder be embedded as an
            // argument of another formula.
            return this._formula.ToString();
        }

        /// <summary>
        /// The default separator is a comma and the default culture is invariant, which holds until
        /// SetLocale is called.
        /// </summary>
        private static string _argumentSeparator = ",";
        private static CultureInfo _culture = CultureInfo.InvariantCulture;
    }
}
