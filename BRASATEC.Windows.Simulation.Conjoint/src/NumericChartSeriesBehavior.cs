/*
 * Registers an attached property that links a NumericChartSeriesInfo to a XamDataChart. A property
 * change detaches the old info from the chart and attaches the new one, so the info object
 * controls the chart's numeric series. Targets that are not charts are ignored by the change
 * handler.
 */
using System.Windows;
using Synetors.Controls.Charts;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class NumericChartSeriesBehavior : DependencyObject
    {
        #region NumericChartSeries

        public static readonly DependencyProperty NumericChartSeriesProperty =
            DependencyProperty.RegisterAttached("NumericChartSeries", typeof(NumericChartSeriesInfo), typeof(NumericChartSeriesBehavior),
            new PropertyMetadata(null, (o, e) =>
                        OnNumericChartSeriesChanged(o as XamDataChart,
                        e.OldValue as NumericChartSeriesInfo, e.NewValue as NumericChartSeriesInfo)));

        /// <summary>
        /// Returns null when nothing is set or the stored value is not a NumericChartSeriesInfo.
        /// </summary>
        public static NumericChartSeriesInfo GetNumericChartSeries(DependencyObject target)
        {
            return target.GetValue(NumericChartSeriesProperty) as NumericChartSeriesInfo;
        }

        public static void SetNumericChartSeries(DependencyObject target, object value)
        {
            target.SetValue(NumericChartSeriesProperty, value);
        }

        private static void OnNumericChartSeriesChanged(XamDataChart chart,
                                            NumericChartSeriesInfo oldVal, NumericChartSeriesInfo newVal)
        {
            if (chart == null)
                return;

            // Detaching comes first, so the chart is released by the old info before the new one
            // takes it; null on either side skips that step.
            if (oldVal != null)
            {
                oldVal.DetachOwner(chart);
            }

            if (newVal != null)
            {
                newVal.AttachOwner(chart);
            }
        }

        #endregion
    }
}
