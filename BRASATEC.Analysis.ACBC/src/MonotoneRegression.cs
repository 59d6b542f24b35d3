/*
 * For each respondent read from a build file, the code runs several random-start replications of a
 * gradient descent that lowers theta, the weighted share of task row pairs whose predicted
 * difference has the wrong sign; after each step the vector is centered, normalized and pushed
 * into the respondent's order constraints. The best vector of each replication is averaged with
 * weights taken from its concordance score, then expanded to one value per output column,
 * completed for excluded levels, rescaled and stored in filUtilities for GetUtilities to read.
 * Initialize fixes the variable layout that every helper walks, and the helpers read the
 * respondent held in oCurrentRespondent. Two indexes run side by side: one over estimated
 * parameters (one slot per linear attribute) and one over raw levels, which is how IncludedLevels
 * is addressed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRASATEC.Analysis.ACBC;
using BRASATEC.Analysis.HB;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.ACBC
{
	/// <summary>
	/// This class is used to estimate an ACBC Monotone Regression.
	/// </summary>
	public class MonotoneRegression : IMonotoneRegressionUtilities
	{
		/// <summary>
		/// Built once in Initialize from the attribute model and the parameter count, and reused
		/// for every respondent and every step.
		/// </summary>
		private MonotoneRegression.DummyFullConstraintAlgorithm constraints;

		/// <summary>
		/// Stays open after estimation, because GetUtilities reads respondent IDs through it; the
		/// finalizer closes it.
		/// </summary>
		private ACBCBuildFileReader Provider;

		/// <summary>
		/// One row per respondent with a single draw of iNumExpandedVariables values plus a fit
		/// value, written once per respondent in Estimate.
		/// </summary>
		private HB.ICumulativeDraws filUtilities;

		private IMonotoneRegressionSettings Settings;

		/// <summary>
		/// Reloaded by GetRespondent for each respondent; every helper that reads IncludedLevels,
		/// Tasks or Constraints works on whichever respondent this holds at the time.
		/// </summary>
		private BuildRespondent oCurrentRespondent;

		private int iNumRespondents;

		/// <summary>
		/// Counts only respondents whose utilities were estimated, so it can be lower than
		/// iNumRespondents and always matches the number of entries in the residual list.
		/// </summary>
		private int iNumComputedRespondents;

		private IAttributeModel AttributeModel;

		/// <summary>
		/// One option per attribute, indexed like the attributes; it decides whether extrapolation
		/// and filling of unavailable levels run at all.
		/// </summary>
		private List<OmittedLevelOption> lstOmissions;

		private IRandomNumberGenerator rand = new MTRandomGenerator();

		private int iNumAttributes;

		/// <summary>
		/// Level count per attribute; summed over attributes it gives the length of IncludedLevels,
		/// which the level index walks.
		/// </summary>
		private int[] aiNumLevels;

		/// <summary>
		/// Parameters actually estimated: all levels of a nominal or effects attribute, one slot
		/// per linear or log-linear attribute, plus one for the screener parameter.
		/// </summary>
		private int iNumVariables;

		/// <summary>
		/// Length of the stored utility vector; it matches iNumVariables except that the summed
		/// attribute takes one slot per level.
		/// </summary>
		private int iNumExpandedVariables;

		/// <summary>
		/// Reset per respondent to the number of included nominal and effects levels; ComputeTheta
		/// needs at least this many informative pairs.
		/// </summary>
		private int iTotalIncludedVariables;

		/// <summary>
		/// Index of the attribute whose linear or log-linear value is spread over its levels on
		/// output; -1 means no attribute matches.
		/// </summary>
		private int iSummedAttribute = -1;

		/// <summary>
		/// When set, one extra parameter sits last in both the estimated and the expanded vectors.
		/// </summary>
		private bool bScreenerParameter;

		/// <summary>
		/// Scratch buffer reused by ComputeGradient for every pair, so no array is allocated inside
		/// the pair loops.
		/// </summary>
		private MonotoneRegression.ComputeGradientHelpers oComputeGradientHelpers = new MonotoneRegression.ComputeGradientHelpers();

		/// <summary>
		/// Per-attribute arrays sized in Estimate; the minimum and maximum level values are filled
		/// once there, the rest are rewritten for each respondent.
		/// </summary>
		private MonotoneRegression.ExtrapolateHelpers oExtrapolateHelpers = new MonotoneRegression.ExtrapolateHelpers();

		/// <summary>
		/// The number of respondents in the project.
		/// </summary>
		public int RespondentCount
		{
			get { return iNumRespondents; }
		}

		/// <summary>
		/// Private so that instances come only from the static Estimate, which sets up all state
		/// before any use.
		/// </summary>
		private MonotoneRegression()
		{
		}

		/// <summary>
		/// Destructor.  Calls code to close the <see cref="BRASATEC.Analysis.ACBC.ACBCBuildFileReader"/>.
		/// </summary>
		~MonotoneRegression()
		{
			// Releases the build file reader when the object is collected; after that GetUtilities
			// can no longer look up respondent IDs.
			if (Provider != null)
			{
				Provider.Close();
				Provider = null;
			}
		}

		/// <summary>
		/// This function estimates an ACBC Monotone Regression using the specified estimation settings.
		/// </summary>
		/// <param name="strBuildFile">The filepath and filename of the *.acbcbld file.</param>
		/// <param name="settings">An <see cref="BRASATEC.Analysis.ACBC.IMonotoneRegressionSettings"/> containing settings for the estimation.</param>
		/// <param name="progress">An <see cref="BRASATEC.Analysis.ACBC.IMonotoneRegressionProgress"/> which provides a user interface for displaying progress of the estimation.</param>
		/// <param name="utilities">An <see cref="BRASATEC.Analysis.ACBC.IMonotoneRegressionUtilities"/> containing utilities from the estimation.</param>
		/// <param name="strResults">A string containing more diagnostic results from the estimation.</param>
		/// <returns><see cref="BRASATEC.Analysis.HB.EstimationResult">EstimationResult.Successful</see> if the estimation was successful; otherwise, the specific error is given by the return value.</returns>
		public static EstimationResult Estimate(string strBuildFile, IMonotoneRegressionSettings settings, IMonotoneRegressionProgress progress, ref IMonotoneRegressionUtilities utilities, ref string strResults)
		{
			// The instance is handed to the caller before estimation starts, so the caller gets it
			// back even when the run fails or is cancelled.
			MonotoneRegression result = new MonotoneRegression();
			utilities = result;
			return result.Estimate(strBuildFile, settings, progress, ref strResults);
		}

		private EstimationResult Estimate(string strBuildFile, IMonotoneRegressionSettings settings, IMonotoneRegressionProgress progress, ref string strResults)
		{
			// Any failure, including one in Initialize, ends up in one of the catch blocks below,
			// and the finally block hides the progress display in every case.
			try
			{
				Initialize(strBuildFile, settings);
				StringBuilder sbCompleteLog = new StringBuilder();
				StringBuilder sbRespondentLog = new StringBuilder();

				sbCompleteLog.AppendLine("ACBC Monotone Regression Estimation ({0} {1})", DateTime.Now.ToLongDateString(),
					DateTime.Now.ToLongTimeString());
				sbCompleteLog.AppendLine("=====================================================");
				// adRawUtth is the working vector, adRawUtthBest the best vector seen in the
				// current replication; both are reused across replications and respondents.
				double[] adRawUtth = new double[iNumVariables];
				double[] adRawUtthBest = new double[iNumVariables];
				double[] adGradient = new double[iNumVariables];
				List<double> residualsA = new List<double>();
				oComputeGradientHelpers.adDeltaX = new double[iNumVariables];
				// Found once for the whole project, because the omission options are fixed per
				// attribute and only decide which post-processing path is taken.
				bool anyLevelsOmitted = false;
				for (int i = 0; i < iNumAttributes && !anyLevelsOmitted; i++)
				{
					if (lstOmissions[i] == OmittedLevelOption.LevelsOmitted)
					{
						anyLevelsOmitted = true;
					}
				}
				oExtrapolateHelpers.adUnaccExtrap = new double[iNumAttributes];
				oExtrapolateHelpers.adMin = new double[iNumAttributes];
				oExtrapolateHelpers.adMax = new double[iNumAttributes];
				oExtrapolateHelpers.adMinLevelValues = new double[iNumAttributes];
				oExtrapolateHelpers.adMaxLevelValues = new double[iNumAttributes];
				// Cached once, because ExtrapolateInferiorValues needs the end points of every
				// attribute for each respondent.
				for (int j = 0; j < iNumAttributes; j++)
				{
                    oExtrapolateHelpers.adMinLevelValues[j] = AttributeModel.GetAttributeLevelValues(j, false).Min();
                    oExtrapolateHelpers.adMaxLevelValues[j] = AttributeModel.GetAttributeLevelValues(j, false).Max();
                }
				progress.ShowProgress();
				for (int respIndex = 0; respIndex < iNumRespondents; respIndex++)
				{
					Provider.GetRespondent(respIndex, ref oCurrentRespondent);
					// The second argument is the fraction done, e.g. respondent 3 of 12 reports
					// 0.25.
					progress.AddMessage(String.Format("Computing respondent '{0}' ({1} of {2})",  oCurrentRespondent.ID, respIndex + 1, iNumRespondents), ((respIndex + 1.0) / iNumRespondents));
					// Cancellation is checked once per respondent, so a respondent already started
					// runs to completion first.
					if (progress.CheckForCancel())
					{
						throw new OperationCanceledException();
					}

					iTotalIncludedVariables = 0;
					int MatrixProgress = 0;
					int TotalMatrixProgress = 0;
					// TotalMatrixProgress is the raw level offset into IncludedLevels; linear
					// attributes still advance it by their full level count even though they add
					// no counted variable.
					for (int AttribIndex = 0; AttribIndex < iNumAttributes; AttribIndex++)
					{
						switch (AttributeModel.GetAttributeCodingMethod(AttribIndex))
						{
							case AttributeCodingMethod.LogGeometric:
								break;
							case AttributeCodingMethod.Nominal:
							case AttributeCodingMethod.Effects:
								for (int LevelIndex = 0; LevelIndex < aiNumLevels[AttribIndex]; LevelIndex++)
								{
									if (oCurrentRespondent.IncludedLevels[TotalMatrixProgress + LevelIndex])
									{
										iTotalIncludedVariables++;
									}
								}
								MatrixProgress += aiNumLevels[AttribIndex];
								TotalMatrixProgress += aiNumLevels[AttribIndex];
								break;
							case AttributeCodingMethod.Linear:
							case AttributeCodingMethod.LogLinear:
								MatrixProgress++;
								TotalMatrixProgress += aiNumLevels[AttribIndex];
								break;
							default:
								// Piecewise and user-specified codings stop the whole run here,
								// through the generic catch below.
								throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
						}
					}

					if (Settings.ReportRespondentInfo)
					{
						sbRespondentLog.AppendLine("Computing for respondent {0}", oCurrentRespondent.ID);
						sbRespondentLog.AppendLine("Replication  Iteration  Theta");
					}
					// Running sums across replications: utilities weighted by each replication's
					// score, the scores themselves, and the squared scores.
					double[] numeratorUtils = new double[iNumVariables];
					double numeratorA = 0.0;
					double denominator = 0.0;
					try
					{
						// Each replication starts from its own random point and keeps only its
						// best vector, so more replications give more local optima to average.
						for (int rep = 0; rep < Settings.ReplicationCount; rep++)
						{
							GetRandomStart(ref adRawUtth);
							Center_NoMissing(ref adRawUtth);
							Normalize_NoMissing(ref adRawUtth);
							// The start is centered, normalized and constrained in the same order
							// as every later step, so theta is first measured on a feasible point.
							adRawUtth = constraints.Constrain(oCurrentRespondent.Constraints, adRawUtth);
							adRawUtth.CopyTo(adRawUtthBest, 0);
							// A respondent with too few informative pairs throws here; the catch
							// below stores zeros for that respondent and skips it.
							double theta = ComputeTheta(adRawUtth);
							double lastTheta = theta;
							bool oscillation = false;
							for (int iter = 0; iter < Settings.MaxIterations; iter++)
							{
								// The gradient is computed once per iteration, and each step below
								// subtracts it again, so step k has moved the vector k gradient
								// lengths from where the iteration began, re-projected after each
								// move.
								ComputeGradient(theta, adRawUtth, ref adGradient);
								for (int step = 0; step < Settings.MaxSteps; step++)
								{
									for (int variables = 0; variables < iNumVariables; variables++)
									{
										// Moves the vector against the gradient; the centering,
										// normalizing and constraining that follow keep each step
										// inside the feasible set.
										adRawUtth[variables] -= adGradient[variables];
									}
									Center_NoMissing(ref adRawUtth);
									Normalize_NoMissing(ref adRawUtth);
									adRawUtth = constraints.Constrain(oCurrentRespondent.Constraints, adRawUtth);
									theta = ComputeTheta(adRawUtth);
									// A step is kept only if it strictly lowers theta; the first
									// step that fails to do so ends the step loop for this
									// iteration.
									if (theta < lastTheta)
									{
										lastTheta = theta;
										adRawUtth.CopyTo(adRawUtthBest, 0);
										// Theta below 1E-10 means no pair is predicted in the
										// wrong order, so further steps cannot improve the fit.
										if (theta < 1E-10)
										{
											break;
										}
									}
									else
									{
										// An equal theta after the first iteration is taken as the
										// search standing still, which ends the iterations for
										// this replication.
										if (iter > 0 && theta == lastTheta)
										{
											oscillation = true;
										}
										break;
									}
								}
								if (Settings.ReportRespondentInfo)
								{
									sbRespondentLog.AppendLine("   {0,5}       {1,3}   {2,10:F5}", rep + 1, iter + 1, lastTheta);
								}
								// The iteration loop stops on a near-perfect fit, on the
								// equal-theta flag, or after Settings.MaxIterations.
								if (lastTheta < 1E-10 || oscillation)
								{
									break;
								}
							}
							double countGood = 0.0;
							double countBad = 0.0;
							// Recomputed on the best vector only to obtain the good and bad pair
							// counts; the returned theta is discarded.
							ComputeTheta(adRawUtthBest, ref countGood, ref countBad);
							// This is (concordant - discordant) / (concordant + discordant) in
							// terms of how the counters are filled. With 30 in dCountGood and 10
							// in dCountBad, resA is (30-10)/40 = 0.5. It is NaN when there are no
							// informative pairs, and NaN fails the > 0 test.
							double resA = (countGood - countBad) / (countGood + countBad);
							if (resA > 0.0)
							{
								// Replications with a positive score add their best vector
								// weighted by that score; e.g. scores 0.5 and 0.3 give weights
								// 0.5/0.8 and 0.3/0.8 after the division below.
								for (int variables = 0; variables < iNumVariables; variables++)
								{
									numeratorUtils[variables] += adRawUtthBest[variables] * resA;
								}
								numeratorA += resA;
								denominator += (resA * resA);
							}
							else
							{
								// A zero, negative or NaN score still adds its vector, but with
								// weight 0.0001 and its square 1E-8 in the denominator, so such
								// replications barely move the average unless every replication
								// scored this way.
								for (int variables = 0; variables < iNumVariables; variables++)
								{
									numeratorUtils[variables] += adRawUtthBest[variables] * 0.0001;
								}
								numeratorA += 0.0001;
								denominator += 1E-8;
							}
							if (Settings.ReportRespondentInfo)
							{
								sbRespondentLog.AppendLine("Final Tau = {0}", resA);
							}
						}
					}
					catch (EstimationException)
					{
						// Only the too-few-pairs exception lands here; constraint failures and
						// other errors propagate to the outer catch and end the whole run.
						sbCompleteLog.AppendLine("**Warning:  There are not enough tasks to compute utilities for respondent {0}.", oCurrentRespondent.ID);
						// The respondent keeps an all-zero utility vector with fit 0 and is not
						// counted in the summary statistics.
						filUtilities.Set(respIndex, 0, 0.0, new double[iNumExpandedVariables]);
						continue;
					}
					// Sum of squared scores over sum of scores: a score-weighted mean of the
					// scores; with 0.5 and 0.3 this is 0.34/0.8 = 0.425.
					var residualA = denominator / numeratorA;
					residualsA.Add(residualA);
					for (int outer = 0; outer < iNumVariables; outer++)
					{
						// Dividing by the score total turns the weighted sum into a weighted mean
						// of the replication best vectors.
						numeratorUtils[outer] /= numeratorA;
					}
					// Expanding comes first, because zeroing and all later passes index the
					// expanded layout with one slot per level of the summed attribute.
					double[] final = ZeroMissingAttributes(Expand(numeratorUtils));
					if (anyLevelsOmitted)
					{
						// When levels are omitted, excluded levels receive extrapolated values
						// first, and the rescaling then spans all levels, since every level now
						// holds a value.
						ExtrapolateInferiorValues(ref final);
						final = NormalizeZCD(final);
					}
					else
					{
						// Without omissions the rescaling measures ranges over included levels
						// only.
						final = NormalizeZCD_NoMissing(final);
					}
					// Runs after rescaling, so the configured unavailable value is stored as given
					// and is not scaled with the rest.
					final = StuffUnavailableValues(final);
					filUtilities.Set(respIndex, 0, residualA, final);
					iNumComputedRespondents++;
				}
				if (iNumComputedRespondents > 0)
				{
					// Sorts the residual list in place in ascending order; only the first
					// iNumComputedRespondents entries exist, one per estimated respondent.
					for (int outer = 0; outer < iNumComputedRespondents - 1; outer++)
					{
						for (int inner = outer + 1; inner < iNumComputedRespondents; inner++)
						{
							if (residualsA[inner] < residualsA[outer])
							{
								double temp = residualsA[inner];
								residualsA[inner] = residualsA[outer];
								residualsA[outer] = temp;
							}
						}
					}
					double median = 0.0;
					// An odd count takes the middle entry; an even count averages the two middle
					// entries, e.g. sorted 0.2, 0.4, 0.6, 0.8 give 0.5.
					if (iNumComputedRespondents % 2 == 1)
					{
						median = residualsA[iNumComputedRespondents / 2];
					}
					else
					{
						median = (residualsA[iNumComputedRespondents / 2] + residualsA[(iNumComputedRespondents / 2) - 1]) / 2.0;
					}
					double mean = 0.0;
					for (int inner = 0; inner < iNumComputedRespondents; inner++)
					{
						mean += residualsA[inner];
					}
					mean /= iNumComputedRespondents;
					sbCompleteLog.AppendLine();
					sbCompleteLog.AppendLine("The average Tau was {0}.", mean);
					sbCompleteLog.AppendLine("The median Tau was {0}.", median);
					// The per-respondent trace is only appended when at least one respondent was
					// estimated.
					sbCompleteLog.Append(sbRespondentLog.ToString());
				}
				strResults = sbCompleteLog.ToString();
                return EstimationResult.Successful;
            }
			catch (OperationCanceledException)
			{
				// strResults is left as passed in when the run is cancelled.
				return EstimationResult.Cancelled;
			}
			catch (EstimationException ex)
			{
				strResults = ex.Message;
				// Carries the result code attached to the exception, so the caller sees which
				// failure occurred.
				return ex.Result;
			}
			catch (Exception ex)
			{
				strResults = ex.Message;
				return EstimationResult.Error;
			}
			finally
			{
				progress.HideProgress();
			}
        }

		private void Initialize(string strBuildFile, IMonotoneRegressionSettings settings)
		{
			// The reader fills the attribute model, the per-attribute omission options, the
			// screener flag and the summed attribute index in one call; all later layout depends
			// on these.
			Provider = ACBCBuildFileReader.Open(strBuildFile);
			AttributeModel = new AttributeModel();
			Provider.ReadProjectData(ref AttributeModel, ref lstOmissions, ref bScreenerParameter, ref iSummedAttribute);
			iNumAttributes = AttributeModel.AttributeCount;
			aiNumLevels = new int[AttributeModel.AttributeCount];
			for (int i = 0; i < AttributeModel.AttributeCount; i++)
			{
				aiNumLevels[i] = AttributeModel.GetAttributeLevelCount(i);
			}
			iNumRespondents = Provider.NumRespondents;
			iNumVariables = 0;
			iNumExpandedVariables = 0;
			// Example: a 4-level nominal attribute, a 3-level linear attribute that is the summed
			// one, and a 5-level log-linear attribute give 6 variables and 8 expanded variables,
			// each one more with a screener parameter.
			for (int i = 0; i < iNumAttributes; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						iNumVariables += aiNumLevels[i];
						iNumExpandedVariables += aiNumLevels[i];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						iNumVariables++;
						iNumExpandedVariables += ((i == iSummedAttribute) ? aiNumLevels[i] : 1);
						break;
					case AttributeCodingMethod.Piecewise:
					case AttributeCodingMethod.UserSpecified:
						// Initialize has no default case, so codings not listed here add no
						// variables.
						throw new Exception("This feature is not available.");
				}
			}
			if (bScreenerParameter)
			{
				iNumVariables++;
				iNumExpandedVariables++;
			}
			Settings = settings;
			int nSeed = Settings.RandomSeed;
			// A seed of 0 is replaced by a time-based value from 1 to 10000, so such runs cannot
			// be repeated exactly.
			if (nSeed == 0)
			{
				nSeed = Convert.ToInt32((DateTime.Now.Ticks % 10000L) + 1L);
			}
			rand.Seed(nSeed);

			constraints = DummyFullConstraintAlgorithm.CreateConstraintAlgorithm(
				AttributeModel, iNumVariables);

			// Storage is sized for every respondent up front; respondents that are skipped keep
			// the zeros written in Estimate.
			filUtilities = CumulativeDraws.Create(iNumRespondents, 1, iNumExpandedVariables);
		}

		/// <summary>
		/// Gives random values to the included nominal and effects levels, every linear and
		/// log-linear slot and the screener slot; excluded levels stay at 0.0.
		/// </summary>
		private void GetRandomStart(ref double[] adUtilities)
		{
			adUtilities.Initialize(0.0);
			double defaultabs = 0.1;
			// This local shadows the field and is the write position in the parameter vector;
			// MatrixProgress tracks the raw level offset into IncludedLevels.
			int iNumVariables = 0;
			int MatrixProgress = 0;
			for (int i = 0; i < iNumAttributes; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						for (int j = 0; j < aiNumLevels[i]; j++)
						{
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + j])
							{
								adUtilities[iNumVariables + j] = rand.NextDouble(defaultabs);
							}
						}
						iNumVariables += aiNumLevels[i];
						MatrixProgress += aiNumLevels[i];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						// One random value per linear or log-linear attribute, while the level
						// offset still skips all of that attribute's levels.
						adUtilities[iNumVariables++] = rand.NextDouble(defaultabs);
						MatrixProgress += aiNumLevels[i];
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
			if (bScreenerParameter)
			{
				adUtilities[iNumVariables++] = rand.NextDouble(0.1);
			}
		}

		/// <summary>
		/// Overload for the descent loop, which needs only theta and discards the pair counts.
		/// </summary>
		private double ComputeTheta(double[] adUtilities)
		{
			double dCountGood = 0.0;
			double dCountBad = 0.0;
			return ComputeTheta(adUtilities, ref dCountGood, ref dCountBad);
		}

		/// <summary>
		/// Theta is the weighted share of informative pairs predicted in the wrong order: bad-pair
		/// weight over total weight, so it lies between 0 and 1. With pair differences 2 (good) and
		/// -1 (bad), the linear fit gives 1/3 and the quadratic fit 1/5.
		/// </summary>
		private double ComputeTheta(double[] adUtilities, ref double dCountGood, ref double dCountBad)
		{
			dCountGood = 0.0;
			dCountBad = 0.0;
			double numerator = 0.0;
			// Starting at double.Epsilon rather than 0 keeps the division finite when every
			// predicted difference is 0.
			double denominator = double.Epsilon;
			foreach (BuildRespondent.Task task in oCurrentRespondent.Tasks)
			{
				int rows = task.X.RowCount();
				// Only pairs of rows within the same task are compared, and each unordered pair
				// once.
				for (int i = 0; i < rows - 1; i++)
				{
					for (int j = i + 1; j < rows; j++)
					{
						double dy = task.Y[i] - task.Y[j];
						// Rows with equal responses carry no order information and are skipped in
						// both the counts and the weights.
						if (dy != 0.0)
						{
							double xbeta = 0.0;
							for (int variable = 0; variable < iNumVariables; variable++)
							{
								// The predicted difference is the utility vector dotted with the
								// difference of the two rows' coded values.
								xbeta += adUtilities[variable] * (task.X[i][variable] - task.X[j][variable]);
							}
							// A pair counts as bad when the predicted difference has the opposite
							// sign to the observed one; these are tallied in dCountBad and added
							// to the numerator.
							bool badpair = (dy * xbeta < 0.0);
							if (badpair)
							{
								dCountBad++;
							}
							else
							{
								dCountGood++;
							}
							// The quadratic fit weights pairs by the squared predicted difference,
							// the linear fit by its absolute value.
							if (Settings.UseQuadraticFit)
							{
								denominator += xbeta * xbeta;
								if (badpair)
								{
									numerator += xbeta * xbeta;
								}
							}
							else
							{
								denominator += Math.Abs(xbeta);
								if (badpair)
								{
									numerator += Math.Abs(xbeta);
								}
							}
						}
					}
				}
			}
			// Too few informative pairs compared with the included nominal levels raises an
			// exception that Estimate catches per respondent.
			if (dCountGood + dCountBad < iTotalIncludedVariables)
			{
				throw new EstimationException("There are not enough data to estimate utilities.", EstimationResult.Cancelled);
			}
			return (numerator / denominator);
		}

		/// <summary>
		/// Builds the direction of change of theta: for every informative pair it subtracts theta
		/// times the pair weight's derivative, and for bad pairs it adds the derivative of the bad
		/// weight, which is the quotient rule for bad weight over total weight apart from a
		/// constant factor.
		/// </summary>
		private void ComputeGradient(double dTheta, double[] adUtilities, ref double[] adGradient)
		{
			adGradient.Initialize(0.0);
			oComputeGradientHelpers.adDeltaX.Initialize(0.0);
			// Starts at 1E-10 so the final division cannot be by zero.
			double denominator = 1E-10;
			foreach (BuildRespondent.Task task in oCurrentRespondent.Tasks)
			{
				int rows = task.X.RowCount();
				for (int i = 0; i < rows - 1; i++)
				{
					for (int j = i + 1; j < rows; j++)
					{
						double dy = task.Y[i] - task.Y[j];
						if (dy != 0.0)
						{
							double xbeta = 0.0;
							for (int variable = 0; variable < iNumVariables; variable++)
							{
								oComputeGradientHelpers.adDeltaX[variable] = task.X[i][variable] - task.X[j][variable];
								xbeta += adUtilities[variable] * oComputeGradientHelpers.adDeltaX[variable];
							}
							if (Settings.UseQuadraticFit)
							{
								denominator += xbeta * xbeta;
							}
							else
							{
								// For the linear fit the derivative of the absolute value is its
								// sign, so the difference is replaced by -1, 0 or 1 and each pair
								// adds 1 to the denominator.
								if (xbeta < 0.0)
								{
									xbeta = -1.0;
								}
								else if (xbeta > 0.0)
								{
									xbeta = 1.0;
								}
								denominator++;
							}
							for (int variable = 0; variable < iNumVariables; variable++)
							{
								adGradient[variable] -= (dTheta * xbeta * oComputeGradientHelpers.adDeltaX[variable]);
							}
							// The bad-pair test uses the sign-replaced difference in the linear
							// case, which has the same sign as the original, so the classification
							// matches ComputeTheta.
							if (dy * xbeta < 0.0)
							{
								for (int variable = 0; variable < iNumVariables; variable++)
								{
									adGradient[variable] += (xbeta * oComputeGradientHelpers.adDeltaX[variable]);
								}
							}
						}
					}
				}
			}
			// Settings.GradientScaleFactor sets the step length, because Estimate subtracts this
			// gradient without any further scaling.
			denominator *= Settings.GradientScaleFactor;
			for (int variable = 0; variable < iNumVariables; variable++)
			{
				adGradient[variable] /= denominator;
			}
		}

		private void Center(ref double[] adUtilities)
		{
			int iVariablesIndex = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						double meanutility = 0.0;
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							meanutility += adUtilities[iVariablesIndex + level];
						}
						meanutility /= aiNumLevels[att];
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							adUtilities[iVariablesIndex + level] -= meanutility;
						}
						iVariablesIndex += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						iVariablesIndex++;
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
		}

		/// <summary>
		/// Subtracts from each included level of a nominal or effects attribute the mean of that
		/// attribute's included levels; excluded levels and linear slots are left as they are. E.g.
		/// included 0.3 and 0.1 with an excluded 0.05 become 0.1, -0.1 and 0.05.
		/// </summary>
		private void Center_NoMissing(ref double[] adUtilities)
		{
			int iVariablesIndex = 0;
			int MatrixProgress = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						int included = 0;
						double meanutility = 0.0;
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
							{
								meanutility += adUtilities[iVariablesIndex + level];
								included++;
							}
						}
						// An attribute with no included levels keeps a mean of 0 and is left
						// unchanged.
						if (included > 0)
						{
							meanutility /= included;
						}
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
							{
								adUtilities[iVariablesIndex + level] -= meanutility;
							}
						}
						iVariablesIndex += aiNumLevels[att];
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						iVariablesIndex++;
						MatrixProgress += aiNumLevels[att];
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
		}

		private void Normalize(ref double[] adUtilities)
		{
			double dsum = 1E-10;
			int iVariablesIndex = 0;
			for (int i = 0; i < iNumAttributes; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						for (int j = 0; j < aiNumLevels[i]; j++)
						{
							dsum += adUtilities[iVariablesIndex] * adUtilities[iVariablesIndex];
							iVariablesIndex++;
						}
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						if (i != iSummedAttribute)
						{
							dsum += adUtilities[iVariablesIndex] * adUtilities[iVariablesIndex];
						}
						iVariablesIndex++;
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
			dsum = Math.Sqrt(dsum);
			for (int iVariables = 0; iVariables < iNumVariables; iVariables++)
			{
				adUtilities[iVariables] /= dsum;
			}
		}

		/// <summary>
		/// Divides the whole parameter vector by the length of its included nominal levels and
		/// non-summed linear slots; the summed attribute's slot and the screener are scaled but not
		/// counted. E.g. counted values 0.3 and -0.4 give length 0.5 and become 0.6 and -0.8.
		/// </summary>
		private void Normalize_NoMissing(ref double[] adUtilities)
		{
			// The small start keeps the divisor above zero for an all-zero vector.
			double dsum = 1E-10;
			int iVariablesIndex = 0;
			int MatrixProgress = 0;
			for (int i = 0; i < iNumAttributes; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						for (int j = 0; j < aiNumLevels[i]; j++)
						{
							// Here MatrixProgress advances one level at a time, so it indexes the
							// current level directly rather than as an offset plus level.
							if (oCurrentRespondent.IncludedLevels[MatrixProgress])
							{
								dsum += adUtilities[iVariablesIndex] * adUtilities[iVariablesIndex];
							}
							iVariablesIndex++;
							MatrixProgress++;
						}
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						if (i != iSummedAttribute)
						{
							dsum += adUtilities[iVariablesIndex] * adUtilities[iVariablesIndex];
						}
						iVariablesIndex++;
						MatrixProgress += aiNumLevels[i];
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
			dsum = Math.Sqrt(dsum);
			for (int iVariables = 0; iVariables < iNumVariables; iVariables++)
			{
				adUtilities[iVariables] /= dsum;
			}
		}

		/// <summary>
		/// Maps estimated parameters to the stored layout: nominal levels are copied, the summed
		/// attribute gets one value per level from its transformed level value times the single
		/// coefficient, other linear slots are rescaled, and the screener goes last.
		/// </summary>
		private double[] Expand(double[] adBetas)
		{
			double[] expanded = new double[iNumExpandedVariables];
			int iVariablesIndex = 0;
			int iExpandedIndex = 0;
			for (int i = 0; i < iNumAttributes; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						for (int j = 0; j < aiNumLevels[i]; j++)
						{
							expanded[iExpandedIndex++] = adBetas[iVariablesIndex++];
						}
						break;
					case AttributeCodingMethod.Linear:
						if (i == iSummedAttribute)
						{
							for (int j = 0; j < aiNumLevels[i]; j++)
							{
								// E.g. levels 10, 20 and 30 transform to 0, 4 and 8, so a
								// coefficient of 0.5 gives 0, 2 and 4.
								expanded[iExpandedIndex++] = TransformLinear(i, AttributeModel.GetAttributeLevelValue(i, j, false)) * adBetas[iVariablesIndex];
							}
							iVariablesIndex++;
						}
						else
						{
							double dMin = AttributeModel.GetAttributeLevelValues(i, false).Min();
							double dMax = AttributeModel.GetAttributeLevelValues(i, false).Max();
							// For levels from 10 to 30 the multiplier is 8/20 = 0.4, so a
							// coefficient of 0.5 is stored as 0.2.
							double dMultiplier = 8.0 / (dMax - dMin);
							expanded[iExpandedIndex++] = adBetas[iVariablesIndex++] * dMultiplier;
						}
						break;
					case AttributeCodingMethod.LogLinear:
						if (i == iSummedAttribute)
						{
							for (int j = 0; j < aiNumLevels[i]; j++)
							{
								expanded[iExpandedIndex++] = TransformLogLinear(i, AttributeModel.GetAttributeLevelValue(i, j, false)) * adBetas[iVariablesIndex];
							}
							iVariablesIndex++;
						}
						else
						{
							expanded[iExpandedIndex++] = adBetas[iVariablesIndex++];
						}
						break;
					case AttributeCodingMethod.Piecewise:
					case AttributeCodingMethod.UserSpecified:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
			if (bScreenerParameter)
			{
				// The screener is always the last estimated parameter, so it is read from the end
				// instead of from the running index.
				expanded[iExpandedIndex++] = adBetas[iNumVariables - 1];
			}
			return expanded;
		}

		/// <summary>
		/// Works on a copy in the expanded layout and sets to zero every nominal attribute, and the
		/// summed attribute, of which the respondent saw no level.
		/// </summary>
		private double[] ZeroMissingAttributes(double[] adUtilities)
		{
			var newutilen = (double[])adUtilities.Clone();
			int iVariablesIndex = 0;
			int MatrixProgress = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						bool noLevelIncluded = true;
						for (int level = 0; level < aiNumLevels[att] && noLevelIncluded; level++)
						{
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
							{
								noLevelIncluded = false;
							}
						}
						if (noLevelIncluded)
						{
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								newutilen[iVariablesIndex + level] = 0.0;
							}
						}
						iVariablesIndex += aiNumLevels[att];
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						// The summed attribute covers one expanded slot per level; other linear
						// attributes cover one slot.
						if (att == iSummedAttribute)
						{
							bool noSummedLevelIncluded = true;
							for (int level = 0; level < aiNumLevels[att] && noSummedLevelIncluded; level++)
							{
								if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									noSummedLevelIncluded = false;
								}
							}
							if (noSummedLevelIncluded)
							{
								for (int level = 0; level < aiNumLevels[att]; level++)
								{
									newutilen[iVariablesIndex + level] = 0.0;
								}
							}
							iVariablesIndex += aiNumLevels[att];
							MatrixProgress += aiNumLevels[att];
						}
						else
						{
							iVariablesIndex++;
							MatrixProgress += aiNumLevels[att];
						}
						break;
					case AttributeCodingMethod.Piecewise:
					case AttributeCodingMethod.UserSpecified:
						throw new Exception("This feature is not available.");
				}
			}
			return newutilen;
		}

		/// <summary>
		/// Fills excluded levels below the lowest included utility: it finds each attribute's
		/// included range, averages the ranges, sets excluded levels to the attribute minimum minus
		/// that average times Settings.InferiorExtrapPct, then re-centers each attribute.
		/// </summary>
		private void ExtrapolateInferiorValues(ref double[] adUtilities)
		{
			if (lstOmissions.Where(o => { return o == OmittedLevelOption.LevelsOmitted; }).Count() == 0)
			{
				return;
			}
			// The helper arrays are cleared for each respondent, so an attribute not set below
			// keeps 0 and drops out of the range average.
			oExtrapolateHelpers.adUnaccExtrap.Initialize(0.0);
			oExtrapolateHelpers.adMin.Initialize(0.0);
			oExtrapolateHelpers.adMax.Initialize(0.0);
			int iVariablesIndex = 0;
			int MatrixProgress = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						bool bfirst1 = false;
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							double dval = adUtilities[iVariablesIndex + level];
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
							{
								if (!bfirst1)
								{
									oExtrapolateHelpers.adMin[att] = (oExtrapolateHelpers.adMax[att] = dval);
									bfirst1 = true;
								}
								else
								{
									oExtrapolateHelpers.adMin[att] = Math.Min(oExtrapolateHelpers.adMin[att], dval);
									oExtrapolateHelpers.adMax[att] = Math.Max(oExtrapolateHelpers.adMax[att], dval);
								}
							}
						}
						iVariablesIndex += aiNumLevels[att];
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
						if (att == iSummedAttribute)
						{
							bool bfirst2 = false;
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								double dval = adUtilities[iVariablesIndex + level];
								if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									if (!bfirst2)
									{
										oExtrapolateHelpers.adMin[att] = (oExtrapolateHelpers.adMax[att] = dval);
										bfirst2 = true;
									}
									else
									{
										oExtrapolateHelpers.adMin[att] = Math.Min(oExtrapolateHelpers.adMin[att], dval);
										oExtrapolateHelpers.adMax[att] = Math.Max(oExtrapolateHelpers.adMax[att], dval);
									}
								}
							}
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							// Both transforms map the lowest level value to 0, so for these
							// attributes adMin is 0 and the maximum is 8 times the absolute
							// coefficient.
							oExtrapolateHelpers.adMin[att] = TransformLinear(att, oExtrapolateHelpers.adMinLevelValues[att]) * Math.Abs(adUtilities[iVariablesIndex]);
							oExtrapolateHelpers.adMax[att] = TransformLinear(att, oExtrapolateHelpers.adMaxLevelValues[att]) * Math.Abs(adUtilities[iVariablesIndex]);
							iVariablesIndex++;
						}
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.LogLinear:
						if (att == iSummedAttribute)
						{
							bool bfirst3 = false;
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								double dval = adUtilities[iVariablesIndex + level];
								if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									if (!bfirst3)
									{
										oExtrapolateHelpers.adMin[att] = (oExtrapolateHelpers.adMax[att] = dval);
										bfirst3 = true;
									}
									else
									{
										oExtrapolateHelpers.adMin[att] = Math.Min(oExtrapolateHelpers.adMin[att], dval);
										oExtrapolateHelpers.adMax[att] = Math.Max(oExtrapolateHelpers.adMax[att], dval);
									}
								}
							}
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							oExtrapolateHelpers.adMin[att] = TransformLogLinear(att, oExtrapolateHelpers.adMinLevelValues[att]) * Math.Abs(adUtilities[iVariablesIndex]);
							oExtrapolateHelpers.adMax[att] = TransformLogLinear(att, oExtrapolateHelpers.adMaxLevelValues[att]) * Math.Abs(adUtilities[iVariablesIndex]);
							iVariablesIndex++;
						}
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Piecewise:
					case AttributeCodingMethod.UserSpecified:
						throw new Exception("This feature is not available.");
				}
			}
			double dlevels = 0.0;
			int nlevels = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				// Only attributes whose minimum and maximum are both nonzero enter the average;
				// the linear cases above have a minimum of 0 and are left out.
				if (oExtrapolateHelpers.adMax[att] != 0.0 && oExtrapolateHelpers.adMin[att] != 0.0)
				{
					dlevels += (oExtrapolateHelpers.adMax[att] - oExtrapolateHelpers.adMin[att]);
					nlevels++;
				}
			}
			// E.g. ranges 2 and 4 average to 3; with a minimum of -1.5 and an extrapolation
			// percentage of 0.2 the fill value is -1.5 - 0.6 = -2.1.
			dlevels /= nlevels;
			for (int att = 0; att < iNumAttributes; att++)
			{
				oExtrapolateHelpers.adUnaccExtrap[att] = oExtrapolateHelpers.adMin[att] - (dlevels * Settings.InferiorExtrapPct);
			}
			iVariablesIndex = 0;
			MatrixProgress = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						bool bfirst1 = true;
						for (int level = 0; level < aiNumLevels[att] && bfirst1; level++)
						{
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
							{
								bfirst1 = false;
							}
						}
						// Attributes with no included level were zeroed before and are not filled.
						if (!bfirst1)
						{
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								if (!oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									adUtilities[iVariablesIndex + level] = oExtrapolateHelpers.adUnaccExtrap[att];
								}
							}
						}
						iVariablesIndex += aiNumLevels[att];
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						if (att == iSummedAttribute)
						{
							bool bfirst2 = true;
							for (int level = 0; level < aiNumLevels[att] && bfirst2; level++)
							{
								if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									bfirst2 = false;
								}
							}
							if (!bfirst2)
							{
								for (int level = 0; level < aiNumLevels[att]; level++)
								{
									if (!oCurrentRespondent.IncludedLevels[MatrixProgress + level])
									{
										adUtilities[iVariablesIndex + level] = oExtrapolateHelpers.adUnaccExtrap[att];
									}
								}
							}
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							iVariablesIndex++;
						}
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Piecewise:
					case AttributeCodingMethod.UserSpecified:
						throw new Exception("This feature is not available.");
				}
			}
			iVariablesIndex = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						// Re-centers each nominal attribute over all its levels, since the filled
						// values shifted the mean away from zero.
						double adjeff = 0.0;
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							adjeff += adUtilities[iVariablesIndex + level];
						}
						adjeff /= aiNumLevels[att];
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							adUtilities[iVariablesIndex + level] -= adjeff;
						}
						iVariablesIndex += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						if (att == iSummedAttribute)
						{
							double adjobj = 0.0;
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								adjobj += adUtilities[iVariablesIndex + level];
							}
							adjobj /= aiNumLevels[att];
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								adUtilities[iVariablesIndex + level] -= adjobj;
							}
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							iVariablesIndex++;
						}
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
		}

		/// <summary>
		/// Scales the whole expanded vector so that the per-attribute utility ranges add up to
		/// twice the number of attributes counted; e.g. two attributes with ranges 0.5 and 0.5 are
		/// multiplied by 4.
		/// </summary>
		private double[] NormalizeZCD(double[] adUtilities)
		{
			double[] final = (double[])adUtilities.Clone();
			double dsum = 0.0;
			int iAttributes = 0;
			int iVariablesIndex = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						double dmin2 = final[iVariablesIndex];
						double dmax2 = final[iVariablesIndex];
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							dmin2 = Math.Min(dmin2, final[iVariablesIndex + level]);
							dmax2 = Math.Max(dmax2, final[iVariablesIndex + level]);
						}
						dsum += dmax2 - dmin2;
						iAttributes++;
						iVariablesIndex += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
						if (att == iSummedAttribute)
						{
							double dmin3 = final[iVariablesIndex];
							double dmax3 = final[iVariablesIndex];
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								dmin3 = Math.Min(dmin3, final[iVariablesIndex + level]);
								dmax3 = Math.Max(dmax3, final[iVariablesIndex + level]);
							}
							dsum += dmax3 - dmin3;
							iAttributes++;
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							// For a non-summed linear attribute the range is 8 times the absolute
							// stored value, since the transform gives 0 at the minimum and 8 at
							// the maximum.
							double xmin = TransformLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Min()) * Math.Abs(final[iVariablesIndex]);
							double xmax = TransformLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Max()) * Math.Abs(final[iVariablesIndex]);
							dsum += xmax - xmin;
							iAttributes++;
							iVariablesIndex++;
						}
						break;
					case AttributeCodingMethod.LogLinear:
						if (att == iSummedAttribute)
						{
							double dmin = final[iVariablesIndex];
							double dmax = final[iVariablesIndex];
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								dmin = Math.Min(dmin, final[iVariablesIndex + level]);
								dmax = Math.Max(dmax, final[iVariablesIndex + level]);
							}
							dsum += dmax - dmin;
							iAttributes++;
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							double xmin = TransformLogLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Min()) * Math.Abs(final[iVariablesIndex]);
							double xmax = TransformLogLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Max()) * Math.Abs(final[iVariablesIndex]);
							dsum += xmax - xmin;
							iAttributes++;
							iVariablesIndex++;
						}
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
			// An all-zero vector, such as one with every attribute zeroed, is returned unscaled.
			if (dsum != 0.0)
			{
				// The loop covers every expanded slot, so the screener value is scaled by the same
				// factor.
				for (int iVariables = 0; iVariables < iNumExpandedVariables; iVariables++)
				{
					final[iVariables] *= (2.0 * iAttributes) / dsum;
				}
			}
			return final;
		}

		/// <summary>
		/// Same rescaling as NormalizeZCD, but ranges of nominal and summed attributes are measured
		/// over the respondent's included levels only, for the path where no levels were
		/// extrapolated.
		/// </summary>
		private double[] NormalizeZCD_NoMissing(double[] adUtilities)
		{
			double[] final = (double[])adUtilities.Clone();
			double dsum = 0.0;
			int iAttributes = 0;
			int iVariablesIndex = 0;
			int MatrixProgress = 0;
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.LogGeometric:
						break;
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						double dmin2 = final[iVariablesIndex];
						double dmax2 = final[iVariablesIndex];
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
							{
								dmin2 = Math.Min(dmin2, final[iVariablesIndex + level]);
								dmax2 = Math.Max(dmax2, final[iVariablesIndex + level]);
							}
						}
						dsum += dmax2 - dmin2;
						iAttributes++;
						iVariablesIndex += aiNumLevels[att];
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
						if (att == iSummedAttribute)
						{
							double dmin3 = final[iVariablesIndex];
							double dmax3 = final[iVariablesIndex];
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									dmin3 = Math.Min(dmin3, final[iVariablesIndex + level]);
									dmax3 = Math.Max(dmax3, final[iVariablesIndex + level]);
								}
							}
							dsum += dmax3 - dmin3;
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							double xmin = TransformLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Min()) * Math.Abs(final[iVariablesIndex]);
							double xmax = TransformLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Max()) * Math.Abs(final[iVariablesIndex]);
							dsum += xmax - xmin;
							iVariablesIndex++;
						}
						iAttributes++;
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.LogLinear:
						if (att == iSummedAttribute)
						{
							double dmin = final[iVariablesIndex];
							double dmax = final[iVariablesIndex];
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									dmin = Math.Min(dmin, final[iVariablesIndex + level]);
									dmax = Math.Max(dmax, final[iVariablesIndex + level]);
								}
							}
							dsum += dmax - dmin;
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							double xmin = TransformLogLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Min()) * Math.Abs(final[iVariablesIndex]);
							double xmax = TransformLogLinear(att, AttributeModel.GetAttributeLevelValues(att, false).Max()) * Math.Abs(final[iVariablesIndex]);
							dsum += xmax - xmin;
							iVariablesIndex++;
						}
						iAttributes++;
						MatrixProgress += aiNumLevels[att];
						break;
					default:
						throw new Exception("Monotone Regression does not allow Piecewise or User Specified codings.");
				}
			}
			if (dsum != 0.0)
			{
				for (int iVariables = 0; iVariables < iNumExpandedVariables; iVariables++)
				{
					final[iVariables] *= (2.0 * iAttributes) / dsum;
				}
			}
			return final;
		}

		/// <summary>
		/// Returns a copy in which excluded levels are set to Settings.UnavailableUtility, provided
		/// any attribute uses the not-available option.
		/// </summary>
		private double[] StuffUnavailableValues(double[] adUtilities)
		{
			var newutilen = (double[])adUtilities.Clone();
			if (lstOmissions.Where(o => { return o == OmittedLevelOption.NotAvailableOmitted; }).Count() == 0)
			{
				return newutilen;
			}
			int iVariablesIndex = 0;
			int MatrixProgress = 0;
			// The option list only decides whether this pass runs; once it runs, every nominal
			// attribute with at least one included level and the summed attribute are handled
			// alike.
			for (int att = 0; att < iNumAttributes; att++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(att))
				{
					case AttributeCodingMethod.Nominal:
					case AttributeCodingMethod.Effects:
						bool bfirst = true;
						for (int level = 0; level < aiNumLevels[att] && bfirst; level++)
						{
							if (oCurrentRespondent.IncludedLevels[MatrixProgress + level])
							{
								bfirst = false;
							}
						}
						if (!bfirst)
						{
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								if (!oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									newutilen[iVariablesIndex + level] = Settings.UnavailableUtility;
								}
							}
						}
						iVariablesIndex += aiNumLevels[att];
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Linear:
					case AttributeCodingMethod.LogLinear:
						if (att == iSummedAttribute)
						{
							// For the summed attribute every excluded level is filled, with no
							// check for at least one included level.
							for (int level = 0; level < aiNumLevels[att]; level++)
							{
								if (!oCurrentRespondent.IncludedLevels[MatrixProgress + level])
								{
									newutilen[iVariablesIndex + level] = Settings.UnavailableUtility;
								}
							}
							iVariablesIndex += aiNumLevels[att];
						}
						else
						{
							iVariablesIndex++;
						}
						MatrixProgress += aiNumLevels[att];
						break;
					case AttributeCodingMethod.Piecewise:
					case AttributeCodingMethod.UserSpecified:
						throw new Exception("This feature is not available.");
				}
			}
			return newutilen;
		}

		/// <summary>
		/// Maps a level value onto 0 to 8 between the smallest and largest level values; e.g.
		/// levels 10 to 30 map 20 to 4.
		/// </summary>
		private double TransformLinear(int att, double value)
        {
            double xlast = AttributeModel.GetAttributeLevelValues(att, false).Min();
            double xfirst = AttributeModel.GetAttributeLevelValues(att, false).Max();
            return 8 * (value - xlast) / (xfirst - xlast);
        }

		/// <summary>
		/// Maps a level value onto 0 to 8 on a log scale between the smallest and largest level
		/// values; e.g. levels 1 to 100 map 10 to 8 * ln 10 / ln 100 = 4.
		/// </summary>
		private double TransformLogLinear(int att, double value)
		{
            double xlast = AttributeModel.GetAttributeLevelValues(att, false).Min();
            double xfirst = AttributeModel.GetAttributeLevelValues(att, false).Max();
            // Values below the smallest level and non-positive values are rejected because their
            // logarithm would fall outside the scale or be undefined.
            if (value < xlast)
			{
				throw new Exception("A value specified for a Math.Log-linear attribute is out of range.");
			}
			if (value <= 0.0 || xlast < 0.0 || xfirst < 0.0)
			{
				throw new Exception("A value specified for a Math.Log-linear attribute is less than or equal to zero, which cannot be evaluated.");
			}
			return 8.0 * (Math.Log(value) - Math.Log(xlast)) / (Math.Log(xfirst) - Math.Log(xlast));
		}

		/// <summary>
		/// Returns the utilities of the respondent at the given index.
		/// </summary>
		/// <param name="idx">The given respondent's index.</param>
		/// <param name="id">The respondent ID.</param>
		/// <param name="dFit">The fit value stored with the respondent's utilities.</param>
		/// <param name="adUtilities">The respondent's part worth utilities.</param>
		public void GetUtilities(int idx, ref string id, ref double dFit, ref double[] adUtilities)
		{
			// A null array is allocated at the stored vector length, so callers can pass null on
			// the first call and reuse the array afterwards.
			if (adUtilities == null)
			{
				adUtilities = new double[iNumExpandedVariables];
			}
			id = Provider.GetRespondentID(idx);
			// The fit is the respondent's weighted score from Estimate, or 0 for a respondent that
			// was skipped.
			filUtilities.Get(idx, 0, ref dFit, ref adUtilities);
		}

		/// <summary>
		/// Enforces a respondent's order constraints by copying coded parameters into per-attribute
		/// arrays, repairing violations in repeated passes until one pass changes nothing, and
		/// writing the result back in the same order.
		/// </summary>
		private class DummyFullConstraintAlgorithm
		{
			protected readonly int MAXTRIES = 10000;

			protected IAttributeModel model;

			protected int iNumAttributes;

			protected int[] aiNumLevels;

			protected int iNumVariables;

			protected Constraint[] aoConstraints;

			/// <summary>
			/// Allocated on the first call from the coded parameter counts and reused for every
			/// later call and respondent.
			/// </summary>
			private double[][] aadRespondentPartWorths;

			/// <summary>
			/// Creates a <see cref="DummyFullConstraintAlgorithm"/> which is specific to the
			/// <see cref="IAttributeModel"/> model and the number of variables in iNumVariables.
			/// </summary>
			/// <param name="model">The <see cref="IAttributeModel"/> used in the Analysis.</param>
			/// <param name="iNumVariables">The number of coded variables in the design matrix.</param>
			/// <returns>An instantiated and ready-to-use constraint algorithm.</returns>
			public static DummyFullConstraintAlgorithm CreateConstraintAlgorithm(IAttributeModel model, int iNumVariables)
			{
				// Level counts are read again from the model, so this object does not depend on
				// the outer class's fields.
				DummyFullConstraintAlgorithm algorithm = new DummyFullConstraintAlgorithm
				{
					model = model,
					iNumAttributes = model.AttributeCount,
					aiNumLevels = new int[model.AttributeCount],
					iNumVariables = iNumVariables,
				};
				for (int i = 0; i < model.AttributeCount; i++)
				{
					algorithm.aiNumLevels[i] = model.GetAttributeLevelCount(i);
				}
				return algorithm;
			}

			/// <summary>
			/// Attempts to satisfy the constraints passed in.  Sets all values of adUtils
			/// that are outside the constraint set to the nearest boundary of that constraint.
			/// </summary>
			/// <param name="constraints">The constraints of this respondent.</param>
			/// <param name="adUtils">The respondent's utilities.</param>
			/// <returns>adUtils with the constraints accounted for.</returns>
			public double[] Constrain(IEnumerable<Constraint> constraints, double[] adUtils)
			{
				const bool CONSTRAINED = true;
				// With no constraints the input array itself is returned unchanged.
				if (constraints == null || constraints.Count() == 0)
				{
					return adUtils;
				}

				if (aadRespondentPartWorths == null)
				{
					aadRespondentPartWorths = new double[iNumAttributes][];
					for (int k = 0; k < iNumAttributes; k++)
					{
						aadRespondentPartWorths[k] = new double[model.GetCodedParameterCount(k, VariableCodingMethod.RespondentInterceptEffects, false)];
					}
				}
				int matrixIndex = 0;
				for (int i = 0; i < iNumAttributes; i++)
				{
					// Attributes with several coded parameters copy one value per level, those
					// with one copy a single value, and those with none take no slot.
					if (model.GetCodedParameterCount(i, VariableCodingMethod.RespondentInterceptEffects, false) > 1)
					{
						for (int j = 0; j < aiNumLevels[i]; j++)
						{
							aadRespondentPartWorths[i][j] = adUtils[matrixIndex++];
						}
					}
					else if (model.GetCodedParameterCount(i, VariableCodingMethod.RespondentInterceptEffects, false) != 0)
					{
						aadRespondentPartWorths[i][0] = adUtils[matrixIndex++];
					}
				}
				int triesIndex;
				// Repairing one constraint can break another that was already checked, so passes
				// repeat until a full pass makes no change, for at most MAXTRIES passes.
				for (triesIndex = 0; triesIndex < MAXTRIES; triesIndex++)
				{
					bool constrained = false;
					foreach (Constraint c in constraints)
					{
						switch (c.Type)
						{
							case ConstraintType.Level:
								// Level1 must not fall below Level2; a violating pair is moved to
								// its midpoint and split by 0.0001, e.g. 0.2 and 0.5 become 0.3501
								// and 0.3499.
								if (aadRespondentPartWorths[c.Attribute][c.Level1] < aadRespondentPartWorths[c.Attribute][c.Level2])
								{
									double tmp = (aadRespondentPartWorths[c.Attribute][c.Level1] + aadRespondentPartWorths[c.Attribute][c.Level2]) / 2.0;
									aadRespondentPartWorths[c.Attribute][c.Level1] = tmp + 0.0001;
									aadRespondentPartWorths[c.Attribute][c.Level2] = tmp - 0.0001;
									constrained |= CONSTRAINED;
								}
								break;
							case ConstraintType.LinearZero:
								if (c.Comparator == ConstraintComparator.GreaterThan)
								{
									// A single linear coefficient required to be positive is
									// clamped to 0 when negative, and one required to be negative
									// is clamped to 0 when positive.
									if (aadRespondentPartWorths[c.Attribute][0] < 0.0)
									{
										aadRespondentPartWorths[c.Attribute][0] = 0.0;
										constrained |= CONSTRAINED;
									}
								}
								else if (c.Comparator == ConstraintComparator.LessThan)
								{
									if (aadRespondentPartWorths[c.Attribute][0] > 0.0)
									{
										aadRespondentPartWorths[c.Attribute][0] = 0.0;
										constrained |= CONSTRAINED;
									}
								}
								break;
						}
					}
					if (!constrained)
					{
						break;
					}
				}
				// Running out of passes throws a plain exception, which Estimate does not catch
				// per respondent, so the whole run ends with an error.
				if (triesIndex == MAXTRIES)
				{
					throw new Exception("The contraints could not be satisfied.  Try using fewer constraints.");
				}
				// The repaired values are written into the array returned by Copy in the same
				// order they were read, leaving any slots after the attributes, such as the
				// screener, as they were.
				double[] newUtilities = adUtils.Copy();
				int matrix = 0;
				for (int att = 0; att < iNumAttributes; att++)
				{
					if (model.GetCodedParameterCount(att, VariableCodingMethod.RespondentInterceptEffects, false) > 1)
					{
						for (int level = 0; level < aiNumLevels[att]; level++)
						{
							newUtilities[matrix++] = aadRespondentPartWorths[att][level];
						}
					}
					else if (model.GetCodedParameterCount(att, VariableCodingMethod.RespondentInterceptEffects, false) == 1)
					{
						newUtilities[matrix++] = aadRespondentPartWorths[att][0];
					}
				}
				return newUtilities;
			}
		}

		/// <summary>
		/// Holds the per-pair row difference buffer so ComputeGradient can reuse it, sized to
		/// iNumVariables in Estimate.
		/// </summary>
		private class ComputeGradientHelpers
		{
			public double[] adDeltaX;
		}

		/// <summary>
		/// Per-attribute working arrays for ExtrapolateInferiorValues; the level value end points
		/// are filled once in Estimate and the other three are rewritten for each respondent.
		/// </summary>
		private class ExtrapolateHelpers
		{
			public double[] adUnaccExtrap;

			public double[] adMin;

			public double[] adMax;

			public double[] adMinLevelValues;

			public double[] adMaxLevelValues;
		}
	}
}
