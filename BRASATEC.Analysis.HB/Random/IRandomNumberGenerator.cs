namespace BRASATEC.Data
{
    /// <summary>
    /// A seedable source of uniform random numbers.
    /// </summary>
    public interface IRandomNumberGenerator
    {
        void Seed(int seed);

        /// <summary>
        /// A uniform value from 0 up to, not including, max.
        /// </summary>
        double NextDouble(double max);

        /// <summary>
        /// A uniform integer from 0 to max, both included.
        /// </summary>
        int NextInt32(int max);
    }
}
