using System.Security.Cryptography;
using System.Text;
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    /// <summary>
    /// This is the Windows Data Protection API implementation using <see cref="ProtectedData"/>.
    /// </summary>
    /// <seealso cref="BRASATEC.Desktop.Licensing.Abstractions.IProtectData" />
    public class DpApiDataProtector : IProtectData
    {
        /// <summary>
        /// SHA-256 hash of a fixed string, always 32 bytes. Changing the string makes all
        /// previously stored data unreadable.
        /// </summary>
        private readonly byte[] _entropy;

        /// <summary>
        /// Entropy is fixed for the process lifetime. Data protected by one instance unprotects
        /// with any other instance for the same Windows user.
        /// </summary>
        public DpApiDataProtector()
        {
            // It's simply a string salt used to make sure only this app can decrypt the data.
            // This is a GUID here to minimize risk of use of a simple / common entropy string.
            // "Yes", it's written right here, but this is good enough for the job at hand.
            var entropyString = "00000000-0000-0000-0000-000000000000";
            var entropyBytes = Encoding.UTF8.GetBytes(entropyString);

            using (var sha256Instance = SHA256.Create())
            {
                _entropy = sha256Instance.ComputeHash(entropyBytes);
            }
        }

        public byte[] Protect(byte[] plainData)
        {
            // CurrentUser scope means only the same Windows user account can decrypt the bytes.
            return ProtectedData.Protect(plainData, _entropy, DataProtectionScope.CurrentUser);
        }

        public byte[] Unprotect(byte[] protectedData)
        {
            return ProtectedData.Unprotect(protectedData, _entropy, DataProtectionScope.CurrentUser);
        }
    }
}
