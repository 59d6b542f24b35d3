using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using BRASATEC.Analysis.Mathematics.Statistics;

namespace BRASATEC.Analysis.BoxPlots
{
  /// <summary>
  /// Represents a 5-number summary for use in a box-and-whisker plot.
  /// </summary>
  public class BoxPlot
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BoxPlot"/> class.
    /// </summary>
    /// <param name="values">The set of values to be represented.</param>
    /// <exception cref="ArgumentNullException"><c>values</c> cannot be null.</exception>
    public BoxPlot(IEnumerable<double> values)
    {
      if (values == null)
        throw new ArgumentNullException("values");

      // An empty sequence leaves all six statistics at 0 instead of throwing from Min, Max or
      // Average.
      if (values.Any())
      {
        Minimum = values.Min();
        Maximum = values.Max();
        Mean = values.Average();

        var quartiles = GetQuartiles(values);
        FirstQuartile = quartiles.Item1;
        Median = quartiles.Item2;
        ThirdQuartile = quartiles.Item3;
      }
    }

    #region Properties

    /// <summary>
    /// Gets the first quartile.
    /// </summary>
    public double FirstQuartile
    {
      get;
    }

    /// <summary>
    /// Gets the maximum of all values.
    /// </summary>
    public double Maximum
    {
      get;
    }

    /// <summary>
    /// Gets the mean of all values.
    /// </summary>
    public double Mean
    {
      get;
    }

    /// <summary>
    /// Gets the median value of all values.
    /// </summary>
    public double Median
    {
      get;
    }

    /// <summary>
    /// Gets the minimum of all values.
    /// </summary>
    public double Minimum
    {
      get;
    }

    /// <summary>
    /// Gets the third quartile.
    /// </summary>
    public double ThirdQuartile
    {
      get;
    }

    /// <summary>
    /// Gets or sets the name to use when displaying this <see cref="BoxPlot"/>.
    /// </summary>
    public string DisplayLabel
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the precision to use when displaying numbers in this <see cref="BoxPlot"/>.
    /// </summary>
    public int? DisplayPrecision
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the culture to use when displaying this <see cref="BoxPlot"/>.
    /// </summary>
    public CultureInfo DisplayLocale
    {
      get;
      set;
    }

    #endregion Properties

    #region Private Structs

    /// <summary>
    /// Holds the ordered values and their count for the quartile calculation.
    /// </summary>
    private struct QuartileResults
    {
      #region Fields

      public int count;
      public IOrderedEnumerable<double> orderedValues;

      #endregion Fields
    }

    #endregion Private Structs

    #region Private Methods

    /// <summary>
    /// Gets the first, second, and third quartile.
    /// </summary>
    /// <param name="values">The values list.</param>
    private (double FirstQuartile, double Median, double ThirdQuartile) GetQuartiles(IEnumerable<double> values)
    {
      // The ordering is lazy, so every Count, First or ElementAt re-sorts and re-enumerates the
      // source.
      var sorted = new QuartileResults { orderedValues = values.OrderBy(x => x) };
      sorted.count = sorted.orderedValues.Count();

      // An empty sequence never reaches here from the constructor. With one value, all three
      // quartiles equal that value.
      if (sorted.count <= 1)
      {
        var min = sorted.orderedValues.FirstOrDefault();

        return (min, min, min);
      }
      else if (sorted.count == 2)
      {
        var min = sorted.orderedValues.First();
        var dif = sorted.orderedValues.Last() - min;

        // With two values, the quartiles sit a quarter and three quarters of the way along the
        // range. For 2 and 10 this gives 4, 6 and 8.
        return (min + (dif * 0.25), sorted.orderedValues.Average(), min + (dif * 0.75));
      }
      else if (sorted.count == 3)
      {
        var median = StatisticalFunctions.Median(sorted.orderedValues);

        // With three values, each quartile is the midpoint of the median and an end value. For 1,
        // 5 and 9 this gives 3, 5 and 7.
        return ((sorted.orderedValues.First() + median) * 0.50, median, (sorted.orderedValues.Last() + median) * 0.50);
      }
      else
      {
        return (GetQuartile(0.25, sorted), GetQuartile(0.50, sorted), GetQuartile(0.75, sorted));
      }
    }

    /// <summary>
    /// Gets the specified quartile.
    /// </summary>
    /// <param name="quartile">The quartile to fetch.</param>
    /// <param name="sorted">Object holding the ordered values and their count.</param>
    private static double GetQuartile(double quartile, QuartileResults sorted)
    {
      // Position uses the (n + 1) method, 1-based. For n = 4, the first quartile is at 0.25 * 5 =
      // 1.25, giving floor 1 and a fraction of 0.25.
      double index = quartile * (sorted.count + 1);
      double decimalPart = index % 1;

      // Converts the 1-based position to a 0-based index. For n >= 4 and quartiles of 0.25 to 0.75
      // the index stays within 0..n-2, so index + 1 is always valid.
      index = Math.Floor(index) - 1;

      if (decimalPart == 0)
      {
        return sorted.orderedValues.ElementAt((int)index);
      }
      else
      {
        var lower = sorted.orderedValues.ElementAt((int)index);
        // Linear interpolation between neighbours. With values 1, 2, 3, 4, Q1 = 1 + (2 - 1) * 0.25
        // = 1.25.
        double offset = ((sorted.orderedValues.ElementAt((int)index + 1) - lower) * decimalPart);

        return lower + offset;
      }
    }

    #endregion Private Methods
  }
}
