using System;

namespace Synetors.Math
{
	/// <summary>
	/// Defines different types of statistical calculations.
	/// </summary>
	public enum StatisticsType
	{
		/// <summary>
		/// Specifies an entire population.
		/// </summary>
		Population,
		
		/// <summary>
		/// Specifies a sample of a population.
		/// </summary>
		Sample
	}
}
