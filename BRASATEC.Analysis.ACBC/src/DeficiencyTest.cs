/*
 * Tests whether a design file can identify every variable. It reads each respondent's tasks and
 * computes multinomial logit choice probabilities at a fixed coefficient vector. It centers each
 * alternative's row on the probability-weighted mean of its task, then sums the
 * probability-weighted outer products into an information matrix. It reports deficiency when that
 * matrix's determinant is near zero.
 */
using BRASATEC;

namespace BRASATEC.Analysis.ACBC
{
    public class DeficiencyTest
    {
        /// <summary>
        /// Returns true when the determinant of the summed information matrix is below 1E-10, and
        /// false otherwise.
        /// </summary>
        public static bool Run(
            string strFile,
            int iNumVariables
            )
        {
            // Create the matrix
            double[][] vMatrix = CollectionExtensions.AllocateMatrix<double>(iNumVariables);

            using (ACBCBuildFileReader obsFile = ACBCBuildFileReader.Open(strFile))
            {
                // Create buffer                
                double[] vTemp = new double[iNumVariables];
                vTemp.Initialize(0.0);

                for (int r = 0; r < obsFile.NumRespondents; r++)
                {
                    BuildRespondent vRespondent = null;
                    obsFile.GetRespondent(r, ref vRespondent);

                    // For each task:
                    for (int t = 0; t < vRespondent.Tasks.Length; t++)
                    {
                        int nAlts = vRespondent.Tasks[t].X.RowCount();

                        // Compute utilities using current beta
                        double[] vUtility = new double[nAlts];
                        double dUtilitySum = 0.0;

                        for (int a = 0; a < nAlts; a++)
                        {
                            // Dot product utility
                            for (int i = 0; i < iNumVariables; i++)
                            {
                                // Every coefficient is fixed at 0.1, so the utility is 0.1 times
                                // the row sum: rows summing to 1 and 3 give 0.1 and 0.3.
                                vUtility[a] += vRespondent.Tasks[t].X[a][i] * 0.1;
                            }
                            // Exponentialize                            
                            vUtility[a] = System.Math.Exp(vUtility[a]);
                            dUtilitySum += vUtility[a];
                        }

                        // Cleared for each task so vTemp holds only this task's weighted mean row.
                        vTemp.Initialize(0.0);

                        // Renormalize probabilities using logit rule
                        for (int a = 0; a < nAlts; a++)
                        {
                            // Continuing the example: exp(0.1)=1.105 and exp(0.3)=1.350 sum to
                            // 2.455, giving probabilities 0.450 and 0.550.
                            vUtility[a] /= dUtilitySum;

                            // For each attribute:
                            for (int i = 0; i < iNumVariables; i++)
                            {
                                vTemp[i] += vRespondent.Tasks[t].X[a][i] * vUtility[a];
                            }
                        }
                        // Compute difference vectors
                        for (int a = 0; a < nAlts; a++)
                        {
                            for (int i = 0; i < iNumVariables; i++)
                            {
                                // This overwrites the respondent's X rows in place. A variable
                                // equal across all alternatives of every task becomes all zeros
                                // here, which leaves an all-zero row and column in vMatrix and
                                // forces the determinant to zero.
                                vRespondent.Tasks[t].X[a][i] -= vTemp[i];
                            }
                        }
                        // Calculate information matrix
                        for (int a = 0; a < nAlts; a++)
                        {
                            for (int i = 0; i < iNumVariables; i++)
                            {
                                for (int j = 0; j < iNumVariables; j++)
                                {
                                    // Adds probability times the outer product of the centered
                                    // row, so vMatrix stays symmetric.
                                    vMatrix[i][j] +=
                                        vRespondent.Tasks[t].X[a][i] * vRespondent.Tasks[t].X[a][j] * vUtility[a];
                                }
                            }
                        }
                    }
                }
            }

            // Check determinant matrix:
            if (MatrixMath.Determinant(vMatrix) < 1E-10)
            {
                return true;
            }
            return false;
        }
    }
}
