using System.Windows;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Provides an interface used for applying sizing scale.
	internal interface ISupportsSizeScale
	{
		//
		// Summary:
		//     Performs the size scale calculations.
		void UpdateSizeScaleGlobals();
	}
}
