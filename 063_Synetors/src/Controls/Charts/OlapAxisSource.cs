namespace Synetors.Controls.Charts
{
    /// <summary>
    /// This enumeration contains a list of the axis sources.
    /// </summary>
    public enum OlapAxisSource
    {
        /// <summary>
        /// The axis will be retrieved from the column axis.
        /// </summary>
        Columns,
        /// <summary>
        /// The axis will be retrieved from the row axis.
        /// </summary>
        Rows,
    }
}
