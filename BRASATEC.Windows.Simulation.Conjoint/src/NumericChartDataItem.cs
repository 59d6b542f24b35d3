/*
 * Turns two sequences of numbers into an observable list of labelled X/Y points, scaling each axis
 * to percent when its value type asks for it. NumericChartSeries bundles such a list with a label,
 * a chart type, value types, axis titles and the fixed member paths "X" and "Y".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Charts;
using System.Collections.ObjectModel;

namespace BRASATEC.Windows.Simulation.Conjoint {
    class NumericChartDataItem {
        public string Label { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    class NumericChartDataCollection : ObservableCollection<NumericChartDataItem> {
        public ChartValueType XValueType { get; private set; }
        public ChartValueType YValueType { get; private set; }

        /// <summary>
        /// y, and labels when given, must have at least as many items as x, because the loop
        /// indexes them by x's positions; extra items are ignored.
        /// </summary>
        public NumericChartDataCollection(IEnumerable<double> x, IEnumerable<double> y, ChartValueType xvaluetype,ChartValueType yvaluetype, IEnumerable<string> labels = null) {
            var xarray = x.ToArray();
            var yarray = y.ToArray();
            XValueType = xvaluetype;
            switch (XValueType) {
                case ChartValueType.Percentage:
                    var xsum = x.Sum();
                    // Percentage rescales each value to its share of the total. Example: 1 and 3
                    // become 25 and 75.
                    xarray = x.Select(d => d / xsum * 100).ToArray();
                    break;
                case ChartValueType.UnnormalizedPercentage:
                    // UnnormalizedPercentage treats values as fractions. Example: 0.25 becomes 25.
                    xarray = x.Select(d => d * 100).ToArray();
                    break;
            }
            YValueType = yvaluetype;
            switch (YValueType) {
                case ChartValueType.Percentage:
                    var ysum = y.Sum();
                    yarray = y.Select(d => d / ysum * 100).ToArray();
                    break;
                case ChartValueType.UnnormalizedPercentage:
                    yarray = y.Select(d => d * 100).ToArray();
                    break;
            }
            if (labels != null) {
                var labelarray = labels.ToArray();
                for (int i=0;i<xarray.Length;i++) {
                    Add(new NumericChartDataItem() { X = xarray[i], Y = yarray[i], Label = labelarray[i] });
                }
            } else {
                for (int i = 0; i < xarray.Length; i++) {
                    Add(new NumericChartDataItem() { X = xarray[i], Y = yarray[i] });
                }
            }
        }
    }

    /// <summary>
    /// Defaults to plain numbers on X and percentages on Y. The member paths match
    /// NumericChartDataItem's X and Y properties.
    /// </summary>
    class NumericChartSeries {
        public NumericChartSeries() {
            XValueType = ChartValueType.Number;
            YValueType = ChartValueType.Percentage;
            XMemberPath = "X";
            YMemberPath = "Y";
        }
        public string SeriesLabel { get; set; }
        public ChartType Type { get; set; }
        public NumericChartDataCollection Source { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public string XAxisLabel { get; set; }
        public string YAxisLabel { get; set; }
        public string XMemberPath { get; private set; }
        public string YMemberPath { get; private set; }
    }
}
