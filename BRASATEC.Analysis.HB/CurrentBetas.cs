/*
 * Stores each respondent's latest sampler state: the log likelihood, the covariates and the betas,
 * in arrays sized once by Create. Set copies the caller's arrays in, and Get returns clones.
 * Callers can therefore change what they receive without touching the store, at the cost of an
 * allocation on every read. The covariance draw reads each respondent's covariates and betas
 * through the two-output Get.
 */
namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// Each respondent's current state in the sampler: log likelihood, covariates and betas.
    /// Get hands out copies.
    /// </summary>
    public interface ICurrentBetas
    {
        void Set(int respondent, double logLikelihood, double[] covariates, double[] betas);

        /// <summary>
        /// Leaves the stored covariates as they were. They start at zero from Create until the
        /// four-argument Set writes them.
        /// </summary>
        void Set(int respondent, double logLikelihood, double[] betas);

        void Get(int respondent, out double logLikelihood, out double[] covariates, out double[] betas);

        void Get(int respondent, out double[] covariates, out double[] betas);
    }

    public class CurrentBetas : ICurrentBetas
    {
        private double[] adLogLikelihoods;
        private double[][] aadCovariates;
        private double[][] aadBetas;

        private CurrentBetas() { }

        public static ICurrentBetas Create(int respondents, int covariates, int variables)
        {
            var store = new CurrentBetas
            {
                adLogLikelihoods = new double[respondents],
                aadCovariates = new double[respondents][],
                aadBetas = new double[respondents][]
            };
            for (int i = 0; i < respondents; i++)
            {
                store.aadCovariates[i] = new double[covariates];
                store.aadBetas[i] = new double[variables];
            }

            return store;
        }

        public void Set(int respondent, double logLikelihood, double[] covariates, double[] betas)
        {
            // Copies the covariates first and then delegates, so only one method writes the
            // likelihood and the betas.
            covariates.CopyTo(aadCovariates[respondent], 0);
            Set(respondent, logLikelihood, betas);
        }

        public void Set(int respondent, double logLikelihood, double[] betas)
        {
            adLogLikelihoods[respondent] = logLikelihood;
            betas.CopyTo(aadBetas[respondent], 0);
        }

        public void Get(int respondent, out double logLikelihood, out double[] covariates, out double[] betas)
        {
            logLikelihood = adLogLikelihoods[respondent];
            Get(respondent, out covariates, out betas);
        }

        public void Get(int respondent, out double[] covariates, out double[] betas)
        {
            // Clones so that callers get independent arrays. Each call allocates two new arrays.
            covariates = (double[])aadCovariates[respondent].Clone();
            betas = (double[])aadBetas[respondent].Clone();
        }
    }
}
