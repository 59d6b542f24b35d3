using System;

namespace Synetors
{
	/// <summary>
	/// Lets tests put a fixed randomness source in place of the default one.
	/// </summary>
	public class TestRandomness
	{
		private static readonly TestRandomness _instance = new TestRandomness();

		public static TestRandomness Instance
		{
			get { return _instance; }
		}

		public IRandomnessSource TestRandomnessSource { get; set; }
	}

	/// <summary>
	/// Randomness from a System.Random, the same generator for every randomness function.
	/// </summary>
	internal class DefaultRandomnessSource : IRandomnessSource, IRandomnessGenerator
	{
		private readonly Random _random;

		public DefaultRandomnessSource(Random random)
		{
			_random = random;
		}

		public IRandomnessGenerator GetGenerator(string randomnessFunction)
		{
			return this;
		}

		public double NextDouble()
		{
			return _random.NextDouble();
		}

		public int Next(int min, int max)
		{
			return _random.Next(min, max);
		}
	}
}
