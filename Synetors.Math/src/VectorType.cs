using System;

namespace Synetors.Math
{
	/// <summary>
	/// Defines the orientation of a vector.
	/// </summary>
	public enum VectorType
	{
		/// <summary>
		/// Row vector.
		/// </summary>
		Row,

		/// <summary>
		/// Column vector.
		/// </summary>
		Column
	}
}
