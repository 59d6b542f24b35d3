/*
 * Works out an axis minimum and maximum from the user bounds, falling back to the target axis's
 * data range for any bound that is NaN or infinite. A range whose two ends are equal is widened,
 * and any end the user did not set is snapped outward: to a power of the base on a logarithmic
 * axis, or to a multiple of an interval on a linear one. On a linear axis the interval comes from
 * the span or from a LinearNumericSnapper. When the axis favors labelling the scale ends, the
 * snapper runs once more on the snapped range, and a changed interval re-snaps both ends. Results
 * are returned through the out parameters.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    [WidgetIgnoreDepends("NumericAxisBase")]
    [WidgetIgnoreDepends("NumericRadiusAxis")]
    [WidgetIgnoreDepends("NumericYAxis")]
    internal class AutoRangeCalculator
    {
        public static void CalculateRange(NumericAxisBase target,
            [MutableParameter()] double userMinimum, [MutableParameter()] double userMaximum, bool isLogarithmic, int logarithmBase, out double minimumValue, out double maximumValue)
        {
            // Missing user bounds become +∞ and −∞, so the Math.Min and Math.Max below take the
            // data range's value instead.
            minimumValue = (!double.IsNaN(userMinimum) && !double.IsInfinity(userMinimum)) ? userMinimum : double.PositiveInfinity;
            maximumValue = (!double.IsNaN(userMaximum) && !double.IsInfinity(userMaximum)) ? userMaximum : double.NegativeInfinity;
            double minValue = minimumValue, maxValue = maximumValue;

            // If target or its range is null, an end stays infinite, the block below is skipped,
            // and that end comes out as +∞ (minimum) or −∞ (maximum).
            if (double.IsInfinity(minValue) || double.IsInfinity(maxValue))
            {
                if (target != null)
                {
                    var axisRange = target.GetAxisRange();
                    if (axisRange != null)
                    {
                        minValue = Math.Min(minValue, axisRange.Minimum);
                        maxValue = Math.Max(maxValue, axisRange.Maximum);
                    }
                }
            }
            if (!double.IsInfinity(minValue) && !double.IsInfinity(maxValue))
            {
                // Widens equal ends by 10% away from zero on each side: 5..5 becomes 4.5..5.5, and
                // −5..−5 becomes −5.5..−4.5.
                if (minValue == maxValue && minValue != 0)
                {
                    minValue *= minValue > 0 ? .9 : 1.1;
                    maxValue *= maxValue > 0 ? 1.1 : .9;
                }
                if (minValue == maxValue && minValue == 0)
                {
                    maxValue = 1;
                }
                // Only the user bounds are swapped here; a comparison with NaN is false, so a
                // missing bound never triggers a swap.
                if (userMinimum > userMaximum)
                {
                    var tmp = userMaximum;
                    userMaximum = userMinimum;
                    userMinimum = tmp;
                }
                var snapMin = (double.IsNaN(userMinimum) || double.IsInfinity(userMinimum)) ? minValue : userMinimum;
                var snapMax = (double.IsNaN(userMaximum) || double.IsInfinity(userMaximum)) ? maxValue : userMaximum;

                if (isLogarithmic)
                {
                    // Log scales need a positive minimum: with base 10 and snapMax 0.05, the floor
                    // of the log, −1.30, gives −2, so the minimum becomes 0.01.
                    if (snapMin <= 0)
                    {
                        if (snapMax > 1)
                            snapMin = 1;
                        else
                            snapMin = Math.Pow(logarithmBase, Math.Floor(Math.Log(snapMax, logarithmBase)));
                    }
                    // An unset minimum of 37 in base 10 floors to 10, and an unset maximum of 420
                    // ceils to 1000.
                    if (double.IsNaN(userMinimum) || double.IsInfinity(userMinimum))
                    {
                        double log = Math.Log(snapMin, logarithmBase);
                        minValue = Math.Pow(logarithmBase, Math.Floor(log));
                    }
                    else
                        minValue = snapMin;

                    if (double.IsNaN(userMaximum) || double.IsInfinity(userMaximum))
                        maxValue = Math.Pow(logarithmBase, Math.Ceiling(Math.Log(snapMax, logarithmBase)));
                    else
                        maxValue = snapMax;
                }
                else
                {
                    // One tenth of the span's power of ten: for 0..437, log10 gives 2.64, floored
                    // to 2, so the interval is 10. A zero span gives log10 of −∞, so the interval
                    // is 0, and the interval != 0 guards below then fall back to the snap bounds.
                    var interval = Math.Pow(10, Math.Floor(Math.Log10(snapMax - snapMin)) - 1);
                    var resolutionExtent = target != null ? target.GetResolutionExtent() : 0;
                    // The snapper's Interval replaces the span-based one only when the axis has a
                    // positive resolution extent and neither bound is set by the user.
                    if (target != null && resolutionExtent > 0 && !target.HasUserMinimum && !target.HasUserMaximum)
                    {
                        LinearNumericSnapper snapper = new LinearNumericSnapper(
                            (double)minValue,
                            (double)maxValue,
                            resolutionExtent,
                            target.ResolveHeuristicResolution(),
                            target.CachedActualMaxPrecision);
                        interval = snapper.Interval;
                    }
                    else if (target != null && target.CachedFavorLabellingScaleEnd && resolutionExtent > 0)
                    {
                        // Where one bound is set, the user value takes the place of the computed
                        // end in the snapper's input.
                        if (!target.HasUserMinimum || !target.HasUserMaximum)
                        {
                            double tempMinimumValue = minValue;
                            double tempMaximumValue = maxValue;
                            if (target.HasUserMinimum)
                            {
                                tempMinimumValue = userMinimum;
                            }
                            if (target.HasUserMaximum)
                            {
                                tempMaximumValue = userMaximum;
                            }

                            LinearNumericSnapper snapper = new LinearNumericSnapper(
                                (double)tempMinimumValue,
                                (double)tempMaximumValue,
                                resolutionExtent,
                                target.ResolveHeuristicResolution(),
                                target.CachedActualMaxPrecision);
                            interval = snapper.Interval;
                        }
                    }

                    // The unset minimum is floored to a multiple of the interval: with interval
                    // 10, 3 becomes 0. Small intervals go through decimal, so a product such as
                    // 0.1 × 3 comes out as 0.3 rather than the double result 0.30000000000000004.
                    if (double.IsNaN(userMinimum) || double.IsInfinity(userMinimum))
                        if (!double.IsNaN(minValue) && !double.IsNaN(interval) && interval != 0)
                            if (interval <= XamDataChart.DecimalMinimumValueAsDouble)
                                minValue = Convert.ToDouble(Convert.ToDecimal(interval) * Convert.ToDecimal(Math.Floor(minValue / interval)));
                            else
                                minValue = interval * Math.Floor(minValue / interval);
                        else
                            minValue = snapMin;
                    else
                        minValue = snapMin;

                    if (double.IsNaN(userMaximum) || double.IsInfinity(userMaximum))
                        if (!double.IsNaN(maxValue) && !double.IsNaN(interval) && interval != 0)
                        {
                            // With interval 10, a maximum of 437 ceils to 44, which gives 440.
                            var preliminaryMax = Math.Ceiling(maxValue / interval);
                            // All three values are checked against
                            // XamDataChart.DecimalMaximumValueAsDouble before the decimal
                            // conversion; otherwise the product is formed in double.
                            if (preliminaryMax <= XamDataChart.DecimalMaximumValueAsDouble && interval <= XamDataChart.DecimalMaximumValueAsDouble && interval * preliminaryMax <= XamDataChart.DecimalMaximumValueAsDouble)
                                maxValue = Convert.ToDouble(Convert.ToDecimal(interval) * Convert.ToDecimal(preliminaryMax));
                            else
                                maxValue = interval * preliminaryMax;
                        }
                        else
                            maxValue = snapMax;
                    else
                        maxValue = snapMax;

                    // Second pass: the snapper is run on the range that was just snapped, and only
                    // a changed interval re-snaps the unset ends with the same floor and ceiling
                    // rules.
                    if (target != null && target.CachedFavorLabellingScaleEnd && target.CachedFavorLabellingScaleEnd && resolutionExtent > 0)
                    {
                        if (!target.HasUserMinimum || !target.HasUserMaximum)
                        {
                            LinearNumericSnapper snapper = new LinearNumericSnapper(
                              (double)minValue,
                              (double)maxValue,
                              resolutionExtent,
                              target.ResolveHeuristicResolution(),
                              target.CachedActualMaxPrecision);
                            double newInterval = snapper.Interval;

                            if (newInterval != interval)
                            {
                                interval = newInterval;

                                if (double.IsNaN(userMinimum) || double.IsInfinity(userMinimum))
                                    if (!double.IsNaN(minValue) && !double.IsNaN(interval) && interval != 0)
                                        if (interval <= XamDataChart.DecimalMinimumValueAsDouble)
                                            minValue = Convert.ToDouble(Convert.ToDecimal(interval) * Convert.ToDecimal(Math.Floor(minValue / interval)));
                                        else
                                            minValue = interval * Math.Floor(minValue / interval);
                                    else
                                        minValue = snapMin;
                                else
                                    minValue = snapMin;

                                if (double.IsNaN(userMaximum) || double.IsInfinity(userMaximum))
                                    if (!double.IsNaN(maxValue) && !double.IsNaN(interval) && interval != 0)
                                    {
                                        var preliminaryMax = Math.Ceiling(maxValue / interval);
                                        if (preliminaryMax <= XamDataChart.DecimalMaximumValueAsDouble && interval <= XamDataChart.DecimalMaximumValueAsDouble && interval * preliminaryMax <= XamDataChart.DecimalMaximumValueAsDouble)
                                            maxValue = Convert.ToDouble(Convert.ToDecimal(interval) * Convert.ToDecimal(preliminaryMax));
                                        else
                                            maxValue = interval * preliminaryMax;
                                    }
                                    else
                                        maxValue = snapMax;
                                else
                                    maxValue = snapMax;
                            }
                        }
                    }
                }
            }
            // Returns both ends, whether or not a finite range was found.
            minimumValue = minValue;
            maximumValue = maxValue;
        }
    }
}
