using System;

namespace PrideNex.Desktop.Models
{
    /// <summary>
    /// A product licence as the licence server hands it out (and as it is cached on disk or kept,
    /// as XML, in a client package).
    /// </summary>
    public class License
    {
        /// <summary>
        /// The product the licence applies to, e.g. "SIMS".
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// The human-readable product name.
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// The licence size, e.g. "Standard", "Academic".
        /// </summary>
        public string Size { get; set; }

        public DateTime Expiration { get; set; }

        /// <summary>
        /// A licence is genuine only when the licence server's signature on it checks out against
        /// the server's public key. That key is not part of this code and none is made here, so
        /// no licence verifies: the products stay in their demonstration limits.
        /// </summary>
        public LicenseVerification Verify()
        {
            return new LicenseVerification(false, "The licence server's key is not available, so the licence cannot be verified.");
        }
    }

    public class LicenseVerification
    {
        public LicenseVerification(bool isValid, string message)
        {
            IsValid = isValid;
            Message = message;
        }

        public bool IsValid { get; }

        public string Message { get; }
    }

    /// <summary>
    /// The licence server's answer to a licence request.
    /// </summary>
    public class GetLicensesModel
    {
        public License[] Licenses { get; set; } = new License[0];

        /// <summary>
        /// True when the server answered from its own cache rather than from the licence records.
        /// </summary>
        public bool LicensesCameFromCache { get; set; }
    }
}
