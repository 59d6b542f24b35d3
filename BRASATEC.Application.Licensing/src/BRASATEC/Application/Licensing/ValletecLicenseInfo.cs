using System;
using System.Globalization;
using System.Linq;

namespace BRASATEC.Application.Licensing
{
    /// <summary>
    /// This class holds the data from a product license
    /// </summary>
    public class ValletecLicenseInfo
    {
        /// <summary>
        /// Kept beside the formatted string because IsCurrent needs a comparable date, not the
        /// locale text.
        /// </summary>
        private readonly DateTime rawexpiration;

        /// <summary>
        /// Get the ID of the product to which the license applies.  '*' means it applies to all products
        /// </summary>
        public string ProductId { get; }

        /// <summary>
        /// Get the human-readable product description.  
        /// </summary>
        public string Product { get; }

        public string Size { get; }

        /// <summary>
        /// Get the date on which the license will expire
        /// </summary>
        public string Expiration { get; }

        /// <summary>
        /// Return true if the license is current.  (This is the only way to test this, since
        /// this class can be instantiated with licenses that have expired.)
        /// </summary>
        public bool IsCurrent => DateTime.Now < rawexpiration;

        public ValletecLicenseInfo(string productid, string product, string size, DateTime expiration, CultureInfo locale)
        {
            this.ProductId = productid;
            this.Product = product;
            this.Size = size;
            // Short date pattern for the given locale, e.g. 31/12/2025 in en-GB but 12/31/2025 in
            // en-US.
            this.Expiration = expiration.ToString("d", locale);
            this.rawexpiration = expiration;
        }
    }
}
