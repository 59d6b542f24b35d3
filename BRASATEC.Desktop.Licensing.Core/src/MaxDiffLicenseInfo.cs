/*
 * Sets the MaxDiff item limit from a license's size string. A null license gets the demo limit of
 * 20. "30 Items" and the academic lab size give 30, while "500 Items" and the academic research
 * size give 2000. Any other size leaves whatever the base constructor set.
 */
using BRASATEC.Desktop.Licensing.Abstractions;

namespace BRASATEC.Desktop.Licensing.Core
{
    internal class MaxDiffLicenseInfo : LicenseInfo
    {
        private const int MaxDiffSizeDemo = 20;
        private const int MaxDiffSize30 = 30;
        private const int MaxDiffSize2000 = 2000;
        private const string LicenseSizeMaxDiffSize30Items = "30 Items";
        private const string LicenseSizeMaxDiffSize500Items = "500 Items";
        
        public MaxDiffLicenseInfo(License license):base(license)
        {
            if (license == null)
            {
                GeneralSize = MaxDiffSizeDemo;
                return;
            }

            switch (license.Size)
            {
                case LicenseSizeMaxDiffSize30Items:
                // The case labels reuse LicenseManager's constants, so academic MaxDiff limits
                // follow those exact size strings.
                case LicenseManager.AcademicLabSize:
                    GeneralSize = MaxDiffSize30;
                    break;
                // A "500 Items" license is mapped to the 2000 limit, not to 500.
                case LicenseSizeMaxDiffSize500Items:
                case LicenseManager.AcademicResearchSize:
                    GeneralSize = MaxDiffSize2000;
                    break;
            }
        }
    }
}
