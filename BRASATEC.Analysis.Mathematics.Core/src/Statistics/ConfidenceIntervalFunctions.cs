/*
 * Builds a two-sided interval of average plus or minus a Student's t critical value times the
 * standard error, then passes each limit through Bound with minValue and maxValue.
 */
using System;
using BRASATEC.Analysis.Mathematics.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Mathematics.Core.Statistics
{
    public static class ConfidenceIntervalFunctions
    {
        public static ConfidenceIntervals FromStandardDeviation(double average, 
            double standardDeviation, 
            double effectiveSampleSize, 
            double minValue = double.MinValue,
            double maxValue = double.MaxValue,
            ConfidenceIntervalPercentage confidenceInterval = ConfidenceIntervalPercentage.P0_95)
        {
			// For example, a standard deviation of 10 with 25 effective samples gives a standard
			// error of 2.
			var standardError = standardDeviation / Math.Sqrt(effectiveSampleSize);
			return FromStandardError(average, standardError, effectiveSampleSize, minValue, maxValue, confidenceInterval);
        }

		public static ConfidenceIntervals FromStandardError(double average,
			double standardError,
			double effectiveSampleSize,
			double minValue = double.MinValue,
			double maxValue = double.MaxValue,
							ConfidenceIntervalPercentage confidenceInterval = ConfidenceIntervalPercentage.P0_95)
		{
			var criticalValue = StudentsTTable.GetCriticalValue(confidenceInterval, effectiveSampleSize);
			// With average 50, standard error 2 and a critical value of 2, the limits are 46 and
			// 54.
			var marginOfError = standardError * criticalValue;

			var lowerLimit = average - marginOfError;
			var upperLimit = average + marginOfError;

			// The defaults are the double extremes.
			return new ConfidenceIntervals(lowerLimit.Bound(minValue, maxValue), upperLimit.Bound(minValue, maxValue));
		}
    }
}
