using System.Collections.Generic;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Interleaved 2 of 5 symbol table (ISO/IEC 16390): 1 is a narrow element, 2 a wide one.
    /// </summary>
    internal static class Interleaved2Of5Algorithm
    {
        /// <summary>
        /// The five element widths of each digit; a digit pair interleaves the bars of the first
        /// with the spaces of the second.
        /// </summary>
        internal static readonly Dictionary<int, byte[]> I25Chars = new Dictionary<int, byte[]>
        {
            { 0, new byte[] { 1, 1, 2, 2, 1 } },
            { 1, new byte[] { 2, 1, 1, 1, 2 } },
            { 2, new byte[] { 1, 2, 1, 1, 2 } },
            { 3, new byte[] { 2, 2, 1, 1, 1 } },
            { 4, new byte[] { 1, 1, 2, 1, 2 } },
            { 5, new byte[] { 2, 1, 2, 1, 1 } },
            { 6, new byte[] { 1, 2, 2, 1, 1 } },
            { 7, new byte[] { 1, 1, 1, 2, 2 } },
            { 8, new byte[] { 2, 1, 1, 2, 1 } },
            { 9, new byte[] { 1, 2, 1, 2, 1 } },
        };

        /// <summary>
        /// Start pattern: narrow bar, narrow space, narrow bar, narrow space.
        /// </summary>
        internal static readonly byte[] StartPattern = new byte[] { 1, 1, 1, 1 };

        /// <summary>
        /// Stop pattern: wide bar, narrow space, narrow bar.
        /// </summary>
        internal static readonly byte[] StopPattern = new byte[] { 2, 1, 1 };
    }
}
