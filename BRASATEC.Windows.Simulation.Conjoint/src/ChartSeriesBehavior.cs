using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;

using Synetors.Controls.Charts;

using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Attaches a bindable series definition to a XamDataChart
    /// </summary>
    internal class ChartSeriesBehavior : DependencyObject
    {
        /// <summary>
        /// Get the CategoricalChartSeriesInfo for a given chart
        /// </summary>
        /// <param name="target">The chart</param>
        /// <returns>The associated CategoricalChartSeriesInfo, if one exists, or a null reference otherwise</returns>
        public static CategoricalChartSeriesInfo GetCategoricalChartSeries(DependencyObject target)
        {
            // The "as" cast returns null both when nothing is attached and when the stored value
            // is of another type.
            return target.GetValue(CategoricalChartSeriesProperty) as CategoricalChartSeriesInfo;
        }

        /// <summary>
        /// Set the CategoricalChartSeriesInfo for a given chart
        /// </summary>
        /// <remarks>
        /// The chart doubles as the DependencyObject target due to oddness with binding values
        /// on a chart to a CategoricalChartSeriesInfo during OnPropertyChanged and factoring 
        /// in both chart layouts (up top, on the left) all at the same time.
        /// </remarks>
        /// <param name="target">The chart</param>
        /// <param name="value">The value</param>
        public static void SetCategoricalChartSeries(DependencyObject target, object value)
        {
            // Going through SetValue fires the change callback, which moves ownership of the
            // series from the old value to the new one.
            target.SetValue(CategoricalChartSeriesProperty, value);
        }

        /// <summary>Attach a CategoricalChartSeriesInfo to a given chart for the CategoricalChartSeriesProperty</summary>
        /// <param name="chart">The chart receiving the value</param>
        /// <param name="oldVal">The previously attached value</param>
        /// <param name="newVal">The newly attached value</param>
        private static void OnCategoricalChartSeriesChanged(XamDataChart chart, CategoricalChartSeriesInfo oldVal, CategoricalChartSeriesInfo newVal)
        {
            // The callback fires for any DependencyObject, but only XamDataChart targets are wired
            // up; on any other target the value is stored and nothing is attached.
            if (chart == null) return;
            // The old value is detached before the new one attaches, so a chart is never owned by
            // both series infos at once.
            if (oldVal != null) oldVal.DetachOwner(chart);
            if (newVal != null) newVal.AttachOwner(chart);
        }

        /// <summary>
        /// Get the NumericChartSeriesInfo for a given chart
        /// </summary>
        /// <param name="target">The chart</param>
        /// <returns>The associated NumericChartSeriesInfo, if one exists, or a null reference otherwise</returns>
        public static NumericChartSeriesInfo GetNumericChartSeries(DependencyObject target)
        {
            return target.GetValue(NumericChartSeriesProperty) as NumericChartSeriesInfo;
        }

        /// <summary>
        /// Set the NumericChartSeriesInfo for a given chart
        /// </summary>
        /// <remarks>
        /// The chart doubles as the DependencyObject target due to oddness with binding values
        /// on a chart to a CategoricalChartSeriesInfo during OnPropertyChanged and factoring 
        /// in both chart layouts (up top, on the left) all at the same time.
        /// </remarks>
        /// <param name="target">The chart</param>
        /// <param name="value">The value</param>
        public static void SetNumericChartSeries(DependencyObject target, object value)
        {
            target.SetValue(NumericChartSeriesProperty, value);
        }

        /// <summary>Attach a NumericChartSeriesInfo to a given chart for the NumericChartSeriesProperty</summary>
        /// <param name="chart">The chart receiving the value</param>
        /// <param name="oldVal">The previously attached value</param>
        /// <param name="newVal">The newly attached value</param>
        private static void OnNumericChartSeriesChanged(XamDataChart chart, NumericChartSeriesInfo oldVal, NumericChartSeriesInfo newVal)
        {
            // Same rule as the categorical case: non-chart targets are ignored, and the old value
            // detaches before the new one attaches.
            if (chart == null) return;
            if (oldVal != null) oldVal.DetachOwner(chart);
            if (newVal != null) newVal.AttachOwner(chart);
        }

        /// <summary>Backing DependencyProperty for CategoricalChartSeriesInfo</summary>
        public static readonly DependencyProperty CategoricalChartSeriesProperty
            = DependencyProperty.RegisterAttached("CategoricalChartSeries", typeof(CategoricalChartSeriesInfo), typeof(ChartSeriesBehavior),
                new PropertyMetadata(null, (o, e) => OnCategoricalChartSeriesChanged(o as XamDataChart, e.OldValue as CategoricalChartSeriesInfo, e.NewValue as CategoricalChartSeriesInfo)));

        /// <summary>Backing DependencyProperty for NumericChartSeriesInfo</summary>
        public static readonly DependencyProperty NumericChartSeriesProperty
            = DependencyProperty.RegisterAttached("NumericChartSeries", typeof(NumericChartSeriesInfo), typeof(ChartSeriesBehavior),
                new PropertyMetadata(null, (o, e) => OnNumericChartSeriesChanged(o as XamDataChart, e.OldValue as NumericChartSeriesInfo, e.NewValue as NumericChartSeriesInfo)));
    }

    /// <summary>
    /// For holding a data item for a CategoricalChartSeries object bound to a 
    /// XamDataChart
    /// </summary>
    public class CategoricalChartDataItem
    {
        /// <summary>A label for the point</summary>
        public string Label { get; set; }

        /// <summary>The value of the point</summary>
        public double Value { get; set; }
    }

    /// <summary>Bindable collection of CategoricalChartDataItem objects</summary>
    public class CategoricalChartDataCollection : System.Collections.ObjectModel.ObservableCollection<CategoricalChartDataItem>
    {
        /// <summary>The [possibly-transformed] ChartValueType of the Values in the collection</summary>
        public ChartValueType ValueType { get; private set; }

        /// <summary>Construct a new CategoricalChartDataCollection from given values, initializing the ValueType property in the process</summary>
        /// <param name="labels">The collection of labels to apply to values when creating CategoricalChartDataItem objects</param>
        /// <param name="values">The collection of values to apply to values when creating CategoricalChartDataItem objects</param>
        public CategoricalChartDataCollection(IEnumerable<string> labels, IEnumerable<double> values, ChartValueType valuetype)
        {
            // Both inputs are materialised once so that each can be indexed below.
            String[] arlabels = labels.ToArray();
            double[] arvalues = values.ToArray();

            ValueType = valuetype;

            // Percentage rescales so the values sum to 100, for example 1, 3 giving 25 and 75.
            // UnnormalizedPercentage treats each value as a fraction, so 0.25 gives 25. Any other
            // type is kept as given.
            switch (valuetype)
            {
                case ChartValueType.Percentage:
                    // A sum of zero makes every point NaN or infinity, since no guard stands in
                    // the way.
                    double dSum = values.Sum();
                    arvalues = values.Select(d => (d / dSum) * 100).ToArray();
                    break;
                case ChartValueType.UnnormalizedPercentage:
                    arvalues = values.Select(d => d * 100).ToArray();
                    break;
            }

            // The loop runs over the labels and indexes the values with the same i, so there must
            // be at least as many values as labels; extra values are dropped.
            for (int i = 0; i < arlabels.Length; i++) this.Add(new CategoricalChartDataItem() { Label = arlabels[i], Value = arvalues[i] });
        }
    }

    /// <summary>
    /// Defines a bindable series for a XamDataChart
    /// </summary>
    public class CategoricalChartSeries
    {
        /// <summary>Create a new CategoricalChartSeries with default parameters</summary>
        public CategoricalChartSeries()
        {
            // New series default to Percentage and read each point through the Value property of
            // CategoricalChartDataItem.
            ValueType = ChartValueType.Percentage;
            ValueMemberPath = "Value";
        }

        /// <summary>The legend label for the series</summary>
        public string SeriesLabel { get; set; }

        /// <summary>The ChartType corresponding to the series</summary>
        public ChartType Type { get; set; }

        /// <summary>The ChartValueType corresponding to the datapoint values for the series</summary>
        public ChartValueType ValueType { get; set; }

        /// <summary>The source of data and labels for the series</summary>
        public CategoricalChartDataCollection Source { get; set; }

        /// <summary>The data value of the series</summary>
        public string ValueMemberPath { get; private set; }

        /// <summary>Axis label to apply to the series ValueAxis</summary>
        public string ValueAxisLabel { get; set; }

        /// <summary>Axis label to apply to the series CategoryAxis</summary>
        public string CategoryAxisLabel { get; set; }
    }
}
