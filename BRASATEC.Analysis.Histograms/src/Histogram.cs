/*
 * Counts values, plain or weighted, into named series over one shared set of bins, and builds
 * contiguous bin edges in three ways. The constructor fixes the bins and labels and gives each
 * series a zeroed array sized by the label count. The add methods then scan the bins in order and
 * credit the first bin whose Max is at least the value. Each static builder makes every bin start
 * at the previous bin's Max and pins the last Max to the upper bound. An enum carries display
 * descriptions for three creation modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Histograms
{
    public class Histogram
    {
        public string[] Labels { get; private set; }
        private readonly HistogramBin[] _bins;

        public IEnumerable<string> SeriesLabels => Values.Keys;

        public int SeriesCount => Values.Count();

        /// <summary>
        /// Keyed by series label; the arrays are sized by Labels.Length while the add methods index
        /// them by bin position.
        /// </summary>
        public Dictionary<string, double[]> Values { get; private set; } = new Dictionary<string, double[]>();

        public Histogram(IEnumerable<HistogramBin> bins, IEnumerable<string> labels, params string[] seriesLabels)
        {
            _bins = bins?.ToArray() ?? throw new NullReferenceException(nameof(bins));
            Labels = labels?.ToArray() ?? throw new NullReferenceException(nameof(labels));
            if (seriesLabels != null)
            {
                foreach (var label in seriesLabels)
                {
                    // A repeated series label replaces the earlier array with a fresh zeroed one.
                    Values[label] = new double[Labels.Length];
                }
            }
        }

        public void AddValuesToSeries(string series, IEnumerable<double> values)
        {
            if (!Values.ContainsKey(series))
            {
                throw new Exception("Invalid series");
            }

            var totalbins = _bins.Length;

            foreach (var value in values)
            {
                for (int i = 0; i < totalbins; i++)
                {
                    // Only Max is tested, so a value below the first bin's Min still lands in bin
                    // 0, and a value above the last Max is counted nowhere. With edges 0, 10, 20,
                    // a value of 10 goes to bin 0 and 25 is skipped.
                    if (value <= _bins[i].Max)
                    {
                        Values[series][i] += 1;
                        //break because ++ for this bin and go to next value
                        break;
                    }
                }
            }
        }

        public void AddValuesToSeries(string series, IEnumerable<double> values, IEnumerable<double> weights)
        {
            if (!Values.ContainsKey(series))
            {
                throw new Exception("Invalid series");
            }

            var totalbins = _bins.Length;
            var valuesarray = values.ToArray();
            var weightsarray = weights.ToArray();

            for(int v = 0; v < valuesarray.Length;v++)
            {

                for (int i = 0; i < totalbins; i++)
                {
                    if(valuesarray[v] <= _bins[i].Max)
                    {
                        // Weights are paired with values by position, so the bin gains the weight
                        // at index v rather than 1.
                        Values[series][i] += weightsarray[v];

                        break;
                    }
                }

            }
        }

        public static HistogramBin[] ComputeBins(int count, double min, double max)
        {
            var histogramNumberCount = count;

            if (histogramNumberCount > 5)
            {
                // Above 5, the bin count becomes the square root of count, capped at 100 and
                // rounded up. For example, 50 gives about 7.07, so 8 bins, and 20000 gives 100.
                // Counts from 1 to 5 are used as they are.
                histogramNumberCount = Convert.ToInt32(Math.Ceiling(Math.Min(100, Math.Sqrt(histogramNumberCount))));
            }

            if (histogramNumberCount == 0)
            {
                histogramNumberCount = 1;
            }
            var interval = (max - min) / histogramNumberCount;

            var bins = new HistogramBin[histogramNumberCount];
            bins[0] = new HistogramBin
            {
                Min = min,
                Max = min + interval
            };

            for (var i = 1; i < histogramNumberCount; i++)
            {
                bins[i] = new HistogramBin
                {
                    Min = bins[i - 1].Max,
                    Max = bins[i - 1].Max + interval
                };
            }
            // Repeated additions of interval can drift in floating point, so the last edge is set
            // to max exactly.
            bins[histogramNumberCount - 1].Max = max;
            return bins;
        }

        public static HistogramBin[] ComputeFixedWidthBins(double min, double max, double width)
        {
            // For example min 3, max 27, width 10 spans the rounded edges 0 to 30, giving 3 bins.
            int bincount = Convert.ToInt32(Math.Round((max.Ceiling(width) - min.Floor(width)) / width));
            if (bincount == 0)
            {
                bincount = 1;
            }

            var bins = new HistogramBin[bincount];
            // The first bin starts at min rounded down to a multiple of width, as in the example
            // above.
            bins[0] = new HistogramBin
            {
                Min = min.Floor(width),
                Max = min.Floor(width) + width
            };

            for (var i = 1; i < bincount; i++)
            {
                bins[i] = new HistogramBin
                {
                    Min = bins[i - 1].Max,
                    Max = bins[i - 1].Max + width
                };
            }

            // The last edge is rounded up to a multiple of width, here 30, which matches the last
            // computed edge.
            bins[bincount - 1].Max = max.Ceiling(width);
            return bins;
        }

        public static HistogramBin[] ComputeFixedCountBins(double min, double max, int bincount)
        {
            // For example, min 0, max 10 and 4 bins give an interval of 2.5 and edges 0, 2.5, 5,
            // 7.5 and 10.
            double interval = (max - min) / bincount;

            var bins = new HistogramBin[bincount];
            bins[0] = new HistogramBin
            {
                Min = min,
                Max = min + interval
            };

            for (var i = 1; i < bincount; i++)
            {
                bins[i] = new HistogramBin
                {
                    Min = bins[i - 1].Max,
                    Max = bins[i - 1].Max + interval
                };
            }

            // As in ComputeBins, this keeps the upper edge exactly at max despite accumulated
            // rounding.
            bins[bincount - 1].Max = max;
            return bins;
        }
    }

    /// <summary>
    /// Its edges are mutable, and the add methods read only Max.
    /// </summary>
    public class HistogramBin
    {
        public double Min { get; set; }
        public double Max { get; set; }
    }

    public enum HistogramBinCreationMethod
    {
        [System.ComponentModel.Description("Automatic")]
        Automatic,
        [System.ComponentModel.Description("Fixed Width")]
        FixedWidth,
        [System.ComponentModel.Description("Fixed Count")]
        FixedCount
    }
}
