using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data.VariableCoding.Core
{
    /// <summary>
    /// Maps a level value onto its 1-based level code and back (written from the simulator's
    /// callers). Values between two levels get a fractional code by straight-line interpolation;
    /// values outside the levels are projected from the two end levels, e.g. levels 10, 20, 30 give
    /// 15 the code 1.5 and 40 the code 4.
    /// </summary>
    public static class ValueCodeMapping
    {
        public static double ToCode(this double value, IList<double> levelValues)
        {
            if (levelValues.Count == 1)
            {
                return 1;
            }

            for (int i = 0; i < levelValues.Count - 1; i++)
            {
                if (value == levelValues[i])
                {
                    return i + 1;
                }

                if (Math.Min(levelValues[i], levelValues[i + 1]) <= value && value <= Math.Max(levelValues[i], levelValues[i + 1]))
                {
                    return i + 1 + (value - levelValues[i]) / (levelValues[i + 1] - levelValues[i]);
                }
            }

            // Outside the levels: project from the end segment nearest to the value.
            int last = levelValues.Count - 1;
            int k = Math.Abs(value - levelValues[0]) <= Math.Abs(value - levelValues[last]) ? 0 : last - 1;
            return k + 1 + (value - levelValues[k]) / (levelValues[k + 1] - levelValues[k]);
        }

        public static double ToValue(this double code, IList<double> levelValues)
        {
            if (levelValues.Count == 1)
            {
                return levelValues[0];
            }

            int k = Math.Max(1, Math.Min(levelValues.Count - 1, (int)Math.Floor(code)));
            return levelValues[k - 1] + (code - k) * (levelValues[k] - levelValues[k - 1]);
        }

        /// <summary>
        /// True when the value lies below the smallest or above the largest level value.
        /// </summary>
        public static bool IsExtrapolatedValue(double value, IList<double> levelValues)
        {
            return value < levelValues.Min() || value > levelValues.Max();
        }
    }
}
