/*
 * Sets the general interviewing data-field limit from the license Size, in tiers of 50, 100, 500,
 * 1000 and unlimited. Respondent limits come from the base class.
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    internal class GeneralInterviewingLicenseInfo : LicenseInfo
    {
        // Data Fields:
        private const int CiwSize50 = 50;
        private const int CiwSize100 = 100;
        private const int CiwSize500 = 500;
        private const int CiwSize1000 = 1000;
        private const int CiwSizeUnlimited = int.MaxValue;

        // Size in Settings: Maps to license size attributes so can validate.
        private const string LicenseSizeCiwSize100 = "100 Data Fields";
        private const string LicenseSizeCiwSize500 = "500 Data Fields";
        private const string LicenseSizeCiwSize1000 = "1000 Data Fields";
        private const string LicenseSizeCiwSizeUnlimited = "Unlimited";

        public GeneralInterviewingLicenseInfo(License license) : base(license)
        {
            // Only a missing license gets the 50-field limit; this check returns before the switch
            // reads Size.
            if (license == null)
            {
                GeneralSize = CiwSize50;
                return;
            }

            // A non-null license with an unmatched Size sets nothing, so GeneralSize stays 0,
            // which is below the 50 given to a null license.
            switch (license.Size)
            {
                case LicenseSizeCiwSize100:
                    GeneralSize = CiwSize100;
                    break;
                case LicenseSizeCiwSize500:
                case "Academic":
                    GeneralSize = CiwSize500;
                    break;
                case LicenseSizeCiwSize1000:
                    GeneralSize = CiwSize1000;
                    break;
                // Unlimited is stored as int.MaxValue, so no int field count can exceed it.
                // "Academic Research" shares this tier, and "Academic" shares the 500 tier.
                case LicenseSizeCiwSizeUnlimited:
                case "Academic Research":
                    GeneralSize = CiwSizeUnlimited;
                    break;
            }
        }
    }
}
