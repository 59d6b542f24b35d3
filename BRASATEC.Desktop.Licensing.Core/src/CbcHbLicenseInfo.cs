/*
 * Limits CBC/HB use by respondent count, with a 5-respondent fallback for a license that is null
 * or expired.
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    internal class CbcHbLicenseInfo : LicenseInfo
    {
        // CBC/HB Respondents:
        private const int MaxDemoRespondents = 5;

        public CbcHbLicenseInfo(License license) : base(license)
        {
            // General (Attributes or Analyses) & max respondents setup
            MaxRespondents = license?.IsCurrent() == true ? int.MaxValue : MaxDemoRespondents;

            // Checked after the expiry test, so an academic license is capped at 250 whether it is
            // current or expired.
            if (license?.Size == "Academic")
            {
                MaxRespondents = 250;
            }
        }

        /// <summary>
        /// GeneralSize is never assigned for this product, so the General query returns 0.
        /// </summary>
        public override int GetSize(LicenseComponent licenseComponent)
        {
            switch (licenseComponent)
            {
                case LicenseComponent.General:
                    return GeneralSize;
                case LicenseComponent.MaxRespondents:
                    return MaxRespondents;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(licenseComponent), licenseComponent, null);
            }
        }
    }
}
