using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Mathematics.Core
{
    /// <summary>
    /// Density is the count of non-zero entries divided by all entries, so a 2x3 matrix with three
    /// non-zeros gives 0.5.
    /// </summary>
    public static class DensityExtensions
    {
        /// <summary>
        /// Calculates the density of a given matrix, which is the ratio of the non-zero entries
        /// within the matrix to all the entries.
        /// </summary>
        /// <param name="matrix">The matrix to compute the density for.</param>
        /// <returns>The density of non-zero entries within the given matrix.</returns>
        public static double ComputeDensity(this double[][] matrix)
        {
            // Every row is read up to the same column count, so a jagged matrix with a shorter row
            // throws out of range.
            var rowCount = matrix.RowCount();
            var columnCount = matrix.ColumnCount();
            double nonzeroEntries = 0;
            for (int row = 0; row < rowCount; row++)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    // Check if the entry is non-zero.
                    if (matrix[row][column] != 0)
                    {
                        nonzeroEntries++;
                    }
                }
            }

            // An empty matrix makes this 0/0, which yields NaN rather than throwing, because the
            // division is done in double.
            return nonzeroEntries / (rowCount * columnCount);
        }

        /// <summary>
        /// Calculate the density of a vector, which is the ratio of non-zero entries within the
        /// vector to all the entries.
        /// </summary>
        /// <param name="vector">The vector to compute the density for.</param>
        /// <returns>The density of the non-zero entries within the vector.</returns>
        public static double ComputeDensity(this double[] vector)
        {
            double nonzeroEntries = 0;
            for (int i = 0; i < vector.Length; i++)
            {
                // Check if element is non-zero
                if (vector[i] != 0)
                {
                    nonzeroEntries++;
                }
            }

            // An empty vector gives 0/0 and therefore NaN.
            return nonzeroEntries / vector.Length;
        }
    }
}
