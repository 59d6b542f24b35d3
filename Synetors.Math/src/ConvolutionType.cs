using System;

namespace Synetors.Math
{
	/// <summary>
	/// Defines a convolution type.
	/// </summary>
	public enum ConvolutionType
	{
		/// <summary>
		/// Full 2 -D convolution. The unconstrained solution is of size (ma + mb -1, na + nb -1) where
		/// "m" is the number of rows and "n" is the number of columns.
		/// </summary>
		Full,

		/// <summary>
		/// All values in the central coordinates where the search mask is entirely within the matrix.
		/// The solution is the same size (ma, na) as the first input matrix.
		/// </summary>
		Center
	}
}
