using BRASATEC.Analysis.Mathematics.StatisticalDistributions;

namespace BRASATEC.Data
{
    /// <summary>
    /// Standard normal values by the Ziggurat method (the mathematics library's sampler over this
    /// generator), and normal vectors with a given covariance through its Cholesky factor.
    /// </summary>
    public class ZigguratGaussianSampler
    {
        private readonly INormalDistributionSampler normal;

        public ZigguratGaussianSampler(IRandomNumberGenerator generator)
        {
            normal = new Analysis.Mathematics.StatisticalDistributions.ZigguratGaussianSampler(generator);
        }

        public double NextStandardNormal()
        {
            return normal.DrawNormal();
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
