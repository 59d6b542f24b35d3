/*
 * Fits a conditional logit model to each respondent's choice tasks by repeated Newton-type steps.
 * It writes the iteration trace, the fit statistics and a coefficient table to a report grid, and
 * returns utilities for every level and interaction cell along with their standard errors. A
 * static Estimate creates a fresh instance, whose private Estimate first runs Initialize to get
 * totals and the null log likelihood. It then alternates ComputeGradient, which leaves the
 * inverted information matrix in aadCovariances, with ComputeLogLikelihood until the gain falls
 * below the limit. ExpandPartialParameters turns the coded betas into full per-level values. The
 * static wrapper adds D-efficiency, log likelihood and percent certainty as summary statistics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.ACBC
{
    /// <summary>
    /// Holds the state of one estimation run; the private Estimate sets every field it reads, so an
    /// instance serves one run and the static wrapper then drops it.
    /// </summary>
    public class Logit
    {
        /// <summary> Final utilities </summary>
        private double[] adFinalUtilities;
        /// <summary> Standard errors of the computed utilities </summary>
        private double[] adStdErrors;
        /// <summary>Logit data provider</summary>
        private ILogitDataProvider Provider { get; set; }
        /// <summary>Value of the best log likelihood at convergence</summary>
        private double dBestLogLikelihood;
        /// <summary> The variance and covariance matrix </summary>
        double[][] aadCovariances;
        /// <summary> Sum of final task weights </summary>
        private double dSumTaskWeights;
        /// <summary> Sum of respondent weights </summary>
        private double dSumRespWeights;
        /// <summary> Average respondent weight </summary>
        private double dAvgRespWeight;
        /// <summary> Sum of responses </summary>
        private double dSumResponses;
        /// <summary>
        /// Value of the null log likelihood
        /// </summary>
        private double dNullLogLikelihood;
        /// <summary>The string of warning that will appear in the diagnostics</summary>
        private System.Text.StringBuilder strbWarnings = new System.Text.StringBuilder();
        /// <summary>
        /// Default constructor
        /// </summary>
        private Logit()
        {
        }
        /// <summary>Estimates utilities using the conditional logit</summary>
        /// <param name="strBuildFile">Name of the build file</param>
        /// <param name="settings">logit estimation settings</param>
        /// <param name="progress">Logit progress</param>
        /// <param name="reportgrid">Animated report grid</param>
        public static LogitResult Estimate(string strBuildFile, ILogitSettings settings, ILogitProgress progress, IReportGrid reportgrid, ref double[] adUtilities, ref double[] adStdErrors, ref Dictionary<string, double> dicSummaryStats, ref string strWarnings)
        {
            // The build-file provider is built from the file name and settings; all estimation and
            // all outputs come from the provider overload.
            return Estimate(new LogitBuildFileDataProvider(strBuildFile, settings), progress, reportgrid, ref adUtilities, ref adStdErrors, ref dicSummaryStats, ref strWarnings);
        }
        /// <summary>Estimates utilities using the conditional logit</summary>
        /// <param name="provider">Logit data provider</param>
        /// <param name="progress">Logit progress</param>
        /// <param name="reportgrid">Animated report grid</param>
        public static LogitResult Estimate(ILogitDataProvider provider,
                                    ILogitProgress progress, IReportGrid reportgrid, ref double[] adUtilities, ref double[] adStdErrors, ref Dictionary<string, double> dicSummaryStats, ref string strWarnings)
        {
            // A new instance per call keeps covariance, totals and warnings from leaking between
            // runs.
            Logit logit = new Logit();
            LogitResult lResult = logit.Estimate(provider, progress, reportgrid);
            // The ref outputs are written for every result except Canceled, so ill-conditioned and
            // non-converged fits still return utilities; on cancel they keep what the caller
            // passed in.
            if (lResult != LogitResult.Canceled)
            {
                adUtilities = logit.adFinalUtilities;
                adStdErrors = logit.adStdErrors;
                dicSummaryStats = new Dictionary<string, double>();
                strWarnings = logit.strbWarnings.ToString();
                //D-Efficiency of experiment
                double dDEfficiency = 0;
                // The D-efficiency uses only the leading square block of this size from the
                // covariance matrix, counted under effect coding by the attribute model.
                int iParamCount = logit.Provider.AttributeModel.GetCodedParameterCount(VariableCodingMethod.Effect, false, false);
                // A separate square matrix is needed because Determinant works on the whole array
                // and aadCovariances can hold more rows and columns than this count.
                double[][] matCovariance = CollectionExtensions.AllocateMatrix<double>(iParamCount);
                for (int i = 0; i < iParamCount; i++)
                {
                    for (int j = 0; j < iParamCount; j++)
                    {
                        matCovariance[i][j] = logit.aadCovariances[i][j];
                    }
                }
                // D-efficiency is det(C)^(-1/p); for example p = 2 and det 0.25 give 0.25^-0.5 =
                // 2. A non-positive determinant is reported as -1, since Math.Pow of a negative
                // base with a fractional exponent yields NaN.
                double dDeterminant = MatrixMath.Determinant(matCovariance);
                if (dDeterminant > 0)
                {
                    dDEfficiency = Math.Pow(dDeterminant, -1 / (double)iParamCount);
                }
                else
                {
                    dDEfficiency = -1;
                }
                // A second guard: a tiny positive determinant raised to a negative power can
                // overflow, and whatever IsValid rejects is reported as -1.
                if (!dDEfficiency.IsValid())
                {
                    dDEfficiency = -1;
                }
                dicSummaryStats["DEfficiency"] = dDEfficiency;
                dicSummaryStats["LogLikelihood"] = logit.dBestLogLikelihood;
                // Relative gain over the null model in percent: a null log likelihood of -100 and
                // a fit of -60 give -100 * 40 / -100 = 40.
                dicSummaryStats["PctCert"] = -100 * (logit.dBestLogLikelihood - logit.dNullLogLikelihood) / logit.dNullLogLikelihood;
            }
            return lResult;
        }
        /// <summary>Estimates utility points using logit</summary>
        /// <param name="provider">Logit data provider</param>
        /// <param name="progress">Logit progress</param>
        /// <param name="reportgrid">Report grid</param>
        private LogitResult Estimate(ILogitDataProvider provider, ILogitProgress progress, IReportGrid reportgrid)
        {
            // Remains Success unless the loop flags ill-conditioning, runs out of iterations, or
            // is cancelled, which the catch below turns into Canceled.
            LogitResult result = LogitResult.Success;
            try
            {
                progress.ShowProgress();
                progress.AddMessage("Initializing...", 0);
                // The grid stays open until FinishedWriting in the finally block, so every exit
                // path, including exceptions, closes it.
                reportgrid.BeginWriting(true);
                reportgrid.Write("Number of Respondents", ReportGridAlignment.Left);
                reportgrid.Write(provider.NumRespondents, ReportGridAlignment.Right);
                reportgrid.LineFeed(2);
                reportgrid.Write("Iteration", ReportGridAlignment.Right);
                reportgrid.Write("Chi-Square", ReportGridAlignment.Right);
                reportgrid.Write("Fit Statistic (RLH)", ReportGridAlignment.Right);
                reportgrid.LineFeed();
                // Must come before Initialize, which reads respondents through Provider.
                this.Provider = provider;
                Initialize();
                // Betas start at zero, where every alternative in a task is equally likely; this
                // is why the old and best log likelihoods both begin at the null value.
                double[] adBetas = new double[Provider.NumVariables];
                double[] adBetasPlus = new double[Provider.NumVariables];
                double[] adDelta = new double[Provider.NumVariables];
                double dOldLogLikelihood = dNullLogLikelihood;
                dBestLogLikelihood = dNullLogLikelihood;
                // The step multiplier can only shrink within a run, and a reduced value carries
                // into later iterations.
                double dStepValue = Provider.StepValue;
                DateTime dtBegin = DateTime.Now;
                int iIt = 0;
                for (iIt = 0; iIt < Provider.MaxIterations; iIt++)
                {
                    bool bIllConditioned = false;
                    // Returns the inverse information matrix times the gradient at the current
                    // betas, that is, a full Newton step; as a side effect it replaces
                    // aadCovariances and may set the ridge flag.
                    adDelta = ComputeGradient(adBetas, ref bIllConditioned);
                    for (int v = 0; v < Provider.NumVariables; v++)
                    {
                        // Trial point = current betas + step × delta; adBetas changes only if the
                        // trial is accepted.
                        adBetasPlus[v] = adBetas[v] + dStepValue * adDelta[v];
                    }
                    double dNewLogLikelihood = ComputeLogLikelihood(adBetasPlus);
                    // Accept when the fit is not worse; ties are accepted, which lets the
                    // convergence test below see a zero gain and stop.
                    if (dNewLogLikelihood >= dBestLogLikelihood)
                    {
                        dBestLogLikelihood = dNewLogLikelihood;
                        adBetasPlus.CopyTo(adBetas, 0);
                    }
                    else
                    {
                        // Rejected step: lower the multiplier by 0.1 and retry; iIt-- cancels the
                        // loop increment, so the iteration number is reused and the gradient is
                        // recomputed at the same betas. With a start of 1.0 the tries go 0.9, 0.8
                        // and so on, and once the multiplier is 0.1 or less the search stops at
                        // the last accepted betas.
                        if (dStepValue > 0.1)
                        {
                            dStepValue -= 0.1;
                            iIt--;
                            continue;
                        }
                        else
                        {
                            // This exit leaves iIt below MaxIterations, so the code after the loop
                            // reports it in the converged branch.
                            break;
                        }
                    }

                    // RLH is the geometric mean probability of the chosen alternatives per task; a
                    // log likelihood of -69.3 over 100 tasks gives exp(-0.693) ≈ 0.5.
                    double d = Math.Exp(dBestLogLikelihood / dSumTaskWeights);
                    // Caps an infinite exponential at MaxValue before it reaches the grid.
                    if (Double.IsPositiveInfinity(d) || Double.IsNegativeInfinity(d))
                        d = Double.MaxValue;

                    // The fraction passed is based on iterations started, so the progress value
                    // stays below 1 inside the loop.
                    progress.AddMessage(String.Format("Iteration {0}  Log-likelihood = {1}", iIt + 1, dBestLogLikelihood), (double)iIt / Provider.MaxIterations);

                    // Write results to report grid
                    reportgrid.Write(iIt + 1, ReportGridAlignment.Right);
                    // Chi-square against the null model is twice the log likelihood gain.
                    reportgrid.Write(2 * (dBestLogLikelihood - dNullLogLikelihood), ReportGridAlignment.Right);
                    reportgrid.Write(d, ReportGridAlignment.Right);
                    reportgrid.LineFeed();

                    // Stop once one accepted step improves the fit by less than ConvergenceLimit;
                    // on the first pass the baseline is the null log likelihood.
                    if (dBestLogLikelihood - dOldLogLikelihood < Provider.ConvergenceLimit)
                    {
                        // Converged
                        break;
                    }
                    else
                    {
                        dOldLogLikelihood = dBestLogLikelihood;
                    }

                    // An RLH this close to 1 means near-perfect prediction, where the betas would
                    // keep growing without bound, so iteration stops.
                    if (d > 0.99999)
                    {
                        // Can't have perfect fit
                        break;
                    }

                    // Checked only after the convergence and perfect-fit exits, so a ridge made on
                    // an iteration that ends by either of those is not reported; if it is reported
                    // here, that iteration's step has already been accepted.
                    if (bIllConditioned)
                    {
                        reportgrid.Write("*Warning: The data are ill-conditioned.  A ridge adjustment was made.", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitTop);
                        reportgrid.LineFeed();
                        strbWarnings.AppendLine("The data are ill-conditioned.  A ridge adjustment was made.");
                        result = LogitResult.IllConditioned;
                        break;
                    }
                    // Cancellation is polled once per completed iteration; the exception unwinds
                    // to the catch below, skipping the report and the expansion.
                    if (progress.CheckForCancel())
                    {
                        reportgrid.Write("*Canceled by user", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitTop);
                        reportgrid.LineFeed();
                        throw new OperationCanceledException();
                    }
                }

                // Posted whatever way the loop ended, before the converged or not-converged branch
                // below is chosen.
                progress.AddMessage(String.Format("Converged in {0} iterations", iIt), 1);

                string error = String.Empty;
                TimeSpan ts = DateTime.Now - dtBegin;
                // Any early break, including the failed step search, counts as converged here;
                // only running through all MaxIterations gives DidNotConverge.
                if (iIt < Provider.MaxIterations) // Converged
                {
                    // Uses the Hours and Minutes components of the span for display, choosing the
                    // unit from its total length.
                    if (ts.TotalHours > 1)
                    {
                        error = String.Format("*Converged after {0} hours, {1} minutes.", ts.Hours, ts.Minutes);

                    }
                    else if (ts.TotalMinutes > 1)
                    {
                        error = String.Format("*Converged after {0} minutes, {1} seconds.", ts.Minutes, ts.Seconds);
                    }
                    else
                    {
                        error = String.Format("*Converged after {0:F2} seconds.", ts.TotalSeconds);
                    }
                }
                else // Did not converge
                {
                    // A non-converged run still produces the report and the expanded utilities
                    // from the best betas reached.
                    result = LogitResult.DidNotConverge;
                    if (ts.TotalDays > 1)
                    {
                        error = String.Format("*Warning: The data did not converge.  Total elapsed time was {0} days, {1} hours.", ts.Days, ts.Hours);
                    }
                    else if (ts.TotalHours > 1)
                    {
                        error = String.Format("*Warning: The data did not converge.  Total elapsed time was {0} hours, {1} minutes.", ts.Hours, ts.Minutes);
                    }
                    else if (ts.TotalMinutes > 1)
                    {
                        error = String.Format("*Warning: The data did not converge.  Total elapsed time was {0} minutes, {1} seconds.", ts.Minutes, ts.Seconds);
                    }
                    else
                    {
                        error = String.Format("*Warning: The data did not converge.  Total elapsed time was {0:F2} seconds.", ts.TotalSeconds);
                    }
                    strbWarnings.AppendLine("The data did not converge.");
                }

                reportgrid.Write(error, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitTop);
                reportgrid.LineFeed();

                // Minimal detail skips the model summary block but still gets the coefficient
                // table.
                if (Provider.ReportDetail != LogitReportDetail.Minimal)
                {
                    reportgrid.LineFeed();
                    reportgrid.Write("Log-likelihood for this model", ReportGridAlignment.Left);
                    reportgrid.Write(dBestLogLikelihood, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                    reportgrid.Write("Log-likelihood for null model", ReportGridAlignment.Left);
                    reportgrid.Write(dNullLogLikelihood, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitBottom);
                    reportgrid.LineFeed();
                    reportgrid.Write("Difference", ReportGridAlignment.Left);
                    reportgrid.Write(dBestLogLikelihood - dNullLogLikelihood, ReportGridAlignment.Right);
                    reportgrid.LineFeed();

                    // With p = NumVariables and N = dSumResponses, for example LL = -500, p = 10
                    // and N = 400, the values are AIC 1020, BIC 1000 + 10·ln 400 ≈ 1059.9, CAIC ≈
                    // 1069.9 and adjusted BIC 1000 + 10·ln(402/24) ≈ 1028.2.
                    double dChiSquare = 2 * (dBestLogLikelihood - dNullLogLikelihood);
                    double dRelativeChiSquare = dChiSquare / Provider.NumVariables;
                    double dAIC = -2 * dBestLogLikelihood + 2 * Provider.NumVariables;
                    double dCAIC = -2 * dBestLogLikelihood + Provider.NumVariables * (Math.Log(dSumResponses) + 1);
                    double dBIC = -2 * dBestLogLikelihood + Provider.NumVariables * (Math.Log(dSumResponses));
                    double dAdjBIC = -2 * dBestLogLikelihood + Provider.NumVariables * (Math.Log((dSumResponses + 2) / 24));
                    double dPctCert = -100 * (dBestLogLikelihood - dNullLogLikelihood) / dNullLogLikelihood;
                    reportgrid.LineFeed();
                    reportgrid.Write("Percent Certainty", ReportGridAlignment.Left);
                    reportgrid.Write(dPctCert, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                    reportgrid.Write("Akaike Info Criterion", ReportGridAlignment.Left);
                    reportgrid.Write(dAIC, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                    reportgrid.Write("Consistent Akaike Info Criterion", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                    reportgrid.Write(dCAIC, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                    reportgrid.Write("Bayesian Information Criterion", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                    reportgrid.Write(dBIC, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                    reportgrid.Write("Adjusted Bayesian Info Criterion", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                    reportgrid.Write(dAdjBIC, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                    reportgrid.Write("Chi-Square", ReportGridAlignment.Left);
                    reportgrid.Write(dChiSquare, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                    reportgrid.Write("Relative Chi-Square", ReportGridAlignment.Left);
                    reportgrid.Write(dRelativeChiSquare, ReportGridAlignment.Right);
                    reportgrid.LineFeed();
                }

                // Now write coefficient table
                reportgrid.LineFeed(2);
                reportgrid.Write("Variable", ReportGridAlignment.Left);
                reportgrid.Write("Effect", ReportGridAlignment.Right);
                reportgrid.Write("Std Error", ReportGridAlignment.Right);
                reportgrid.Write("t Ratio", ReportGridAlignment.Right);
                reportgrid.LineFeed();

                // Walks the coded betas in the order the data provider lays them out: attribute
                // parameters first, then interactions, then the screener parameter. A change to
                // that layout must also be made here, or labels and values go out of step.
                int iAttributeParamIndex = 0;
                for (int k = 0; k < Provider.AttributeModel.AttributeCount; k++)
                {
                    // Each coding method takes a fixed number of coded betas, and the cases below
                    // must consume exactly that many so later rows keep their alignment.
                    AttributeCodingMethod attCode = Provider.AttributeModel.GetAttributeCodingMethod(k);
                    switch (attCode)
                    {
                        case AttributeCodingMethod.Nominal:
                        case AttributeCodingMethod.Ordinal:
                            // Nominal and ordinal attributes print levels-1 rows; the last level
                            // has no beta of its own and is derived later in
                            // ExpandPartialParameters.
                            for (int iLevelIndex = 0;
                                                iLevelIndex < Provider.AttributeModel.GetAttributeLevelCount(k) - 1;
                                                iLevelIndex++)
                            {
                                reportgrid.Write(Provider.AttributeModel.GetAttributeLevelLabel(k, iLevelIndex),
                                    ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                                reportgrid.Write(adBetas[iAttributeParamIndex], ReportGridAlignment.Right);
                                // Standard error is the square root of the covariance diagonal.
                                // Values of 100 or more print as asterisks, and so does NaN from a
                                // negative variance, because comparing NaN with 100 is false.
                                double dStdErr = Math.Sqrt(aadCovariances[iAttributeParamIndex][iAttributeParamIndex]);
                                if (dStdErr < 100)
                                {
                                    reportgrid.Write(dStdErr, ReportGridAlignment.Right);
                                    reportgrid.Write(adBetas[iAttributeParamIndex] / dStdErr, ReportGridAlignment.Right);
                                }
                                else
                                {
                                    reportgrid.Write("*******", ReportGridAlignment.Right);
                                    reportgrid.Write("*******", ReportGridAlignment.Right);
                                }
                                reportgrid.LineFeed();
                                iAttributeParamIndex++;
                            }
                            reportgrid.LineFeed();
                            break;
                        // Linear-type codings carry one slope beta and take one row, followed by a
                        // blank line.
                        case AttributeCodingMethod.Linear:
                        case AttributeCodingMethod.LinearLln:
                        case AttributeCodingMethod.Power:
                            reportgrid.Write(Provider.AttributeModel.GetAttributeLabel(k), ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                            reportgrid.Write(adBetas[iAttributeParamIndex], ReportGridAlignment.Right);
                            double dt = Math.Sqrt(aadCovariances[iAttributeParamIndex][iAttributeParamIndex]);
                            if (dt < 100) //  Don't print big estimates
                            {
                                reportgrid.Write(dt, ReportGridAlignment.Right);
                                reportgrid.Write(adBetas[iAttributeParamIndex] / dt, ReportGridAlignment.Right);
                            }
                            else
                            {
                                reportgrid.Write("*******", ReportGridAlignment.Right);
                                reportgrid.Write("*******", ReportGridAlignment.Right);
                            }
                            reportgrid.LineFeed(2);
                            iAttributeParamIndex++;
                            break;
                        // Piecewise codings print levels-1 segment rows labelled with the
                        // attribute label and a 1-based segment number, such as Price_1 and
                        // Price_2.
                        case AttributeCodingMethod.Piecewise:
                            for (int iLevelIndex = 0; iLevelIndex <
                                Provider.AttributeModel.GetAttributeLevelCount(k) - 1; iLevelIndex++)
                            {
                                string strLabel = String.Format("{0}_{1}", Provider.AttributeModel.GetAttributeLabel(k), (iLevelIndex + 1));
                                reportgrid.Write(strLabel, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                                reportgrid.Write(adBetas[iAttributeParamIndex], ReportGridAlignment.Right);
                                double dStdErr = Math.Sqrt(aadCovariances[iAttributeParamIndex][iAttributeParamIndex]);
                                if (dStdErr < 100)
                                {
                                    reportgrid.Write(dStdErr, ReportGridAlignment.Right);
                                    reportgrid.Write(adBetas[iAttributeParamIndex] / dStdErr, ReportGridAlignment.Right);
                                }
                                else
                                {
                                    reportgrid.Write("*******", ReportGridAlignment.Right);
                                    reportgrid.Write("*******", ReportGridAlignment.Right);
                                }
                                reportgrid.LineFeed();
                                iAttributeParamIndex++;
                            }
                            reportgrid.LineFeed();
                            break;
                        // Unused attributes carry no beta, so the index does not move.
                        default:
                            break;
                    }
                }

                // ...and interactions
                for (int uj = 0; uj < Provider.AttributeModel.InteractionCount; uj++)
                {
                    // GetInteraction fills these two ref variables with the attribute indexes of
                    // interaction uj.
                    int iAtt1Index = 0;
                    int iAtt2Index = 0;
                    Provider.AttributeModel.GetInteraction(uj, ref iAtt1Index, ref iAtt2Index);
                    // Holds one label per coded column of the first attribute; the table rows are
                    // the cross product of both label lists.
                    List<string> att1Labels = new List<string>();
                    AttributeCodingMethod attCode = Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index);
                    switch (attCode)
                    {
                        case AttributeCodingMethod.Nominal:
                        case AttributeCodingMethod.Ordinal:
                            // Ordinal attribute so set up a for loop for number of levels
                            for (int lev = 0; lev < Provider.AttributeModel.GetAttributeLevelCount(iAtt1Index) - 1; lev++)
                            {
                                att1Labels.Add(Provider.AttributeModel.GetAttributeLevelLabel(iAtt1Index, lev));
                            }
                            break;
                        case AttributeCodingMethod.Linear:
                        case AttributeCodingMethod.LinearLln:
                        case AttributeCodingMethod.Power:
                            att1Labels.Add(Provider.AttributeModel.GetAttributeLabel(iAtt1Index));
                            break;
                        case AttributeCodingMethod.Piecewise:
                            // Piecewise in an interaction throws NotSupportedException, which the
                            // bare catch rethrows after the finally block closes the grid and
                            // hides progress.
                            throw new NotSupportedException("Piecewise coding is not supported in interactions.");
                        default: // do nothing for unused attributes
                            // An unused first attribute skips the whole interaction without using
                            // any beta; the same holds for the second attribute below.
                            continue;
                    }
                    
                    List<string> att2Labels = new List<string>();
                    attCode = Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index);
                    switch (attCode)
                    {
                        case AttributeCodingMethod.Nominal:
                        case AttributeCodingMethod.Ordinal:
                            // Ordinal attribute so set up a for loop for number of levels
                            for (int lev = 0; lev < Provider.AttributeModel.GetAttributeLevelCount(iAtt2Index) - 1; lev++)
                            {
                                att2Labels.Add(Provider.AttributeModel.GetAttributeLevelLabel(iAtt2Index, lev));
                            }
                            break;
                        case AttributeCodingMethod.Linear:
                        case AttributeCodingMethod.LinearLln:
                        case AttributeCodingMethod.Power:
                            att2Labels.Add(Provider.AttributeModel.GetAttributeLabel(iAtt2Index));
                            break;
                        case AttributeCodingMethod.Piecewise:
                            throw new NotSupportedException("Piecewise coding is not supported in interactions.");
                        default: // do nothing for unused attributes
                            continue;
                    }

                    // Rows come out in first-attribute-major order; a 3-level nominal attribute
                    // crossed with a linear attribute gives 2 × 1 = 2 rows.
                    for (int j = 0; j < att1Labels.Count; j++)
                    {
                        for (int k = 0; k < att2Labels.Count; k++)
                        {
                            string label = String.Format("{0} x {1}", att1Labels[j], att2Labels[k]);
                            reportgrid.Write(label, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                            reportgrid.Write(adBetas[iAttributeParamIndex], ReportGridAlignment.Right);
                            double dStdErr = Math.Sqrt(aadCovariances[iAttributeParamIndex][iAttributeParamIndex]);
                            if (dStdErr < 100)
                            {
                                reportgrid.Write(dStdErr, ReportGridAlignment.Right);
                                reportgrid.Write(adBetas[iAttributeParamIndex] / dStdErr, ReportGridAlignment.Right);
                            }
                            else
                            {
                                reportgrid.Write("*******", ReportGridAlignment.Right);
                                reportgrid.Write("*******", ReportGridAlignment.Right);
                            }
                            reportgrid.LineFeed();
                            iAttributeParamIndex++;
                        }
                    }
                }

                // The screener parameter, when present, is the last coded beta and prints as NONE.
                if (Provider.IncludeScreenerParameter)
                {
                    reportgrid.Write("NONE", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.OmitLeft);
                    reportgrid.Write(adBetas[iAttributeParamIndex], ReportGridAlignment.Right);
                    double dStdErr = Math.Sqrt(aadCovariances[iAttributeParamIndex][iAttributeParamIndex]);
                    if (dStdErr < 100)
                    {
                        reportgrid.Write(dStdErr, ReportGridAlignment.Right);
                        reportgrid.Write(adBetas[iAttributeParamIndex] / dStdErr, ReportGridAlignment.Right);
                    }
                    else
                    {
                        reportgrid.Write("*******", ReportGridAlignment.Right);
                        reportgrid.Write("*******", ReportGridAlignment.Right);
                    }
                    reportgrid.LineFeed();
                }

                // Prints the full covariance matrix, including the interaction and screener
                // parameters, without labels.
                if (this.Provider.ReportDetail == LogitReportDetail.Full)
                {
                    //Variance covariance matrix
                    reportgrid.LineFeed();
                    reportgrid.Write("Variances and Covariances of Estimates:", ReportGridAlignment.Left);
                    reportgrid.LineFeed();
                    for (int row = 0; row < aadCovariances.RowCount(); row++)
                    {
                        for (int col = 0; col < aadCovariances.ColumnCount(); col++)
                        {
                            reportgrid.Write(aadCovariances[row][col], ReportGridAlignment.Right);
                        }
                        reportgrid.LineFeed();
                    }
                } // Full report

                // Runs for every non-cancelled exit and fills adFinalUtilities and the adStdErrors
                // field, which the static wrapper returns.
                ExpandPartialParameters(adBetas, ref adFinalUtilities, ref adStdErrors);
            }
            catch (OperationCanceledException)
            {
                // Only cancellation is absorbed into a result; everything else propagates to the
                // caller.
                result = LogitResult.Canceled;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success, cancel and failure alike, so the grid and progress display are
                // never left open.
                reportgrid.FinishedWriting();
                progress.HideProgress();
            }

            return result;
        }


        /// <summary>Initializes the logit estimation</summary>
        private void Initialize()
        {
            // Totals are rebuilt from scratch so the null log likelihood and weight sums reflect
            // the current provider.
            dSumRespWeights = 0;
            dSumTaskWeights = 0;
            dSumResponses = 0;
            dNullLogLikelihood = 0;

            for (int iRespondent = 0; iRespondent < Provider.NumRespondents; iRespondent++)
            {
                BuildRespondent resp = Provider.GetRespondent(iRespondent);
                dSumRespWeights += resp.Weight;
                double dRespSumResponses = 0;
                foreach (BuildRespondent.Task task in resp.Tasks)
                {
                    // Each task counts 1, whatever the respondent weight.
                    dSumTaskWeights += 1;
                    // Adds every Y entry of the task, so the total equals the number of tasks only
                    // when each task sums to 1.
                    dRespSumResponses += task.Y.Sum();
                    // Equal-share probability per task: 4 alternatives add -ln 4 ≈ -1.386.
                    dNullLogLikelihood += -Math.Log(task.Y.Length);
                }
                dSumResponses += dRespSumResponses;
            }
            // A zero total would make dAvgRespWeight zero, and the later divisions by it would
            // give infinities or NaN. The check also catches a provider with no respondents.
            if (dSumRespWeights == 0)
                throw new Exception("The respondent weights sum to zero.  Please adjust the weighting.");

            dAvgRespWeight = dSumRespWeights / Provider.NumRespondents;
            // Allocated once per run here; ComputeGradient refills it on every call.
            aadCovariances = CollectionExtensions.AllocateMatrix<double>(Provider.NumVariables);
        }

        /// <summary>
        /// Builds the score vector and the weighted information matrix of the conditional logit at
        /// the given utilities, inverts the matrix (applying a ridge if needed), and returns the
        /// Newton step; the inverse is left in aadCovariances.
        /// </summary>
        private double[] ComputeGradient(double[] adUtilities, ref bool bIllConditioned)
        {
            double[] adGradient = new double[Provider.NumVariables];

            double[] adUTerm = new double[Provider.NumVariables];

            // Required because the previous call left the inverse here, and the sums below
            // accumulate into this matrix.
            aadCovariances.InitializeZero();

            for (int i = 0; i < Provider.NumRespondents; ++i)
            {
                BuildRespondent resp = Provider.GetRespondent(i);
                for (int j = 0; j < resp.Tasks.Length; ++j)
                {
                    double[][] adX = resp.Tasks[j].X.Copy();
                    double[] adY = (double[])resp.Tasks[j].Y.Clone();
                    int I = adY.Length;
                    // Exponentiated utilities of each alternative: row k of X times the utility
                    // vector.
                    double[] adYHat = MatrixMath.Multiply(adX, adUtilities).Select(x => Math.Exp(x)).ToArray();
                    // Normalises to choice probabilities. The lambda reads the old, unnormalised
                    // array for every element, because adYHat is reassigned only after ToArray
                    // finishes.
                    adYHat = adYHat.Select(x => x / adYHat.Sum()).ToArray();
                    adUTerm.InitializeZero();
                    for (int k = 0; k < I; ++k)
                    {
                        for (int l = 0; l < Provider.NumVariables; ++l)
                        {
                            // Probability-weighted mean row of X for this task; e.g. two
                            // alternatives with x = 1 and 0 at p = 0.7 and 0.3 give 0.7.
                            adUTerm[l] += adX[k][l] * adYHat[k];
                        }
                    }
                    for (int k = 0; k < I; ++k)
                    {
                        for (int l = 0; l < Provider.NumVariables; ++l)
                        {
                            // Centres each row on that mean, so the gradient and information terms
                            // below use deviations from the expected attribute values.
                            adX[k][l] -= adUTerm[l];
                        }
                    }
                    for (int k = 0; k < I; ++k)
                    {
                        for (int l = 0; l < Provider.NumVariables; ++l)
                        {
                            // Score contribution: weight × centred row × observed choice amount,
                            // summed over alternatives.
                            adGradient[l] += resp.Weight * adX[k][l] * adY[k];
                        }
                    }
                    for (int k = 0; k < I; ++k)
                    {
                        double dYHat = adYHat[k];
                        for (int l = 0; l < Provider.NumVariables; ++l)
                        {
                            for (int m = 0; m < Provider.NumVariables; ++m)
                            {
                                // Information contribution: weight × outer product of the centred
                                // row × predicted probability.
                                aadCovariances[l][m] += resp.Weight * adX[k][l] * adX[k][m] * dYHat;
                            }
                        }
                    }
                }
            }
            // Division by the mean weight keeps the step scale the same as an unweighted run when
            // all weights are equal.
            if (dAvgRespWeight != 1)
            {
                // Adjust for case weights
                for (int l = 0; l < Provider.NumVariables; ++l)
                {
                    adGradient[l] /= dAvgRespWeight;
                    for (int m = 0; m < Provider.NumVariables; ++m)
                    {
                        aadCovariances[l][m] /= dAvgRespWeight;
                    }
                }
            }
            // Up to 10000 passes add 1e-5 to the diagonal while the determinant stays below 1e-10,
            // so at most 0.1 is added in total. If that is still not enough, Inverse runs on
            // whatever the matrix has become.
            for (int ri = 0; ri < 10000; ++ri)
            {
                if (MatrixMath.Determinant(aadCovariances) < 1e-10)
                {
                    // oops... XTX matrix is singular, try a ridge adjustment to see if we can fix the problem.
                    bIllConditioned = true;
                    for (int idiag = 0; idiag < Provider.NumVariables; ++idiag)
                    {
                        aadCovariances[idiag][idiag] += /* lambda */0.00001;
                    }
                }
                else
                    break;
            }
            // The inverse is kept as the covariance estimate for standard errors, t ratios and
            // D-efficiency.
            aadCovariances = MatrixMath.Inverse(aadCovariances);
            // Newton direction = inverse information × gradient; the caller scales it by the step
            // multiplier.
            return MatrixMath.Multiply(aadCovariances, adGradient);
        }

        /// <summary>
        /// Weighted total of task log likelihoods, divided by the mean weight to match the scaling
        /// of ComputeGradient.
        /// </summary>
        private double ComputeLogLikelihood(double[] adUtilities)
        {
            double dLLTerm = 0;
            for (int i = 0; i < Provider.NumRespondents; ++i)
            {
                BuildRespondent resp = Provider.GetRespondent(i);
                for (int j = 0; j < resp.Tasks.Length; ++j)
                {
                    dLLTerm += ComputeTaskLogLikelihood(resp.Tasks[j].X, resp.Tasks[j].Y, adUtilities) * resp.Weight;
                }
            }
            // With unit weights the mean is 1 and this leaves the sum unchanged; with weights 2
            // and 4 each task counts as 2/3 or 4/3.
            dLLTerm /= dAvgRespWeight;
            return dLLTerm;
        }

        /// <summary>Computes the task log likelihood</summary>
        private double ComputeTaskLogLikelihood(double[][] aadX, double[] adY, double[] adBetas)
        {
            int iRowCnt = aadX.RowCount();
            int iColCnt = aadX.ColumnCount();
            // Utility of each alternative, one row of aadX per alternative.
            double[] adMT = MatrixMath.Multiply(aadX, adBetas);
            // Subtracting the largest utility keeps every exponent at or below zero and does not
            // change the ratio below, since it cancels between numerator and denominator.
            double dMMax = adMT.Max();
            for (int i = 0; i < iRowCnt; i++)
                adMT[i] -= dMMax;


            double term1 = 0;
            double term2 = 1;
            for (int i = 0; i < iRowCnt; i++)
            {
                // term2 is the product of exp(v)^y, and term1 is the softmax denominator.
                term2 *= Math.Pow(Math.Exp(adMT[i]), adY[i]);
                term1 += Math.Exp(adMT[i]);
            }
            // Log of the modelled probability of the observed choices. Utilities 1 and 0 with y =
            // 1, 0 shift to 0 and -1, giving ln(1 / 1.368) ≈ -0.313, which is ln of 0.731.
            return Math.Log(term2 / term1);
        }

        /// <summary>
        /// Counts the the number of expanded attributes in the partial tau
        /// parameterization.
        /// </summary>
        /// <returns>Parameter count</returns>
        private int CountPartialExpandedParameters()
        {
            // Must match the number of entries ExpandPartialParameters writes, since it sizes both
            // output arrays.
            int iParamCount = 0;
            for (int k = 0; k < Provider.AttributeModel.AttributeCount; k++)
            {
                switch (Provider.AttributeModel.GetAttributeCodingMethod(k))
                {
                    case AttributeCodingMethod.Nominal:
                    case AttributeCodingMethod.Ordinal:
                        // The full level count, one more than the coded betas, because the
                        // expanded output also holds the derived last level.
                        iParamCount += Provider.AttributeModel.GetAttributeLevelCount(k);
                        break;

                    case AttributeCodingMethod.Linear:
                    case AttributeCodingMethod.LinearLln:
                    case AttributeCodingMethod.Power:
                        // Linear-type codings expand to a single value.
                        iParamCount++;
                        break;

                    case AttributeCodingMethod.Piecewise:
                        // Piecewise coding cannot be expanded and stops the estimate with an
                        // exception at the final step.
                        throw new Exception("Invalid coding");

                    case AttributeCodingMethod.Unused:
                        break;

                    default:
                        break;
                }
            }

            // Interactions
            for (int ui = 0; ui < Provider.AttributeModel.InteractionCount; ++ui)
            {
                int iAtt1Index = 0;
                int iAtt2Index = 0;
                Provider.AttributeModel.GetInteraction(ui,ref iAtt1Index, ref iAtt2Index);
                int iLevelCnt1 = Provider.AttributeModel.GetAttributeLevelCount(iAtt1Index);
                // Linear-type attributes count as one column in an interaction table; other
                // codings use their full level count.
                if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Linear) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Power) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.LinearLln))
                {
                    iLevelCnt1 = 1;
                }
                int iLevelCnt2 = Provider.AttributeModel.GetAttributeLevelCount(iAtt2Index);
                if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Linear) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Power) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.LinearLln))
                {
                    iLevelCnt2 = 1;
                }
                // One slot per cell of the full table: a 3-level by 2-level interaction adds 6.
                // For example, a 3-level nominal, a 2-level ordinal, one linear attribute, their
                // 3×2 interaction and a screener give 3 + 2 + 1 + 6 + 1 = 13.
                iParamCount += iLevelCnt1 * iLevelCnt2;
            }
            if (Provider.IncludeScreenerParameter)
            {
                iParamCount += 1;
            }
            return iParamCount;
        }

        /// <summary>
        /// Maps the coded betas to full effect-coded utilities. Nominal and ordinal attributes gain
        /// a last level equal to minus the sum of the others, and interaction tables gain derived
        /// last rows and columns for ordinal attributes. Standard errors for derived entries are
        /// the square roots of summed covariance blocks.
        /// </summary>
        private void ExpandPartialParameters(double[] adBetas, ref double[] adUtilities, ref double[] adStdErrors)
        {
            int iBetaIndx = 0; // Index for the raw coded variables
            int iParmIndx = 0; // Index for the effects coded variables
            int iStdErrorIndex = 0; // Index for standard error array
            
            // Sizes both outputs, so every index below must stay within this count.
            int iParamCount = CountPartialExpandedParameters();

            adUtilities = new double[iParamCount];
            adStdErrors = new double[iParamCount];

            //
            // Standard attributes
            //
            for (int k = 0; k < Provider.AttributeModel.AttributeCount; k++)
            {
                AttributeCodingMethod attribMethod = Provider.AttributeModel.GetAttributeCodingMethod(k);
                switch (attribMethod)
                {
                    // Unused attributes take no beta and no output slot.
                    case AttributeCodingMethod.Unused:
                        continue;

                    case AttributeCodingMethod.Nominal:
                    case AttributeCodingMethod.Ordinal:
                        int iLevelCnt = Provider.AttributeModel.GetAttributeLevelCount(k);
                        double dLevelSum = 0;
                        int iLevelIndex = 0;
                        // The first levels-1 utilities are the betas themselves, and the running
                        // negative sum gives the last level.
                        while (iLevelIndex < iLevelCnt - 1)
                        {
                            adUtilities[iParmIndx] = adBetas[iBetaIndx + iLevelIndex];
                            dLevelSum -= adBetas[iBetaIndx + iLevelIndex];
                            iLevelIndex++;
                            iParmIndx++;
                        }
                        // Effect coding makes the levels sum to zero: betas 0.5 and -0.2 give a
                        // last level of -0.3.
                        adUtilities[iParmIndx++] = dLevelSum;
                        // Compute standard errors
                        double dVar = 0;
                        iLevelIndex = 0;
                        while (iLevelIndex < iLevelCnt - 1)
                        {
                            // Each coded level's error is the square root of its own variance; the
                            // inner loop also sums its covariance row within the attribute block.
                            adStdErrors[iStdErrorIndex] = Math.Sqrt(this.aadCovariances[iBetaIndx + iLevelIndex][iBetaIndx + iLevelIndex]);
                            for (int i = 0; i < iLevelCnt - 1; i++)
                            {
                                dVar += this.aadCovariances[iBetaIndx + iLevelIndex][iBetaIndx + i];
                            }
                            iLevelIndex++;
                            iStdErrorIndex++;
                        }
                        // Var(-Σβ) = ΣΣ Cov(βi, βj) over the block, so the derived level's error
                        // is the square root of the whole block sum.
                        adStdErrors[iStdErrorIndex++] = Math.Sqrt(dVar);
                        // Moves past this attribute's levels-1 coded betas.
                        iBetaIndx += iLevelCnt - 1;
                        break;

                    case AttributeCodingMethod.Linear:
                    case AttributeCodingMethod.LinearLln:
                    case AttributeCodingMethod.Power:
                        // One beta in and one value out, with its error from the diagonal.
                        adUtilities[iParmIndx++] = adBetas[iBetaIndx];
                        adStdErrors[iStdErrorIndex++] = Math.Sqrt(this.aadCovariances[iBetaIndx][iBetaIndx]);
                        iBetaIndx++;
                        break;

                    case AttributeCodingMethod.Piecewise:
                        // Piecewise coding is rejected here as in CountPartialExpandedParameters.
                        throw new Exception("Invalid coding");

                    default:
                        break;
                }
            }

            //
            // Interactions
            //
            for (int ui = 0; ui < Provider.AttributeModel.InteractionCount; ++ui)
            {
                int iAtt1Index = 0;
                int iAtt2Index = 0;
                Provider.AttributeModel.GetInteraction(ui, ref iAtt1Index, ref iAtt2Index);
                int iLevelCnt1 = Provider.AttributeModel.GetAttributeLevelCount(iAtt1Index);
                // Linear-type attributes contribute a single row or column, matching the count
                // used in CountPartialExpandedParameters.
                if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Linear) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Power) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.LinearLln))
                {
                    iLevelCnt1 = 1;
                }
                int iLevelCnt2 = Provider.AttributeModel.GetAttributeLevelCount(iAtt2Index);
                if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Linear) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Power) ||
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.LinearLln))
                {
                    iLevelCnt2 = 1;
                }

                // The start positions are kept so the later passes over the same table can rewind
                // to them.
                int iStartBeta = iBetaIndx;
                int iStartParm = iParmIndx;
                int iStartStdError = iStdErrorIndex;
                for (int i = 0; i < iLevelCnt1; i++)
                {
                    for (int j = 0; j < iLevelCnt2; j++)
                    {
                        // Only an attribute coded Ordinal has its last row or column left for
                        // derivation; every cell of any other coding takes a beta.
                        bool bUse = true; // Assume true until determined otherwise
                        if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Ordinal) &&
                                (i == iLevelCnt1 - 1))
                        {
                            bUse = false;
                        }
                        if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Ordinal) &&
                                (j == iLevelCnt2 - 1))
                        {
                            bUse = false;
                        }
                        if (bUse)
                        {
                            adUtilities[iParmIndx] = adBetas[iBetaIndx];
                            adStdErrors[iStdErrorIndex] = Math.Sqrt(this.aadCovariances[iBetaIndx][iBetaIndx]);
                            iBetaIndx++;
                        }
                        // The output positions advance for every cell, so skipped cells keep the
                        // zero the array was created with until the next pass fills them.
                        iParmIndx++;
                        iStdErrorIndex++;
                    }
                }

                // Now complete the parameters for ordinal attributes...
                double[] adSumRow = new double[iLevelCnt1];
                // adSumRow and adSumCol hold minus the row and column totals, and
                // dWholeTableEffect the whole-table total, taken while derived cells are still
                // zero.
                double[] adSumCol = new double[iLevelCnt2];
                double dWholeTableEffect = 0;

                // Rewinds to the table's first output slot for the summing pass.
                iParmIndx = iStartParm;
                for (int i = 0; i < iLevelCnt1; i++)
                {
                    for (int j = 0; j < iLevelCnt2; j++)
                    {
                        adSumRow[i] -= adUtilities[iParmIndx];
                        adSumCol[j] -= adUtilities[iParmIndx];
                        dWholeTableEffect += adUtilities[iParmIndx];
                        iParmIndx++;
                    }
                }

                iParmIndx = iStartParm;
                // Both ordinal: the last column of each row takes minus its row sum, the last row
                // of each column minus its column sum, and the corner the whole-table sum. With
                // one beta b in a 2×2 table, the cells become b, -b, -b, b.
                if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Ordinal) &&
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Ordinal))
                {
                    int iEndRow = iLevelCnt1 - 1;
                    int iEndCol = iLevelCnt2 - 1;
                    for (int i = 0; i < iLevelCnt1; i++)
                    {
                        for (int j = 0; j < iLevelCnt2; j++)
                        {
                            if ((j == iEndCol) && (i == iEndRow))
                            {
                                adUtilities[iParmIndx] = dWholeTableEffect;
                            }
                            else
                            {
                                if (j == iEndCol)
                                {
                                    adUtilities[iParmIndx] = adSumRow[i];
                                }
                                else if (i == iEndRow)
                                {
                                    adUtilities[iParmIndx] = adSumCol[j];
                                }
                            }
                            iParmIndx++;
                        }
                    }
                }
                else if (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Ordinal)
                {
                    // Only the second attribute ordinal: only the first row's last cell is set,
                    // from adSumRow[0]; when the first attribute is linear-type, that is the only
                    // row.
                    adUtilities[iParmIndx + iLevelCnt2 - 1] = adSumRow[0];
                    iParmIndx += iLevelCnt2;
                }
                else if (Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Ordinal)
                {
                    // Only the first attribute ordinal: only the last row's first cell is set,
                    // from adSumCol[0].
                    adUtilities[iParmIndx + iLevelCnt1 - 1] = adSumCol[0];
                    iParmIndx += iLevelCnt1;
                }

                // The third pass rewinds the beta and error positions to recompute errors for the
                // derived cells.
                iBetaIndx = iStartBeta;
                iStdErrorIndex = iStartStdError;
                for (int i = 0; i < iLevelCnt1; i++)
                {
                    bool is1Ord = (Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Ordinal) && (i == iLevelCnt1 - 1);
                    for (int j = 0; j < iLevelCnt2; j++)
                    {
                        bool is2Ord = (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Ordinal) && (j == iLevelCnt2 - 1);
                        if (is1Ord || is2Ord)
                        {
                            if (is1Ord && is2Ord)
                            {
                                // Corner cell: the error of the sum of all (L1-1)(L2-1)
                                // interaction betas, taken over their whole covariance block.
                                adStdErrors[iStdErrorIndex] = SumError(iStartBeta, iStartBeta + (iLevelCnt1 - 1) * (iLevelCnt2 - 1) - 1, 1);
                            }
                            else if (is2Ord)
                            {
                                // Last column of a row: sums the covariance block of the L2-1
                                // betas just passed in this row.
                                adStdErrors[iStdErrorIndex] = SumError(iBetaIndx - iLevelCnt2 + 1, iBetaIndx - 1, 1);
                            }
                            else if (is1Ord)
                            {
                                if (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Ordinal)
                                {
                                    // Last row with both attributes ordinal: the stride L2-1
                                    // picks, across all coded rows, the betas that share this
                                    // column.
                                    adStdErrors[iStdErrorIndex] = SumError(iBetaIndx - (iLevelCnt1 - 1) * (iLevelCnt2 - 1), iBetaIndx - 1, iLevelCnt2 - 1);
                                    iBetaIndx++;
                                }
                                else
                                {
                                    // Last row when only the first attribute is ordinal: sums the
                                    // L1-1 betas just before the current position.
                                    adStdErrors[iStdErrorIndex] = SumError(iBetaIndx - iLevelCnt1 + 1, iBetaIndx - 1, 1);
                                }
                            }
                        }
                        else
                        {
                            // Ordinary cells keep the diagonal error from the first pass and only
                            // move the beta position on.
                            iBetaIndx++;
                        }
                        iParmIndx++;
                        iStdErrorIndex++;
                    }
                }
                // Sets the beta position to just past this interaction's coded betas, as counted
                // for each ordinal case.
                if ((Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Ordinal) &&
                    (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Ordinal))
                {
                    iBetaIndx = iStartBeta + (iLevelCnt1 - 1) * (iLevelCnt2 - 1);
                }
                else if (Provider.AttributeModel.GetAttributeCodingMethod(iAtt1Index) == AttributeCodingMethod.Ordinal)
                {
                    iBetaIndx = iStartBeta + (iLevelCnt1 - 1);
                }
                else if (Provider.AttributeModel.GetAttributeCodingMethod(iAtt2Index) == AttributeCodingMethod.Ordinal)
                {
                    iBetaIndx = iStartBeta + (iLevelCnt2 - 1);
                }
            }

            //
            // Screener parameter
            //
            if (Provider.IncludeScreenerParameter)
            {
                // The screener takes the beta and the diagonal error found at the positions the
                // loops above end on.
                adUtilities[iParmIndx] = adBetas[iBetaIndx];
                adStdErrors[iStdErrorIndex] = Math.Sqrt(this.aadCovariances[iBetaIndx][iBetaIndx]);
                iStdErrorIndex++;
            }
        }

        /// <summary>
        /// Returns the square root of the summed covariance entries for indexes iStart..iEnd at the
        /// given stride, which is the standard error of the sum of those betas. For indexes 3 and 4
        /// at stride 1 this is √(Var3 + Var4 + 2·Cov34).
        /// </summary>
        private double SumError(int iStart, int iEnd, int iStep)
        {
            // Starting at double.Epsilon makes an empty range return a tiny positive value instead
            // of zero; a negative total still gives NaN.
            double dSumVariance = double.Epsilon;
            for (int i = iStart; i <= iEnd; i += iStep)
            {
                for (int j = iStart; j <= iEnd; j += iStep)
                {
                    dSumVariance += this.aadCovariances[i][j];
                }
            }
            return Math.Sqrt(dSumVariance);
        }
    }
}
