/*
 * Sets CVA attribute limits from the license Size. Levels stay fixed at 15, and the general limit
 * follows the attribute count through ConjointLicenseInfo.
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    internal class CvaLicenseInfo : ConjointLicenseInfo
    {
        // Conjoint Value Analysis
        private const int CvaSizeAttributesDemo = 3;
        private const int CvaSizeAttributesLab = 10;
        private const int CvaSizeAttributes = 30;

        // Conjoint Value Analysis Levels
        private const int CvaSizeLevels = 15;

        // Size in Settings: Maps to license size attributes so can validate.
        private const string LicenseSizeFull = "Full";

        public CvaLicenseInfo(License license) : base(license)
        {
            // Starting from the initializer default of 3 attributes, "Academic" raises it to 10
            // and "Full" or "Academic Research" to 30; a null license or any other Size keeps 3.
            switch (license?.Size)
            {
                case "Academic":
                    AttributeSize = CvaSizeAttributesLab;
                    break;
                case LicenseSizeFull:
                case "Academic Research":
                    AttributeSize = CvaSizeAttributes;
                    break;
            }
        }

        protected override int AttributeSize { get; } = CvaSizeAttributesDemo;
        protected override int LevelSize { get; } = CvaSizeLevels;
    }
}
