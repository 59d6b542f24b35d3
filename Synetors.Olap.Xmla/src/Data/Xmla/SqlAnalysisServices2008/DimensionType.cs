namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Represents types of dimensions in SSAS.
    /// </summary>
    public enum DimensionType
    {
        /// <summary>
        /// Dimension type is unknown.
        /// </summary>
        /// <remarks>
        /// Typically this is a virtual dimension or the dimension type has not been specified
        /// by a dimension designer.
        /// </remarks>
        Unknown = 0,
        /// <summary>
        /// Dimension is of a time type.
        /// </summary>
        Time = 1,
        /// <summary>
        /// Measures.
        /// </summary>
        Measure = 2,
        /// <summary>
        /// Dimension is of an unspecific type.
        /// </summary>
        Other = 3,
        /// <summary>
        /// A quantitative dimension.
        /// </summary>
        Quantitative = 5,
        /// <summary>
        /// Dimension is of an accounting type.
        /// </summary>
        Accounts = 6,
        /// <summary>
        /// Dimension is of a customers type.
        /// </summary>
        /// <remarks>
        /// Customers, as well as other master data such as accounts, products and scenarios are often
        /// used in data mining processing.
        /// </remarks>
        Customers = 7,
        /// <summary>
        /// Dimension is of a products type.
        /// </summary>
        Products = 8,
        /// <summary>
        /// Dimension is of a scenario type.
        /// </summary>
        /// <remarks>
        /// Scenario is a subtype of an Organization dimension.
        /// </remarks>
        Scenario = 9,
        /// <summary>
        /// Dimension is of a utility type.
        /// </summary>
        Utility = 10,
        /// <summary>
        /// Dimension is of a currency type.
        /// </summary>
        Currency = 11,
        /// <summary>
        /// Dimension is of a rates type.
        /// </summary>
        Rates = 12,
        /// <summary>
        /// Dimension is of a channel type.
        /// </summary>
        /// <remarks>
        /// Dimension often used for view point analysis.
        /// </remarks>
        Channel = 13,
        /// <summary>
        /// Dimension is of a promotion type.
        /// </summary>
        Promotion = 14,
        /// <summary>
        /// Dimension is of a organizatoon type.
        /// </summary>
        Organization = 15,
        /// <summary>
        /// Dimension is of a bill of materials type.
        /// </summary>
        BillOfMaterials = 16,
        /// <summary>
        /// Dimension is of geographic nature.
        /// </summary>
        Geography = 17
    }
}
