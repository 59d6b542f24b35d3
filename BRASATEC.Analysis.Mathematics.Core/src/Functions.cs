using System.Linq;

namespace BRASATEC.Analysis.Mathematics.Core
{
    /// <summary>
    /// Defines a collection of functions that compute distances between two points.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Computes the Euclidean distance between two points.
        /// </summary>
        /// <param name="pointa">Point a.</param>
        /// <param name="pointb">Point b.</param>
        /// <returns>
        ///     The euclidean distance.
        /// </returns>
        public static double EuclideanDistance(this double[] pointa, double[] pointb)
        {
            if (pointa == null || pointb == null)
            {
                // Null input fails up front with an explicit exception instead of failing later on
                // the first access to Length.
                throw new System.NullReferenceException();
            }

            if (pointa.Length != pointb.Length)
            {
                // Points of different lengths are rejected so that no coordinate is silently
                // dropped or read out of range.
                throw new System.Exception("The vectors are not the same length");
            }

            double result = 0.0D;
            for (int i = 0; i < pointa.Length; i++)
            {
                var temp = pointa[i] - pointb[i];
                result += temp * temp;
            }

            // For (0,0) and (3,4) the sum of squares is 25, so the distance is 5.
            return System.Math.Sqrt(result);
        }

        /// <summary>
        /// Computes the Euclidean distance to the origin zero.
        /// </summary>
        /// <param name="pointa">Point a.</param>
        /// <returns>
        ///     The euclidean distance.
        /// </returns>
        public static double EuclideanDistance(this double[] pointa)
        {
            if (pointa == null)
            {
                throw new System.NullReferenceException();
            }

            // This is the length of the vector measured from the origin, so (3,4) gives 5.
            return System.Math.Sqrt(pointa.Sum(x => x * x));
        }

        /// <summary>
        /// Computes the n-power Euclidean distance of two points.
        /// </summary>
        /// <param name="pointa">Point a.</param>
        /// <param name="power">The power to be performed. </param>
        /// <returns>
        ///     The n-power Euclidean distance.
        /// </returns>
        public static double EuclideanDistance(this double[] pointa, int power)
        {
            if (pointa == null)
            {
                throw new System.NullReferenceException();
            }

            // Absolute values keep the sum non-negative for odd powers, since a fractional root of
            // a negative number is NaN. For example (3,4) with power 2 gives 5.
            return System.Math.Pow(pointa.Sum(x => System.Math.Pow(System.Math.Abs(x), power)), 1.0 / power);
        }

        /// <summary>
        /// Manhattans the distance.
        /// </summary>
        /// <param name="pointa">The pointa.</param>
        /// <param name="pointb">The pointb.</param>
        /// <returns>
        ///     The Manhattan distance.
        /// </returns>
        public static double ManhattanDistance(this double[] pointa, double[] pointb)
        {
            if (pointa == null || pointb == null)
            {
                throw new System.NullReferenceException();
            }

            if (pointa.Length != pointb.Length)
            {
                throw new System.Exception("The vectors are not the same length");
            }

            // For (1,2) and (4,0) this sums 3 and 2, giving 5.
            return pointa.Select((x, i) => System.Math.Abs(x - pointb[i])).Sum();
        }

        /// <summary>
        /// Squareds the distance between two points.
        /// </summary>
        /// <param name="pointa">The pointa.</param>
        /// <param name="pointb">The pointb.</param>
        /// <returns>The squared distance between the two points</returns>
        public static double SquaredDistance(this double[] pointa, double[] pointb)
        {
            if (pointa == null || pointb == null)
            {
                throw new System.NullReferenceException();
            }

            if (pointa.Length != pointb.Length)
            {
                throw new System.Exception("The vectors are not the same length");
            }

            double result = 0.0D;
            for (int i = 0; i < pointa.Length; i++)
            {
                var temp = pointa[i] - pointb[i];
                result += temp * temp;
            }

            // The square root is skipped, which keeps the ordering of distances and saves a call;
            // (0,0) and (3,4) give 25.
            return result;
        }
    }
}
