using System.Windows;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Provides an method used to apply a fill scale.
	internal interface ISupportsFillScale
	{
		//
		// Summary:
		//     Performs fill scale calculations.
		void UpdateFillScaleGlobals();
	}
}
