namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// Attribute values as level codes: level i (from 1) has code i, and a value between two
    /// adjacent level values gets the code between theirs in proportion (beyond the first or
    /// last level, the nearest two levels' proportion carries on).
    /// </summary>
    public static class LevelValues
    {
        public static double ToLevelCode(double value, double[] levelvalues)
        {
            if (levelvalues.Length == 1)
            {
                return 1;
            }
            int segment = levelvalues.Length - 2;
            for (int i = 0; i < levelvalues.Length - 1; i++)
            {
                double low = System.Math.Min(levelvalues[i], levelvalues[i + 1]);
                double high = System.Math.Max(levelvalues[i], levelvalues[i + 1]);
                if (value >= low && value <= high)
                {
                    segment = i;
                    break;
                }
                if (i == 0 && (levelvalues[1] > levelvalues[0] ? value < low : value > high))
                {
                    segment = 0;
                    break;
                }
            }
            double span = levelvalues[segment + 1] - levelvalues[segment];
            return segment + 1 + (span == 0 ? 0 : (value - levelvalues[segment]) / span);
        }
    }
}
