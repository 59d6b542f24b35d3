using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// The predefined set of summary operations that this summary description can perform
	/// on a list of values.
	/// </summary>
	[XamWidget]
    [UwpWidget]
	[DontObfuscate]
	[DontHide]
	public enum DataSourceSummaryOperand
	{
		/// <summary>
		/// Specifies a minimum summary operand.
		/// </summary>
		Min = 0,

		/// <summary>
		/// Specifies a maximum summary operand.
		/// </summary>
		Max = 1,

		/// <summary>
		/// Specifies the sum of all the values, which when divided
		/// by the Count summary operand which equals the mean (or average) value.
		/// </summary>
		Sum = 2,
		
		/// <summary>
		/// Specifies the mean, or average, value of all the values in the source enumerable.
		/// </summary>
		Average = 3,

		/// <summary>
		/// Specifies the count of all the values in the source enumerable.
		/// </summary>
		Count = 4,

		/// <summary>
		/// Specifies a custom summary operand.
		/// </summary>
		Custom = 5
	}
}
