/*
 * Sets three CBC limits from the license Size: a general limit, an attribute count and a level
 * count, all read back through GetSize. Attribute and level defaults come from the property
 * initializers (3 and 15), and the constructor overrides them per tier. GeneralSize has no
 * initializer here, so only the constructor sets it.
 */
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    internal class CbcLicenseInfo : LicenseInfo
    {
        // Choice-Based Conjoint Attributes:
        private const int CbcSizeAttributesDemo = 3;
        private const int CbcSizeAttributes10 = 10;
        private const int CbcSizeAttributesAdm = 250;

        // Choice-Based Conjoint Levels:
        private const int CbcSizeLevels = 15;
        private const int CbcSizeLevelsAdm = 250;

        // Size in Settings: Maps to license size attributes and/or respondents so can validate.
        private const string LicenseSizeCbcSize10Attributes = "10 Attributes";
        private const string LicenseSizeCbcSize250AttributeAdm = "250 Attributes / ADM";

        public CbcLicenseInfo(License license) : base(license)
        {
            // A null license sets only the general limit to 3 and returns, leaving attributes at 3
            // and levels at 15.
            if (license == null)
            {
                GeneralSize = CbcSizeAttributesDemo;
                return;
            }

            // A non-null license whose Size matches no case leaves GeneralSize at 0, while
            // attributes and levels keep 3 and 15.
            switch (license.Size)
            {
                case LicenseSizeCbcSize10Attributes:
                    GeneralSize = CbcSizeAttributes10;
                    AttributeSize = CbcSizeAttributes10;
                    LevelSize = CbcSizeLevels;
                    break;
                // This tier mixes values: its general limit is 250 like the ADM size, but
                // attributes and levels stay at 10 and 15.
                case "Academic":
                    GeneralSize = CbcSizeAttributesAdm;
                    AttributeSize = CbcSizeAttributes10;
                    LevelSize = CbcSizeLevels;
                    break;
                case LicenseSizeCbcSize250AttributeAdm:
                case "Academic Research":
                    GeneralSize = CbcSizeAttributesAdm;
                    AttributeSize = CbcSizeAttributesAdm;
                    LevelSize = CbcSizeLevelsAdm;
                    break;
            }
        }

        /// <summary>
        /// Declared here rather than overridden, because LicenseInfo has no attribute or level
        /// limits; being get-only, they can be set only by the initializers and this constructor.
        /// </summary>
        protected int AttributeSize { get; } = CbcSizeAttributesDemo;
        protected int LevelSize { get; } = CbcSizeLevels;

        /// <summary>
        /// MaxRespondents has no case here, so asking this product for it throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override int GetSize(LicenseComponent licenseComponent)
        {
            switch (licenseComponent)
            {
                case LicenseComponent.General:
                    return GeneralSize;
                case LicenseComponent.Attribute:
                    return AttributeSize;
                case LicenseComponent.Level:
                    return LevelSize;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(licenseComponent), licenseComponent, null);
            }
        }
    }
}
