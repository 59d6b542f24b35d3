/*
 * Provides helpers for the design code. They fill, clear and index-fill arrays, shuffle and swap
 * arrays and lists in place using MTRandomGenerator, and compute population standard deviations of
 * a flat array, a jagged array and the lower triangle of a square matrix. CreateDesign's scoring
 * calls the three deviation methods.
 */
namespace BRASATEC.Data.MaxDiff {
    internal static class ExtensionsMethods {
        /// <summary>
        /// Works through Array.SetValue, so value must be assignable to the element type, and each
        /// element is set one at a time.
        /// </summary>
        public static void Fill(this System.Array array, object value) {
            for (int i = 0; i < array.Length; i++) {
                array.SetValue(value, i);
            }
        }
        public static void Fill2D(this int[][] array, int value) {
            foreach (int[] a in array) {
                for (int i = 0; i < a.Length; i++) {
                    a[i] = value;
                }
            }
        }

        /// <summary>
        /// A population SD, dividing by Length; Enumerable.Average throws on an empty array.
        /// </summary>
        public static double StdDev(this int[] array) {
            double dMean = System.Linq.Enumerable.Average(array);
            return System.Math.Sqrt(System.Linq.Enumerable.Sum(System.Linq.Enumerable.Select(array, val => (val - dMean) * (val - dMean))) / (double)array.Length);
        }

        public static double StdDev2D(this int[][] array) {
            double dMean = 0;
            double dSS = 0;

            foreach (int[] a in array) {
                foreach (int val in a) {
                    dMean += val;
                    dSS += (val * val);
                }
            }
            // The count is every cell, e.g. items by positions for the position frequencies.
            int count = System.Linq.Enumerable.Sum(array, a => a.Length);
            return System.Math.Sqrt((dSS - ((dMean * dMean) / count)) / count);
        }

        public static double StdDevMatrix(this int[][] matrix) {
            double dMean = 0;
            double dSS = 0;

            // Matrix is always square and symmetrical across the diagonal.  No need to compute full square from triangle.
            int count = (matrix.Length * (matrix.Length - 1)) >> 1;
            for (int i = 1; i < matrix.Length; i++) { // rows
                for (int j = 0; j < i; j++) { // column
                    dMean += matrix[i][j];
                    dSS += (matrix[i][j] * matrix[i][j]);
                }
            }
            return System.Math.Sqrt((dSS - ((dMean * dMean) / count)) / count);
        }

        /// <summary>
        /// Assigns each array element with it's index.
        /// </summary>
        public static void Range(this System.Array array) {
            for (int i = 0; i < array.Length; i++) {
                // Boxes each index through SetValue, so the element type must accept an int.
                array.SetValue(i, i);
            }
        }

        public static void Clear(this System.Array array) {
            System.Array.Clear(array, 0, array.Length);
        }

        public static void Clear2D(this int[][] array) {
            System.Array.ForEach(array, (a) => { System.Array.Clear(a, 0, a.Length); });
        }

        public static void Shuffle(this System.Array array, MTRandomGenerator r = null) {
            r = r ?? new MTRandomGenerator();
            // Walks from the end, swapping each index i with the index that r.NextInt32(i)
            // returns; a null r creates a new generator for each call.
            for (int i = array.Length - 1; i >= 1; i--) {
                Swap(array, i, r.NextInt32(i));
            }
        }

        public static void Swap(this System.Array array, int index1, int index2) {
            if (index1 == index2) {
                return;
            }

            var tmp = array.GetValue(index2);
            array.SetValue(array.GetValue(index1), index2);
            array.SetValue(tmp, index1);
        }

        /// <summary>
        /// Same walk as the array version, applied to a list.
        /// </summary>
        public static void Shuffle<T>(this System.Collections.Generic.List<T> lst, MTRandomGenerator r = null) {
            r = r ?? new MTRandomGenerator();
            for (int i = lst.Count - 1; i >= 1; i--) {
                Swap(lst, i, r.NextInt32(i));
            }
        }

        public static void Swap<T>(this System.Collections.Generic.List<T> lst, int index1, int index2) {
            if (index1 == index2) {
                return;
            }

            T tmp = lst[index2];
            lst[index2] = lst[index1];
            lst[index1] = tmp;
        }
    }
}
