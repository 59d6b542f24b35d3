using System;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Provides the Ordinal axis of type-specific information.
	internal interface IOrdinalAxis
	{
		// Summary:
		//     Returns Ordinal axis DateTime value.
		//
		// Parameters:
		//   exactIndex:
		//     Index of the Ordinal axis.
		DateTime GetDateTime(double exactIndex);
	}
}
