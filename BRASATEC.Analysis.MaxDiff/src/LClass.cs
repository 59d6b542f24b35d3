/*
 * Fits latent class logit models to MaxDiff choice tasks for every group count from MinGroups to
 * MaxGroups and writes the results to a report grid. For each group count it runs several random
 * starts. Each start alternates between two steps: ComputeProbabilities stores each respondent's
 * posterior group probabilities in a ProbabilityManager and refreshes the segment sizes; Evaluate
 * then takes Newton-style steps for one group at a time, using those stored posteriors as weights,
 * so the posteriors must exist before any Evaluate call. ComputeLogLikelihood scores the whole
 * mixture after each iteration, and iterating stops once the gain drops below ConvergenceLimit.
 * The best start per group count is kept in SolutionManager and ProbabilityManager, which feed the
 * per-group tabs, the summary, the cross-tabulations, the membership tab and the ILClassResults
 * members, and instances are created only by the static Estimate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data;

namespace BRASATEC.Analysis.MaxDiff
{
    /// <summary>
    /// Holds all state for one estimation run; the ILClassResults members read the stored best
    /// solutions and posteriors, so they return meaningful data only for group counts that Estimate
    /// has finished.
    /// </summary>
    public class LClass : ILClassResults
    {

        /// <summary>
        /// The constant used to specify maximum accuracy (1e-10)
        /// </summary>
        private const double ARBITRARY10 = 0.0000000001;

        /// <summary>
        /// The constant used to specify low accuracy (1e-5)
        /// </summary>
        private const double ARBITRARY5 = 0.00001;

        /// <summary>
        /// Set at the start of the run and read by nearly every method for respondents, their tasks
        /// (X rows and Y values), weights, item labels and the anchor method.
        /// </summary>
        private IMaxDiffDataProvider DataProvider;
        /// <summary>
        /// Estimation options: group range, replications, iteration and convergence limits,
        /// constraints and reporting flags.
        /// </summary>
        private ILClassSettings Settings;
        /// <summary>
        /// Lowest and highest respondent weights, found in Initialize; the run counts as weighted
        /// when either differs from 1, which adds weight lines to the summary and a caution under
        /// each group tab.
        /// </summary>
        private double dMinRespWeight;
        private double dMaxRespWeight;
        /// <summary>
        /// Total of all respondent weights; ComputeProbabilities divides by it to turn weighted
        /// posterior sums into segment sizes, and ComputeLogLikelihood uses it to rescale weights
        /// to an average of one per respondent.
        /// </summary>
        private double dSumRespWeights;
        /// <summary>
        /// Unweighted count of tasks across all respondents, used as the sample size in CAIC, BIC
        /// and ABIC and, in Evaluate, to turn summed task weights into an average weight per task.
        /// </summary>
        private double dTotalTasks;
        /// <summary>
        /// Log-likelihood of choosing at random within every task; each replication's first gain is
        /// measured against it, and percent certainty and chi-square compare fits to it.
        /// </summary>
        private double dNullLogLikelihood;
        /// <summary>
        /// Holds the information matrix while Evaluate builds it and its inverse afterwards; the
        /// estimation loop reads the diagonal for standard errors after a group's step loop, which
        /// leaves it untouched because those calls skip the gradient update.
        /// </summary>
        private double[][] mtrxCovariances;  //variance-covariance matrix
        /// <summary>
        /// One row per group and one column per variable; reallocated for each group count and
        /// handed to SolutionManager together with the utilities.
        /// </summary>
        private double[][] mtrxStandardErrors;   //standard errors

        /// <summary>
        /// Draws the starting utilities; it is seeded once per run, so all replications and group
        /// counts consume one continuous random stream.
        /// </summary>
        private MTRandomGenerator rand = new MTRandomGenerator();

        /// <summary>
        /// Keeps the winning replication's utilities, standard errors and segment sizes for each
        /// group count.
        /// </summary>
        private SolutionManager solutionmgr = new SolutionManager();
        /// <summary>
        /// Keeps the latest posteriors per respondent and group count, which Evaluate reads as
        /// weights, plus a snapshot from the winning replication used for all reporting.
        /// </summary>
        private ProbabilityManager probabilitymgr = new ProbabilityManager();

        private ComputeProbabilitiesHelpers oComputeProbabilitiesHelpers;
        /// <summary>
        /// Scratch arrays for ComputeProbabilities, kept as fields; each call reallocates them, so
        /// nothing carries over from one call to the next.
        /// </summary>
        private struct ComputeProbabilitiesHelpers
        {
            /// <summary>
            /// Exponentiated utilities of one task's rows for one group; reallocated per task
            /// because row counts may differ between tasks.
            /// </summary>
            public double[] adYHat;
            /// <summary>
            /// Posterior group probabilities of the current respondent; one array is shared by
            /// every respondent in a call, which is why ProbabilityManager clones it on storage.
            /// </summary>
            public double[] adPVec;
            /// <summary>
            /// Running weighted sums of posteriors, divided by dSumRespWeights at the end of the
            /// call to give the new segment sizes.
            /// </summary>
            public double[] adNewGroupMembership;
            /// <summary>
            /// Per-group likelihood of one respondent's full set of tasks, reset to 1 for each
            /// respondent and multiplied task by task.
            /// </summary>
            public double[] adRespProbabilities;
        }

        private EvaluateHelpers oEvaluateHelpers;
        /// <summary>
        /// Scratch arrays for Evaluate; reallocated or replaced on every call, so they carry no
        /// state between calls.
        /// </summary>
        private struct EvaluateHelpers
        {
            /// <summary>
            /// Weighted score vector of the group being updated, summed over every task and later
            /// divided by the average task weight.
            /// </summary>
            public double[] adGradient;
            /// <summary>
            /// Probability-weighted mean of a task's X rows, the centre for both the gradient and
            /// the information terms.
            /// </summary>
            public double[] adXBar;
            public double[] adYHat;
            /// <summary>
            /// Replaced by the stored posterior array for each respondent; only the entry of the
            /// group being updated is used.
            /// </summary>
            public double[] adRespProbabilities;
        }

        private ComputeLogLikelihoodHelpers oComputeLogLikelihoodHelpers;
        /// <summary>
        /// Scratch arrays for ComputeLogLikelihood, reallocated per call.
        /// </summary>
        private struct ComputeLogLikelihoodHelpers
        {
            public double[] adYHat;
            /// <summary>
            /// Per-group likelihood of one respondent's tasks before mixing with the segment sizes.
            /// </summary>
            public double[] adLike;
        }

        #region Constructor
        /// <summary>
        /// Private, so the static Estimate is the only way to create an instance, tying each
        /// results object to one estimation run.
        /// </summary>
        private LClass() { }
        #endregion

        /// <summary>
        /// Perform Latent Class Estimation
        /// </summary>
        /// <param name="provider">Data structure containing all respondent data</param>
        /// <param name="settings">LClassSettings object with all necessary options added for the estimation procedure</param>
        /// <param name="progress">Interface for checking cancellation of the procedure and adding a progress message</param>
        /// <param name="reportgrid">Designates where output should be written</param>
        /// <param name="results">Object for retrieving estimation results</param>
        /// <returns>LClassResult that specifies success or cancellation</returns>
        public static LClassResult Estimate(IMaxDiffDataProvider provider, ILClassSettings settings
            , ILClassProgress progress, IReportGrid reportgrid
            , out ILClassResults results)
        {
            // The instance is handed back through results before estimating; after a Canceled
            // return its stored solutions cover only the replications that finished before
            // cancellation.
            LClass lc = new LClass();
            results = lc;
            return lc.Estimate(provider, settings, progress, reportgrid);
        }

        /// <summary>
        /// Perform Latent Class Estimation
        /// </summary>
        /// <param name="provider">Data structure containing all respondent data</param>
        /// <param name="settings">LClassSettings object with all necessary options added for the estimation procedure</param>
        /// <param name="progress">Interface for checking cancellation of the procedure and adding a progress message</param>
        /// <param name="reportgrid">Designates where output should be written</param>
        /// <returns>LClassResult that specifies success or cancellation</returns>
        private LClassResult Estimate(IMaxDiffDataProvider provider, ILClassSettings settings
            , ILClassProgress progress, IReportGrid reportgrid)
        {


            // Stays Success unless the cancellation exception is caught below; every other
            // exception propagates to the caller.
            LClassResult nreturn = LClassResult.Success;


            try
            {
                //Setup Variables
                this.DataProvider = provider;
                this.Settings = settings;

                //Initialize the random number generate
                int iRandomSeed = Settings.RandomSeed;
                // A seed of 0 asks for a clock-based seed: ticks modulo 10000 plus 1, which gives
                // a value from 1 to 10000.
                if (iRandomSeed == 0) { iRandomSeed = (Convert.ToInt32(DateTime.Now.Ticks % 10000)) + 1; }
                rand.Seed(iRandomSeed);

                // Progress total assumes every replication runs all iterations; e.g. 100
                // iterations, 5 replications and groups 2 to 4 give 100 × 5 × 3 = 1500 ticks.
                // Replications that stop early top up their count afterwards, so each accounts for
                // exactly MaxIterations ticks.
                int iTotalProgressTicks = (Settings.MaxIterations * Settings.NumReplications * (Settings.MaxGroups - Settings.MinGroups + 1));
                int iProgressTick = 0;
                bool bCancel = false;
                DateTime dateStartTime = DateTime.Now;

                // Must run first: it fills the weight range, total weight, task count and null
                // log-likelihood that the loop and the statistics depend on, and throws when there
                // are no tasks or the weights sum to zero.
                Initialize();

                // Any weight other than 1 marks the data as weighted; with all weights equal to 1
                // both extremes stay at 1.
                bool bWeighted = ((dMinRespWeight != 1) || (dMaxRespWeight != 1));

                progress.ShowProgress();
                reportgrid.BeginWriting(false, "");

                double[][] aadCurrentSolutions = null;
                double dLogLikelihood = 0;
                double dNewLogLikelihood = 0;
                // Reset to the null log-likelihood at the start of each replication's iteration
                // loop, so the first reported gain is the improvement over random choice.
                double dPrevLogLikelihood = dNullLogLikelihood;
                double dCurrentLogLikelihood = 0;
                // Receives the step direction from each gradient-updating Evaluate call: the
                // inverse information matrix times the gradient.
                double[] adPWVec = new double[this.DataProvider.VariableCount];
                List<ReplicationInfo> lstInfo = new List<ReplicationInfo>();

                // Keyed by group count; an entry is replaced whenever a later replication beats
                // its log-likelihood.
                Dictionary<int, BestReplicationInfo> dicBestReplications = new Dictionary<int, BestReplicationInfo>();
                // Iteration history of the current replication; it is copied into the
                // best-replication entry only if that replication wins.
                List<IterationInfo> lstInfoForBestReplication = new List<IterationInfo>();
                string strProgressMessage = string.Empty;

                //Start Iterations
                for (int iNumGroups = Settings.MinGroups; ((iNumGroups <= Settings.MaxGroups) && (bCancel == false)); iNumGroups++)
                {
                    // Each group count writes to its own tab, opened before the replications so
                    // all per-group output below lands there.
                    reportgrid.AddTab(string.Format("{0} Groups", iNumGroups));

                    // Fresh arrays for each group count, so the arrays SolutionManager returns for
                    // an earlier count are never written again by the estimation.
                    double[] adGroupMembership = new double[iNumGroups];
                    aadCurrentSolutions = CollectionExtensions.AllocateMatrix<double>(iNumGroups, this.DataProvider.VariableCount);
                    mtrxStandardErrors = CollectionExtensions.AllocateMatrix<double>(iNumGroups, this.DataProvider.VariableCount);
                    mtrxStandardErrors.Initialize(0);

                    // Free parameters: one utility per variable per group plus iNumGroups − 1
                    // segment sizes, since the sizes sum to 1; e.g. 3 groups and 10 variables give
                    // 30 + 2 = 32.
                    int iModelDF = (iNumGroups * this.DataProvider.VariableCount) + iNumGroups - 1;

                    for (int iRepl = 0; ((iRepl < Settings.NumReplications) && (bCancel == false)); iRepl++)
                    {
                        // History and the ill-conditioning flag start clean for each replication;
                        // the flag, once raised, ends that replication's iterations.
                        lstInfoForBestReplication.Clear();
                        bool bIllConditioned = false;

                        // Every replication starts from equal segment sizes, e.g. 0.25 each for 4
                        // groups, so only the starting utilities differ between replications.
                        adGroupMembership.Initialize(1.0 / iNumGroups);

                        // Each replication redraws all starting utilities from the shared random
                        // stream.
                        for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                        {
                            for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                            {
                                //Initialize with random "utilities"
                                aadCurrentSolutions[iGroup][iVar] = (rand.NextDouble(0.2) - 0.1);
                            }
                        }

                        // Computes the first posteriors from the random starts and refreshes the
                        // segment sizes; Evaluate reads these stored posteriors, so this call has
                        // to come before the first update.
                        ComputeProbabilities(iNumGroups, aadCurrentSolutions, ref adGroupMembership);

                        int iIteration;
                        // The first iteration's gain is measured from the null log-likelihood.
                        for (iIteration = 0, dPrevLogLikelihood = dNullLogLikelihood;
                            ((iIteration < Settings.MaxIterations) && (bCancel == false));
                            iIteration++)
                        {

                            //"Update" parameters for each solution
                            double dGain = 0;
                            // Groups are updated one at a time with the posteriors held fixed;
                            // every group reads the posteriors from the last ComputeProbabilities
                            // call.
                            for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                            {
                                // Works on a copy, so trial steps overwrite the stored utilities
                                // only when they raise the likelihood.
                                double[] adCurSoln = (double[])aadCurrentSolutions[iGroup].Clone();
                                // Both arguments are the same array, so the in-place adjustments
                                // Constrain makes to its first argument are what this caller sees;
                                // the start point is projected onto the constraints before it is
                                // evaluated.
                                Constrain(adCurSoln, ref adCurSoln);
                                // Computes this group's posterior-weighted log-likelihood at the
                                // current point, the inverse information matrix in
                                // mtrxCovariances, and the step direction in adPWVec.
                                dLogLikelihood = Evaluate(iNumGroups, iGroup, true, adCurSoln, ref adPWVec, ref bIllConditioned);

                                // A ridge adjustment stops the updates for the remaining groups in
                                // this iteration; the iteration loop then ends as well.
                                if (bIllConditioned)
                                {
                                    break;
                                }


                                // Best likelihood so far for this group; each trial step must beat
                                // it to be kept.
                                dNewLogLikelihood = dLogLikelihood;
                                // Up to five successive steps of 0.4 times the same direction,
                                // since the likelihood-only Evaluate calls leave adPWVec
                                // unchanged; stepping stops at the first step that fails to gain,
                                // e.g. if steps one and two gain and step three loses, the
                                // utilities after step two are kept.
                                for (int iStepHalving = 0; iStepHalving < 5; iStepHalving++)
                                {
                                    for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                                    {
                                        adCurSoln[iVar] += adPWVec[iVar] * .4;
                                    }

                                    // Constraints are applied again after every step, so each
                                    // evaluated point satisfies them.
                                    Constrain(adCurSoln, ref adCurSoln);
                                    // Likelihood only; this call leaves the gradient, the
                                    // direction and the information matrix as they were.
                                    dLogLikelihood = Evaluate(iNumGroups, iGroup, false, adCurSoln, ref adPWVec, ref bIllConditioned);

                                    // A log of probabilities cannot be positive, so such a step is
                                    // abandoned without being kept.
                                    if (dLogLikelihood > 0)
                                    {
                                        //Bad news, likelihoods cannot be greater than 1!
                                        break;
                                    }


                                    // Gain against the last accepted point; a zero or negative
                                    // gain discards this step and ends stepping for the group.
                                    dGain = dLogLikelihood - dNewLogLikelihood;
                                    if (dGain > 0)
                                    {
                                        //Keep updated xBar
                                        dNewLogLikelihood = dLogLikelihood;
                                        for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                                        {
                                            aadCurrentSolutions[iGroup][iVar] = adCurSoln[iVar];
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }


                                // Standard errors are square roots of the diagonal of the inverse
                                // information matrix from this iteration's gradient-updating call,
                                // so they describe the point before stepping.
                                if (Settings.ReportStandardErrors)
                                {
                                    for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                                    {
                                        mtrxStandardErrors[iGroup][iVar] =
                                            Math.Sqrt(mtrxCovariances[iVar][iVar]);
                                    }
                                }
                            }


                            //Scale Matching
                            if (Settings.UseScaleConstraints)
                            {
                                // Scale matching: the standard deviation of each group's utilities
                                // is found, then every group is multiplied by the average SD over
                                // its own, giving all groups a common spread. E.g. SDs of 1.0 and
                                // 3.0 give a reference of 2.0, doubling the first group and
                                // scaling the second by 2/3.
                                double[] adSDs = new double[iNumGroups];
                                for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                                {
                                    List<double> lstTmpSoln = new List<double>(aadCurrentSolutions[iGroup]);
                                    // The appended 0 enters the SD with the estimated values, so a
                                    // group whose utilities all equal a nonzero value still has a
                                    // nonzero spread.
                                    lstTmpSoln.Add(0);
                                    adSDs[iGroup] = Statistics.StdDev(lstTmpSoln);
                                }

                                double dSDreference = adSDs.Average();
                                for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                                {
                                    double adf = dSDreference / adSDs[iGroup];
                                    for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                                    {
                                        aadCurrentSolutions[iGroup][iVar] = adf * aadCurrentSolutions[iGroup][iVar];
                                    }
                                }
                            }


                            // On ill-conditioning the replication ends; if this happens on the
                            // first iteration no log-likelihood exists yet, so one is computed
                            // from the current utilities and the starting sizes.
                            if (bIllConditioned == true)
                            {
                                if (iIteration == 0)
                                {
                                    dCurrentLogLikelihood = ComputeLogLikelihood(iNumGroups, aadCurrentSolutions, adGroupMembership);
                                }
                                break;
                            }

                            //Update progress
                            if (progress.CheckForCancel() == true)
                            {
                                // Cancellation is signalled by throwing; the catch below turns it
                                // into a Canceled result and the finally block still closes the
                                // report.
                                reportgrid.Write("*Canceled by user", ReportGridAlignment.Left
                                    , ReportGridFontStyle.Regular, ReportGridCellStyles.BottomPadding);
                                reportgrid.LineFeed(1);

                                throw new OperationCanceledException();
                            }

                            // With several groups the posteriors and sizes are refreshed first, so
                            // the mixture log-likelihood reflects the new utilities; the refreshed
                            // posteriors also weight the next iteration's updates.
                            if (iNumGroups > 1)
                            {
                                ComputeProbabilities(iNumGroups, aadCurrentSolutions, ref adGroupMembership);
                                dCurrentLogLikelihood = ComputeLogLikelihood(iNumGroups, aadCurrentSolutions, adGroupMembership);
                            }
                            else
                            {
                                // With one group every posterior is 1, so the group's Evaluate
                                // value is reused instead of recomputing the mixture.
                                dCurrentLogLikelihood = dNewLogLikelihood;
                            }
                            // Gain over the previous iteration, or over the null log-likelihood on
                            // the first iteration.
                            dGain = dCurrentLogLikelihood - dPrevLogLikelihood;

                            // The replication number appears in the message only when more than
                            // one replication is run.
                            if (Settings.NumReplications == 1)
                            {
                                strProgressMessage = string.Format("{0} Groups, Iteration {1}, Log-likelihood = {2:F5}, Gain = {3:F5}"
                                    , iNumGroups, iIteration + 1, dCurrentLogLikelihood, dGain);
                            }
                            else
                            {
                                strProgressMessage = string.Format("{0} Groups ({1}/{2}): " +
                                    "Iteration {3}, Log-likelihood = {4:F5}, Gain = {5:F5}"
                                    , iNumGroups, iRepl + 1, Settings.NumReplications
                                    , iIteration + 1, dCurrentLogLikelihood, dGain);
                            }
                            // Progress fraction is the ticks so far over the planned total.
                            progress.AddMessage(strProgressMessage, ((double)iProgressTick / (double)iTotalProgressTicks));

                            IterationInfo info = new IterationInfo();
                            info.Iteration = iIteration;
                            info.LogLikelihood = dCurrentLogLikelihood;
                            info.Gain = dGain;
                            // Cloned because adGroupMembership keeps changing in later iterations.
                            info.Membership = (double[])adGroupMembership.Clone();
                            lstInfoForBestReplication.Add(info);

                            // Stops when the gain falls below ConvergenceLimit, including any
                            // negative gain; the break skips the tick and leaves iIteration at the
                            // converged iteration, which the tick top-up below relies on.
                            if (dGain < Settings.ConvergenceLimit) { break; }

                            iProgressTick++;
                            dPrevLogLikelihood = dCurrentLogLikelihood;
                        }

                        // The first replication always becomes the best, which also keeps the
                        // lookup from failing on a missing key; later ones replace it only with a
                        // strictly higher log-likelihood, so ties keep the earlier replication.
                        if (iRepl == 0 || dCurrentLogLikelihood > dicBestReplications[iNumGroups].LogLikelihood)
                        {
                            BestReplicationInfo brinfo = new BestReplicationInfo();
                            brinfo.Replication = iRepl;
                            brinfo.LogLikelihood = dCurrentLogLikelihood;
                            brinfo.IllConditioned = bIllConditioned;
                            brinfo.Iterations.Clear();
                            // Copied into the entry's own list, so clearing the history for the
                            // next replication leaves the saved one intact.
                            brinfo.Iterations.AddRange(lstInfoForBestReplication);
                            dicBestReplications[iNumGroups] = brinfo;

                            // Stores the winning utilities, standard errors and sizes; all
                            // reporting after the replications reads these back rather than the
                            // working arrays.
                            solutionmgr.SetSolution(iNumGroups, aadCurrentSolutions, mtrxStandardErrors, adGroupMembership);
                            // Snapshots, for this group count, the posteriors from this
                            // replication's last ComputeProbabilities call, for the membership
                            // tab, the cross-tabs and ILClassResults.
                            probabilitymgr.SaveBestProbabilities(iNumGroups);
                        }

                        // One record per replication, winning or not, for the all-replications
                        // table; Replication here is one-based, unlike BestReplicationInfo.
                        ReplicationInfo rinfo = new ReplicationInfo();
                        rinfo.NumGroups = iNumGroups;
                        rinfo.Replication = iRepl + 1;
                        rinfo.LogLikelihood = dCurrentLogLikelihood;

                        // Share of the null log-likelihood recovered: a null of −1000 and a fit of
                        // −600 give −100 × 400 / −1000 = 40.
                        rinfo.PctCert = -100.0 * (dCurrentLogLikelihood - this.dNullLogLikelihood) / this.dNullLogLikelihood;
                        // Information criteria use iModelDF as the parameter count and the task
                        // count as the sample size. E.g. fit −600, 32 parameters and 1000 tasks
                        // give AIC = 1200 + 64 = 1264 and BIC = 1200 + 32 × ln 1000 ≈ 1421.05;
                        // CAIC adds another 32, ≈ 1453.05.
                        rinfo.AIC = -2.0 * dCurrentLogLikelihood + 2.0 * iModelDF;
                        rinfo.CAIC = -2.0 * dCurrentLogLikelihood + iModelDF * (Math.Log(this.dTotalTasks) + 1.0);
                        rinfo.BIC = -2.0 * dCurrentLogLikelihood + iModelDF * Math.Log(this.dTotalTasks);
                        // ABIC uses ln((tasks + 2) / 24); with 1000 tasks that is ln 41.75 ≈ 3.73,
                        // so 32 parameters add about 119.4 to 1200, giving ≈ 1319.4.
                        rinfo.ABIC = -2.0 * dCurrentLogLikelihood + iModelDF * Math.Log((this.dTotalTasks + 2.0) / 24.0);
                        // Chi-square is twice the gain over the null fit, e.g. 2 × 400 = 800;
                        // relative chi-square divides it by the parameter count, 800 / 32 = 25.
                        rinfo.ChiSq = 2.0 * (dCurrentLogLikelihood - this.dNullLogLikelihood);
                        rinfo.RelChiSq = rinfo.ChiSq / iModelDF;
                        lstInfo.Add(rinfo);


                        // Tops up the ticks for iterations this replication did not use:
                        // converging at iteration index 10 of 100 leaves 10 ticks counted and adds
                        // 90, while a full run adds 0.
                        if (bCancel == false) { iProgressTick += Settings.MaxIterations - iIteration; }

                    }

                    // Heading for this tab's solution, naming the winning replication one-based
                    // when several were run.
                    strProgressMessage = "Solution for One Group";
                    if (iNumGroups > 1) { strProgressMessage = string.Format("Solution for {0} Groups", iNumGroups); }
                    if (Settings.NumReplications > 1)
                    {
                        strProgressMessage += string.Format(" (Best Replication: {0})", dicBestReplications[iNumGroups].Replication + 1);
                    }

                    reportgrid.Write(strProgressMessage,
                        ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BottomPadding | ReportGridCellStyles.ColorAndFonts);
                    reportgrid.LineFeed(1);

                    // Switches the working references to the stored best arrays themselves; the
                    // next group count allocates new arrays, so the stored ones are not written by
                    // later estimation.
                    solutionmgr.GetSolution(iNumGroups
                        , out aadCurrentSolutions, out mtrxStandardErrors, out adGroupMembership);

                    reportgrid.Write("Segment Sizes", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.Indented);

                    for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                    {
                        // Segment sizes as percentages with one decimal, e.g. 0.3333 becomes
                        // 33.3%.
                        string sval = string.Format("{0:F1}%", (100 * adGroupMembership[iGroup]));

                        reportgrid.Write(sval, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    }
                    reportgrid.LineFeed(2);

                    // Unanchored data get zero-centred and 0-to-100 rescaled tables; anchored data
                    // get zero-anchored and probability-scaled tables, with the Anchor label added
                    // by DisplayResultsInGrid.
                    if (this.DataProvider.AnchorMethod == AnchorMethod.None)
                    {
                        //Display many types of Raw Scores
                        //First, Zero-centered scores
                        double[][] adResults = new double[iNumGroups][];
                        for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                        {
                            adResults[iGroup] =
                                ScoreRescaler.ToZeroCenteredIntervalScores(aadCurrentSolutions[iGroup], true).ToArray();
                        }
                        DisplayResultsInGrid(reportgrid, "Zero-Centered Interval Scores", adResults);

                        //Next, variations of (probability-) scaled scores
                        for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                        {
                            // Overwrites the rows used for the previous table, which has already
                            // been written out.
                            adResults[iGroup] =
                                ScoreRescaler.ToProbabilityScaledScores(aadCurrentSolutions[iGroup], this.DataProvider.ItemsPerSet, true).ToArray();
                        }
                        DisplayResultsInGrid(reportgrid, "Rescaled Scores (0 to 100 scaling)", adResults);
                    }
                    else
                    {
                        double[][] adResults = new double[iNumGroups][];
                        //Display the anchored scores
                        for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                        {
                            adResults[iGroup] =
                                AnchoredScoreRescaler.ToAnchoredIntervalScores(aadCurrentSolutions[iGroup], true).ToArray();
                        }
                        DisplayResultsInGrid(reportgrid, "Zero-Anchored Interval Scores", adResults);

                        for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                        {
                            adResults[iGroup] =
                                AnchoredScoreRescaler.ToProbabilityScaledScores(aadCurrentSolutions[iGroup], this.DataProvider.ItemsPerSet, true).ToArray();
                        }
                        DisplayResultsInGrid(reportgrid, "Probability Scaled Scores", adResults);
                    }

                    //Display Raw Scores Regardless
                    DisplayResultsInGrid(reportgrid, "Raw Scores", aadCurrentSolutions);


                    if (Settings.ReportStandardErrors)
                    {
                        // The matrix is filled only when ReportStandardErrors is set, so the table
                        // is shown under the same condition.
                        DisplayResultsInGrid(reportgrid, "Standard Errors (Raw Scores)", mtrxStandardErrors);
                    }

                    reportgrid.Write("Data Summary", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BottomPadding);
                    reportgrid.LineFeed(1);

                    // Iteration history header, with one size column per segment.
                    reportgrid.Write("Iteration", ReportGridAlignment.Left, ReportGridFontStyle.Regular, 0);
                    reportgrid.Write("Log-likelihood", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write("Gain", ReportGridAlignment.Left, ReportGridFontStyle.Regular, 0);
                    for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                    {
                        reportgrid.Write(string.Format("Segment {0} Size", iGroup + 1)
                            , ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    }
                    reportgrid.LineFeed(1);

                    // Row 0 holds the null log-likelihood, the baseline the first gain is measured
                    // from.
                    reportgrid.Write(0, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dNullLogLikelihood, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(1);

                    // Rows come from the winning replication's history and are numbered from 1.
                    for (int iIteration = 0; iIteration < dicBestReplications[iNumGroups].Iterations.Count; iIteration++)
                    {
                        reportgrid.Write(iIteration + 1, ReportGridAlignment.Right, ReportGridFontStyle.Regular, 0);
                        reportgrid.Write(dicBestReplications[iNumGroups].Iterations[iIteration].LogLikelihood
                            , ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write(dicBestReplications[iNumGroups].Iterations[iIteration].Gain
                            , ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);

                        for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                        {
                            // Sizes in this table are percentages without a percent sign, e.g.
                            // 0.25 prints as 25.0.
                            string sval = string.Format("{0:F1}", (100 * dicBestReplications[iNumGroups].Iterations[iIteration].Membership[iGroup]));
                            reportgrid.Write(sval, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        }
                        reportgrid.LineFeed(1);
                    }

                    // An ill-conditioned winner gets only the ridge warning; otherwise a history
                    // that used every allowed iteration is reported as not converged.
                    if (dicBestReplications[iNumGroups].IllConditioned)
                    {
                        reportgrid.Write("**Warning: The data are ill-conditioned.  A ridge adjustment was made."
                            , ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.BottomPadding);
                        reportgrid.LineFeed(1);
                    }
                    else if (dicBestReplications[iNumGroups].Iterations.Count == Settings.MaxIterations)
                    {
                        reportgrid.Write("**Warning: The data did not converge."
                            , ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.BottomPadding);
                        reportgrid.LineFeed(1);
                    }
                    reportgrid.LineFeed(1);


                    // Fit statistics are recomputed from the winning log-likelihood with the same
                    // formulas as the per-replication records.
                    dCurrentLogLikelihood = dicBestReplications[iNumGroups].LogLikelihood;
                    double dChiSq = 2.0 * (dCurrentLogLikelihood - this.dNullLogLikelihood);
                    double dRelChiSq = 2 * (dCurrentLogLikelihood - this.dNullLogLikelihood) / iModelDF;
                    double dAIC = -2.0 * dCurrentLogLikelihood + 2.0 * iModelDF;
                    double dCAIC = -2.0 * dCurrentLogLikelihood + iModelDF * (Math.Log(this.dTotalTasks) + 1);
                    double dBIC = -2.0 * dCurrentLogLikelihood + iModelDF * Math.Log(this.dTotalTasks);
                    double dABIC = -2.0 * dCurrentLogLikelihood + iModelDF * Math.Log((this.dTotalTasks + 2) / 24);
                    double dPctCert = -100.0 * (dCurrentLogLikelihood - this.dNullLogLikelihood) / this.dNullLogLikelihood;

                    reportgrid.Write("Percent Certainty", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dPctCert, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Akaike Info Criterion", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dAIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Consistent Akaike Info Criterion", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dCAIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Bayesian Information Criterion", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dBIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Adjusted Bayesian Info Criterion", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dABIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Chi-Square", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dChiSq, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Relative Chi-Square", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dRelChiSq, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.LineFeed(2);

                    if (iNumGroups > 1)
                    {
                        // Mean over respondents of each one's largest winning-replication
                        // posterior; values near 1 mean sharply separated segments. Skipped for
                        // one group, where every posterior is 1.
                        reportgrid.Write(string.Format("The average maximum membership probability is {0:F5}."
                            , probabilitymgr.GetAvgMaxProbability(iNumGroups)), ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.BottomPadding);
                        reportgrid.LineFeed(1);
                    }

                    // The null-conditional length compares as false when Constraints is null, so
                    // the note appears only for weighted data or a non-empty constraint list.
                    if (bWeighted || Settings.Constraints?.Length > 0)
                    {
                        reportgrid.Write("Due to weights or constraints, significance tests and standard errors may not be accurate."
                            , ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.BottomPadding);
                        reportgrid.LineFeed(1);
                    }

                }

                //Write Summary Tab
                if (bCancel == false)
                {
                    // Summary, cross-tabs and membership tab are written after all group counts,
                    // guarded by bCancel.
                    reportgrid.AddTab("Summary");

                    reportgrid.Write(string.Format("Latent Class Estimation ({0} {1})"
                        , dateStartTime.ToShortDateString()
                        , dateStartTime.ToShortTimeString())
                        , ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BottomPadding | ReportGridCellStyles.ColorAndFonts);
                    reportgrid.LineFeed(2);

                    reportgrid.Write("Minimum number of groups", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(Settings.MinGroups, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Maximum number of groups", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(Settings.MaxGroups, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Number of replications", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(Settings.NumReplications, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Maximum number of iterations", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(Settings.MaxIterations, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    reportgrid.LineFeed(1);

                    reportgrid.Write("Convergence limit for log-likelihood", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(Settings.ConvergenceLimit, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    reportgrid.LineFeed(1);

                    if (Settings.Constraints?.Length > 0)
                    {
                        reportgrid.Write("Using constraints", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.LineFeed(1);
                    }

                    if (bWeighted)
                    {
                        reportgrid.Write("Respondents are weighted", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.LineFeed(1);

                        reportgrid.Write("Minimum respondent weight", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write(dMinRespWeight, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.LineFeed(1);

                        reportgrid.Write("Maximum respondent weight", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write(dMaxRespWeight, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.LineFeed(1);
                    }

                    if (Settings.ReportStandardErrors)
                    {
                        reportgrid.Write("Standard errors reported", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.LineFeed(1);
                    }


                    if (Settings.TabulateSolutions)
                    {
                        reportgrid.Write("All pairs of solutions will be tabulated", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.LineFeed(1);
                    }


                    reportgrid.Write("Random number seed", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(Settings.RandomSeed, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    reportgrid.LineFeed(2);

                    reportgrid.Write("Null log-likelihood", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                    reportgrid.Write(dNullLogLikelihood, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    reportgrid.LineFeed(2);

                    // Replication tables are written only when several replications were run.
                    if (Settings.NumReplications > 1)
                    {
                        reportgrid.Write("Summary of best replications", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BottomPadding | ReportGridCellStyles.ColorAndFonts);
                        reportgrid.LineFeed(1);

                        reportgrid.Write("Groups", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("Replication", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("Log-likelihood", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("Pct Cert", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("AIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("CAIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("BIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("ABIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("Chi-Square", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.Write("Relative Chi-Square", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                        reportgrid.LineFeed(1);

                        // One row per group count, using that count's winning replication.
                        for (int iNumGroups = Settings.MinGroups; iNumGroups <= Settings.MaxGroups; iNumGroups++)
                        {
                            dLogLikelihood = dicBestReplications[iNumGroups].LogLikelihood;

                            int iModelDF = (iNumGroups * this.DataProvider.VariableCount) + iNumGroups - 1;

                            double dChiSq = 2.0 * (dLogLikelihood - this.dNullLogLikelihood);
                            double dRelChiSq = 2 * (dLogLikelihood - this.dNullLogLikelihood) / iModelDF;
                            double dAIC = -2.0 * dLogLikelihood + 2.0 * iModelDF;
                            double dCAIC = -2.0 * dLogLikelihood + iModelDF * (Math.Log(this.dTotalTasks) + 1);
                            double dBIC = -2.0 * dLogLikelihood + iModelDF * Math.Log(this.dTotalTasks);
                            double dABIC = -2.0 * dLogLikelihood + iModelDF * Math.Log((this.dTotalTasks + 2) / 24);
                            double dPctCert = -100.0 * (dLogLikelihood - this.dNullLogLikelihood) / this.dNullLogLikelihood;


                            reportgrid.Write(iNumGroups, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dicBestReplications[iNumGroups].Replication + 1, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dLogLikelihood, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dPctCert, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dAIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dCAIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dBIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dABIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dChiSq, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);
                            reportgrid.Write(dRelChiSq, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Indented);

                            reportgrid.LineFeed(1);
                        }

                        reportgrid.LineFeed(1);



                        reportgrid.Write("Summary of all replications", ReportGridAlignment.Left
                            , ReportGridFontStyle.Bold, ReportGridCellStyles.BottomPadding | ReportGridCellStyles.ColorAndFonts);
                        reportgrid.LineFeed(1);

                        reportgrid.Write("Groups", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("Replication", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("Log-likelihood", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("Pct Cert", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("AIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("CAIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("BIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("ABIC", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("Chi-Square", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.Write("Relative Chi-Square", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        reportgrid.LineFeed(1);

                        // Every replication of every group count, in the order they ran.
                        for (int iIndex = 0, iMax = lstInfo.Count; iIndex < iMax; iIndex++)
                        {
                            reportgrid.Write(lstInfo[iIndex].NumGroups, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].Replication, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].LogLikelihood, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].PctCert, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].AIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].CAIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].BIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].ABIC, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].ChiSq, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.Write(lstInfo[iIndex].RelChiSq, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.LineFeed(1);
                        }

                        reportgrid.LineFeed(1);

                    }

                    //Write cross-tabs of solutions
                    TabulateGroupsInGrid(reportgrid, Settings.MinGroups, Settings.MaxGroups);

                    //Add Group Membership Tab
                    AddGroupMembershipTab(reportgrid, Settings.MinGroups, Settings.MaxGroups);
                }


            }
            catch(OperationCanceledException)
            {
                // Reached through the cancellation throw in the iteration loop; the result tells
                // the caller the run stopped early.
                nreturn = LClassResult.Canceled;
            }
            catch (Exception)
            {
                // Other exceptions, such as those thrown by Initialize or Constrain, are rethrown
                // unchanged after the finally block runs.
                throw;
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the report is always closed
                // and the progress display hidden.
                reportgrid.FinishedWriting();
                progress.HideProgress();
            }



            return nreturn;
        }



        #region Initialization Functions
        /// <summary>
        /// Setup initial variables to be used in the estimation
        /// </summary>
        private void Initialize()
        {
            // Sized by VariableCount for the information matrix that Evaluate fills.
            mtrxCovariances = CollectionExtensions.AllocateMatrix<double>(this.DataProvider.VariableCount);

            // Start at opposite extremes so the first respondent's weight replaces both.
            dMinRespWeight = Int32.MaxValue;
            dMaxRespWeight = Int32.MinValue;
            dSumRespWeights = 0;
            dTotalTasks = 0;
            dNullLogLikelihood = 0;

            BuildRespondent resp = null;
            for (int iResp = 0; iResp < this.DataProvider.RespondentCount; iResp++)
            {
                resp = this.DataProvider.GetRespondent(iResp);

                dMaxRespWeight = Math.Max(resp.Weight, dMaxRespWeight);
                dMinRespWeight = Math.Min(resp.Weight, dMinRespWeight);
                dSumRespWeights += resp.Weight;
                dTotalTasks += resp.Tasks.Length;

                for (int iTask = 0; iTask < resp.Tasks.Length; iTask++)
                {
                    // Each task adds −ln(row count), the log-probability of picking one row at
                    // random; e.g. 1000 tasks of 4 rows give 1000 × −ln 4 ≈ −1386.29. The sum is
                    // unweighted.
                    dNullLogLikelihood -= Math.Log(resp.Tasks[iTask].X.RowCount());
                }
            }

            // Both totals are later divisors, in the information criteria, Evaluate's scaling and
            // the segment-size update, so empty data are rejected here.
            if (dTotalTasks == 0) { throw new Exception("There are no tasks."); }
            if (dSumRespWeights == 0) { throw new Exception("Respondent weights sum to zero."); }
        }
        #endregion

        #region Various Estimation Function

        /// <summary>
        /// Compute the probabilities for all respondents given the current solutions and segment sizes
        /// </summary>
        /// <param name="iNumGroups">Current number of groups in the enumeration</param>
        /// <param name="aadCurrentSolutions">Current utilities for the groups</param>
        /// <param name="adGroupMembership">Current segment sizes for the groups</param>
        private void ComputeProbabilities(int iNumGroups, double[][] aadCurrentSolutions, ref double[] adGroupMembership)
        {
            // Reallocated on every call; adPVec is then reused for every respondent within the
            // call.
            oComputeProbabilitiesHelpers.adPVec = new double[iNumGroups];
            oComputeProbabilitiesHelpers.adNewGroupMembership = new double[iNumGroups];
            oComputeProbabilitiesHelpers.adRespProbabilities = new double[iNumGroups];

            oComputeProbabilitiesHelpers.adNewGroupMembership.Initialize(0);


            double dSum = 0;

            BuildRespondent resp = null;

            for (int iResp = 0; iResp < this.DataProvider.RespondentCount; iResp++)
            {
                resp = this.DataProvider.GetRespondent(iResp);

                // Each respondent's group likelihoods start at 1 and are multiplied by every
                // task's contribution.
                oComputeProbabilitiesHelpers.adRespProbabilities.Initialize(1.0);
                for (int iTask = 0; iTask < resp.Tasks.Length; iTask++)
                {
                    int choices = resp.Tasks[iTask].X.RowCount();
                    oComputeProbabilitiesHelpers.adYHat = new double[choices];
                    for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                    {
                        oComputeProbabilitiesHelpers.adYHat.Initialize(0);
                        for (int iStuff = 0; iStuff < choices; iStuff++)
                        {
                            for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                            {
                                oComputeProbabilitiesHelpers.adYHat[iStuff] += resp.Tasks[iTask].X[iStuff][iVar] * aadCurrentSolutions[iGroup][iVar];
                            }
                            // Utilities are clamped to [−10, 10] before exponentiating, which
                            // keeps the exponentials finite.
                            oComputeProbabilitiesHelpers.adYHat[iStuff] = BoundedExp(oComputeProbabilitiesHelpers.adYHat[iStuff]);
                        }

                        dSum = oComputeProbabilitiesHelpers.adYHat.Sum();
                        for (int iStuff = 0; iStuff < choices; iStuff++)
                        {
                            // Logit probability of each row raised to its Y value; a Y of 0 gives
                            // a factor of 1, so only rows with nonzero Y change the likelihood,
                            // e.g. a row with probability 0.4 and Y = 1 multiplies it by 0.4.
                            oComputeProbabilitiesHelpers.adRespProbabilities[iGroup] *=
                                Math.Pow(oComputeProbabilitiesHelpers.adYHat[iStuff] / dSum, resp.Tasks[iTask].Y[iStuff]);
                        }
                    }
                }

                for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                {
                    // Size times likelihood; double.Epsilon keeps the sum positive when every
                    // product underflows to 0, in which case the posteriors come out equal across
                    // groups.
                    oComputeProbabilitiesHelpers.adPVec[iGroup] = oComputeProbabilitiesHelpers.adRespProbabilities[iGroup]
                        * adGroupMembership[iGroup] + double.Epsilon;
                }

                // Normalising makes the posteriors sum to 1: likelihoods 0.02 and 0.01 with sizes
                // 0.5 each give 0.01 and 0.005, hence 2/3 and 1/3.
                dSum = oComputeProbabilitiesHelpers.adPVec.Sum();
                for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                {
                    oComputeProbabilitiesHelpers.adPVec[iGroup] /= dSum;
                }

                // Stored under respondent index and group count, replacing the previous
                // iteration's values; Evaluate reads them next.
                probabilitymgr.SetProbabilities(iResp, iNumGroups, oComputeProbabilitiesHelpers.adPVec);

                for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
                {
                    // Weighted posterior sums accumulate here for the new segment sizes.
                    oComputeProbabilitiesHelpers.adNewGroupMembership[iGroup] += oComputeProbabilitiesHelpers.adPVec[iGroup] * resp.Weight;
                }
            }

            for (int iGroup = 0; iGroup < iNumGroups; iGroup++)
            {
                // Each group's new size is its weighted mean posterior, written into the caller's
                // array in place; since every respondent's posteriors sum to 1, the sizes sum to 1
                // apart from rounding.
                adGroupMembership[iGroup] = oComputeProbabilitiesHelpers.adNewGroupMembership[iGroup] / dSumRespWeights;
            }
        }



        /// <summary>
        /// Evaluate the likelihood function and gradient at a given estimation step
        /// </summary>
        /// <param name="iNumGroups">Current number of groups in the enumeration</param>
        /// <param name="iGroup">Current specification for which group is estimated</param>
        /// <param name="bUpdateGradient">Specifies whether to compute the gradient and covariance matrix or only the likelihood function</param>
        /// <param name="adSolution">Specifies the new solution vector that is used in the estimation</param>
        /// <param name="adGradCov">Specifies the gradient before the covariance matrix is updated</param>
        /// <param name="bIllConditioned">Specifies whether the solution becomes ill conditioned at any point</param>
        /// <returns>Returns the weighted average log likelihood for all respondents</returns>
        private double Evaluate(int iNumGroups, int iGroup, bool bUpdateGradient
            , double[] adSolution, ref double[] adGradCov, ref bool bIllConditioned)
        {
            // Only the requested group's utilities are evaluated; each respondent counts with its
            // weight times its stored posterior for that group, so ComputeProbabilities must
            // already have run for this group count.
            oEvaluateHelpers.adGradient = new double[this.DataProvider.VariableCount];
            oEvaluateHelpers.adXBar = new double[this.DataProvider.VariableCount];
            oEvaluateHelpers.adRespProbabilities = new double[iNumGroups];

            // Likelihood-only calls skip the resets, leaving adGradCov and mtrxCovariances as the
            // last gradient-updating call left them.
            if (bUpdateGradient == true)
            {
                mtrxCovariances.Initialize(0);
                adGradCov.Initialize(0);
                oEvaluateHelpers.adGradient.Initialize(0);
            }

            BuildRespondent resp = null;
            double dAverageLL = 0;
            double dSumTaskWeights = 0;
            double dSum;

            for (int iResp = 0; iResp < this.DataProvider.RespondentCount; iResp++)
            {
                resp = this.DataProvider.GetRespondent(iResp);
                // Returns the stored array itself; it is only read here.
                oEvaluateHelpers.adRespProbabilities = probabilitymgr.GetProbabilities(iResp, iNumGroups);
                double dProb = oEvaluateHelpers.adRespProbabilities[iGroup];
                for (int iTask = 0; iTask < resp.Tasks.Length; iTask++)
                {
                    // Weight is added once per task, so dividing by dTotalTasks later gives the
                    // average weight per task.
                    dSumTaskWeights += resp.Weight;
                    int numChoices = resp.Tasks[iTask].X.RowCount();
                    oEvaluateHelpers.adYHat = new double[numChoices];
                    oEvaluateHelpers.adYHat.Initialize(0);
                    dSum = 0;
                    for (int iChoice = 0; iChoice < numChoices; iChoice++)
                    {
                        for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                        {
                            oEvaluateHelpers.adYHat[iChoice] += resp.Tasks[iTask].X[iChoice][iVar] * adSolution[iVar];
                        }

                        oEvaluateHelpers.adYHat[iChoice] = BoundedExp(oEvaluateHelpers.adYHat[iChoice]);
                        dSum += oEvaluateHelpers.adYHat[iChoice];
                    }

                    for (int iChoice = 0; iChoice < numChoices; iChoice++)
                    {
                        // Dividing by the sum turns the clamped exponentials into logit
                        // probabilities, e.g. utilities 0 and ln 3 give 0.25 and 0.75.
                        oEvaluateHelpers.adYHat[iChoice] /= dSum;
                    }

                    // Weight times posterior scales every term of this task, in the likelihood,
                    // the gradient and the information matrix alike.
                    double dTemp = dProb * resp.Weight;
                    for (int iChoice = 0; iChoice < numChoices; iChoice++)
                    {
                        // Probabilities are floored at 1e-10 so the log stays finite; each row's
                        // log-probability counts Y times.
                        dAverageLL += dTemp * resp.Tasks[iTask].Y[iChoice]
                            * Math.Log(Math.Max(oEvaluateHelpers.adYHat[iChoice], ARBITRARY10));
                    }

                    if (bUpdateGradient)
                    {
                        // Averaging the X rows with the floored probabilities gives the task's
                        // expected row.
                        oEvaluateHelpers.adXBar.Initialize(0);

                        for (int iChoice = 0; iChoice < numChoices; iChoice++)
                        {
                            double dTemp2 = Math.Max(oEvaluateHelpers.adYHat[iChoice], ARBITRARY10);
                            for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                            {
                                oEvaluateHelpers.adXBar[iVar] += resp.Tasks[iTask].X[iChoice][iVar] * dTemp2;
                            }
                        }

                        for (int iChoice = 0; iChoice < numChoices; iChoice++)
                        {
                            for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                            {
                                // Gradient term: each row's deviation from the expected row, times
                                // its Y and the weight-posterior factor.
                                oEvaluateHelpers.adGradient[iVar] +=
                                    dTemp * (resp.Tasks[iTask].X[iChoice][iVar] - oEvaluateHelpers.adXBar[iVar])
                                    * resp.Tasks[iTask].Y[iChoice];
                            }
                        }

                        for (int iChoice = 0; iChoice < numChoices; iChoice++)
                        {
                            // Information term: probability-weighted outer products of each row's
                            // deviation from the expected row; only the upper triangle is filled
                            // here.
                            double dTemp2 = (oEvaluateHelpers.adYHat[iChoice] * dTemp);
                            for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                            {
                                double dTemp3 = (resp.Tasks[iTask].X[iChoice][iVar] - oEvaluateHelpers.adXBar[iVar]);
                                for (int iVar2 = iVar; iVar2 < this.DataProvider.VariableCount; iVar2++)
                                {
                                    mtrxCovariances[iVar][iVar2] += dTemp2 * dTemp3 * (resp.Tasks[iTask].X[iChoice][iVar2] - oEvaluateHelpers.adXBar[iVar2]);
                                }
                            }
                        }
                    }
                }
            }

            // Average weight per task; with all weights 1 it is 1 and the scaling changes nothing,
            // while weights all equal to 2 halve the summed values.
            double dRespN = dSumTaskWeights / dTotalTasks;
            dAverageLL /= dRespN;

            if (bUpdateGradient)
            {
                for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                {
                    for (int iVar2 = iVar; iVar2 < this.DataProvider.VariableCount; iVar2++)
                    {
                        if (iVar != iVar2)
                        {
                            // Mirrors the upper triangle so the matrix is symmetric before the
                            // determinant test and inversion.
                            mtrxCovariances[iVar2][iVar] = mtrxCovariances[iVar][iVar2];
                        }
                    }
                }

                for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                {
                    oEvaluateHelpers.adGradient[iVar] /= dRespN;

                    for (int iVar2 = 0; iVar2 < this.DataProvider.VariableCount; iVar2++)
                    {
                        mtrxCovariances[iVar][iVar2] /= dRespN;
                    }
                }

                // Ridge retries: the first pass only tests the determinant; once it falls below
                // 1e-10, each later pass adds 1e-5 to the diagonal and tests again, for up to
                // 10000 passes. A passing test replaces the matrix with its inverse.
                for (int iTries = 0; iTries < 10000; iTries++)
                {
                    // A flag already raised on entry adds the ridge before the first test.
                    if (bIllConditioned == true)
                    {
                        for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                        {
                            mtrxCovariances[iVar][iVar] += ARBITRARY5;
                        }
                    }

                    // The test is a plain comparison, so a negative determinant also counts as
                    // ill-conditioned.
                    if (MatrixMath.Determinant(mtrxCovariances) < ARBITRARY10)
                    {
                        bIllConditioned = true;
                    }
                    else
                    {
                        mtrxCovariances = MatrixMath.Inverse(mtrxCovariances);
                        break;
                    }
                }


                // Direction = inverse information × gradient, the Newton step that the estimation
                // loop scales by 0.4.
                for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                {
                    adGradCov[iVar] = 0;
                    for (int iVar2 = 0; iVar2 < this.DataProvider.VariableCount; iVar2++)
                    {
                        adGradCov[iVar] += mtrxCovariances[iVar][iVar2] * oEvaluateHelpers.adGradient[iVar2];
                    }
                }
            }

            // Weighted sum of log-probabilities divided by the average task weight; for valid
            // probabilities it is 0 or below.
            return dAverageLL;
        }

        /// <summary>
        /// Compute the log likelihood function given the current solutions and segment sizes
        /// </summary>
        /// <param name="numgroups">Current number of groups in the enumeration</param>
        /// <param name="aadCurrentSolutions">Current utilities for the groups</param>
        /// <param name="adGroupMembership">Current segment sizes for the groups</param>
        /// <returns>Returns the weighted overall log likelihood for all respondents</returns>
        private double ComputeLogLikelihood(int numgroups, double[][] aadCurrentSolutions, double[] adGroupMembership)
        {
            // Mixture log-likelihood over all groups at once, unlike Evaluate's single-group
            // value.
            oComputeLogLikelihoodHelpers.adLike = new double[numgroups];

            double ret = 0;
            double dSum;

            BuildRespondent resp = null;
            for (int iResp = 0; iResp < this.DataProvider.RespondentCount; iResp++)
            {
                resp = this.DataProvider.GetRespondent(iResp);

                // Group likelihoods restart at 1 for each respondent.
                oComputeLogLikelihoodHelpers.adLike.Initialize(1);

                for (int iTask = 0; iTask < resp.Tasks.Length; iTask++)
                {
                    int numChoices = resp.Tasks[iTask].X.RowCount();
                    oComputeLogLikelihoodHelpers.adYHat = new double[numChoices];
                    for (int iGroup = 0; iGroup < numgroups; iGroup++)
                    {
                        oComputeLogLikelihoodHelpers.adYHat.Initialize(0);
                        dSum = 0;
                        for (int iStuff = 0; iStuff < numChoices; iStuff++)
                        {
                            for (int iVar = 0; iVar < this.DataProvider.VariableCount; iVar++)
                            {
                                oComputeLogLikelihoodHelpers.adYHat[iStuff] += resp.Tasks[iTask].X[iStuff][iVar]
                                    * aadCurrentSolutions[iGroup][iVar];
                            }

                            oComputeLogLikelihoodHelpers.adYHat[iStuff] = BoundedExp(oComputeLogLikelihoodHelpers.adYHat[iStuff]);
                            dSum += oComputeLogLikelihoodHelpers.adYHat[iStuff];
                        }
                        for (int iStuff = 0; iStuff < numChoices; iStuff++)
                        {
                            // Same product as in ComputeProbabilities, without posterior
                            // weighting.
                            oComputeLogLikelihoodHelpers.adLike[iGroup] *=
                                Math.Pow(oComputeLogLikelihoodHelpers.adYHat[iStuff] / dSum, resp.Tasks[iTask].Y[iStuff]);
                        }
                    }
                }
                dSum = 0;
                for (int iGroup = 0; iGroup < numgroups; iGroup++)
                {
                    // Respondent's mixture likelihood, the sum over groups of size times
                    // likelihood, e.g. 0.5 × 0.02 + 0.5 × 0.01 = 0.015.
                    dSum += oComputeLogLikelihoodHelpers.adLike[iGroup] * adGroupMembership[iGroup];
                }
                // Log of the mixture likelihood, weighted by the respondent's weight.
                ret += resp.Weight * Math.Log(dSum);
            }

            // Rescales weights to an average of 1 per respondent: weights 1, 2 and 3 sum to 6, so
            // the factor is 3 / 6 = 0.5, giving effective weights 0.5, 1 and 1.5.
            ret *= this.DataProvider.RespondentCount / dSumRespWeights;

            return ret;
        }
        #endregion

        /// <summary>
        /// Writes a titled table with one row per item label and one column per group, reading
        /// aadResults[group][item].
        /// </summary>
        private void DisplayResultsInGrid(IReportGrid reportgrid, string strTitle, double[][] aadResults)
        {
            reportgrid.Write(strTitle, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BottomPadding);
            reportgrid.LineFeed(1);

            List<string> lstLabels = this.DataProvider.ItemLabels.ToList();
            // Anchored data get an extra Anchor label after the item labels.
            if (this.DataProvider.AnchorMethod != AnchorMethod.None) { lstLabels.Add("Anchor"); }

            int iMax = aadResults.RowCount();
            // Rows follow the column count of the results, so lstLabels needs at least that many
            // entries.
            for (int i = 0; i < aadResults.ColumnCount(); i++)
            {
                reportgrid.Write(lstLabels[i], ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);

                for (int iGroup = 0; iGroup < iMax; iGroup++)
                {
                    reportgrid.Write(aadResults[iGroup][i], ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                }
                reportgrid.LineFeed(1);
            }
            // When the results have exactly one column fewer than the labels, the last label is
            // still printed with 0.0 for every group; e.g. 10 result columns against 11 labels add
            // one row of zeros.
            if ((aadResults.ColumnCount() == (lstLabels.Count - 1)))
            {
                reportgrid.Write(lstLabels.Last(), ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);

                for (int iGroup = 0; iGroup < iMax; iGroup++)
                {
                    reportgrid.Write(0.0, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                }
                reportgrid.LineFeed(1);
            }


            reportgrid.LineFeed(1);
        }


        /// <summary>
        /// Cross-tabulates weighted modal memberships between pairs of group counts: all pairs when
        /// TabulateSolutions is set, otherwise only neighbouring counts such as 2 vs 3 and 3 vs 4.
        /// </summary>
        private void TabulateGroupsInGrid(IReportGrid reportgrid, int iMinGroups, int iMaxGroups)
        {
            double[][] aadTabulation = null;

            for (int g1 = iMinGroups; g1 < iMaxGroups; g1++)
            {
                for (int g2 = g1 + 1; g2 <= iMaxGroups; g2++)
                {
                    if (Settings.TabulateSolutions || (g2 == (g1 + 1)))
                    {
                        // The extra row and column hold the totals: column g2 collects row totals
                        // and row g1 collects column totals.
                        aadTabulation = CollectionExtensions.AllocateMatrix<double>(g1 + 1, g2 + 1);
                        aadTabulation.Initialize(0);

                        double dSumWts = 0.0;
                        for (int iResp = 0; iResp < this.DataProvider.RespondentCount; iResp++)
                        {
                            double dWgt = this.DataProvider.GetRespondent(iResp).Weight;
                            // Zero-based modal group of this respondent for every group count,
                            // taken from the winning replications' posteriors.
                            int[] aiGroupMembership = GetGroupMembership(iResp, iMinGroups, iMaxGroups);

                            //Perform Tabulation
                            int i1 = aiGroupMembership[g1 - iMinGroups];
                            int i2 = aiGroupMembership[g2 - iMinGroups];
                            // A respondent of weight 1.5 in group 1 of the g1 solution and group 2
                            // of the g2 solution adds 1.5 to cell [1][2], to row total [1][g2] and
                            // to column total [g1][2].
                            aadTabulation[i1][i2] += dWgt;
                            aadTabulation[i1][g2] += dWgt;
                            aadTabulation[g1][i2] += dWgt;
                            dSumWts += dWgt;
                        }

                        string strTitle = string.Format("Tabulation of {0} group vs. {1} group solutions", g1, g2);
                        reportgrid.Write(strTitle, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.BottomPadding | ReportGridCellStyles.ColorAndFonts);
                        reportgrid.LineFeed(1);

                        reportgrid.Write();

                        // Column headings are the one-based groups of the larger solution,
                        // followed by Total.
                        for (int i = 1; i <= g2; i++)
                        {
                            reportgrid.Write(i, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.ColorAndFonts);
                        }
                        reportgrid.Write("Total", ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.ColorAndFonts);
                        reportgrid.LineFeed(1);

                        for (int i = 0; i < g1; i++)
                        {
                            reportgrid.Write((i + 1), ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Header);
                            for (int j = 0; j < g2; j++)
                            {
                                // Convert.ToInt32 rounds weighted counts to the nearest integer,
                                // with halves going to the even neighbour, e.g. 2.5 shows as 2 and
                                // 3.5 as 4.
                                reportgrid.Write(Convert.ToInt32(aadTabulation[i][j]), ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            }
                            reportgrid.Write(Convert.ToInt32(aadTabulation[i][g2]), ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                            reportgrid.LineFeed(1);
                        }

                        reportgrid.Write("Total", ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.Header);
                        for (int i = 0; i < g2; i++)
                        {
                            reportgrid.Write(Convert.ToInt32(aadTabulation[g1][i]), ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                        }
                        reportgrid.Write(Convert.ToInt32(dSumWts), ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);

                        reportgrid.LineFeed(2);
                    }
                }
            }
        }


        /// <summary>
        /// Writes one row per respondent: the ID, the one-based modal group for each group count,
        /// then every winning-replication posterior for each group count.
        /// </summary>
        private void AddGroupMembershipTab(IReportGrid reportgrid, int iMinGroups, int iMaxGroups)
        {
            reportgrid.AddTab("Segment Membership");

            reportgrid.Write("Respondent", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);

            for (int iGroup = iMinGroups; iGroup <= iMaxGroups; iGroup++)
            {
                reportgrid.Write(string.Format("{0} Group Membership", iGroup), ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
            }

            int iIndex = 0;
            for (int iGroup = iMinGroups; iGroup <= iMaxGroups; iGroup++)
            {
                // One probability column per segment of each solution, e.g. groups 2 to 3 give
                // five columns labelled 1/2, 2/2, 1/3, 2/3 and 3/3.
                for (int iSubGroup = 1; iSubGroup <= iGroup; iSubGroup++)
                {
                    reportgrid.Write(string.Format("Prob_Membership Group {0}/{1}", iSubGroup, iGroup)
                                     , ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    iIndex++;
                }
            }
            reportgrid.LineFeed(1);


            double[] adProb = null;
            BuildRespondent resp = null;

            for (int iResp = 0; iResp < this.DataProvider.RespondentCount; iResp++)
            {
                resp = this.DataProvider.GetRespondent(iResp);

                int[] aiGroupMembership = GetGroupMembership(iResp, iMinGroups, iMaxGroups);

                reportgrid.Write(resp.ID, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                for (int iGroup = iMinGroups; iGroup <= iMaxGroups; iGroup++)
                {
                    // Stored indices are zero-based, so 1 is added for display.
                    reportgrid.Write((aiGroupMembership[iGroup - iMinGroups] + 1), ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                }
                for (int iGroup = iMinGroups; iGroup <= iMaxGroups; iGroup++)
                {
                    // Posteriors come from the winning-replication snapshot, not the latest
                    // iteration.
                    adProb = probabilitymgr.GetBestProbabilities(iResp, iGroup);
                    for (int iSubGroup = 0; iSubGroup < iGroup; iSubGroup++)
                    {
                        reportgrid.Write(adProb[iSubGroup], ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.None);
                    }
                }
                reportgrid.LineFeed(1);
            }
        }

        #region Utilities
        /// <summary>
        /// Clamps the argument to [−10, 10] before Math.Exp, so results stay between about 4.54e-5
        /// and 22026.47; inputs such as 50 and 10 therefore give the same value.
        /// </summary>
        private double BoundedExp(double dVal)
        {
            return Math.Exp(Math.Min(Math.Max(dVal, -10), 10));
        }

        /// <summary>
        /// For each group count from iMinGroups to iMaxGroups, returns the zero-based index of the
        /// respondent's highest winning-replication posterior, stored at position groupCount −
        /// iMinGroups.
        /// </summary>
        private int[] GetGroupMembership(int idx, int iMinGroups, int iMaxGroups)
        {
            int[] aiGroupMembership = new int[(iMaxGroups - iMinGroups + 1)];

            double[] adProb = null;
            for (int iGroup = iMinGroups; iGroup <= iMaxGroups; iGroup++)
            {
                adProb = probabilitymgr.GetBestProbabilities(idx, iGroup);

                int iMaxIndex = 0;
                double dMaxProb = adProb[0];
                for (int i = 0; i < iGroup; i++)
                {
                    // The strict comparison keeps the lowest index on ties; e.g. [0.4, 0.4, 0.2]
                    // gives 0 and [0.2, 0.5, 0.3] gives 1.
                    if (adProb[i] > dMaxProb)
                    {
                        iMaxIndex = i;
                        dMaxProb = adProb[i];
                    }
                }
                aiGroupMembership[iGroup - iMinGroups] = iMaxIndex;
            }

            return aiGroupMembership;
        }
        #endregion

        /// <summary>
        /// Evaluate the new adUtilities array after it is updated within the estimation,
        /// and constrain the array appropriately if constraints are being used.
        /// </summary>
        /// <param name="adUtilities">The new solution to be constrained</param>
        /// <param name="adConstrainedUtilities">The constrained solution is returned in this reference array</param>
        private void Constrain(double[] adUtilities, ref double[] adConstrainedUtilities)
        {
            //First copy the initial values
            adUtilities.CopyTo(adConstrainedUtilities, 0);

            // Returning early also keeps adGamma.Min() from running on an empty array, which
            // throws in LINQ.
            if (Settings.Constraints == null || Settings.Constraints.Length == 0)
            {
                //Bypass constraints when none are active
                return;
            }


            // Margin by which a corrected utility is moved past its boundary, so a corrected value
            // meets its constraint strictly.
            double DELTA = 0.0001;
            double[] adGamma = new double[Settings.Constraints.Length];
            double dMinGamma;

            int iIter;

            // Sweeps repeat because correcting one constraint can break another that was already
            // checked; a sweep that finds every constraint met ends the loop.
            for (iIter = 0; iIter < 10000; iIter++)
            {
                for (int constraintIndex = 0; constraintIndex < Settings.Constraints.Length; constraintIndex++)
                {
                    // Each constraint is a pair of indices; a second entry of int.MaxValue or
                    // int.MinValue marks a sign constraint on the first index instead of an
                    // ordering.
                    int iIdx1 = Settings.Constraints[constraintIndex][0];         //get posb1 index number (zero based)
                    int iIdx2 = Settings.Constraints[constraintIndex][1];         //get posb2 index number (zero based)

                    // int.MaxValue requires the utility to be non-negative; a negative value is
                    // replaced with DELTA.
                    if (iIdx2 == int.MaxValue)
                    {
                        if (adUtilities[iIdx1] < 0)
                        {
                            adUtilities[iIdx1] = DELTA;
                            adGamma[constraintIndex] = 0;
                        }
                        else
                        {
                            adGamma[constraintIndex] = 1;
                        }
                    }
                    else if (iIdx2 == int.MinValue)
                    {
                        // int.MinValue requires the utility to be non-positive; a positive value
                        // is replaced with −DELTA.
                        if (adUtilities[iIdx1] > 0)
                        {
                            adUtilities[iIdx1] = -1 * DELTA;
                            adGamma[constraintIndex] = 0;
                        }
                        else
                        {
                            adGamma[constraintIndex] = 1;
                        }
                    }
                    else
                    {
                        // Pair constraint: the first utility must be at least the second; a
                        // violation moves both to their midpoint ± DELTA, e.g. 0.2 and 0.5 become
                        // 0.3501 and 0.3499.
                        if (adUtilities[iIdx1] < adUtilities[iIdx2])
                        {
                            // Gamma 0 marks a constraint corrected in this sweep; 1 marks one
                            // already met.
                            adGamma[constraintIndex] = 0;
                            double dTemp = (adUtilities[iIdx1] + adUtilities[iIdx2]) / 2.0;
                            adUtilities[iIdx1] = dTemp + DELTA;
                            adUtilities[iIdx2] = dTemp - DELTA;
                        }
                        else
                        {
                            adGamma[constraintIndex] = 1;
                        }
                    }
                }

                dMinGamma = adGamma.Min();

                // A minimum of 1 means this sweep corrected nothing.
                if (dMinGamma == 1)
                {
                    break;
                }
            }

            // Reaching the limit means the last sweep still had to correct something; the
            // exception propagates out of Estimate.
            if (iIter == 10000)
            {
                throw new Exception("The constraints could not be satisfied.  Please try fewer constraints.");
            }

        }


        #region Manager Classes
        /// <summary>
        /// Stores posterior arrays under a two-part key of respondent index and group count, with a
        /// separate store for the winning replication's snapshot.
        /// </summary>
        private class ProbabilityManager
        {

            public void SetProbabilities(int idx, int groups, double[] cadProbabilities)
            {
                // Cloned because the caller reuses one array for every respondent.
                this.dicProbabilities[idx, groups] = (double[])cadProbabilities.Clone();
            }

            public void SaveBestProbabilities(int groups)
            {
                // Copies every current entry for this group count into the best store, replacing
                // the earlier snapshot; key part 0 is the respondent index and part 1 the group
                // count.
                foreach (int idx in this.dicProbabilities.Keys.ToList()
                                    .Where(k => k[1] == groups).Select(k => k[0]))
                {
                    this.dicBestProbabilities[idx, groups] = (double[])this.dicProbabilities[idx, groups].Clone();
                }
            }

            public double[] GetProbabilities(int idx, int groups)
            {
                // Returns the stored array itself, not a copy.
                return this.dicProbabilities[idx, groups];
            }

            public double[] GetBestProbabilities(int idx, int groups)
            {
                // The array returned is the stored one, and ILClassResults.GetRespondent passes it
                // on to callers as is.
                return this.dicBestProbabilities[idx, groups];
            }

            public double GetAvgMaxProbability(int groups)
            {
                // Averages each respondent's largest posterior, e.g. maxima 0.9 and 0.7 give 0.8;
                // with no entries for the group count the result is 0 / 0, which is NaN.
                double dMaxProb = 0;
                double dCnt = 0;
                foreach (int idx in this.dicBestProbabilities.Keys.ToList()
                    .Where(k => k[1] == groups).Select(k => k[0]))
                {
                    dMaxProb += this.dicBestProbabilities[idx, groups].Max();
                    dCnt++;
                }
                return dMaxProb / dCnt;
            }

            private MultikeyDictionary<int, double[]> dicProbabilities = new MultikeyDictionary<int, double[]>(2);
            private MultikeyDictionary<int, double[]> dicBestProbabilities = new MultikeyDictionary<int, double[]>(2);
        }

        /// <summary>
        /// Keeps one solution per group count; setting it again replaces the earlier one.
        /// </summary>
        private class SolutionManager
        {
            public void SetSolution(int groups, double[][] aadUtilities, double[][] aadStdErrors, double[] adMembership)
            {
                // Membership is stored as a clone, so later replications that keep changing
                // adGroupMembership leave the saved sizes alone.
                this.dicUtilities[groups] = aadUtilities.Copy();
                this.dicStdErrors[groups] = aadStdErrors.Copy();
                this.dicMembership[groups] = (double[])adMembership.Clone();
            }

            public void GetSolution(int groups, out double[][] aadUtilities, out double[][] aadStdErrors, out double[] adMembership)
            {
                // Returns the stored arrays themselves, so changes made through them alter the
                // saved solution.
                aadUtilities = this.dicUtilities[groups];
                aadStdErrors = this.dicStdErrors[groups];
                adMembership = this.dicMembership[groups];
            }

            private Dictionary<int, double[][]> dicUtilities = new Dictionary<int, double[][]>();
            private Dictionary<int, double[][]> dicStdErrors = new Dictionary<int, double[][]>();
            private Dictionary<int, double[]> dicMembership = new Dictionary<int, double[]>();
        }
        #endregion

        #region Internal Structures
        /// <summary>
        /// One row of a replication's iteration history; Iteration is zero-based and Membership is
        /// a snapshot of the segment sizes.
        /// </summary>
        private class IterationInfo
        {
            public int Iteration;
            public double LogLikelihood;
            public double Gain;
            public double[] Membership;
        }

        /// <summary>
        /// Winner for one group count; Replication is zero-based and displayed plus one.
        /// </summary>
        private class BestReplicationInfo
        {
            public int Replication;
            public double LogLikelihood;
            public bool IllConditioned;

            public List<IterationInfo> Iterations = new List<IterationInfo>();
        }

        /// <summary>
        /// Fit summary of a single replication for the all-replications table; Replication is
        /// stored one-based.
        /// </summary>
        private class ReplicationInfo
        {
            public int NumGroups;
            public int Replication;
            public double LogLikelihood;
            public double PctCert;
            public double AIC;
            public double CAIC;
            public double BIC;
            public double ABIC;
            public double ChiSq;
            public double RelChiSq;
        }
        #endregion



        #region ILClassResults Methods
        /// <summary>
        /// Read straight from the provider and settings of the last run.
        /// </summary>
        int ILClassResults.VariableCount { get { return this.DataProvider.VariableCount; } }
        int ILClassResults.MinGroups { get { return this.Settings.MinGroups; } }
        int ILClassResults.MaxGroups { get { return this.Settings.MaxGroups; } }

        /// <summary>
        /// Returns the stored winning arrays for numgroups, which exist only for group counts that
        /// have been estimated.
        /// </summary>
        void ILClassResults.GetSolution(int numgroups, out double[][] aadUtilities
            , out double[][] aadStdErrors, out double[] adMembership)
        {
            this.solutionmgr.GetSolution(numgroups, out aadUtilities, out aadStdErrors, out adMembership);
        }

        int ILClassResults.RespondentCount { get { return this.DataProvider.RespondentCount; } }

        void ILClassResults.GetRespondent(int idx, int numgroups, out string strID, out double dWeight
            , out double[] adProbabilities, out double[] adUtilities)
        {
            BuildRespondent resp = this.DataProvider.GetRespondent(idx);

            strID = resp.ID.Copy();
            dWeight = resp.Weight;
            // Winning-replication posteriors of this respondent for the requested group count.
            adProbabilities = this.probabilitymgr.GetBestProbabilities(idx, numgroups);

            double[][] aadUtilities;
            double[][] aadStdErrors;
            double[] adMembership;

            this.solutionmgr.GetSolution(numgroups, out aadUtilities, out aadStdErrors, out adMembership);

            // Respondent-level utilities are the posterior-weighted average of the group
            // utilities: group values 1.0 and −1.0 with posteriors 0.75 and 0.25 give 0.5.
            adUtilities = new double[this.DataProvider.VariableCount];
            for (int iVar = 0; iVar < DataProvider.VariableCount; iVar++)
            {
                for (int iGroup = 0; iGroup < numgroups; iGroup++)
                {
                    adUtilities[iVar] += aadUtilities[iGroup][iVar] * adProbabilities[iGroup];
                }
            }
        }
        #endregion

    }
}
