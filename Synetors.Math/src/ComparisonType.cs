using System;

namespace Synetors.Math
{
	/// <summary>
	/// Defines a comparison type.
	/// </summary>
	public enum ComparisonType
	{
		/// <summary>
		/// Greater than.
		/// </summary>
		GreaterThan,

		/// <summary>
		/// Greater than or equal to.
		/// </summary>
		GreaterThanOrEqualTo,

		/// <summary>
		/// Less than.
		/// </summary>
		LessThan,

		/// <summary>
		/// Less than or equal to.
		/// </summary>
		LessThanOrEqualTo,

		/// <summary>
		/// Equal to.
		/// </summary>
		EqualTo,

		/// <summary>
		/// Not equal to.
		/// </summary>
		NotEqualTo
	}
}
