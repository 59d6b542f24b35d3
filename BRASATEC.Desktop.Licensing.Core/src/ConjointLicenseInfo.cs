/*
 * Shared base for the ACA, ACBC and CVA license types: it exposes attribute and level limits
 * through GetSize. Subclasses supply both values, and the general limit is tied to the attribute
 * count.
 */
using System;
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    /// <summary>
    /// LicenseInfo generalization for Conjoint Products ACA, ACBC, and CVA.
    /// </summary>
    internal abstract class ConjointLicenseInfo : LicenseInfo
    {
        protected ConjointLicenseInfo(License license) : base(license)
        {
        }

        /// <summary>
        /// Computed on each read, so the general limit always equals the attribute limit the
        /// subclass chose.
        /// </summary>
        protected override int GeneralSize { get => AttributeSize; }

        protected abstract int AttributeSize { get; }

        protected abstract int LevelSize { get; }

        /// <summary>
        /// MaxRespondents has no case here, so requesting it from a conjoint license throws.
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
                    throw new ArgumentOutOfRangeException(nameof(licenseComponent), licenseComponent, null);
            }
        }
    }
}
