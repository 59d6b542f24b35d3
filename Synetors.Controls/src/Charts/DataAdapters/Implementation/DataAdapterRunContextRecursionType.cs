/*
 * Lists recursion kinds; Unknown aliases None, so both compare equal.
 */
namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
	internal enum DataAdapterRunContextRecursionType
	{
		None,
		Evaluate,
		PrimaryAxisLabels,
		AdditionalValue,

		Unknown = None
	}
}
