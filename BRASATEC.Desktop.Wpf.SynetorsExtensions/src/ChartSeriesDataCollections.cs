/*
 * Builds chart data items from parallel X and Y sequences, optional per-item extra value rows and
 * optional labels. Each axis or extra column whose value type is Percentage is divided by its own
 * sum so it totals one, while other types keep their values. Extra values are transposed into
 * columns for this scaling, then back into one row per item.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using BRASATEC.Extensions.Core;
using MatrixExtensions = BRASATEC.Extensions.Core.MatrixExtensions;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
	#region NumericChartDataCollection

	[ExcludeFromCodeCoverage]
	public class NumericChartDataCollection : ObservableCollection<NumericChartDataItem>
	{
		public ChartValueType XValueType { get; private set; }

		public ChartValueType YValueType { get; private set; }

		public ChartValueType[] OtherValueTypes { get; private set; }

		public NumericChartDataCollection(IEnumerable<double> x, IEnumerable<double> y, ChartValueType xvaluetype, ChartValueType yvaluetype, IEnumerable<string> labels = null) : this(x, y, null, xvaluetype, yvaluetype, null, labels)
		{
		}

		/// <summary>
		/// One item is added per X value, pairing X, Y, extra row and label by index, so Y, labels
		/// and othervalues need at least as many entries as X.
		/// </summary>
		public NumericChartDataCollection(IEnumerable<double> x, IEnumerable<double> y, IEnumerable<double[]> othervalues, ChartValueType xvaluetype, ChartValueType yvaluetype, ChartValueType[] othervaluetypes, IEnumerable<string> labels = null)
		{
			double[] ax = x.ToArray();
			double[] ay = y.ToArray();
			double dSum;

			XValueType = xvaluetype;

			switch (XValueType)
			{
				// For example, x = {1, 3} sums to 4 and becomes {0.25, 0.75}; a sum of zero gives
				// NaN or infinite values under double division.
				case ChartValueType.Percentage:
					dSum = x.Sum();
					ax = x.Select(d => d / dSum).ToArray();
					break;

				case ChartValueType.UnnormalizedPercentage:
					ax = x.ToArray();
					break;

				default:
					break;
			}

			YValueType = yvaluetype;

			switch (YValueType)
			{
				case ChartValueType.Percentage:
					dSum = y.Sum();
					ay = y.Select(d => d / dSum).ToArray();
					break;

				case ChartValueType.UnnormalizedPercentage:
					ay = y.ToArray();
					break;
				
				default:
					break;
			}

			// Extra values are read only when othervaluetypes has entries; otherwise othervalues
			// is ignored and each item's OtherValues stays null.
			if (othervaluetypes != null && othervaluetypes.Any())
			{
				double[][] aoth = null;

				OtherValueTypes = othervaluetypes;

				// After Transpose, aoth[i] is scaled as the column for OtherValueTypes[i].
				aoth = othervalues.ToArray().Transpose();

				for (int i = 0; i < othervaluetypes.Count(); i++)
				{
					double[] at = aoth[i];

					switch (OtherValueTypes[i])
					{
						case ChartValueType.Percentage:
							dSum = at.Sum();
							aoth[i] = at.Select(d => d / dSum).ToArray();
							break;

						case ChartValueType.UnnormalizedPercentage:
							aoth[i] = at.ToArray();
							break;

						default:
							aoth[i] = at;
							break;
					}
				}

				// Transposing back makes aoth[i] the extra values of item i.
				aoth = aoth.Transpose();

				if (labels != null)
				{
					string[] astr = labels.ToArray();

					for (int i = 0; i < ax.Length; i++)
					{
						Add(new NumericChartDataItem()
						{
							X = ax[i],
							Y = ay[i],
							OtherValues = aoth[i],
							Label = astr[i]
						});
					}

					return;
				}

				for (int i = 0; i < ax.Length; i++)
				{
					Add(new NumericChartDataItem()
					{
						X = ax[i],
						Y = ay[i],
						OtherValues = aoth[i]
					});
				}

				return;
			}

			if (labels != null)
			{
				string[] astr = labels.ToArray();
				
				for (int i = 0; i < ax.Length; i++)
				{
					Add(new NumericChartDataItem()
					{
						X = ax[i],
						Y = ay[i],
						Label = astr[i]
					});
				}

				return;
			}

			for (int i = 0; i < ax.Length; i++)
			{
				Add(new NumericChartDataItem()
				{
					X = ax[i],
					Y = ay[i],
				});
			}
		}
	}

	#endregion // NumericChartDataCollection

	[ExcludeFromCodeCoverage]
	public class NumericChartDataItem
	{
		public string Label { get; set; }

		public double X { get; set; }

		public double Y { get; set; }

		public double[] OtherValues { get; set; }
	}
}
