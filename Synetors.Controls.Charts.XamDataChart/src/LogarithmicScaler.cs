using System;
using System.Windows;
using System.Windows.Controls;
using Synetors;


namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A scaler that can scale logarithmically between two values.
	/// </summary>
	public abstract class LogarithmicScaler : NumericScaler
	{
		#region Properties

		#region Public

		/// <summary>
		/// Natural logarithm of ActualMinimumValue, refreshed whenever that property changes.
		/// </summary>
		internal double LogActualMinimumValue { get; set; }

		internal double LogActualMaximumValue { get; set; }

		#endregion Public
		#endregion Properties

		#region Methods


		#region Protected

		protected override void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			base.OnPropertyChanged(propertyName, oldValue, newValue);

			// The base handler runs first, so ActualMinimumValue and ActualMaximumValue already
			// hold the new values when the logarithms are taken.
			if (propertyName == ActualMinimumValuePropertyName)
			{
				// The logarithm is cached here so coordinate math does not recompute it on every
				// call. Math.Log gives NaN for a negative minimum and negative infinity for zero.
				LogActualMinimumValue = Math.Log(ActualMinimumValue);
			}
			else if (propertyName == ActualMaximumValuePropertyName)
			{
				// A change to either bound refreshes only its own cached logarithm, so each cache
				// stays in step with its bound.
				LogActualMaximumValue = Math.Log(ActualMaximumValue);
			}
		}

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
			double tempMin, tempMax;
			// Passing true with the axis's LogarithmBase asks for a logarithmic range. The target
			// must be non-null here, because its LogarithmBase is read.
			AutoRangeCalculator.CalculateRange(target, minimumValue, maximumValue, true, target.LogarithmBase, out tempMin, out tempMax);
			actualMinimumValue = tempMin;
			actualMaximumValue = tempMax;
		}

		#endregion

		#endregion

		#endregion




	}
}
