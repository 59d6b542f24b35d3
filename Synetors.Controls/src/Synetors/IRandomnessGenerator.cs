using System.Runtime.CompilerServices;

namespace Synetors;

/// <summary>
/// A host implemented class that consumes the current body animation time and a client definition of
/// a random seed period to produce a stream of pseudo random values that are deterministic for a single
/// lifetime of a data chart. The generator is identified by an accompanying feature identifier.
/// </summary>
[DontObfuscate]
[DontHide]
public interface IRandomnessGenerator
{
    /// <summary>
    /// Returns a pseudo random number of double precision between 0 and 1.
    /// </summary>
    /// <returns>Returns a pseudo random double from 0 to 1.</returns>
    double NextDouble();

    /// <summary>
    /// Returns a pseudo random number of integer between min and max, exclusive of max.
    /// </summary>
    /// <returns>A pseudo random integer between min and max exclusive.</returns>
    /// <param name="min">The minimum number to generate.</param>
    /// <param name="max">The number that is greater than the returned random number.</param>
    int Next(int min, int max);
}
