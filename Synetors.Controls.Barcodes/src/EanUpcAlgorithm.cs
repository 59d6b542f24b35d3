using System.Collections.Generic;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// EAN/UPC symbol tables (ISO/IEC 15420). Widths are in modules and list the elements of a
    /// character from its left edge.
    /// </summary>
    internal static class EanUpcAlgorithm
    {
        /// <summary>
        /// Widths of each digit in number set A (space, bar, space, bar). Set C, the right half,
        /// has the same widths starting with a bar; set B is set A reversed.
        /// </summary>
        internal static readonly Dictionary<char, byte[]> UpcChars = new Dictionary<char, byte[]>
        {
            { '0', new byte[] { 3, 2, 1, 1 } },
            { '1', new byte[] { 2, 2, 2, 1 } },
            { '2', new byte[] { 2, 1, 2, 2 } },
            { '3', new byte[] { 1, 4, 1, 1 } },
            { '4', new byte[] { 1, 1, 3, 2 } },
            { '5', new byte[] { 1, 2, 3, 1 } },
            { '6', new byte[] { 1, 1, 1, 4 } },
            { '7', new byte[] { 1, 3, 1, 2 } },
            { '8', new byte[] { 1, 2, 1, 3 } },
            { '9', new byte[] { 3, 1, 1, 2 } },
        };

        /// <summary>
        /// Normal guard pattern at both ends (bar, space, bar).
        /// </summary>
        internal static readonly byte[] FinderPattern = new byte[] { 1, 1, 1 };

        /// <summary>
        /// Centre guard pattern (space, bar, space, bar, space).
        /// </summary>
        internal static readonly byte[] MiddlePattern = new byte[] { 1, 1, 1, 1, 1 };

        /// <summary>
        /// Special guard pattern that ends a UPC-E symbol (space, bar, space, bar, space, bar).
        /// </summary>
        internal static readonly byte[] UpcEStopPattern = new byte[] { 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Number sets of the six left-half digits of an EAN-13 symbol (0 for A, 1 for B), by the
        /// leading digit they encode.
        /// </summary>
        internal static readonly Dictionary<char, byte[]> Parity13 = new Dictionary<char, byte[]>
        {
            { '0', new byte[] { 0, 0, 0, 0, 0, 0 } },
            { '1', new byte[] { 0, 0, 1, 0, 1, 1 } },
            { '2', new byte[] { 0, 0, 1, 1, 0, 1 } },
            { '3', new byte[] { 0, 0, 1, 1, 1, 0 } },
            { '4', new byte[] { 0, 1, 0, 0, 1, 1 } },
            { '5', new byte[] { 0, 1, 1, 0, 0, 1 } },
            { '6', new byte[] { 0, 1, 1, 1, 0, 0 } },
            { '7', new byte[] { 0, 1, 0, 1, 0, 1 } },
            { '8', new byte[] { 0, 1, 0, 1, 1, 0 } },
            { '9', new byte[] { 0, 1, 1, 0, 1, 0 } },
        };
    }
}
