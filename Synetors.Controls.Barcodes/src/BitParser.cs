namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Helpers for bits written as strings of '0' and '1'.
    /// </summary>
    internal static class BitParser
    {
        /// <summary>
        /// Counts the positions at which two bit strings of equal length differ.
        /// </summary>
        internal static int GetBitsDifference(string first, string second)
        {
            int difference = 0;
            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    difference++;
                }
            }

            return difference;
        }
    }
}
