/*
 * Keeps, for each respondent, a count of saved draws, a running likelihood total and per-variable
 * sums and sums of squares, so averages and spreads come out without storing the draws themselves.
 * Create sizes every array once for a fixed number of respondents and variables. Add accumulates
 * one draw, optionally resetting that respondent first. GetAverage divides by the count.
 */
namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// Sums of each respondent's saved draws, for the averaged betas after estimation.
    /// </summary>
    public interface ICumulativeBetas
    {
        /// <summary>
        /// Adds a draw and its likelihood; restart drops the draws added before.
        /// </summary>
        void Add(int respondent, double likelihood, double[] betas, bool restart);

        /// <summary>
        /// The mean likelihood and betas over the saved draws, and each beta's mean squared
        /// deviation from its mean.
        /// </summary>
        void GetAverage(int respondent, out double likelihood, out double[] betas, out double[] squaredErrors);
    }

    public class CumulativeBetas : ICumulativeBetas
    {
        /// <summary>
        /// Draws added since the respondent's last restart; the divisor in GetAverage.
        /// </summary>
        private int[] aiDraws;
        private double[] adLikelihoods;
        private double[][] aadSums;
        private double[][] aadSumsOfSquares;

        private CumulativeBetas() { }

        /// <summary>
        /// The constructor is private, so this is the only way to get a store. Each respondent gets
        /// arrays of `variables` length, and a betas array passed to Add must not be longer.
        /// </summary>
        public static ICumulativeBetas Create(int respondents, int variables)
        {
            var store = new CumulativeBetas
            {
                aiDraws = new int[respondents],
                adLikelihoods = new double[respondents],
                aadSums = new double[respondents][],
                aadSumsOfSquares = new double[respondents][]
            };
            for (int i = 0; i < respondents; i++)
            {
                store.aadSums[i] = new double[variables];
                store.aadSumsOfSquares[i] = new double[variables];
            }

            return store;
        }

        public void Add(int respondent, double likelihood, double[] betas, bool restart)
        {
            // Resets the count, the likelihood total and the first betas.Length sums before
            // adding, so this draw becomes the first one counted.
            if (restart)
            {
                aiDraws[respondent] = 0;
                adLikelihoods[respondent] = 0;
                System.Array.Clear(aadSums[respondent], 0, betas.Length);
                System.Array.Clear(aadSumsOfSquares[respondent], 0, betas.Length);
            }

            aiDraws[respondent]++;
            adLikelihoods[respondent] += likelihood;
            for (int j = 0; j < betas.Length; j++)
            {
                aadSums[respondent][j] += betas[j];
                aadSumsOfSquares[respondent][j] += betas[j] * betas[j];
            }
        }

        public void GetAverage(int respondent, out double likelihood, out double[] betas, out double[] squaredErrors)
        {
            int n = aiDraws[respondent];
            int variables = aadSums[respondent].Length;
            betas = new double[variables];
            squaredErrors = new double[variables];
            // With no draws the likelihood is 0 and the betas and squared errors stay all zeros,
            // instead of dividing by zero.
            likelihood = n == 0 ? 0 : adLikelihoods[respondent] / n;
            if (n == 0)
                return;

            for (int j = 0; j < variables; j++)
            {
                betas[j] = aadSums[respondent][j] / n;
                // Mean of squares minus squared mean. For example, draws 1 and 3 give sum 4 and
                // squares 10; with n = 2 the mean is 2 and the result is 10/2 − 4 = 1.
                squaredErrors[j] = aadSumsOfSquares[respondent][j] / n - betas[j] * betas[j];
            }
        }
    }
}
