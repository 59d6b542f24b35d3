using System.ComponentModel;

namespace BRASATEC.Analysis.Mathematics
{
    /// <summary>
    /// The two-sided confidence level of an interval. The analysis code names the members by
    /// value (P0_95), the ribbon tool (014) by word (NinetyFive).
    /// </summary>
    public enum ConfidenceIntervalPercentage
    {
        [Description("90%")]
        P0_90,
        Ninety = P0_90,

        [Description("95%")]
        P0_95,
        NinetyFive = P0_95,

        [Description("99%")]
        P0_99,
        NinetyNine = P0_99
    }
}
