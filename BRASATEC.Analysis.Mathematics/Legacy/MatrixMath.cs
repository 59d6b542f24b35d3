/*
 * Dense linear algebra on jagged double[][] matrices stored row by row. Each routine returns new
 * arrays: Inverse and Determinant work on row copies, and the others write fresh results, so
 * inputs are never changed. Shapes are not checked; sizes come from the first row or from array
 * lengths. The covariance draw uses Inverse and Cholesky, and its Cholesky factor feeds the
 * normal-vector draws.
 */
using System;

namespace BRASATEC
{
    /// <summary>
    /// Dense matrix operations on jagged arrays (row by row) for the estimators.
    /// </summary>
    public static class MatrixMath
    {
        /// <summary>
        /// The matrix times a column vector.
        /// </summary>
        public static double[] Multiply(double[][] matrix, double[] vector)
        {
            // One entry per matrix row; only the first vector.Length columns of each row are read.
            var result = new double[matrix.Length];
            for (int i = 0; i < matrix.Length; i++)
            {
                double sum = 0;
                for (int j = 0; j < vector.Length; j++)
                    sum += matrix[i][j] * vector[j];
                result[i] = sum;
            }

            return result;
        }

        /// <summary>
        /// A row vector times the matrix.
        /// </summary>
        public static double[] Multiply(double[] vector, double[][] matrix)
        {
            // The column count comes from the first row, and an empty matrix gives an empty
            // result.
            int columns = matrix.Length == 0 ? 0 : matrix[0].Length;
            var result = new double[columns];
            for (int i = 0; i < vector.Length; i++)
                for (int j = 0; j < columns; j++)
                    result[j] += vector[i] * matrix[i][j];
            return result;
        }

        public static double[][] Multiply(double[][] a, double[][] b)
        {
            // The i-k-j order adds row k of b, scaled by a[i][k], into result row i. Each row of a
            // must have at least b.Length entries.
            int inner = b.Length, columns = inner == 0 ? 0 : b[0].Length;
            var result = new double[a.Length][];
            for (int i = 0; i < a.Length; i++)
            {
                result[i] = new double[columns];
                for (int k = 0; k < inner; k++)
                    for (int j = 0; j < columns; j++)
                        result[i][j] += a[i][k] * b[k][j];
            }

            return result;
        }

        /// <summary>
        /// The inverse by Gauss-Jordan elimination with partial pivoting. A singular matrix
        /// throws.
        /// </summary>
        public static double[][] Inverse(double[][] matrix)
        {
            int n = matrix.Length;
            // Every row operation on the copy is repeated on the identity. When the copy becomes
            // the identity, the second matrix is the inverse; for example, [[2,0],[0,4]] gives
            // [[0.5,0],[0,0.25]].
            var a = Copy(matrix);
            var inverse = Identity(n);

            for (int column = 0; column < n; column++)
            {
                // Picks the largest absolute entry in the column, from the current row down, as
                // the pivot.
                int pivot = column;
                for (int row = column + 1; row < n; row++)
                    if (Math.Abs(a[row][column]) > Math.Abs(a[pivot][column]))
                        pivot = row;

                // Only an exact zero pivot throws; any nonzero pivot, however small, is divided
                // by.
                if (a[pivot][column] == 0)
                    throw new ArithmeticException("The matrix is singular and has no inverse.");

                // Both matrices swap the same rows, so they stay paired.
                Swap(a, pivot, column);
                Swap(inverse, pivot, column);

                double scale = a[column][column];
                for (int j = 0; j < n; j++)
                {
                    a[column][j] /= scale;
                    inverse[column][j] /= scale;
                }

                // Clears the column in every other row, both above and below the pivot, so no back
                // substitution is needed.
                for (int row = 0; row < n; row++)
                {
                    if (row == column || a[row][column] == 0)
                        continue;

                    double factor = a[row][column];
                    for (int j = 0; j < n; j++)
                    {
                        a[row][j] -= factor * a[column][j];
                        inverse[row][j] -= factor * inverse[column][j];
                    }
                }
            }

            return inverse;
        }

        /// <summary>
        /// The determinant by LU elimination with partial pivoting.
        /// </summary>
        public static double Determinant(double[][] matrix)
        {
            int n = matrix.Length;
            var a = Copy(matrix);
            double determinant = 1;

            for (int column = 0; column < n; column++)
            {
                int pivot = column;
                for (int row = column + 1; row < n; row++)
                    if (Math.Abs(a[row][column]) > Math.Abs(a[pivot][column]))
                        pivot = row;

                // An all-zero column from this row down means the matrix is singular, so the
                // method returns 0 instead of throwing.
                if (a[pivot][column] == 0)
                    return 0;

                if (pivot != column)
                {
                    Swap(a, pivot, column);
                    // Each row swap flips the sign.
                    determinant = -determinant;
                }

                // The determinant is the product of the pivots times the swap sign. For example,
                // [[0,2],[3,1]] swaps (sign −1), takes pivot 3, then pivot 2, giving −6, which
                // equals 0·1 − 2·3.
                determinant *= a[column][column];
                // Only rows below the pivot are cleared, and only from this column on, since the
                // earlier columns are already zero.
                for (int row = column + 1; row < n; row++)
                {
                    double factor = a[row][column] / a[column][column];
                    for (int j = column; j < n; j++)
                        a[row][j] -= factor * a[column][j];
                }
            }

            return determinant;
        }

        /// <summary>
        /// The lower-triangular L with L·Lᵀ equal to the symmetric positive-definite matrix. A
        /// matrix that is not positive definite throws.
        /// </summary>
        public static double[][] Cholesky(double[][] matrix)
        {
            int n = matrix.Length;
            var lower = new double[n][];
            for (int i = 0; i < n; i++)
            {
                lower[i] = new double[n];
                for (int j = 0; j <= i; j++)
                {
                    // Reads only the lower triangle (j ≤ i), so the upper triangle of the input is
                    // ignored.
                    double sum = matrix[i][j];
                    for (int k = 0; k < j; k++)
                        sum -= lower[i][k] * lower[j][k];

                    if (i == j)
                    {
                        // A non-positive diagonal remainder, including an exact zero, throws. For
                        // example, [[4,2],[2,3]] gives L00 = 2, L10 = 1 and L11 = √2.
                        if (sum <= 0)
                            throw new ArithmeticException("The matrix is not positive definite.");
                        lower[i][i] = Math.Sqrt(sum);
                    }
                    else
                    {
                        // lower[j][j] is already filled, because j < i and the rows are computed
                        // in order.
                        lower[i][j] = sum / lower[j][j];
                    }
                }
            }

            return lower;
        }

        /// <summary>
        /// The Kronecker product: block (i, j) is a[i][j] times b.
        /// </summary>
        public static double[][] Kronecker(double[][] a, double[][] b)
        {
            // Sizes come from the first rows, and the result is (ar·br) × (ac·bc). For example,
            // for two 2×2 matrices, entry (3,1) is a[1][0]·b[1][1].
            int ar = a.Length, ac = ar == 0 ? 0 : a[0].Length;
            int br = b.Length, bc = br == 0 ? 0 : b[0].Length;
            var result = new double[ar * br][];
            for (int i = 0; i < ar * br; i++)
            {
                result[i] = new double[ac * bc];
                for (int j = 0; j < ac * bc; j++)
                    result[i][j] = a[i / br][j / bc] * b[i % br][j % bc];
            }

            return result;
        }

        /// <summary>
        /// The Kronecker product of two vectors: a[0]·b, then a[1]·b, ...
        /// </summary>
        public static double[] Kronecker(double[] a, double[] b)
        {
            // Element (i, j) goes to index i·b.Length + j, so each block of b.Length entries is
            // a[i] times b.
            var result = new double[a.Length * b.Length];
            for (int i = 0; i < a.Length; i++)
                for (int j = 0; j < b.Length; j++)
                    result[i * b.Length + j] = a[i] * b[j];
            return result;
        }

        /// <summary>
        /// Clones every row, so Inverse and Determinant can change and swap rows without altering
        /// the caller's matrix.
        /// </summary>
        private static double[][] Copy(double[][] matrix)
        {
            var copy = new double[matrix.Length][];
            for (int i = 0; i < matrix.Length; i++)
                copy[i] = (double[])matrix[i].Clone();
            return copy;
        }

        private static double[][] Identity(int n)
        {
            var identity = new double[n][];
            for (int i = 0; i < n; i++)
            {
                identity[i] = new double[n];
                identity[i][i] = 1;
            }

            return identity;
        }

        /// <summary>
        /// Swaps row references, not their contents, so a swap costs the same at any size.
        /// </summary>
        private static void Swap(double[][] matrix, int i, int j)
        {
            var row = matrix[i];
            matrix[i] = matrix[j];
            matrix[j] = row;
        }
    }
}
