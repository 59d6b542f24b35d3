using System.ComponentModel;

namespace BRASATEC.Desktop.Licensing.Abstractions
{
    /// <summary>
    /// In order of preference when the current mode is no longer available.
    /// </summary>
    public enum LicensingMode
    {
        Demonstration,
        Commercial,
        Academic,
        AcademicResearch
    }

    /// <summary>
    /// The products; each description is the product ID the licence server uses.
    /// </summary>
    public enum ProductCode
    {
        [Description("ACA")]
        Aca,
        [Description("ACBC")]
        Acbc,
        [Description("CBC")]
        Cbc,
        [Description("CBCHB")]
        CbcHb,
        [Description("CVA")]
        Cva,
        [Description("CVAHB")]
        CvaHb,
        [Description("MAXDIFF")]
        MaxDiff,
        [Description("CIW")]
        GenInterview,
        [Description("SIMS")]
        MarketSimulator,
        [Description("PFSIMS")]
        PurchaseFunnelSim
    }

    /// <summary>
    /// What a licence size limits.
    /// </summary>
    public enum LicenseComponent
    {
        General,
        Attribute,
        Level,
        MaxRespondents
    }

    /// <summary>
    /// The body of a licence request.
    /// </summary>
    public class LicenseRequest
    {
        public string ProductName { get; set; }

        public string DeviceId { get; set; }
    }
}
