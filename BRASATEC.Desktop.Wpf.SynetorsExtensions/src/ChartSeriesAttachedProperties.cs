using System.Linq;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
	/// <summary>
	/// Attached properties that let markup hand a series description to a XamDataChart. The
	/// description object, not this class, adds and removes the series on the chart.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ChartSeriesAttachedProperties : DependencyObject
	{
		#region CategoricalChartSeries

		/// <summary>
		/// Registers a dependency property as backing store for the CategoricalChartSeries property.
		/// This is an attached property.
		/// </summary>
		public static readonly DependencyProperty CategoricalChartSeriesProperty = DependencyProperty.RegisterAttached(
			"CategoricalChartSeries",
			typeof(CategoricalChartSeriesInfo),
			typeof(ChartSeriesAttachedProperties),
			new PropertyMetadata(null, (o, e) => OnCategoricalChartSeriesChanged(o as XamDataChart, e.OldValue as CategoricalChartSeriesInfo, e.NewValue as CategoricalChartSeriesInfo)));

		/// <summary>
		/// Gets the value of the CategoricalChartSeries attached property for a specified XamDataChart.
		/// </summary>
		/// <param name="target">The XamDataChart from which the property value is read.</param>
		/// <returns>The CategoricalChartSeries property value for the XamDataChart.</returns>
		public static CategoricalChartSeriesInfo GetCategoricalChartSeries(DependencyObject target)
		{
			return target.GetValue(CategoricalChartSeriesProperty) as CategoricalChartSeriesInfo;
		}

		/// <summary>
		/// Sets the value of the CategoricalChartSeries attached property to a specified XamDataChart.
		/// </summary>
		/// <param name="target">The XamDataChart to which the attached property is written.</param>
		/// <param name="value">The needed CategoricalChartSeries value.</param>
		public static void SetCategoricalChartSeries(DependencyObject target, object value)
		{
			// The value is typed as object, but the property is registered with the info type, so
			// WPF rejects values of any other type.
			target.SetValue(CategoricalChartSeriesProperty, value);
		}

		/// <summary>
		/// The chart is never touched here. The old value is detached before the new one attaches,
		/// so the chart does not hold both at once. Passing null as the new value only detaches the
		/// old one.
		/// </summary>
		private static void OnCategoricalChartSeriesChanged(XamDataChart chart, CategoricalChartSeriesInfo oldVal, CategoricalChartSeriesInfo newVal)
		{
			// The target is cast with "as", so setting the property on anything other than a
			// XamDataChart arrives here as null and is ignored.
			if (chart == null) return;
			if (oldVal != null) oldVal.DetachOwner(chart);
			if (newVal != null) newVal.AttachOwner(chart);
		}

		#endregion // CategoricalChartSeries

		#region NumericChartSeries

		/// <summary>
		/// Registers a dependency property as backing store for the NumericChartSeries property.
		/// This is an attached property.
		/// </summary>
		public static readonly DependencyProperty NumericChartSeriesProperty = DependencyProperty.RegisterAttached(
			"NumericChartSeries",
			typeof(NumericChartSeriesInfo),
			typeof(ChartSeriesAttachedProperties),
			new PropertyMetadata(null, (o, e) => OnNumericChartSeriesChanged(o as XamDataChart, e.OldValue as NumericChartSeriesInfo, e.NewValue as NumericChartSeriesInfo)));

		/// <summary>
		/// Gets the value of the NumericChartSeries attached property for a specified XamDataChart.
		/// </summary>
		/// <param name="target">The XamDataChart from which the property value is read.</param>
		/// <returns>The NumericChartSeries property value for the XamDataChart.</returns>
		public static NumericChartSeriesInfo GetNumericChartSeries(DependencyObject target)
		{
			return target.GetValue(NumericChartSeriesProperty) as NumericChartSeriesInfo;
		}

		/// <summary>
		/// Sets the value of the NumericChartSeries attached property to a specified XamDataChart.
		/// </summary>
		/// <param name="target">The XamDataChart to which the attached property is written.</param>
		/// <param name="value">The needed NumericChartSeries value.</param>
		public static void SetNumericChartSeries(DependencyObject target, object value)
		{
			target.SetValue(NumericChartSeriesProperty, value);
		}

		/// <summary>
		/// Same rule as for the categorical series: detach the old value first, then attach the new
		/// one, and skip targets that are not charts.
		/// </summary>
		private static void OnNumericChartSeriesChanged(XamDataChart chart, NumericChartSeriesInfo oldVal, NumericChartSeriesInfo newVal)
		{
			if (chart == null) return;
			if (oldVal != null) oldVal.DetachOwner(chart);
			if (newVal != null) newVal.AttachOwner(chart);
		}

		#endregion // NumericChartSeries
	}
}
