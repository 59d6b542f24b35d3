/*
 * Registers an attached property that links a CategoricalChartSeriesInfo to a XamDataChart.
 * Whenever the property changes on a chart, the previous info object is detached from that chart
 * and the new one is attached, so the info object, not the chart, manages the series. Only the
 * attached property's value is stored; what the info does with its owner happens inside
 * AttachOwner and DetachOwner.
 */
using System.Windows;
using Synetors.Controls.Charts;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Provides an attached property to store a CategoricalChartSeriesInfo otherwise not able to be stored as an attached dependency property.
    /// </summary>
    internal class CategoricalChartSeriesBehavior : DependencyObject
    {
        #region CategoricalChartSeries

        /// <summary>
        /// The change callback casts the target to XamDataChart and the values to
        /// CategoricalChartSeriesInfo, so setting the property on any other element reaches the
        /// handler with a null chart and is ignored.
        /// </summary>
        public static readonly DependencyProperty CategoricalChartSeriesProperty =
            DependencyProperty.RegisterAttached("CategoricalChartSeries", typeof(CategoricalChartSeriesInfo), typeof(CategoricalChartSeriesBehavior),
            new PropertyMetadata(null, (o, e) =>
                        OnCategoricalChartSeriesChanged(o as XamDataChart,
                        e.OldValue as CategoricalChartSeriesInfo, e.NewValue as CategoricalChartSeriesInfo)));

        public static CategoricalChartSeriesInfo GetCategoricalChartSeries(DependencyObject target)
        {
            return target.GetValue(CategoricalChartSeriesProperty) as CategoricalChartSeriesInfo;
        }

        /// <summary>
        /// The value parameter is typed object, but SetValue checks it against the registered
        /// CategoricalChartSeriesInfo type and rejects values of other types.
        /// </summary>
        public static void SetCategoricalChartSeries(DependencyObject target, object value)
        {
            target.SetValue(CategoricalChartSeriesProperty, value);
        }

        private static void OnCategoricalChartSeriesChanged(XamDataChart chart,
                                            CategoricalChartSeriesInfo oldVal, CategoricalChartSeriesInfo newVal)
        {
            if (chart == null)
                return;

            // The old value is detached before the new one is attached; setting the property to
            // null only detaches, and setting it from null only attaches.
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
