/*
 * Holds a vector as a dictionary from index to float, with the constructor and indexer storing
 * only non-zero values. Indexer reads return 0 for absent indices, and ToDense and Clone rebuild a
 * full array or an independent copy sized by Length.
 */
using System;
using System.Collections.Generic;

namespace BRASATEC.Analysis.Mathematics.Core
{
    public class SparseFloatVector
    {
        private readonly Dictionary<int, float> _values = new Dictionary<int, float>();

        public SparseFloatVector()
        {
        }

        public SparseFloatVector(int length)
        {
            Length = length;
        }

        public SparseFloatVector(double[] dense)
        {
            this.Length = dense.Length;

            for (int i = 0; i < Length; i++)
            {
                if (dense[i] != 0)
                {
                    // Narrowing to float loses precision, so 0.1 is kept as about 0.10000000149.
                    this._values[i] = Convert.ToSingle(dense[i]);
                }
            }
        }

        public int Length { get; set; }

        public IDictionary<int, float> Values => this._values;

        public double this[int x]
        {
            get
            {
                if (_values.TryGetValue(x, out float result))
                {
                    return result;
                }

                return 0;
            }

            set
            {
                // Writing 0 deletes the index instead of storing it, and the index is not checked
                // against Length.
                if (value != 0)
                {
                    _values[x] = Convert.ToSingle(value);
                }
                else
                {
                    _values.Remove(x);
                }
            }
        }

        public double[] ToDense()
        {
            var result = new double[Length];

            foreach (var kvp in _values)
            {
                // Indices with no entry stay 0.0 in the new array.
                result[kvp.Key] = kvp.Value;
            }

            return result;
        }

        public SparseFloatVector Clone()
        {
            var clone = new SparseFloatVector(Length);

            foreach (var kvp in _values)
            {
                // Entries go into the clone's own dictionary, so the two vectors can be edited
                // separately.
                clone._values.Add(kvp.Key, kvp.Value);
            }

            return clone;
        }
    }
}
