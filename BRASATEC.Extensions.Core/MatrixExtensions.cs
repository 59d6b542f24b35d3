using System.Linq;

namespace BRASATEC.Extensions.Core
{
    public static class MatrixExtensions
    {
        public static int RowCount<T>(this T[][] matrix)
        {
            return matrix.Length;
        }

        /// <summary>
        /// The length of the first row; 0 for a matrix without rows.
        /// </summary>
        public static int ColumnCount<T>(this T[][] matrix)
        {
            return matrix.Length == 0 || matrix[0] == null ? 0 : matrix[0].Length;
        }

        public static int RowCount<T>(this T[,] matrix)
        {
            return matrix.GetLength(0);
        }

        public static int ColumnCount<T>(this T[,] matrix)
        {
            return matrix.GetLength(1);
        }

        /// <summary>
        /// A jagged matrix of rows by columns with default elements.
        /// </summary>
        public static T[][] AllocateMatrix<T>(int rows, int columns)
        {
            var matrix = new T[rows][];
            for (int i = 0; i < rows; i++)
                matrix[i] = new T[columns];
            return matrix;
        }

        /// <summary>
        /// A jagged matrix of rows by columns, called on the matrix it will be filled from.
        /// </summary>
        public static T[][] AllocateMatrix<T>(this System.Array source, int rows, int columns)
        {
            return AllocateMatrix<T>(rows, columns);
        }

        /// <summary>
        /// A square jagged matrix.
        /// </summary>
        public static T[][] AllocateMatrix<T>(int size)
        {
            return AllocateMatrix<T>(size, size);
        }

        public static T[][] Transpose<T>(this T[][] matrix)
        {
            int rows = matrix.RowCount();
            int columns = matrix.ColumnCount();
            var result = AllocateMatrix<T>(columns, rows);
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < columns; j++)
                    result[j][i] = matrix[i][j];
            return result;
        }

        public static T[][] ToJaggedMatrix<T>(this T[,] matrix)
        {
            return Enumerable.Range(0, matrix.GetLength(0))
                .Select(i => Enumerable.Range(0, matrix.GetLength(1)).Select(j => matrix[i, j]).ToArray())
                .ToArray();
        }
    }
}
