namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents data about all filter elements.
    /// </summary>
    public interface IMdxFilterInfo
    {
        /// <summary>
        /// Represents columns axis filter.
        /// </summary>
        IAxisFilterElement ColumnsFilter { get; }
        /// <summary>
        /// Represents rows axis filter.
        /// </summary>
        IAxisFilterElement RowsFilter { get; }
        /// <summary>
        /// Represents filters axis filter.
        /// </summary>
        IAxisFilterElement FiltersFilter { get; }
        /// <summary>
        /// Represents measure filter.
        /// </summary>
        IAxisFilterElement MeasureFilter { get; }
    }
}
