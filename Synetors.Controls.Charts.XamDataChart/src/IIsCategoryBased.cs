using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	// Summary:
	//     Represents a type for objects that can be either category based or
	//     not category based.
	[SwiftClassBoundInterface]
	internal interface IIsCategoryBased
	{
		//
		// Summary:
		//     Gets the current category mode.
		CategoryMode CurrentCategoryMode { get; }
		//
		// Summary:
		//     Gets the current category scaler.
		ICategoryScaler Scaler { get; }
		//
		// Summary:
		//     Gets the Y IScaler.
		IScaler YScaler { get; }
		//
		// Summary:
		//     Gets the Bucketizer-IScaler.
		IBucketizer Bucketizer { get; }
		//
		// Summary:
		//     Gets the current mode 2 index.
		int CurrentMode2Index { get; }
		//
		// Summary:
		//     Gets a value indicating whether to use High MarkerFidelity or not.
		bool UseHighMarkerFidelity { get; }
		//
		// Summary:
		//     Gets a value indicating whether category contain unknown value.
		bool MayContainUnknowns { get; }
		//
		// Summary:
		//     returns the host reference value.
		double GetHostReferenceValue();
		//
		// Summary:
		//     Provides an Synetors.Controls.Charts.Util.IDetectsCollisions object for use
		//     when processing column labels for an attached Series element on the current Synetors.Controls.Charts.CategoryAxisBase.
		Synetors.Controls.Charts.Util.IDetectsCollisions ProvideCollisionDetector();
	}
}
