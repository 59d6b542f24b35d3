using BRASATEC.Data;

namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// The upper-level covariance matrix (Lambda) of the respondents' betas. Each Gibbs step
    /// draws it from its inverse-Wishart posterior given the betas' deviations from their
    /// means: degrees of freedom prior + respondents, scale prior scale + the sum of the
    /// deviations' outer products. The prior has the variable count plus five degrees of
    /// freedom and a scale of that many times the prior covariance.
    /// </summary>
    public class CovarianceMatrix
    {
        private const int PriorExtraDegreesOfFreedom = 5;

        private int iVariables;
        private int iCovariates;
        private int iRespondents;
        private ZigguratGaussianSampler normals;
        private ICurrentBetas betas;
        private double[][] mtrxPriorScale;
        private int iPriorDegreesOfFreedom;

        public double[][] Covariances { get; private set; }

        public double[][] InverseCovariances { get; private set; }

        /// <summary>
        /// Starts at the prior covariance; the betas are read from the current-betas store on
        /// each draw.
        /// </summary>
        public void Initialize(int variables, int covariates, int respondents, ZigguratGaussianSampler sampler, ICurrentBetas currentBetas, double[][] prior)
        {
            iVariables = variables;
            iCovariates = covariates;
            iRespondents = respondents;
            normals = sampler;
            betas = currentBetas;
            iPriorDegreesOfFreedom = variables + PriorExtraDegreesOfFreedom;

            mtrxPriorScale = new double[variables][];
            Covariances = new double[variables][];
            for (int i = 0; i < variables; i++)
            {
                mtrxPriorScale[i] = new double[variables];
                Covariances[i] = (double[])prior[i].Clone();
                for (int j = 0; j < variables; j++)
                    mtrxPriorScale[i][j] = prior[i][j] * iPriorDegreesOfFreedom;
            }

            InverseCovariances = MatrixMath.Inverse(Covariances);
        }

        /// <summary>
        /// Draws a new matrix given theta, the means' coefficients by covariate
        /// ([covariate][variable]): each respondent's mean is the sum of z times theta's rows.
        /// </summary>
        public void DrawCovariances(double[][] theta)
        {
            var scale = new double[iVariables][];
            for (int i = 0; i < iVariables; i++)
                scale[i] = (double[])mtrxPriorScale[i].Clone();

            var deviation = new double[iVariables];
            for (int r = 0; r < iRespondents; r++)
            {
                double[] adZ, adBetas;
                betas.Get(r, out adZ, out adBetas);
                for (int j = 0; j < iVariables; j++)
                {
                    double mean = 0;
                    for (int c = 0; c < iCovariates; c++)
                        mean += adZ[c] * theta[c][j];
                    deviation[j] = adBetas[j] - mean;
                }

                for (int i = 0; i < iVariables; i++)
                    for (int j = 0; j < iVariables; j++)
                        scale[i][j] += deviation[i] * deviation[j];
            }

            // The inverse covariance is a Wishart draw with the inverse scale: the sum of df outer
            // products of normal vectors with that covariance.
            var cholesky = MatrixMath.Cholesky(MatrixMath.Inverse(scale));
            int df = iPriorDegreesOfFreedom + iRespondents;
            var wishart = new double[iVariables][];
            for (int i = 0; i < iVariables; i++)
                wishart[i] = new double[iVariables];
            for (int k = 0; k < df; k++)
            {
                double[] v;
                normals.DrawNormalVector(out v, cholesky);
                for (int i = 0; i < iVariables; i++)
                    for (int j = 0; j < iVariables; j++)
                        wishart[i][j] += v[i] * v[j];
            }

            InverseCovariances = wishart;
            Covariances = MatrixMath.Inverse(wishart);
        }
    }
}
