using System.Globalization;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// The culture the barcode code formats messages and parses digit strings with.
    /// </summary>
    internal static class CultureInfoHelper
    {
        /// <summary>
        /// The invariant culture, so barcode data reads the same on every machine.
        /// </summary>
        internal static CultureInfo CultureToUse
        {
            get { return CultureInfo.InvariantCulture; }
        }
    }
}
