/*
 * Builds data for categorical charts. The collection pairs each label with a value, can turn the
 * values into fractions of their total, and can attach tool tips. The series object bundles one
 * such collection with display settings such as chart type, precision, locale and axis labels.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CategoricalChartDataCollection : ObservableCollection<CategoricalChartDataItem>
    {
        public ChartValueType ValueType { get; private set; }

        public CategoricalChartDataCollection(ChartValueType valueType, System.Collections.Generic.IList<string> labels, System.Collections.Generic.IList<double> values, System.Collections.Generic.IList<string> toolTips = null)
        {
            this.ValueType = valueType;

            // Percentage values become fractions of their total: 1 and 3 sum to 4 and become 0.25
            // and 0.75. A zero total gives NaN or infinity from the double division.
            if (valueType == ChartValueType.Percentage)
            {
                double sum = values.Sum();

                values = values.Select((double d) => d / sum).ToArray();
            }

            // The label count drives the loop, so the values, and the tool tips when given, need
            // at least as many entries, read at the same index as each label.
            for (int i = 0; i < labels.Count; i++)
            {
                CategoricalChartDataItem cci = new CategoricalChartDataItem() { Label = labels[i], Value = values[i] };

                if (toolTips != null)
                {
                    cci.ToolTip = toolTips[i];
                }

                this.Add(cci);
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CategoricalChartDataItem
    {
        public string Label { get; set; }

        public double Value { get; set; }

        public string ToolTip { get; set; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CategoricalChartSeries
    {
        public CategoricalChartSeries()
        {
            // A new series defaults to percentage values and reads each item's Value property;
            // this ValueType is set apart from the ValueType of its Source collection.
            this.ValueType = ChartValueType.Percentage;
            this.ValueMemberPath = "Value";
        }

        public string SeriesLabel { get; set; }

        public ChartType Type { get; set; }

        public ChartValueType ValueType { get; set; }

        public CategoricalChartDataCollection Source { get; set; }

        public string ValueMemberPath { get; private set; }

        public int Precision { get; set; }

        public CultureInfo Locale { get; set; }

        public string ValueAxisLabel { get; set; }

        public string CategoryAxisLabel { get; set; }

        public bool ShowCustomToolTips { get; set; }
    }
}
