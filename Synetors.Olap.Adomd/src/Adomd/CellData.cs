namespace Synetors.Olap.Adomd
{
    /// <summary>
    /// Represents the data for a cell from a multidimensional Adomd query result.
    /// </summary>
    public class CellData
    {
        /// <summary>
        /// Gets or sets the value of the current cell.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the formatted value of the current cell.
        /// </summary>
        public string FormattedValue { get; set; }
    }
}
