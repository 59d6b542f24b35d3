using System;
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    /// <summary>
    /// Base size mapping. A null or expired license gets the demo limits, and subclasses override
    /// sizes per product tier.
    /// </summary>
    internal class LicenseInfo
    {
        public LicenseInfo(License license)
        {
            // This base is created even when user accesses a product without active license
            // For this reason some logic is required to address cases where license is null

            // General (Attributes or Analyses) & max respondents setup
            License = license;

            // A current license means unlimited respondents and an expired or absent one means 50.
            // An Academic license is then capped at 250 whether or not it has expired.
            if (License?.IsCurrent() == true)
            {
                MaxRespondents = int.MaxValue;
            }
            else
            {
                MaxRespondents = 50;
            }

            if (license?.Size == "Academic")
            {
                MaxRespondents = 250;
            }
        }

        public License License { get; }

        protected virtual int GeneralSize { get; set; }

        protected virtual int MaxRespondents { get; set; }

        /// <summary>
        /// Asking for Attribute or Level here throws. Only the subclasses that expose those sizes
        /// support them.
        /// </summary>
        public virtual int GetSize(LicenseComponent licenseComponent = LicenseComponent.General)
        {
            switch (licenseComponent)
            {
                case LicenseComponent.General:
                    return GeneralSize;
                case LicenseComponent.MaxRespondents:
                    return MaxRespondents;
                default:
                    throw new ArgumentOutOfRangeException(nameof(licenseComponent), licenseComponent, null);
            }
        }
    }
}
