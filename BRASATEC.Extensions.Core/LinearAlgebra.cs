/*
 * Matrix-vector products for jagged and rectangular matrices, each returning one dot product per
 * row. The rectangular form checks its column count once before any work. The jagged form checks
 * each row's length against the vector as it reaches that row, so a ragged matrix throws at its
 * first mismatched row.
 */
using System;

namespace BRASATEC.Extensions.Core
{
    public static class LinearAlgebra
    {
        /// <summary>
        /// The matrix times the column vector: one value per row.
        /// </summary>
        public static double[] Multiply(this double[][] matrix, double[] vector)
        {
            var result = new double[matrix.Length];
            for (int i = 0; i < matrix.Length; i++)
            {
                // Jagged rows may differ in length, so each row is checked on its own.
                if (matrix[i].Length != vector.Length)
                    throw new ArgumentException("The matrix has " + matrix[i].Length + " columns but the vector has " + vector.Length + " elements.");

                double sum = 0;
                for (int j = 0; j < vector.Length; j++)
                    sum += matrix[i][j] * vector[j];
                // Example: rows [1,2] and [3,4] times [5,6] give 1*5+2*6 = 17 and 3*5+4*6 = 39.
                result[i] = sum;
            }

            return result;
        }

        public static double[] Multiply(this double[,] matrix, double[] vector)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            if (columns != vector.Length)
                throw new ArgumentException("The matrix has " + columns + " columns but the vector has " + vector.Length + " elements.");

            var result = new double[rows];
            for (int i = 0; i < rows; i++)
            {
                double sum = 0;
                for (int j = 0; j < columns; j++)
                    sum += matrix[i, j] * vector[j];
                result[i] = sum;
            }

            return result;
        }
    }
}
