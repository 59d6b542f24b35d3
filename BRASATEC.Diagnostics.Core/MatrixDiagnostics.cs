using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BRASATEC.Diagnostics.Core
{
    /// <summary>
    /// Text of vectors for trace output (written from its callers in the simulation engine).
    /// </summary>
    public static class MatrixDiagnostics
    {
        /// <summary>
        /// The elements in the invariant culture, separated by commas.
        /// </summary>
        public static string FormatString<T>(IEnumerable<T> values)
        {
            return values == null ? string.Empty : string.Join(",", values.Select(v => string.Format(CultureInfo.InvariantCulture, "{0}", v)));
        }
    }
}
