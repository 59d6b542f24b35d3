/*
 * Holds a matrix as a dictionary from (row, column) to float, with the constructor and indexer
 * storing only non-zero values. Reads go through the indexer as double, and a cell with no key
 * reads as 0. ToDense and Clone rebuild a full array or an independent copy from the dictionary,
 * and RowCount and ColumnCount are kept only as sizes for those rebuilds.
 */
using System;
using System.Collections.Generic;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Mathematics.Core
{
    public class SparseFloatMatrix
    {
        private readonly Dictionary<ValueTuple<int, int>, float> _values = new Dictionary<(int, int), float>();

        public SparseFloatMatrix()
        {
        }

        public SparseFloatMatrix(int rows, int columns)
        {
            RowCount = rows;
            ColumnCount = columns;
        }

        /// <summary>
        /// Each row is read up to ColumnCount entries, so a row shorter than that throws while
        /// indexing.
        /// </summary>
        public SparseFloatMatrix(double[][] dense)
        {
            this.RowCount = dense.RowCount();
            this.ColumnCount = dense.ColumnCount();

            for (int r = 0; r < RowCount; r++)
            {
                for (int c = 0; c < ColumnCount; c++)
                {
                    if (dense[r][c] != 0)
                    {
                        // The value is narrowed to float, so 0.1 reads back as about
                        // 0.10000000149.
                        this._values[(r, c)] = Convert.ToSingle(dense[r][c]);
                    }
                }
            }
        }

        public int RowCount { get; set; }

        public int ColumnCount { get; set; }

        public IDictionary<ValueTuple<int, int>, float> Values => this._values;

        public double this[int x, int y]
        {
            get
            {
                if (_values.TryGetValue((x, y), out float result))
                {
                    return result;
                }

                return 0;
            }

            // Writing 0 removes the key rather than storing a zero, and the indices are not
            // checked against RowCount or ColumnCount.
            set
            {
                if (value != 0)
                {
                    _values[(x, y)] = Convert.ToSingle(value);
                }
                else
                {
                    _values.Remove((x, y));
                }
            }
        }

        public double[][] ToDense()
        {
            var matrix = MatrixExtensions.AllocateMatrix<double>(RowCount, ColumnCount);

            foreach (var kvp in _values)
            {
                // Cells with no key keep the array's default value.
                matrix[kvp.Key.Item1][kvp.Key.Item2] = kvp.Value;
            }

            return matrix;
        }

        public SparseFloatMatrix Clone()
        {
            var clone = new SparseFloatMatrix(RowCount, ColumnCount);

            // A new dictionary is filled entry by entry, so later writes to the clone do not
            // change this matrix.
            foreach (var kvp in _values)
            {
                clone._values.Add((kvp.Key.Item1, kvp.Key.Item2), kvp.Value);
            }

            return clone;
        }
    }
}
