using System.Windows;
using System.Windows.Threading;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A base class for numeric scaler implementations that operate linearly along a numeric
	/// data range.
	/// </summary>
	public abstract class LinearScaler : NumericScaler
	{
		#region Methods

		#region Public

		#region CalculateRange

		/// <summary>
		/// Determines what the final actual values for minimum and maximum will be given the input of raw values.
		/// </summary>
		/// <param name="target">
		/// A reference to the axis instance that is requesting the calculation.
		/// </param>
		/// <param name="minimumValue">
		/// The lowest raw data value that this scaler should be able to accept as input for its coordinate calculation methods.
		/// </param>
		/// <param name="maximumValue">
		/// The highest raw data value that this scaler should be able to accept as input for its coordinate calculation methods.
		/// </param>
		/// <param name="actualMinimumValue">
		/// The actual calculated minimum value to use during coordinate calculations based on the input parameters.
		/// </param>
		/// <param name="actualMaximumValue">
		/// The actual calculated maximum value to use during coordinate calculations based on the input parameters.
		/// </param>
		public override void CalculateRange(NumericAxisBase target, double minimumValue, double maximumValue, out double actualMinimumValue, out double actualMaximumValue)
		{
			// The results come back through locals and are then copied to the out parameters, so
			// both outputs are assigned only after the calculation returns.
			double tempMin, tempMax;
			// Passing false and -1 asks AutoRangeCalculator for a linear range, so no logarithm
			// base applies here. The raw minimum and maximum go in unchanged and the result
			// decides the axis bounds.
			AutoRangeCalculator.CalculateRange(target, minimumValue, maximumValue, false, -1, out tempMin, out tempMax);
			actualMinimumValue = tempMin;
			actualMaximumValue = tempMax;
		}

		#endregion

		#endregion

		#endregion
	}
}
