/*
 * Maps the Choice Simulator license Size to a general analysis tier from 1 to 4, and leaves
 * respondent limits to the base class.
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    internal class ChoiceSimulatorLicenseInfo : LicenseInfo
    {
        // Size in Settings: Maps to license size attributes so can validate.
        private const string LicenseSizeStandard = "Standard";
        private const string LicenseSizeAdvanced = "Advanced";

        public ChoiceSimulatorLicenseInfo(License license) : base(license)
        {
            // General Analyses
            switch (license?.Size)
            {
                // Standard is 1, Academic 2, Academic Research 3 and Advanced 4. A null license or
                // an unmatched Size leaves GeneralSize at its default of 0.
                case LicenseSizeStandard:
                    GeneralSize = 1;
                    break;
                case "Academic":
                    GeneralSize = 2;
                    break;
                case "Academic Research":
                    GeneralSize = 3;
                    break;
                case LicenseSizeAdvanced:
                    GeneralSize = 4;
                    break;
            }
        }
    }
}
