using BRASATEC.Analysis.Mathematics.StatisticalDistributions;

namespace BRASATEC.Data
{
    /// <summary>
    /// A seedable source of uniform random numbers (Seed, NextDouble) that also draws integers.
    /// </summary>
    public interface IRandomNumberGenerator : IUniformDistributionSampler
    {
        /// <summary>
        /// A uniform integer from 0 to max, both included.
        /// </summary>
        int NextInt32(int max);
    }
}
