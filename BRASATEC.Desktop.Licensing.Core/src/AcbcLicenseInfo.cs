/*
 * Sets ACBC attribute and level limits from the license Size, starting from a demo pair of 10
 * attributes and 15 levels set by the property initializers. ConjointLicenseInfo reports
 * GeneralSize as AttributeSize, so the general limit follows the attribute count chosen here.
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    /// <summary>
    /// License info for ACBC.
    /// </summary>
    internal class AcbcLicenseInfo : ConjointLicenseInfo
    {
        // ACBC Attributes:
        private const int AcbcSizeAttributesDemo = 10;
        private const int AcbcSizeAttributesLab = 12;
        private const int AcbcSizeAttributes = 100;

        // ACBC Levels:
        private const int AcbcSizeLevelsDemo = 15;
        private const int AcbcSizeLevelsLab = 30;
        private const int AcbcSizeLevels = 250;

        // Size in Settings: Maps to license size such that work can be validated.
        private const string LicenseSizeFull = "Full";

        public AcbcLicenseInfo(License license) : base(license)
        {
            // Both values change together: "Academic" gives 12 and 30, "Full" or "Academic
            // Research" gives 100 and 250, and null or any other Size keeps 10 and 15.
            switch (license?.Size)
            {
                case "Academic":
                    AttributeSize = AcbcSizeAttributesLab;
                    LevelSize = AcbcSizeLevelsLab;
                    break;
                case LicenseSizeFull:
                case "Academic Research":
                    AttributeSize = AcbcSizeAttributes;
                    LevelSize = AcbcSizeLevels;
                    break;
            }
        }

        protected override int AttributeSize { get; } = AcbcSizeAttributesDemo;
        protected override int LevelSize { get; } = AcbcSizeLevelsDemo;
    }
}
