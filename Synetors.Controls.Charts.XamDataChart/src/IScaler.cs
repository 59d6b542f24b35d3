using System.Collections.Generic;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Defines methods used for scaling objects.
	[System.Runtime.CompilerServices.ObfuscationPrefix("j$")]
	internal interface IScaler
	{
		// Summary:
		//     Returns the unscaled value of an object.
		//
		// Parameters:
		//   scaledValue:
		//     Scaled value.
		//
		//   p:
		//     Scaler params.
		double GetUnscaledValue([System.Runtime.CompilerServices.TreatAsPX] double scaledValue, ScalerParams p);

		//
		// Summary:
		//     Returns the scaled value of an object.
		//
		// Parameters:
		//   unscaledValue:
		//     Unscaled value.
		//
		//   p:
		//     Scaler params.
		[System.Runtime.CompilerServices.TreatAsPX]
		double GetScaledValue(double unscaledValue, ScalerParams p);

		// Summary:
		//     Returns a list of scaled bucket values.
		//
		// Parameters:
		//   unscaledValues:
		//     List of the unscaled values.
		//
		//   bucketIndexes:
		//     List of the bucket indexes.
		//
		//   startIndex:
		//     Start index.
		//
		//   count:
		//     Count.
		//
		//   p:
		//     Scaler params.
		void GetScaledBucketValueList(IList<double[]> unscaledValues, IList<int> bucketIndexes,
			int startIndex, int count, ScalerParams p);

		// Summary:
		//     Returns a list of scaled values.
		//
		// Parameters:
		//   unscaledValues:
		//     List of the unscaled values.
		//
		//   startIndex:
		//     Start index.
		//
		//   count:
		//     Count.
		//
		//   p:
		//     Scaler params.
		void GetScaledValueList(IList<double> unscaledValues, int startIndex, int count,
			ScalerParams p);

		// Summary:
		//     Returns a list of unscaled values.
		//
		// Parameters:
		//   scaledValues:
		//     List of the scaled values.
		//
		//   startIndex:
		//     Start index.
		//
		//   count:
		//     Count.
		//
		//   p:
		//     Scaler params.
		void GetUnscaledValueList(IList<double> scaledValues, int startIndex, int count,
			ScalerParams p);

		//
		// Summary:
		//     Gets a value indicating whether the scale is inverted.
		bool IsInverted { get; }

		/// <summary>
		/// Returns the whole range the scaler covers, as an array of doubles.
		/// </summary>
		double[] GetFullRange();
	}
}
