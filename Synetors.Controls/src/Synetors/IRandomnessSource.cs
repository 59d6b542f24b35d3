using System.Runtime.CompilerServices;

namespace Synetors;

/// A host implemented class embodying the logic for the deterministic use of pseudo random data.
/// Returns a pseudo random number stream of given feature identifiers.
[DontObfuscate]
[DontHide]
public interface IRandomnessSource
{
    /// <summary>
    /// Returns a randomness generator object that will provide a stream of deterministic pseudo random data corresponding to the current usage of a named randomness function.
    /// </summary>
    /// <returns>The randomness generator.</returns>
    /// <param name="randomnessFunction">The name of the function using the random number stream.</param>
    IRandomnessGenerator GetGenerator(string randomnessFunction);
}
