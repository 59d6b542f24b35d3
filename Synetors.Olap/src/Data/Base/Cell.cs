using System;

namespace Synetors.Olap.Data.Base
{
    /// <summary>
    /// Represents the cell of the data result.
    /// </summary>
    public class Cell : ICell
    {
        private string _formattedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="Cell"/> class.
        /// The display format of the cell is inherited from the measure of the cell.
        /// </summary>
        /// <param name="value">The value of a cell.</param>
        /// <param name="formattedValue">The formatted value of a cell.</param>
        public Cell(object value, string formattedValue)
        {
            this.Value = value;
            _formattedValue = formattedValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Cell"/> class.
        /// </summary>
        /// <param name="value">The value of a cell.</param>
        /// <param name="formattedValue">The formatted value of a cell.</param>
        /// <param name="displayFormat">The display format of a cell.</param>
        public Cell(object value, string formattedValue, string displayFormat)
        {
            this.Value = value;
            this.DisplayFormat = displayFormat;
            _formattedValue = formattedValue;
        }

        /// <summary>
        /// This single shared instance has an empty value and an empty formatted value, so reading
        /// FormattedValue never formats anything.
        /// </summary>
        private static ICell empty = new Cell(string.Empty, string.Empty);

        /// <summary>
        /// Gets the empty instance of <see cref="Cell"/>.
        /// </summary>
        public static ICell Empty
        {
            get { return Cell.empty; }
        }

        #region ICell Members

        /// <summary>
        /// Gets the value of a cell.
        /// </summary>
        public object Value { get; private set; }
        
        /// <summary>
        /// Gets the formatted value of a cell.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                // The formatted text is computed on first read and cached. If Value is null and
                // there is no DisplayFormat, it stays null and is recomputed on every read.
                if (_formattedValue == null)
                {
                    if (!String.IsNullOrEmpty(this.DisplayFormat))
                    {
                        // DisplayFormat is a composite format string. For example, "{0:N2}" with
                        // 1234.5 gives "1,234.50" under an en-US culture; the result follows the
                        // current culture.
                        _formattedValue = String.Format(this.DisplayFormat, this.Value);
                    }
                    else if (this.Value != null)
                    {
                        _formattedValue = this.Value.ToString();
                    }
                }
                return _formattedValue;
            }
        }

        /// <summary>
        /// Gets the display format of a cell.
        /// </summary>
        public string DisplayFormat { get; private set; }

        #endregion //ICell Members

        /// <summary>
        /// Sets the value parameters.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="formattedValue">Formatted value.</param>
        /// <param name="displayFormat">Display format.</param>
        public void SetValue(object value, string formattedValue, string displayFormat)
        {
            this.Value = value;
            this.DisplayFormat = displayFormat;
            // Passing null for formattedValue clears the cache, so the next read formats the new
            // Value again.
            _formattedValue = formattedValue;
        }
    }
}
