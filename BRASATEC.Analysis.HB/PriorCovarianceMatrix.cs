namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// Prior covariance matrices for the upper-level model.
    /// </summary>
    public static class PriorCovarianceMatrix
    {
        /// <summary>
        /// The prior for items coded against a reference item held at zero: variance times
        /// (I + J), J all ones, so that the difference between any two items, the reference one
        /// included, has the same prior variance (twice the variance).
        /// </summary>
        public static double[][] MaxDiff(double variance, int variables)
        {
            var prior = new double[variables][];
            for (int i = 0; i < variables; i++)
            {
                prior[i] = new double[variables];
                for (int j = 0; j < variables; j++)
                    prior[i][j] = variance * (i == j ? 2 : 1);
            }

            return prior;
        }
    }
}
