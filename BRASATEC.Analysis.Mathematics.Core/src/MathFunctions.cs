using System.Linq;

namespace BRASATEC.Analysis.Mathematics.Core
{
    public static class MathFunctions
    {
        /// <summary>
        /// Return the factorial of x  (x!)
        /// 
        /// http://en.wikipedia.org/wiki/Factorial
        /// </summary>
        /// <remarks>
        /// Neg. numbers returns Neg. numbers.
        /// This might be wrong, but I dont know the 
        /// statistically correct answer
        /// </remarks>
        /// <param name="x">
        /// The number to perform the calcultion against.
        /// </param>
        /// <returns>
        /// The factorial.
        /// </returns>
        public static int Factorial(this int x)
        {
            // Using this for negatives, because they
            // might be important and shouldnt get dropped
            int minorMajor = x < 0 ? -1 : 1;

            int iX = System.Math.Abs(x);

            int iReturn = 1;
            while (iX > 1)
            {
                // An int overflows silently for inputs above 12, because 13! exceeds int.MaxValue.
                iReturn *= iX--;
            }

            // The sign of the input is carried to the result, so -3 gives -6, and both 0 and 1
            // give 1.
            return iReturn * minorMajor;
        }

        public static double[] Multiply(this System.Collections.Generic.IList<double> values, double multiplier)
        {
            // A new array is returned and the input list is left unchanged.
            return values.Select(d => d * multiplier).ToArray();
        }

        public static double[] Exp(this System.Collections.Generic.IList<double> values)
        {
            // Large inputs (above about 709) overflow to positive infinity.
            return values.Select(d => System.Math.Exp(d)).ToArray();
        }
    }
}
