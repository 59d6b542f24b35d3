/*
 * Sets the CVA/HB general limit from the license Size: 10 for "Academic", and 30 for "Full" or
 * "Academic Research".
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    internal class CvaHbLicenseInfo : LicenseInfo
    {
        // CVA/HB
        private const int CvaHbSizeLab = 10;
        private const int CvaHbSize = 30;

        // Size in Settings: Maps to license size attributes so can validate.
        private const string LicenseSizeFull = "Full";

        public CvaHbLicenseInfo(License license) : base(license)
        {
            // No default is set, so a null license or an unmatched Size leaves GeneralSize at 0.
            switch (license?.Size)
            {
                case "Academic":
                    GeneralSize = CvaHbSizeLab;
                    break;
                case LicenseSizeFull:
                case "Academic Research":
                    GeneralSize = CvaHbSize;
                    break;
            }
        }
    }
}
