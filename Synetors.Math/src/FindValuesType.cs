using System;

namespace Synetors.Math
{
	/// <summary>
	/// Defines a set of types for finding values.
	/// </summary>
	internal enum FindValuesType
	{
		/// <summary>
		/// Greater than zero.
		/// </summary>
		GreaterThanZero,

		/// <summary>
		/// Greater than or equal to zero.
		/// </summary>
		GreaterThanOrEqualToZero,

		/// <summary>
		/// Less than zero.
		/// </summary>
		LessThanZero,

		/// <summary>
		/// Less than or equal to zero.
		/// </summary>
		LessThanOrEqualToZero
	}
}
