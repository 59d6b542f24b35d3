/*
 * Runs a hierarchical Bayes estimation of per-respondent item scores from MaxDiff choice tasks and
 * then serves the averaged results through IHBUtilities. Each iteration updates every respondent's
 * betas with one random-walk Metropolis step, draws the upper-level covariance through Lambda, and
 * then draws the upper-level means (theta), with or without covariates. The steps communicate
 * through instance fields: CurBeta holds each respondent's current betas and log likelihood,
 * adSumBetas and mtrxTheta carry sums and means between steps, and CumBeta collects the saved
 * draws. The initializers must run in their fixed order before the loop, because each builds state
 * that the next one reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using BRASATEC;
using BRASATEC.Analysis.HB;
using BRASATEC.Data;


namespace BRASATEC.Analysis.MaxDiff
{
	/// <summary>
	/// Instances are created only by the static Estimate, which also hands the instance back as the
	/// IHBUtilities used to read results.
	/// </summary>
	public class MaxDiffHB : IHBUtilities
	{
		private MaxDiffHB() 
		{
		}

		/// <summary>
		/// Assigns the new estimator to utilities before estimating, so the caller receives it
		/// whether the run finishes, is canceled or fails.
		/// </summary>
		public static EstimationResult Estimate(IMaxDiffDataProvider provider, IHBSettings settings, IHBProgress progress, 
			ref IHBUtilities utilities, ref int iTotalIterations, ref double dFit, ref double dIterationsPerSecond, ref string strResults)
		{
			MaxDiffHB estimator = new MaxDiffHB();
			utilities = estimator;
			return estimator.Estimate(provider, settings, progress, ref iTotalIterations, ref dFit, ref dIterationsPerSecond, ref strResults);
		}


		/// <summary>
		/// Smoothed fit values that are updated once per iteration and reported to the progress
		/// display and to the caller.
		/// </summary>
		private struct ReportingHelpers
		{
			public double dTotalRLH;
			public double dAvgTotalRLH;
		}

		/// <summary>
		/// Buffers for ComputeBetas, kept as fields so they are not reallocated for every
		/// respondent; several are replaced by arrays returned from MatrixMath or out parameters.
		/// </summary>
		private struct ComputeBetasHelpers
		{
			public double[][] aadCovariances;
			public double[] adBetas;
			public double[] adNewBetas;
			public double[] adBetaDeltas;
			public double[] adConstrainedBetas;
			public double[] adConstrainedNewBetas;
			public double[] adSumBeta;
			public double[] adSumBetaSquared;
			public double[] adZ;
		}

		private struct ComputeLogLikelihoodHelpers
		{
			public double[] adXBeta;
		}

		private struct ComputeLogPriorBetaHelpers
		{
			public double[] adTemp;
		}

		private struct ComputeThetaHelpers
		{
			public double[] adBetas;
			public double[] adZ;
			public double[][] mtrxV;
			public double[] adLambdaInvBeta;
			public double[] adZpLambdaInvBeta;
			public double[] adSumZpLambdaInvBStar;
			public double[] adU;
			public double[] adTheta;
		}


		private IMaxDiffDataProvider DataProvider;
		private IHBSettings Settings;

		/// <summary>
		/// Upper-level covariance of the betas; ComputeBetas scales its Covariances into the
		/// proposal, and the prior and theta steps use its InverseCovariances.
		/// </summary>
		private CovarianceMatrix Lambda = new CovarianceMatrix();

		private ICurrentBetas CurBeta;
		private ICumulativeBetas CumBeta;

		private IRandomNumberGenerator rand = new MTRandomGenerator();
		private ZigguratGaussianSampler normals;

		/// <summary>
		/// Sum over all tasks of -log(rows), the log likelihood of picking uniformly at random; a
		/// five-row task adds about -1.609.
		/// </summary>
		private double dTotalNullLogLikelihood;
		/// <summary>
		/// Denominator for the fit statistic: the total log likelihood divided by this count gives
		/// the mean log likelihood per task.
		/// </summary>
		private int iTotalTasks;

		/// <summary>
		/// Set to 1 without covariates, so theta reduces to a single intercept row.
		/// </summary>
		private int iNumCovariates;
		private int iVariablesByCovariates;
		private double[][] mtrxPriorThetaVariancesInverse;
		private double[][] mtrxZpZ;

		private double dTotalLogLikelihood;
		private int iCurrentDraw;

		/// <summary>
		/// Scale of the proposal covariance; it is tuned after every iteration so the acceptance
		/// rate tracks Settings.TargetAcceptance.
		/// </summary>
		private double dJumpSize;
		private double dAcceptance;

		/// <summary>
		/// Sum of the unconstrained betas over respondents, which ComputeTheta reads;
		/// adMeanConstrainedBetas is the average constrained vector shown on the graph.
		/// </summary>
		private double[] adSumBetas;
		private double[] adMeanConstrainedBetas;

		/// <summary>
		/// adZTheta is the current respondent's prior mean z'Theta; mtrxTheta has one row of
		/// VariableCount means per covariate.
		/// </summary>
		private double[] adZTheta;
		private double[][] mtrxTheta;

		private ReportingHelpers oReportingHelpers;
		private ComputeBetasHelpers oComputeBetasHelpers;
		private ComputeLogLikelihoodHelpers oComputeLogLikelihoodHelpers;
		private ComputeLogPriorBetaHelpers oComputeLogPriorBetaHelpers;
		private ComputeThetaHelpers oComputeThetaHelpers;

		private EstimationResult Estimate(IMaxDiffDataProvider provider, IHBSettings settings, IHBProgress progress,
			ref int iTotalIterations, ref double dFit, ref double dIterationsPerSecond, ref string strResults)
		{
			DataProvider = provider;
			Settings = settings;

			try
			{
				if (progress != null)
					progress.SetStatusMessage("Preparing for estimation...", 0);

				int iSeed = Settings.RandomSeed;
				// A seed of 0 is replaced by a time-based value from 1 to 10000; for example,
				// Ticks % 10000 == 0 gives seed 1.
				if (iSeed == 0)																		// if randum seed is zero, use current time
					iSeed = Convert.ToInt32(DateTime.Now.Ticks % 10000) + 1;
				rand.Seed(iSeed);

				iNumCovariates = (Settings.UseCovariates == false) ? 1 : Settings.Covariates.Length;
				iVariablesByCovariates = DataProvider.VariableCount * iNumCovariates;

				// Order matters: InitializeMembers creates normals and CurBeta, which
				// Lambda.Initialize takes; InitializeTheta allocates mtrxZpZ and adZTheta;
				// InitializeBetas then fills mtrxZpZ and the starting betas.
				InitializeMembers();
				Lambda.Initialize(DataProvider.VariableCount, iNumCovariates, DataProvider.RespondentCount, normals, CurBeta, 
					PriorCovarianceMatrix.MaxDiff(settings.PriorVariance, DataProvider.VariableCount));
				InitializeTheta();
				InitializeBetas();

				dJumpSize = .1;
				// Burn-in followed by enough iterations to save the requested draws; for example,
				// 10000 + 1000 * 10 = 20000.
				iTotalIterations = Settings.BurnInIterations + Settings.NumDrawsToSave * Settings.SkipDraws;

				if (progress != null)
				{
					progress.Start();
					progress.SetGraphXScale(Settings.BurnInIterations, iTotalIterations);
					progress.SetGraphLegendText("Score Estimates", "Iterations", "Item Scores");
					// Passes only the first VariableCount labels, one per graphed score.
					progress.SetVariableLabels(provider.ItemLabels.Where((s, i) => i < provider.VariableCount).ToArray());
				}

				// display a header
				StringBuilder sbPreresults = new StringBuilder();
				StringBuilder sbResults = new StringBuilder();

				sbPreresults.AppendLine("Preliminary iterations               {0,8}", Settings.BurnInIterations);
				sbPreresults.AppendLine("Draws used per respondent            {0,8}", Settings.NumDrawsToSave);
				sbPreresults.AppendLine("Skip factor for draws used           {0,8}", Settings.SkipDraws);
				sbPreresults.AppendLine("Total iterations                     {0,8}", iTotalIterations);
				sbPreresults.AppendLine("Number of respondents                {0,8}", DataProvider.RespondentCount);
				if (DataProvider.AnchorMethod == AnchorMethod.DualResponse || DataProvider.AnchorMethod == AnchorMethod.Both)
					sbPreresults.AppendLine("Data contains dual response anchoring");
				if (DataProvider.AnchorMethod == AnchorMethod.DirectBinary || DataProvider.AnchorMethod == AnchorMethod.Both)
					sbPreresults.AppendLine("Data contains direct binary anchoring");
				if (Settings.UseCovariates)
					sbPreresults.AppendLine("Number of covariates                 {0,8}", iNumCovariates);
				if (Settings.Constraints != null && Settings.Constraints.Length > 0)
					sbPreresults.AppendLine("Constraints in use                   {0,8}", Settings.Constraints.Length);
				else
					sbPreresults.AppendLine("No constraints in use");

				double[] adAverageBetas = new double[DataProvider.VariableCount];
				iCurrentDraw = 0;

				bool bBeyondBurnIn = false;
				bool bStartReporting = true;
				bool bStartAverage = true;

				DateTime dtStart = DateTime.Now;

				// Now iterate
				int iIteration;
				for (iIteration = 1; iIteration <= iTotalIterations; iIteration++)
				{
					// Once set, the flag stays true, so it marks every iteration after the
					// burn-in.
					bBeyondBurnIn |= (iIteration > Settings.BurnInIterations);

					// With BurnInIterations 100 and SkipDraws 10, iterations 110, 120, … are
					// saved, which gives exactly NumDrawsToSave draws. The flag also controls
					// report refreshes during the burn-in.
					bool bSaveThisDraw = (iIteration % Settings.SkipDraws == 0);

					// draw the betas
					ComputeBetas(bBeyondBurnIn && bSaveThisDraw);

					// Draw and invert the upper level covariance matrix
					Lambda.DrawCovariances(mtrxTheta);

					// draw the thetas
					if (Settings.UseCovariates)
						ComputeThetaWithCovariates();
					else
						ComputeTheta();

					if (bBeyondBurnIn && bSaveThisDraw)
						++iCurrentDraw;

					// Geometric mean probability per task; for example, a total of -693.1 over 500
					// tasks gives exp(-1.386) ≈ 0.25.
					oReportingHelpers.dTotalRLH = Math.Exp(dTotalLogLikelihood / iTotalTasks);
					if (bStartReporting)
					{
						bStartReporting = false;
						oReportingHelpers.dAvgTotalRLH = oReportingHelpers.dTotalRLH;
					}
					else
						oReportingHelpers.dAvgTotalRLH = .99 * oReportingHelpers.dAvgTotalRLH + .01 * oReportingHelpers.dTotalRLH;

					if (progress != null)
					{
						// report results
						if (bSaveThisDraw == true)
						{
							// The report is rebuilt from the fixed header on every saved
							// iteration.
							sbResults = new StringBuilder(sbPreresults.ToString());
							sbResults.AppendLine();

							sbResults.AppendLine("Iteration                            {0,8}", iIteration);
							sbResults.AppendLine("Fit Statistic (RLH)                  {0,8:F3}", oReportingHelpers.dAvgTotalRLH);

							if (iIteration > 1)
							{
								TimeSpan tsElapsed = DateTime.Now - dtStart;
								// For example, 500 iterations in 10 s is 50 per second; with 20000
								// total, the remaining time is 19500 / 50 = 390 s.
								double dRate = iIteration / tsElapsed.TotalSeconds;
								double dRemaining = Convert.ToInt32((iTotalIterations - iIteration) / dRate);

								sbResults.AppendLine();
								sbResults.AppendLine("Iterations/Sec                       {0,8:F2}", dRate);
								sbResults.AppendLine("Time Elapsed              {0,19:g}", tsElapsed.ToHourlyTimeString());
								sbResults.AppendLine("Time Remaining            {0,19:g}", TimeSpan.FromSeconds(dRemaining).ToHourlyTimeString());
							}

							progress.SetGraphStatistics(sbResults.ToString());
						}

						if (iIteration % Settings.SkipGraph == 0)
						{
							// In Current mode both graph series are the zero-centered current
							// mean; otherwise both show a 1% exponentially smoothed average of it.
							if (Settings.GraphData == GraphData.Current)
								progress.AddGraphUtilities(iIteration,
									adMeanConstrainedBetas.ZeroCenter().ToArray(),
									adMeanConstrainedBetas.ZeroCenter().ToArray());
							else
							{
								if (bStartAverage)
								{
									bStartAverage = false;
									adMeanConstrainedBetas.CopyTo(adAverageBetas, 0);
								}
								else
									for (int i = 0; i < DataProvider.VariableCount; i++)
										adAverageBetas[i] = adAverageBetas[i] * .99 + adMeanConstrainedBetas[i] * .01;
								progress.AddGraphUtilities(iIteration, adAverageBetas.ZeroCenter().ToArray(), adAverageBetas.ZeroCenter().ToArray());
							}
						}

						progress.SetStatusMessage(string.Format("Iteration {0} of {1}", iIteration, iTotalIterations), (double)iIteration / (double)iTotalIterations);

						if (progress.CheckForCancel())
							throw new OperationCanceledException();
					}

					// Acceptance above the target widens the proposal by 10% and acceptance below
					// it narrows the proposal by 10%.
					if (dAcceptance > Settings.TargetAcceptance)
						dJumpSize *= 1.1;
					if (dAcceptance < Settings.TargetAcceptance)
						dJumpSize *= .9;
					if (dJumpSize < 0)
						dJumpSize = .01;
				}

				// The reported fit is the smoothed RLH, not the value from the last iteration.
				dFit = oReportingHelpers.dAvgTotalRLH;
				TimeSpan tsCalc = DateTime.Now - dtStart;
				dIterationsPerSecond = iIteration / tsCalc.TotalSeconds;

				if (progress != null)
				{
					progress.SetStatusMessage("Finished", 1);
					// Waits for the progress display to close before reporting the final result.
					progress.WaitForClose();
					progress.Finished(EstimationResult.OK);
				}
			}
			catch (OperationCanceledException)
			{
				if (progress != null)
				{
					progress.SetStatusMessage("Estimation was canceled.", 0);
					progress.Finished(EstimationResult.Cancel);
				}

				// A canceled run leaves strResults unchanged.
				return EstimationResult.Cancel;
			}

			catch (Exception ex)
			{
				// Any other exception, including unmet constraints or a column-count mismatch, is
				// returned as an Error with its message in strResults.
				strResults = "Error: " + ex.Message;
				if (progress != null)
				{
					progress.SetStatusMessage(strResults, 0);
					progress.Finished(EstimationResult.Error);
				}
				return EstimationResult.Error;
			}
			return EstimationResult.OK;
		}

		/// <summary>
		/// Allocates the per-variable buffers and result stores. normals draws from rand, so rand
		/// has already been seeded when this runs.
		/// </summary>
		private void InitializeMembers()
		{
			// Create the mtrxBetas storage system
			CurBeta = CurrentBetas.Create(DataProvider.RespondentCount, iNumCovariates, DataProvider.VariableCount);
			// Stores the saved draws and their likelihoods per respondent; GetUtilities reads the
			// averages.
			CumBeta = CumulativeBetas.Create(DataProvider.RespondentCount, DataProvider.VariableCount);

			// random number generator
			normals = new ZigguratGaussianSampler(rand);

			adSumBetas = new double[DataProvider.VariableCount];
			adMeanConstrainedBetas = new double[DataProvider.VariableCount];

			// ComputeBetas helpers
			oComputeBetasHelpers.aadCovariances = CollectionExtensions.AllocateMatrix<double>(DataProvider.VariableCount);
			oComputeBetasHelpers.adZ = new double[iNumCovariates];
			oComputeBetasHelpers.adBetas = new double[DataProvider.VariableCount];
			oComputeBetasHelpers.adNewBetas = new double[DataProvider.VariableCount];
			oComputeBetasHelpers.adBetaDeltas = new double[DataProvider.VariableCount];
			oComputeBetasHelpers.adConstrainedBetas = new double[DataProvider.VariableCount];
			oComputeBetasHelpers.adConstrainedNewBetas = new double[DataProvider.VariableCount];

			oComputeBetasHelpers.adSumBeta = new double[DataProvider.VariableCount];
			oComputeBetasHelpers.adSumBetaSquared = new double[DataProvider.VariableCount];

			// ComputeLogPriorBeta helpers
			oComputeLogPriorBetaHelpers.adTemp = new double[DataProvider.VariableCount];
		}

		/// <summary>
		/// The prior on the stacked theta vector is 100 times the identity, so its inverse has 0.01
		/// on the diagonal.
		/// </summary>
		private void InitializeTheta()
		{
			// initialize prior theta matrices
			double[][] mtrxPriorThetaVariances = CollectionExtensions.AllocateMatrix<double>(iVariablesByCovariates);
			for (int i = 0; i < iVariablesByCovariates; i++)
				mtrxPriorThetaVariances[i][i] = 100;
			mtrxPriorThetaVariancesInverse = MatrixMath.Inverse(mtrxPriorThetaVariances);

			// Holds the sum over respondents of z·z'. ComputeThetaWithCovariates uses it for the
			// precision term.
			mtrxZpZ = CollectionExtensions.AllocateMatrix<double>(iNumCovariates);

			// ComputeTheta helpers
			adZTheta = new double[DataProvider.VariableCount];

			// ComputeTheta
			mtrxTheta = CollectionExtensions.AllocateMatrix<double>(iNumCovariates, DataProvider.VariableCount);

			oComputeThetaHelpers.adBetas = new double[DataProvider.VariableCount];
			oComputeThetaHelpers.adZ = new double[iNumCovariates];
			// Square matrix of side VariableCount * iNumCovariates, one row per stacked theta
			// element.
			oComputeThetaHelpers.mtrxV = CollectionExtensions.AllocateMatrix<double>(DataProvider.VariableCount * iNumCovariates);

			oComputeThetaHelpers.adSumZpLambdaInvBStar = new double[DataProvider.VariableCount * iNumCovariates];
			oComputeThetaHelpers.adLambdaInvBeta = new double[DataProvider.VariableCount];
			oComputeThetaHelpers.adU = new double[DataProvider.VariableCount * iNumCovariates];
			oComputeThetaHelpers.adTheta = new double[DataProvider.VariableCount * iNumCovariates];
		}

		/// <summary>
		/// Starts every respondent at all-zero betas and records their log likelihood and covariate
		/// vector in CurBeta.
		/// </summary>
		private void InitializeBetas()
		{
			CollectionExtensions.InitializeZero(mtrxZpZ);

			double[] adZ = null;
			double[] adConstrainedBetas = new double[DataProvider.VariableCount];

			// Zeros already satisfy every constraint form in Constrain, because none of the
			// comparisons is strict for equal values.
			Constrain(adConstrainedBetas, ref adConstrainedBetas);

			dTotalNullLogLikelihood = 0;
			iTotalTasks = 0;

			// Go through all respondents and compute mtrxZpZ and the total log likelihood.
			for (int i = 0; i < DataProvider.RespondentCount; i++)
			{
				BuildRespondent respondent = DataProvider.GetRespondent(i);

				if (respondent.Demographics == null || respondent.Demographics.Length == 0)
				{
					// A respondent without demographics gets a single intercept of 1, so
					// mtrxZpZ[0][0] ends up counting those respondents.
					adZ = new double[] { 1 };
					mtrxZpZ[0][0]++;
				}
				else
				{
					adZ = respondent.Demographics;
					for (int j = 0; j < iNumCovariates; j++)
						for (int k = 0; k < iNumCovariates; k++)
							mtrxZpZ[j][k] += adZ[j] * adZ[k];
				}

				iTotalTasks += respondent.Tasks.Length;

				// Compute the log likelihood
				double dRespondentLogLikelihood = 0;
				for (int j = 0; j < respondent.Tasks.Length; j++)
				{
					// Every task design must have one column per variable; a mismatch throws, and
					// Estimate turns the exception into an Error result.
					if (DataProvider.VariableCount != respondent.Tasks[j].X.ColumnCount())
					{
						throw new Exception(
							String.Format("For respondent {0}, the data file has a different number of variables ({1}) than the project specifies ({2}).",
							respondent.ID, DataProvider.VariableCount, respondent.Tasks[j].X.ColumnCount()));
					}
					// total the respondent's tasks
					dRespondentLogLikelihood += ComputeLogLikelihood(respondent.Tasks[j].X, respondent.Tasks[j].Y, adConstrainedBetas);

					// total null values for all tasks
					dTotalNullLogLikelihood -= Math.Log(respondent.Tasks[j].X.RowCount());
				}

				// Records the starting log likelihood that the first Metropolis step compares
				// against.
				CurBeta.Set(i, dRespondentLogLikelihood, adZ, adConstrainedBetas);
			}
		}

		/// <summary>
		/// Performs one Metropolis update per respondent and accumulates the totals that the theta
		/// step, the fit statistic and the graph read.
		/// </summary>
		private void ComputeBetas(bool bSaveThisDraw)
		{
			dTotalLogLikelihood = 0;
			dAcceptance = 0;

			// The proposal covariance is dJumpSize * Lambda. Its Cholesky factor lets
			// DrawNormalVector produce correlated deltas.
			for (int i = 0; i < DataProvider.VariableCount; i++)
				for (int j = 0; j < DataProvider.VariableCount; j++)
					oComputeBetasHelpers.aadCovariances[i][j] = dJumpSize * Lambda.Covariances[i][j];

			oComputeBetasHelpers.aadCovariances = MatrixMath.Cholesky(oComputeBetasHelpers.aadCovariances);

			CollectionExtensions.InitializeZero(adSumBetas);
			CollectionExtensions.InitializeZero(adMeanConstrainedBetas);

			for (int i = 0; i < DataProvider.RespondentCount; i++)
			{
				BuildRespondent respondent = DataProvider.GetRespondent(i);

				double dOldRespondentLogLikelihood = 0;
				// The stored log likelihood belongs to the last accepted betas, so it is not
				// recomputed here.
				CurBeta.Get(i, out dOldRespondentLogLikelihood, out oComputeBetasHelpers.adZ, out oComputeBetasHelpers.adBetas);

				// compute Ztheta
				CollectionExtensions.InitializeZero(adZTheta);
				// Prior mean for this respondent; for example, z = (1, 0.5) gives theta row 0 plus
				// half of theta row 1.
				for (int j1 = 0; j1 < iNumCovariates; j1++)
					for (int j2 = 0; j2 < DataProvider.VariableCount; j2++)
						adZTheta[j2] += oComputeBetasHelpers.adZ[j1] * mtrxTheta[j1][j2];

				normals.DrawNormalVector(out oComputeBetasHelpers.adBetaDeltas, oComputeBetasHelpers.aadCovariances);
				for (int k = 0; k < DataProvider.VariableCount; k++)
					oComputeBetasHelpers.adNewBetas[k] = oComputeBetasHelpers.adBetas[k] + oComputeBetasHelpers.adBetaDeltas[k];

				// The likelihood is evaluated on the constrained betas while the prior uses the
				// unconstrained ones.
				Constrain(oComputeBetasHelpers.adBetas, ref oComputeBetasHelpers.adConstrainedBetas);
				Constrain(oComputeBetasHelpers.adNewBetas, ref oComputeBetasHelpers.adConstrainedNewBetas);

				double dNewRespondentLogLikelihood = 0;
				foreach (BuildRespondent.Task task in respondent.Tasks)
					dNewRespondentLogLikelihood += ComputeLogLikelihood(task.X, task.Y, oComputeBetasHelpers.adConstrainedNewBetas);

				double dLogPriorBeta = ComputeLogPriorBeta(oComputeBetasHelpers.adBetas);
				double dNewLogPriorBeta = ComputeLogPriorBeta(oComputeBetasHelpers.adNewBetas);

				// Keeps the log likelihood of whichever betas survive this step.
				double dChanceOfAcceptance = dOldRespondentLogLikelihood;
				// Ratio of the posterior kernels of the proposal and the current betas. The
				// proposal is accepted when the uniform draw does not exceed it, so a ratio of 1
				// or more is accepted whenever the draw is at most 1.
				double dExpOfAcceptance = Math.Exp(dNewRespondentLogLikelihood + dNewLogPriorBeta - (dOldRespondentLogLikelihood + dLogPriorBeta));
				if (rand.NextDouble(1) <= dExpOfAcceptance)
				{
					dChanceOfAcceptance = dNewRespondentLogLikelihood;
					++dAcceptance;
					oComputeBetasHelpers.adNewBetas.CopyTo(oComputeBetasHelpers.adBetas, 0);
					oComputeBetasHelpers.adConstrainedNewBetas.CopyTo(oComputeBetasHelpers.adConstrainedBetas, 0);
					CurBeta.Set(i, dNewRespondentLogLikelihood, oComputeBetasHelpers.adBetas); 
				}

				// Feeds the RLH fit statistic in Estimate.
				dTotalLogLikelihood += dChanceOfAcceptance;

				// The unconstrained sums drive the theta draw, and the constrained sums become the
				// graphed mean.
				for (int j = 0; j < DataProvider.VariableCount; j++)
				{
					adSumBetas[j] += oComputeBetasHelpers.adBetas[j];
					adMeanConstrainedBetas[j] += oComputeBetasHelpers.adConstrainedBetas[j];
				}

				if (bSaveThisDraw)
				{
					double dLikelihood = 0;
					// Per-respondent RLH; for example, -2.77 over two tasks gives exp(-1.386) ≈
					// 0.25. A respondent with no tasks records 0.
					if (respondent.Tasks.Length > 0)
						dLikelihood = Math.Exp(dChanceOfAcceptance / respondent.Tasks.Length);
					CumBeta.Add(i, dLikelihood, oComputeBetasHelpers.adConstrainedBetas, false);
				}
			}

			// Turns the sums into means and the acceptance count into a fraction from 0 to 1; with
			// no respondents, both stay at zero.
			if (DataProvider.RespondentCount > 0)
			{
				for (int i = 0; i < DataProvider.VariableCount; i++)
					adMeanConstrainedBetas[i] /= DataProvider.RespondentCount;

				dAcceptance /= DataProvider.RespondentCount;
			}
		}

		/// <summary>
		/// Multinomial logit log likelihood: log(Π exp(xβ)^y / Σ exp(xβ)), where each Y value
		/// weights the log probability of its row.
		/// </summary>
		private double ComputeLogLikelihood(double[][] aadX, double[] adY, double[] adBetas)
		{
			int iRows = aadX.RowCount();
			int iColumns = aadX.ColumnCount();

			oComputeLogLikelihoodHelpers.adXBeta = MatrixMath.Multiply(aadX, adBetas);

			// Subtracting the maximum keeps Exp from overflowing and leaves the ratio unchanged;
			// for xβ = (2, 1, 0) and y = (1, 0, 0), the shifted values give log(1 / 1.503) ≈
			// -0.408.
			double adMax = oComputeLogLikelihoodHelpers.adXBeta.Max();
			for (int i = 0; i < iRows; i++)
				oComputeLogLikelihoodHelpers.adXBeta[i] -= adMax;

			double dTotal = 0;
			double dProd = 1;

			for (int i = 0; i < iRows; i++)
			{
				dProd *= Math.Pow(Math.Exp(oComputeLogLikelihoodHelpers.adXBeta[i]), adY[i]);
				dTotal += Math.Exp(oComputeLogLikelihoodHelpers.adXBeta[i]);
			}

			return Math.Log(dProd / dTotal);
		}

		/// <summary>
		/// Returns -0.5 (β - z'Θ)' Λ⁻¹ (β - z'Θ). The normalizing constant is left out because it
		/// cancels in the acceptance ratio, and the function relies on adZTheta having been set for
		/// the current respondent.
		/// </summary>
		private double ComputeLogPriorBeta(double[] adBetas)
		{
			for (int i = 0; i < DataProvider.VariableCount; i++)
				oComputeLogPriorBetaHelpers.adTemp[i] = adBetas[i] - adZTheta[i];

			double dTotalLogPdf = 0;
			double dTemp = 0;
			double[] adTempRow = null;
			for (int i = 0; i < DataProvider.VariableCount; i++)
			{
				dTemp = oComputeLogPriorBetaHelpers.adTemp[i];
				adTempRow = Lambda.InverseCovariances[i];

				for (int j = 0; j < DataProvider.VariableCount; j++)
					dTotalLogPdf += dTemp * oComputeLogPriorBetaHelpers.adTemp[j] * adTempRow[j];
			}

			return dTotalLogPdf * -.5;
		}

		/// <summary>
		/// Draws the mean vector without covariates: V = (N Λ⁻¹ + prior⁻¹)⁻¹ and u = V Λ⁻¹ Σβ. The
		/// sample is u plus the Cholesky factor of V times standard normals.
		/// </summary>
		private void ComputeTheta()
		{
			for (int i = 0; i < DataProvider.VariableCount; i++)
				for (int j = 0; j < DataProvider.VariableCount; j++)
					oComputeThetaHelpers.mtrxV[i][j] = Lambda.InverseCovariances[i][j] * DataProvider.RespondentCount + mtrxPriorThetaVariancesInverse[i][j];

			oComputeThetaHelpers.mtrxV = MatrixMath.Inverse(oComputeThetaHelpers.mtrxV);

			oComputeThetaHelpers.adLambdaInvBeta = MatrixMath.Multiply(Lambda.InverseCovariances, adSumBetas);
			oComputeThetaHelpers.adU = MatrixMath.Multiply(oComputeThetaHelpers.mtrxV, oComputeThetaHelpers.adLambdaInvBeta);
			oComputeThetaHelpers.mtrxV = MatrixMath.Cholesky(oComputeThetaHelpers.mtrxV);

			normals.DrawNormalVector(out oComputeThetaHelpers.adTheta, oComputeThetaHelpers.adU, oComputeThetaHelpers.mtrxV);

			// Save the theta draw for the case where there are no covariates
			for (int j = 0; j < DataProvider.VariableCount; j++)
				mtrxTheta[0][j] = oComputeThetaHelpers.adTheta[j];
		}

		private void ComputeThetaWithCovariates()
		{
			// Precision is (ZpZ ⊗ Λ⁻¹) plus the prior precision, over the stacked theta whose
			// blocks run covariate by covariate.
			oComputeThetaHelpers.mtrxV = MatrixMath.Kronecker(mtrxZpZ, Lambda.InverseCovariances);

			for (int i = 0; i < iVariablesByCovariates; i++)
				for (int j = 0; j < iVariablesByCovariates; j++)
					oComputeThetaHelpers.mtrxV[i][j] += mtrxPriorThetaVariancesInverse[i][j];
			oComputeThetaHelpers.mtrxV = MatrixMath.Inverse(oComputeThetaHelpers.mtrxV);

			CollectionExtensions.InitializeZero(oComputeThetaHelpers.adSumZpLambdaInvBStar);

			for (int i = 0; i < DataProvider.RespondentCount; i++)
			{
				CurBeta.Get(i, out oComputeThetaHelpers.adZ, out oComputeThetaHelpers.adBetas);
				oComputeThetaHelpers.adLambdaInvBeta = MatrixMath.Multiply(Lambda.InverseCovariances, oComputeThetaHelpers.adBetas);

				// Each respondent contributes z ⊗ Λ⁻¹β; the sum, multiplied by V, is the posterior
				// mean.
				oComputeThetaHelpers.adZpLambdaInvBeta = MatrixMath.Kronecker(oComputeThetaHelpers.adZ, oComputeThetaHelpers.adLambdaInvBeta);
				for (int j = 0; j < iVariablesByCovariates; j++)
					oComputeThetaHelpers.adSumZpLambdaInvBStar[j] += oComputeThetaHelpers.adZpLambdaInvBeta[j];
			}

			oComputeThetaHelpers.adU = MatrixMath.Multiply(oComputeThetaHelpers.mtrxV, oComputeThetaHelpers.adSumZpLambdaInvBStar);
			oComputeThetaHelpers.mtrxV = MatrixMath.Cholesky(oComputeThetaHelpers.mtrxV);
			normals.DrawNormalVector(out oComputeThetaHelpers.adTheta, oComputeThetaHelpers.adU, oComputeThetaHelpers.mtrxV);

			// Unstacks the draw in order, so element i * VariableCount + j goes to row i; with
			// three variables, element 4 becomes mtrxTheta[1][1].
			for (int i = 0, iThetaIndex = 0; i < iNumCovariates; i++)
				for (int j = 0; j < DataProvider.VariableCount; j++)
					mtrxTheta[i][j] = oComputeThetaHelpers.adTheta[iThetaIndex++];
		}

		/// <summary>
		/// Copies the utilities and repairs them pass by pass until one pass makes no change. The
		/// output array must already be allocated with at least the input's length.
		/// </summary>
		private void Constrain(double[] adUtilities, ref double[] adConstrainedUtilities)
		{
			// Always start with unconstrained
			adUtilities.CopyTo(adConstrainedUtilities, 0);

			// If we don't have constraints, we're already done
			if (Settings.Constraints == null || Settings.Constraints.Length == 0)
				return;

			double dMinimumDifference = .0001;
			int iPass;
			for (iPass = 0; iPass < 10000; iPass++)
			{
				bool bChanged = false;

				foreach (int[] item in Settings.Constraints)
				{
					// A pair [k, MaxValue] requires item k to be non-negative, and [k, MinValue]
					// requires it to be non-positive. Any other pair [k, v] requires item k to be
					// at least item v.
					int iKey = item[0];
					int iValue = item[1];
					if (iValue == Int32.MaxValue)
					{
						// Attribute iKey is anchored.  If it is negative, we need to change
						// it to positive
						if (adConstrainedUtilities[iKey] < 0)
						{
							adConstrainedUtilities[iKey] = dMinimumDifference;
							bChanged = true;
						}
					}
					else if (iValue == Int32.MinValue)
					{
						// Attribute iKey is anchored.  If it is positive, we need to change
						// it to negative
						if (adConstrainedUtilities[iKey] > 0)
						{
							adConstrainedUtilities[iKey] = -1 * dMinimumDifference;
							bChanged = true;
						}
					}
					else
					{
						// Inequality constraint
						if (adConstrainedUtilities[iKey] < adConstrainedUtilities[iValue])
						{
							bChanged = true;
							// Both values move to their midpoint ± 0.0001; for example, 1.0 and
							// 2.0 become 1.5001 and 1.4999.
							double dMidpoint = (adConstrainedUtilities[iKey] + adConstrainedUtilities[iValue]) / 2;
							adConstrainedUtilities[iKey] = dMidpoint + dMinimumDifference;
							adConstrainedUtilities[iValue] = dMidpoint - dMinimumDifference;
						}
					}
				}
				if (!bChanged)
					break;
			}
			// Reaching the pass limit means the repairs kept undoing one another, so the exception
			// ends estimation as an Error.
			if (iPass == 10000)
				throw new Exception("The constraints could not be satisfied.  Please try fewer constraints.");
		}

		#region IHBUtilities

		int IHBUtilities.RespondentCount
		{
			get { return DataProvider.RespondentCount; }
		}

		/// <summary>
		/// Returns the respondent's ID together with the RLH and utilities averaged over the draws
		/// that CumBeta saved; the squared errors are discarded.
		/// </summary>
		void IHBUtilities.GetUtilities(int idx, out string id, out double dRLH, out double[] adUtilities)
		{
			id = DataProvider.GetRespondent(idx).ID;
			adUtilities = new double[DataProvider.VariableCount];
			double[] adSquaredError = new double[DataProvider.VariableCount];

			CumBeta.GetAverage(idx, out dRLH, out adUtilities, out adSquaredError);
		}

		#endregion
	}
}
