using System;

namespace BRASATEC.Data
{
    /// <summary>
    /// Standard normal values by the Ziggurat method of Marsaglia and Tsang (2000), in Doornik's
    /// form (2005): 128 layers of equal area, the tail beyond R sampled by Marsaglia's method;
    /// and normal vectors with a given covariance through its Cholesky factor.
    /// </summary>
    public class ZigguratGaussianSampler
    {
        private const int Layers = 128;
        private const double R = 3.442619855899;
        private const double V = 9.91256303526217e-3;

        private static readonly double[] adX = new double[Layers + 1];
        private static readonly double[] adRatio = new double[Layers];

        private readonly IRandomNumberGenerator rand;

        static ZigguratGaussianSampler()
        {
            double f = Math.Exp(-0.5 * R * R);
            adX[0] = V / f;
            adX[1] = R;
            adX[Layers] = 0;
            for (int i = 2; i < Layers; i++)
            {
                adX[i] = Math.Sqrt(-2 * Math.Log(V / adX[i - 1] + f));
                f = Math.Exp(-0.5 * adX[i] * adX[i]);
            }

            for (int i = 0; i < Layers; i++)
                adRatio[i] = adX[i + 1] / adX[i];
        }

        public ZigguratGaussianSampler(IRandomNumberGenerator generator)
        {
            rand = generator;
        }

        public double NextStandardNormal()
        {
            while (true)
            {
                double u = 2 * rand.NextDouble(1) - 1;
                int i = rand.NextInt32(Layers - 1);

                // Inside the layer's rectangle
                if (Math.Abs(u) < adRatio[i])
                    return u * adX[i];

                // The bottom layer's overhang is the tail
                if (i == 0)
                    return Tail(u < 0);

                // In the wedge: accept under the density
                double x = u * adX[i];
                double f0 = Math.Exp(-0.5 * (adX[i] * adX[i] - x * x));
                double f1 = Math.Exp(-0.5 * (adX[i + 1] * adX[i + 1] - x * x));
                if (f1 + rand.NextDouble(1) * (f0 - f1) < 1.0)
                    return x;
            }
        }

        private double Tail(bool negative)
        {
            double x, y;
            do
            {
                x = Math.Log(1 - rand.NextDouble(1)) / R;
                y = Math.Log(1 - rand.NextDouble(1));
            }
            while (-2 * y < x * x);

            return negative ? x - R : R - x;
        }

        /// <summary>
        /// A normal vector with mean zero and covariance L·Lᵀ, L the lower Cholesky factor.
        /// </summary>
        public void DrawNormalVector(out double[] values, double[][] cholesky)
        {
            DrawNormalVector(out values, new double[cholesky.Length], cholesky);
        }

        /// <summary>
        /// A normal vector with the given mean and covariance L·Lᵀ, L the lower Cholesky factor.
        /// </summary>
        public void DrawNormalVector(out double[] values, double[] mean, double[][] cholesky)
        {
            int n = cholesky.Length;
            var z = new double[n];
            for (int i = 0; i < n; i++)
                z[i] = NextStandardNormal();

            values = new double[n];
            for (int i = 0; i < n; i++)
            {
                double sum = mean[i];
                for (int j = 0; j <= i; j++)
                    sum += cholesky[i][j] * z[j];
                values[i] = sum;
            }
        }
    }
}
