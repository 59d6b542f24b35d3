/*
 * Sets ACA limits from the license Size: the attribute count comes from the constructor's switch,
 * while levels stay fixed at 15. Property initializers run before the base constructor and this
 * constructor body, so a null or unmatched license keeps the 5-attribute default.
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    internal class AcaLicenseInfo : ConjointLicenseInfo
    {
        // ACA Attributes:
        private const int AcaSizeAttributes10 = 10;
        private const int AcaSizeAttributes30 = 30;
        private const int AcaSizeAttributesDemo = 5;

        // ACA Levels:
        private const int AcaSizeLevels = 15;

        // Size in Settings: Maps to license size attributes so can validate.
        private const string LicenseSizeAcaSize10Attributes = "10 Attributes";
        private const string LicenseSizeAcaSize30Attributes = "30 Attributes";

        public AcaLicenseInfo(License license) : base(license)
        {
            // "Academic" shares the 10-attribute case and "Academic Research" the 30-attribute
            // case. Through ConjointLicenseInfo, the general limit then equals that attribute
            // count.
            switch (license?.Size)
            {
                case LicenseSizeAcaSize10Attributes:
                case "Academic":
                    AttributeSize = AcaSizeAttributes10;
                    break;
                case LicenseSizeAcaSize30Attributes:
                case "Academic Research":
                    AttributeSize = AcaSizeAttributes30;
                    break;
            }
        }

        protected override int AttributeSize { get; } = AcaSizeAttributesDemo;
        protected override int LevelSize { get; } = AcaSizeLevels;
    }
}
