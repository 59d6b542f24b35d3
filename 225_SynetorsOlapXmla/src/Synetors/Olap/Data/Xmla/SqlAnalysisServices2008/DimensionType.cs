namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Defines the dimension type values that a dimension can have.
    /// </summary>
    public enum DimensionType
    {
        // Summary:
        //     A value of zero denotes that a custom dimension type was used to create the
        //     dimension.
        Unknown = 0,
        //
        // Summary:
        //     A value of 1 denotes that the dimension is populated with time data.
        Time = 1,
        //
        // Summary:
        //     A value of 2 denotes that the dimension contains a measures hierarchy.
        Measure = 2,
        //
        // Summary:
        //     A value of 3 denotes that the dimension is neither a time nor a measure dimension.
        //     All dimensions, other than multidimensional online analytical processing
        //     (MOLAP) measure dimensions, have the dimension type value of 3.
        Other = 3,
        //
        // Summary:
        //     A value of 5 denotes that the dimension is populated with quantitative data.
        Quantitative = 5,
        //
        // Summary:
        //     A value of 6 denotes that the dimension is populated with accounting data.
        Accounts = 6,
        //
        // Summary:
        //     A value of 7 denotes that the dimension is populated with customer data.
        Customers = 7,
        //
        // Summary:
        //     A value of 8 denotes that the dimension is populated with product data.
        Products = 8,
        //
        // Summary:
        //     A value of 9 denotes that the dimension is populated with scenario data.
        Scenario = 9,
        //
        // Summary:
        //     A value of 10 denotes that the dimension is populated with utility data.
        Utility = 10,
        //
        // Summary:
        //     A value of 11 denotes that the dimension is populated with currency data.
        Currency = 11,
        //
        // Summary:
        //     A value of 12 denotes that the dimension is populated with rates data.
        Rates = 12,
        //
        // Summary:
        //     A value of 13 denotes that the dimension is populated with channel data.
        Channel = 13,
        //
        // Summary:
        //     A value of 14 denotes that the dimension is populated with promotion data.
        Promotion = 14,
        //
        // Summary:
        //     A value of 15 denotes that the dimension is populated with organization data.
        Organization = 15,
        //
        // Summary:
        //     A value of 16 denotes that the dimension is populated with bill of materials
        //     data.
        BillOfMaterials = 16,
        //
        // Summary:
        //     A value of 17 denotes that the dimension is populated with geographical data.
        Geography = 17,
    }
}
namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008 {
    /// <summary>
    /// Several values combine bit flags: every time level includes the Time flag 4. For example,
    /// TimeYears 20 is 16 plus 4, and TimeMonths 132 is 128 plus 4.
    /// </summary>
    public enum LevelType {
        Account = 4116,
        All = 1,
        BillOfMaterialsResource = 4114,
        Calculated = 2,
        Channel = 4193,
        Company = 4162,
        CurrencyDestination = 4178,
        CurrencySource = 4177,
        Customer = 4129,
        CustomerGroup = 4130,
        CustomerHousehold = 4131,
        GeoCity = 8198,
        GeoContinent = 8193,
        GeoCountry = 8195,
        GeoCounty = 8197,
        GeoPoint = 8200,
        GeoPostalCode = 8199,
        GeoRegion = 8194,
        GeoStateOrProvince = 8196,
        OrgUnit = 4113,
        Person = 4161,
        Product = 4145,
        ProductGroup = 4146,
        Promotion = 4209,
        Quantitative = 4115,
        Regular = 0,
        Representative = 4194,
        ReservedForFutureUse = 8,
        Scenario = 4117,
        Time = 4,
        TimeDays = 516,
        TimeHalfYears = 36,
        TimeHours = 772,
        TimeMinutes = 1028,
        TimeMonths = 132,
        TimeQuarters = 68,
        TimeSeconds = 2052,
        TimeUndefined = 4100,
        TimeWeeks = 260,
        TimeYears = 20,
        Utility = 4118,
    }
}
