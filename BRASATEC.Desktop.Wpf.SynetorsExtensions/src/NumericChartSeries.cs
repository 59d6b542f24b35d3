using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Synetors.Controls.Charts;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
	/// <summary>
	/// Custom information collection object for use in a Numeric Xam Chart series
	///	control property.</summary>
	[ExcludeFromCodeCoverage]
	public class NumericChartSeries
	{
		#region Constructors

		/// <summary>
		/// By default, x is a plain number and y is shown as a share. The member paths name the X
		/// and Y properties of NumericChartDataItem, which the chart binds to.
		/// </summary>
		public NumericChartSeries()
		{
			XValueType = ChartValueType.Number;
			YValueType = ChartValueType.Percentage;

			XMemberPath = "X";
			YMemberPath = "Y";
		}

		#endregion // Constructors

		#region Properties

		public string SeriesLabel { get; set; }

		public ChartType Type { get; set; }

		public NumericChartDataCollection Source { get; set; }

		public ChartValueType XValueType { get; set; }

		public ChartValueType YValueType { get; set; }

		public ChartValueType[] OtherValueTypes { get; set; }

		public string XAxisLabel { get; set; }

		public string YAxisLabel { get; set; }

		public string[] OtherAxisLabels { get; set; }

		/// <summary>
		/// Number of decimal places turned on when using a Number ValueType</summary>
		public int Precision { get; set; }

		public CultureInfo Locale { get; set; }

		/// <summary>
		/// The paths have private setters, so callers cannot point the chart at other properties.
		/// </summary>
		public string XMemberPath { get; private set; }

		public string YMemberPath { get; private set; }

		#endregion // Properties
	}
}
