using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BRASATEC.Desktop.Application.Telemetry
{
    /// <summary>
    /// Static class for computing MD5 Hashes
    /// </summary>
    static class MD5Hash
    {
        /// <summary>
        /// Returns a hexadecimal string of the computed MD5 Hash
        /// </summary>
        public static string ComputeHash(params string[] values)
        {
            // Values are joined with "|" before hashing, so ("a", "b") and ("ab") give different
            // input.
            var inputBytes = Encoding.UTF8.GetBytes(String.Join("|", values));
            // "X1" writes each byte without padding, so hash strings vary in length and differ
            // from plain hex.
            using (HashAlgorithm hash = MD5.Create())
                return hash.ComputeHash(inputBytes)
                    .Select(b => b.ToString("X1"))
                    .Aggregate((x, y) => x + y);
        }
    }
}
