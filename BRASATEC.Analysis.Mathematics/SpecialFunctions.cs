/*
 * Computes log-gamma and the regularized incomplete beta and upper incomplete gamma functions,
 * which StudentsTTable and Statistics.ChiSquaredC call for t and chi-squared tail probabilities.
 * LogGamma supplies the log prefactor of both incomplete functions, so the prefactors are built as
 * sums of logs and exponentiated only at the end. Each incomplete function picks the
 * faster-converging form for its x: the beta uses a continued fraction directly or through its
 * symmetry, and the gamma uses a power series below a + 1 and a continued fraction otherwise.
 */
using System;

namespace BRASATEC.Analysis.Mathematics
{
    /// <summary>
    /// Log-gamma and the regularized incomplete beta and gamma functions behind the t and
    /// chi-squared distributions.
    /// </summary>
    internal static class SpecialFunctions
    {
        /// <summary>
        /// Summed in LogGamma, where the k-th coefficient is divided by x + k.
        /// </summary>
        private static readonly double[] LanczosCoefficients =
        {
            76.18009172947146, -86.50532032941677, 24.01409824083091,
            -1.231739572450155, 0.1208650973866179e-2, -0.5395239384953e-5
        };

        public static double LogGamma(double x)
        {
            double y = x;
            double tmp = x + 5.5;
            // tmp becomes (x + 5.5) - (x + 0.5)·ln(x + 5.5); the return line negates it.
            tmp -= (x + 0.5) * Math.Log(tmp);
            double series = 1.000000000190015;
            foreach (double c in LanczosCoefficients)
                series += c / ++y;
            return -tmp + Math.Log(2.5066282746310005 * series / x);
        }

        public static double RegularizedIncompleteBeta(double a, double b, double x)
        {
            // Outside (0, 1) the function takes its limits 0 and 1, which also keeps Math.Log(x)
            // and Math.Log(1 - x) below away from zero.
            if (x <= 0)
                return 0;
            if (x >= 1)
                return 1;

            // front is x^a (1 - x)^b / B(a, b), summed in logs so the large gamma values never
            // form on their own.
            double front = Math.Exp(LogGamma(a + b) - LogGamma(a) - LogGamma(b) + a * Math.Log(x) + b * Math.Log(1 - x));

            // The continued fraction converges fast below (a + 1) / (a + b + 2); above it the
            // symmetry I(x; a, b) = 1 - I(1 - x; b, a) is used.
            if (x < (a + 1) / (a + b + 2))
                return front * BetaContinuedFraction(a, b, x) / a;

            // Example: a = 2, b = 3 give the threshold 3/7 ≈ 0.43, so x = 0.5 takes this branch
            // with a and b swapped.
            return 1 - front * BetaContinuedFraction(b, a, 1 - x) / b;
        }

        private static double BetaContinuedFraction(double a, double b, double x)
        {
            // Any denominator smaller than tiny is replaced by tiny, so 1 / d and aa / c never
            // divide by zero.
            const double tiny = 1e-300;
            double c = 1, d = 1 - (a + b) * x / (a + 1);
            if (Math.Abs(d) < tiny)
                d = tiny;
            d = 1 / d;
            double h = d;

            for (int m = 1; m <= 300; m++)
            {
                int m2 = 2 * m;
                double aa = m * (b - m) * x / ((a + m2 - 1) * (a + m2));
                d = 1 + aa * d;
                if (Math.Abs(d) < tiny) d = tiny;
                c = 1 + aa / c;
                if (Math.Abs(c) < tiny) c = tiny;
                d = 1 / d;
                h *= d * c;

                aa = -(a + m) * (a + b + m) * x / ((a + m2) * (a + m2 + 1));
                d = 1 + aa * d;
                if (Math.Abs(d) < tiny) d = tiny;
                c = 1 + aa / c;
                if (Math.Abs(c) < tiny) c = tiny;
                d = 1 / d;
                double delta = d * c;
                h *= delta;
                // Stops once a full step changes h by a relative 1e-15, or after 300 steps with h
                // as it then stands.
                if (Math.Abs(delta - 1) < 1e-15)
                    break;
            }

            return h;
        }

        /// <summary>
        /// Q(a, x) = Γ(a, x) / Γ(a), the upper regularized incomplete gamma function.
        /// </summary>
        public static double RegularizedUpperIncompleteGamma(double a, double x)
        {
            if (x <= 0)
                return 1;

            double logFront = -x + a * Math.Log(x) - LogGamma(a);
            // Example: a = 1.5 takes the series for x = 2 (below 2.5) and the continued fraction
            // for x = 3.
            if (x < a + 1)
            {
                // Series for P(a, x).
                double term = 1 / a, sum = term, ap = a;
                for (int n = 0; n < 500; n++)
                {
                    term *= x / ++ap;
                    sum += term;
                    if (Math.Abs(term) < Math.Abs(sum) * 1e-15)
                        break;
                }

                // The series gives the lower function P(a, x), so Q is its complement.
                return 1 - sum * Math.Exp(logFront);
            }

            // Continued fraction for Q(a, x).
            const double tiny = 1e-300;
            double b = x + 1 - a, c = 1 / tiny, d = 1 / b, h = d;
            for (int i = 1; i <= 500; i++)
            {
                double an = -i * (i - a);
                b += 2;
                d = an * d + b;
                if (Math.Abs(d) < tiny) d = tiny;
                c = b + an / c;
                if (Math.Abs(c) < tiny) c = tiny;
                d = 1 / d;
                double delta = d * c;
                h *= delta;
                if (Math.Abs(delta - 1) < 1e-15)
                    break;
            }

            return Math.Exp(logFront) * h;
        }
    }
}
