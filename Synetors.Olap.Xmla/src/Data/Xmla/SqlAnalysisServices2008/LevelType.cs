namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Represents level types in a dimension hierarchy in SSAS.
    /// </summary>
    /// <remarks>
    /// Level type provides a set of bits.
    /// <list type="bullet">
    /// <item>
    /// <description>Lower two bits represent the level subtype masked with 0x3 (table 1).</description>
    /// </item>
    /// <item>Lowest 3rd bit represents a construction type of a level (bit is set - constructed) masked with 0x8.</item>
    /// <item>Nibble (the 3 bits) masked with 0xF000 represents a custom type. The value masked will be 0x1000.</item>
    /// <item>Table 1 values masked with 0xFC describe a type of a level.
    /// These bits are 2 through 8.</item>
    /// </list>
    /// IMPORTANT:
    /// <para>
    /// The canonical way to determine the type is to use bit operations as described above.
    /// If the hierarchy structure is regular, then using a switch statement here is acceptable
    /// as aggregate types like time of any non-zero are also regular.
    /// </para>
    /// </remarks>
    /// <see href="ttp://support.microsoft.com/kb/888732"/>
    public enum LevelType
    {
        /// <summary>
        /// A member that represents the default member for any hierarchy
        /// that contains a dimension's attribute.
        /// </summary>
        /// <remarks>
        /// Value: 1
        /// </remarks>
        All = 0x1,
        /// <summary>
        /// A calculated member such as the level of the Measures dimension
        /// and the Calculations dimension.
        /// </summary>
        /// <remarks>
        /// Value: 2
        /// </remarks>
        /// <see href="http://msdn.microsoft.com/en-us/library/ms125291.aspx"/>(section: LEVEL_TYPE)
        Calculated = 0x2,
        /// <summary>
        /// A member that is a regular level. For example, the
        /// Month level contains member January.
        /// </summary>
        /// <remarks>
        /// Value: 0
        /// </remarks>
        Regular = 0x0,
        /// <summary>
        /// Reserved for future use.
        /// </summary>
        ReservedForFutureUse = 0x8,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// </summary>
        /// <remarks>
        /// Value: 4
        /// </remarks>
        Time = 0x4,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Bit masked with 0x10 is set.
        /// </summary>
        /// <remarks>
        /// Value: 20
        /// </remarks>
        TimeYears = 0x14,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest 4th bit masked with 0x20 is set.
        /// </summary>
        /// <remarks>
        /// Value: 36
        /// </remarks>
        TimeHalfYears = 0x24,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest bit masked with 0x40 is set.
        /// </summary>
        /// <remarks>
        /// Value: 68
        /// </remarks>
        TimeQuarters = 0x44,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest bit masked with 0x80 is set.
        /// </summary>
        /// <remarks>
        /// Value: 132
        /// </remarks>
        TimeMonths = 0x84,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest bit masked with 0x100 is set.
        /// </summary>
        /// <remarks>
        /// Value: 260
        /// </remarks>
        TimeWeeks = 0x104,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest bit masked with 0x200 is set.
        /// </summary>
        /// <remarks>
        /// Value: 516
        /// </remarks>
        TimeDays = 0x204,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Bits masked with 0x300 are set.
        /// </summary>
        /// <remarks>
        /// Value: 772
        /// </remarks>
        TimeHours = 0x304,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest bit masked with 0x400 is set.
        /// </summary>
        /// <remarks>
        /// Value: 1028
        /// </remarks>
        TimeMinutes = 0x404,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest bit masked with 0x800 is set.
        /// </summary>
        /// <remarks>
        /// Value: 2052
        /// </remarks>
        TimeSeconds = 0x804,
        /// <summary>
        /// A member that is a parent of a levels which are of time type.
        /// Lowest bit masked with 0x1000 is set.
        /// </summary>
        /// <remarks>
        /// Value: 4100
        /// </remarks>
        TimeUndefined = 0x1004,
        /// <summary>
        /// A member that is a parent of a regular level but it is not a measure.
        /// </summary>
        OrgUnit = 0x1011,
        /// <summary>
        /// A member that is a parent of an employee level.
        /// </summary>
        Company = 0x1042,
        /// <summary>
        /// A member that is a parent of an employee level.
        /// </summary>
        Person = 0x1041,
        /// <summary>
        /// A quantitative dimension.
        /// </summary>
        Quantitative = 0x1013,
        /// <summary>
        /// A member that is a parent of an account level.
        /// </summary>
        Account = 0x1014,
        /// <summary>
        /// Child of an All level in the Scenario type dimension.
        /// </summary>
        Scenario = 0x1015,
        /// <summary>
        /// A member that is a parent of a regular level but it is not a measure.
        /// </summary>
        Utility = 0x1016,
        /// <summary>
        /// A member that is a parent of a bill of materials level (typically raw materials).
        /// </summary>
        BillOfMaterialsResource = 0x1012,
        /// <summary>
        /// A member that is a parent of customers in a customers type dimension.
        /// </summary>
        Customer = 0x1021,
        /// <summary>
        /// A member that is a parent of customers in a customers type dimension.
        /// </summary>
        CustomerGroup = 0x1022,
        /// <summary>
        /// A member that is a parent of customers in a customers type dimension.
        /// </summary>
        CustomerHousehold = 0x1023,
        /// <summary>
        /// A member that is a parent of a product in a products type dimension.
        /// </summary>
        Product = 0x1031,
        /// <summary>
        /// A member that is a parent of a product in a products type dimension.
        /// </summary>
        ProductGroup = 0x1032,
        /// <summary>
        /// A member that is a parent of a channel in a channel type dimension.
        /// </summary>
        Channel = 0x1061,
        /// <summary>
        /// A member that is a parent of a sales rep in a channel type dimension.
        /// </summary>
        Representative = 0x1062,
        /// <summary>
        /// A member that is a parent of a promotions in a promotions type dimension.
        /// </summary>
        Promotion = 0x1071,
        /// <summary>
        /// A member that is a continent type parent in a geography dimension type.
        /// </summary>
        GeoContinent = 0x2001,
        /// <summary>
        /// A region type member in a geography dimension type.
        /// </summary>
        GeoRegion = 0x2002,
        /// <summary>
        /// A country type member in a geography dimension type.
        /// </summary>
        GeoCountry = 0x2003,
        /// <summary>
        /// A state or province type member in a geography dimension type.
        /// </summary>
        GeoStateOrProvince = 0x2004,
        /// <summary>
        /// A counti-type member in a geography dimension type.
        /// </summary>
        GeoCounty = 0x2005,
        /// <summary>
        /// A city-type member in a geography dimension type.
        /// </summary>
        GeoCity = 0x2006,
        /// <summary>
        /// A postal code-type member in a geography dimension type.
        /// </summary>
        GeoPostalCode = 0x2007,
        /// <summary>
        /// A geo-spatial point-type member in a geography dimension type.
        /// </summary>
        GeoPoint = 0x2008,
        /// <summary>
        /// A member representing a currency source.
        /// </summary>
        CurrencySource = 0x1051,
        /// <summary>
        /// A member representing a currency destination.
        /// </summary>
        CurrencyDestination = 0x1052
    }
}
