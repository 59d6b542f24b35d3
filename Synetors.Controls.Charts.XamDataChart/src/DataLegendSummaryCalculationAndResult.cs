using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
#pragma warning disable CS0108, CS0114
	/// <summary>
	/// Event args of the SummmaryRequested event of the DataLegend.
	/// </summary>
	/// <remarks>
	/// This class will be removed from the public API.
	/// </remarks>
	[XamWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	[UwpWidget]
	[WFWidget]
	public class DataLegendSummaryEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes an instance of the <see cref="DataLegendSummaryEventArgs"/> class.
		/// </summary>
		/// <param name="columnValues"></param>
		/// <param name="columnMemberPath"></param>
		public DataLegendSummaryEventArgs(double[] columnValues, string columnMemberPath)
		{
			// A null array is rejected before any property is set; an empty array is accepted.
			if (columnValues == null) { throw new ArgumentNullException("columnValues"); }
			this.ColumnValues		= columnValues;
			this.ColumnMemberPath	= columnMemberPath;
			// SummaryValue is never assigned here, so a handler that sets nothing leaves it at 0,
			// not NaN.
			this.SummaryLabel		= null;
			this.SummaryUnits		= null;
		}

		/// <summary>
		/// Gets the source numbers used to calculate the summary.
		/// </summary>
		public double[] ColumnValues { get; private set; }
		/// <summary>
		/// Gets the string passed when registering a column. This can be used
		/// to customize summary calculations based on the purpose of a column.
		/// </summary>
		public string ColumnMemberPath { get; private set; }
		/// <summary>
		/// Gets or sets the numeric summary to the field value provided in the event.
		/// </summary>
		public double SummaryValue { get; set; }
		/// <summary>
		/// Gets or sets the units of the summary value.
		/// </summary>
		public string SummaryUnits { get; set; }
		/// <summary>
		/// Gets or sets the label to be used for the summary.
		/// </summary>
		public string SummaryLabel { get; set; }
	}

	internal abstract class DataLegendSummaryCalculationBase
	{
		/// <summary>
		/// Keeps the finite values in their original order, duplicates included, and drops NaN and
		/// both infinities. For example, {1, NaN, 3, +Inf} becomes {1, 3}. A null array throws from
		/// the foreach.
		/// </summary>
		internal double[] GetValidNumbers(double[] columnValues)
        {
			var result = new List<double>();
			foreach (var v in columnValues)
			{
				if (double.IsNaN(v) || double.IsInfinity(v))
                {
					continue;
                }
                else
                {
					result.Add(v);
                }
			}
			return result.ToArray();
        }
	}
	internal class DataLegendSummaryCalculationTotal : DataLegendSummaryCalculationBase, IDataLegendSummaryCalculation
	{
		public string Title { get { return "Total"; } }

		public DataLegendSummaryResult Calculate(double[] columnValues, string columnMemberPath)
		{
			var values = this.GetValidNumbers(columnValues);
			// With no finite values left, the empty result (Value NaN) is returned, so MathUtil
			// only ever receives a non-empty array.
			if (values.Length == 0) { return DataLegendSummaryResult.CreateEmpty(); }
			// The result keeps the unfiltered columnValues, NaN and infinities included, not the
			// filtered array.
			return new DataLegendSummaryResult(MathUtil.SumArray(values), columnValues, columnMemberPath);
		}
	}
	internal class DataLegendSummaryCalculationAverage : DataLegendSummaryCalculationBase, IDataLegendSummaryCalculation
	{
		public string Title { get { return "Average"; } }

		public DataLegendSummaryResult Calculate(double[] columnValues, string columnMemberPath)
		{
			var values = this.GetValidNumbers(columnValues);
			if (values.Length == 0) { return DataLegendSummaryResult.CreateEmpty(); }
			// The divisor counts only finite values, so {2, NaN, 4} averages to 3.
			return new DataLegendSummaryResult(MathUtil.AverageArray(values), columnValues, columnMemberPath);
		}
	}
	internal class DataLegendSummaryCalculationMin : DataLegendSummaryCalculationBase, IDataLegendSummaryCalculation
	{
		public string Title { get { return "Min"; } }

		public DataLegendSummaryResult Calculate(double[] columnValues, string columnMemberPath)
		{
			var values = this.GetValidNumbers(columnValues);
			if (values.Length == 0) { return DataLegendSummaryResult.CreateEmpty(); }
			return new DataLegendSummaryResult(MathUtil.MinArray(values), columnValues, columnMemberPath);
		}
	}
	internal class DataLegendSummaryCalculationMax : DataLegendSummaryCalculationBase, IDataLegendSummaryCalculation
	{
		public string Title { get { return "Max"; } }

		public DataLegendSummaryResult Calculate(double[] columnValues, string columnMemberPath)
		{
			var values = this.GetValidNumbers(columnValues);
			if (values.Length == 0) { return DataLegendSummaryResult.CreateEmpty(); }
			return new DataLegendSummaryResult(MathUtil.MaxArray(values), columnValues, columnMemberPath);
		}
	}
	/// <summary>
	/// Ignores its inputs, null included, and always returns an empty result.
	/// </summary>
	internal class DataLegendSummaryCalculationEmpty : IDataLegendSummaryCalculation
	{
		public string Title { get { return ""; } }

		public DataLegendSummaryResult Calculate(double[] columnValues, string columnMemberPath)
	    {
	        return DataLegendSummaryResult.CreateEmpty();
	    }
	}

    internal sealed class DataLegendSummaryResult
	{
		public static DataLegendSummaryResult CreateEmpty()
        {
			return new DataLegendSummaryResult();
		}
		/// <summary>
		/// An empty result is recognised by Value being NaN. ColumnValues is a zero-length array
		/// rather than null, and Units and Label stay null.
		/// </summary>
		public DataLegendSummaryResult()
		{
			this.Value				= double.NaN;
			this.ColumnValues		= new List<double>().ToArray();
			this.ColumnMemberPath	= "";
		}
		public DataLegendSummaryResult(double summary, double[] columnValues, string columnMemberPath)
        {
			this.Value				= summary;
			this.Units				= null;
			this.ColumnValues		= columnValues;
			this.ColumnMemberPath	= columnMemberPath;
        }

		public double		Value				{ get; internal set; }
		public string		Units				{ get; internal set; }
		public string		Label				{ get; internal set; }
		public string		ColumnMemberPath	{ get; private set; }
		public double[]		ColumnValues		{ get; private set; }
	}
}
