/*
 * Estimates multinomial logit item utilities from respondent choice tasks by Newton steps, then
 * writes scores and fit statistics to a report grid. The static Estimate makes a fresh instance,
 * runs the private Estimate, and copies results out through GetPostEstimationData. Initialize must
 * run first: it tallies tasks, responses and the null log-likelihood and allocates
 * adFinalUtilities and aadCovariances. In each iteration, ComputeGradient rebuilds the information
 * matrix in aadCovariances, replaces it with its inverse and returns the step direction; Constrain
 * and ComputeLogLikelihood then decide whether the step is kept. Standard errors, the report
 * tables and D-efficiency all read the last inverse stored in aadCovariances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRASATEC.Analysis.MaxDiff 
{
	public class Logit 
	{
		/// <summary>
		/// Both are set by the private Estimate before Initialize, and every later method reads
		/// respondents, tasks and VariableCount through them.
		/// </summary>
		IMaxDiffDataProvider DataProvider;
		ILogitSettings Settings;

		/// <summary>
		/// Holds the accepted utilities, copied in after the loop; Initialize sizes it to
		/// VariableCount, and the caller receives this same array.
		/// </summary>
		private double[] adFinalUtilities;
		private double[] adStdErrors;
		/// <summary>
		/// Starts at the null value, so the first step is kept only if it does at least as well as
		/// all-zero utilities.
		/// </summary>
		private double dBestLogLikelihood;
		/// <summary>
		/// Holds the information matrix while ComputeGradient sums it and then its inverse, which
		/// serves as the parameter covariance for standard errors, D-efficiency and the printed
		/// matrix.
		/// </summary>
		private double[][] aadCovariances;
		/// <summary>
		/// Counts tasks over all respondents; it is the divisor that turns total log-likelihood
		/// into per-task RLH.
		/// </summary>
		private int iTotalTasks;
		/// <summary>
		/// Sums every task's Y entries and is used as the sample size n in the CAIC and BIC
		/// formulas.
		/// </summary>
		private double dSumResponses;
		/// <summary>
		/// Log-likelihood with all utilities zero: each task adds -ln(row count), e.g. -ln 4 ≈
		/// -1.386 for four alternatives.
		/// </summary>
		private double dNullLogLikelihood;
		private StringBuilder strbWarnings = new StringBuilder();
		/// <summary>
		/// Mean respondent weight; weighted sums are divided by it so they stay on the scale of
		/// unweighted counts.
		/// </summary>
		private double dAvgRespWeight = 1;

		/// <summary>
		/// One accepted iteration's fit, kept for the history table in the report.
		/// </summary>
		private class IterationInfo
		{
			public int Iteration { get; set; }
			public double ChiSquare { get; set; }
			public double RLH { get; set; }
		}

		/// <summary>
		/// Instances are only made by the static Estimate, so each run starts with counters such as
		/// iTotalTasks at zero.
		/// </summary>
		private Logit() { }

		/// <summary>
		/// The ref parameters are filled only when the run was not canceled; on cancel they keep
		/// what was passed in. adSummaryStats becomes {D-efficiency, log-likelihood}.
		/// </summary>
		public static LogitResult Estimate( IMaxDiffDataProvider provider, ILogitSettings settings, ILogitProgress progress, IReportGrid reportgrid, ref double[] adUtilities, ref double[] adStdErrors, ref double[] adSummaryStats, ref string strWarnings )
		{
			Logit l = new Logit();
			LogitResult result = l.Estimate( provider, settings, progress, reportgrid );

			if( result != LogitResult.Canceled )
			{
				double dDEfficiency = 0.0;
				double dLogLikelihood = 0.0;
				l.GetPostEstimationData( ref adUtilities, ref adStdErrors, ref dDEfficiency, ref dLogLikelihood, ref strWarnings );

				adSummaryStats = new double[] { dDEfficiency, dLogLikelihood };
			}

			return result;
		}

		private LogitResult Estimate( IMaxDiffDataProvider provider, ILogitSettings settings, ILogitProgress progress, IReportGrid reportgrid )
		{
			LogitResult result = LogitResult.Success;

			try
			{
				progress.ShowProgress();
				progress.AddMessage( "Initializing...", 0.0 );

				DataProvider = provider;
				Settings = settings;

				// Must come before the loop: it sets dNullLogLikelihood and dAvgRespWeight and
				// allocates the arrays used below, and it throws if the weights sum to zero.
				Initialize();

				// Estimation starts at all-zero utilities, the null model; zero satisfies every
				// rule Constrain checks, so Constrain leaves them unchanged.
				double[] adUtilities = new double[DataProvider.VariableCount];
				Constrain( ref adUtilities );

				double[] adNewUtilities = new double[DataProvider.VariableCount];
				double[] adGradient = new double[DataProvider.VariableCount];

				List<IterationInfo> iterations = new List<IterationInfo>();

				double dLastLogLikelihood = dNullLogLikelihood;
				dBestLogLikelihood = dNullLogLikelihood;
				// The step multiplier only shrinks, by 0.1 per rejected step, and is not restored
				// for later iterations.
				double dStep = Settings.StepValue;

				var dtStart = DateTime.Now;

				int iIteration = 0;
				for( iIteration = 0; iIteration < Settings.MaxIterations; iIteration++ )
				{
					bool bIllConditioned = false;
					// Newton direction: the inverse information matrix times the gradient,
					// evaluated at the currently accepted utilities.
					adGradient = ComputeGradient( adUtilities, ref bIllConditioned );

					for( int i = 0; i < DataProvider.VariableCount; i++ )
						adNewUtilities[i] = adUtilities[i] + dStep * adGradient[i];

					// The trial point is forced back into the constraints before it is scored, so
					// only constrained utilities can be accepted.
					Constrain( ref adNewUtilities );

					double dLogLikelihood = ComputeLogLikelihood( adNewUtilities );

					// A step is accepted when the likelihood did not fall; ties count as accepted.
					if( dLogLikelihood >= dBestLogLikelihood )
					{
						dBestLogLikelihood = dLogLikelihood;
						adNewUtilities.CopyTo( adUtilities, 0 );
					}
					else
					{
						// On a worse likelihood, retry from the same point with a smaller step;
						// decrementing iIteration keeps the retry from counting. E.g. StepValue
						// 1.0 retries at 0.9, 0.8 and so on, and once the step is no longer above
						// 0.1 the loop ends.
						if( dStep > 0.1 )
						{
							dStep -= 0.1;
							iIteration--;
							continue;
						}
						break;
					}

					// RLH is the geometric mean per-task likelihood: log-likelihood -600 over 1000
					// tasks gives exp(-0.6) ≈ 0.549.
					double RLH = Math.Exp( dBestLogLikelihood / iTotalTasks );
					if( double.IsPositiveInfinity( RLH ) || double.IsNegativeInfinity( RLH ) )
						RLH = double.MaxValue;

					progress.AddMessage( String.Format( "Iteration {0}  Log-likelihood = {1}", iIteration + 1, dBestLogLikelihood ), iIteration * 1.0 / Settings.MaxIterations );
					iterations.Add( new IterationInfo { Iteration = ( iIteration + 1 ), ChiSquare = 2 * ( dBestLogLikelihood - dNullLogLikelihood ), RLH = RLH } );

					// Stop once an accepted step gains less than ConvergenceLimit; the first
					// comparison is against the null log-likelihood.
					if( dBestLogLikelihood - dLastLogLikelihood < Settings.ConvergenceLimit )
						break;

					dLastLogLikelihood = dBestLogLikelihood;

					// Stop once the average per-task probability is essentially 1.
					if( RLH > 0.99999 )
						break;

					// A ridge was needed for this iteration's matrix; the accepted step is kept,
					// but estimation stops with IllConditioned.
					if( bIllConditioned )
					{
						strbWarnings.AppendLine( "The data are ill-conditioned.  A ridge adjustment was made." );
						result = LogitResult.IllConditioned;
						break;
					}

					// Cancellation is checked only after an accepted iteration; the exception is
					// caught below and becomes LogitResult.Canceled.
					if( progress.CheckForCancel() )
						throw new OperationCanceledException();
				}

				// Elapsed time covers estimation only, not the report writing that follows.
				var span = DateTime.Now - dtStart;

				// iIteration is the loop index where a break happened, or MaxIterations if the
				// loop ran out; the convergence check further down relies on that difference.
				progress.AddMessage( string.Format( "Converged in {0} iterations", iIteration ), 1.0 );
				adUtilities.CopyTo( adFinalUtilities, 0 );
				// Standard errors come from the inverse stored by the last ComputeGradient call,
				// computed at the utilities held when that call began.
				this.adStdErrors = GetStdErrors();

				List<string> lstrItemLabels = DataProvider.ItemLabels.ToList();

				reportgrid.BeginWriting( true, "" );

				// The anchor setting decides which rescaled tables appear; both branches rescale
				// the same adFinalUtilities.
				if( DataProvider.AnchorMethod == AnchorMethod.None )
				{
					reportgrid.Write( "Zero-Centered Interval Scores", ReportGridAlignment.LEFT, ReportGridFontStyle.BOLD, ReportGridCellStyles.UNDERLINE );
					reportgrid.LineFeed( 1 );
					reportgrid.Write( "Label", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Item Number", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Score", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.NONE );
					reportgrid.LineFeed( 1 );

					double[] adZeroCentered = ScoreRescaler.ToZeroCenteredIntervalScores( adFinalUtilities, true ).ToArray();
					for( int i = 0; i < adZeroCentered.Length; i++ )
					{
						reportgrid.Write( lstrItemLabels[i], ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
						reportgrid.Write( i + 1, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						reportgrid.Write( adZeroCentered[i], ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						reportgrid.LineFeed( 1 );
					}

					reportgrid.LineFeed( 2 );
					reportgrid.Write( "Rescaled Scores (0 to 100 scaling)", ReportGridAlignment.LEFT, ReportGridFontStyle.BOLD, ReportGridCellStyles.UNDERLINE );
					reportgrid.LineFeed( 1 );
					reportgrid.Write( "Label", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Item Number", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Score", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.NONE );
					reportgrid.LineFeed( 1 );

					double[] adRescaled = ScoreRescaler.ToProbabilityScaledScores( adFinalUtilities, DataProvider.ItemsPerSet, true ).ToArray();
					for( int i = 0; i < adRescaled.Length; i++ )
					{
						reportgrid.Write( lstrItemLabels[i], ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
						reportgrid.Write( i + 1, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						reportgrid.Write( adRescaled[i], ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						reportgrid.LineFeed( 1 );
					}
				}
				else
				{
					reportgrid.Write( "Zero-Anchored Interval Scores", ReportGridAlignment.LEFT, ReportGridFontStyle.BOLD, ReportGridCellStyles.UNDERLINE );
					reportgrid.LineFeed( 1 );
					reportgrid.Write( "Label", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Item Number", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Score", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.NONE );
					reportgrid.Write( "Std Error", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.NONE );
					reportgrid.LineFeed( 1 );

					// dCityBlock is passed by reference with 1.0 as its start value; whatever it
					// holds afterwards multiplies the raw standard errors so they match the
					// anchored scale.
					double dCityBlock = 1.0;
					double[] adAnchored = AnchoredScoreRescaler.ToAnchoredIntervalScores( adFinalUtilities, ref dCityBlock, true ).ToArray();
					lstrItemLabels.Add( "Anchor" );

					for( int i = 0; i < adAnchored.Length; i++ )
					{
						reportgrid.Write( lstrItemLabels[i], ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
						reportgrid.Write( i + 1, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						reportgrid.Write( adAnchored[i], ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );

						// Rows beyond adStdErrors, such as the anchor, print N/A, and standard
						// errors of 100 or more print as asterisks.
						if( i < adStdErrors.Length )
						{
							if( adStdErrors[i] >= 100 )
								reportgrid.Write( "*******", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
							else
								reportgrid.Write( adStdErrors[i] * dCityBlock, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						}
						else
							reportgrid.Write( "N/A", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );

						reportgrid.LineFeed( 1 );
					}

					reportgrid.LineFeed( 2 );
					reportgrid.Write( "Probability Scaled Scores", ReportGridAlignment.LEFT, ReportGridFontStyle.BOLD, ReportGridCellStyles.UNDERLINE );
					reportgrid.LineFeed( 1 );
					reportgrid.Write( "Label", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Item Number", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( "Score", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.NONE );
					reportgrid.LineFeed( 1 );

					double[] adRescaled = AnchoredScoreRescaler.ToProbabilityScaledScores( adFinalUtilities, DataProvider.ItemsPerSet, true ).ToArray();
					lstrItemLabels.Add( "Anchor" );

					for( int i = 0; i < adRescaled.Length; i++ )
					{
						reportgrid.Write( lstrItemLabels[i], ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
						reportgrid.Write( i + 1, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						reportgrid.Write( adRescaled[i], ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						reportgrid.LineFeed( 1 );
					}
				}

				reportgrid.LineFeed( 2 );
				reportgrid.Write( "Raw Scores", ReportGridAlignment.LEFT, ReportGridFontStyle.BOLD, ReportGridCellStyles.UNDERLINE );
				reportgrid.LineFeed( 1 );
				reportgrid.Write( "Label", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( "Item Number", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( "Score", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.NONE );
				reportgrid.Write( "Std Error", ReportGridAlignment.CENTER, ReportGridFontStyle.BOLD, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				// Raw scores are the estimated parameters themselves, one per variable.
				for( int i = 0; i < DataProvider.VariableCount; i++ )
				{
					reportgrid.Write( lstrItemLabels[i], ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( i + 1, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					reportgrid.Write( adFinalUtilities[i], ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );

					if( adStdErrors[i] < 100 )
						reportgrid.Write( adStdErrors[i], ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					else
						reportgrid.Write( "*******", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );

					reportgrid.LineFeed( 1 );
				}

				// The reference item after the estimated ones has a fixed utility of 0 and no
				// standard error; in this branch ItemLabels must hold at least VariableCount + 1
				// labels.
				if( DataProvider.AnchorMethod == AnchorMethod.None )
				{
					reportgrid.Write( lstrItemLabels[DataProvider.VariableCount], ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write( DataProvider.VariableCount + 1, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					reportgrid.Write( 0.0, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					reportgrid.Write( "N/A", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				}
				else
				{
					// Anchored runs print a label-only anchor row, and the empty Write leaves the
					// item-number cell blank.
					reportgrid.Write( "Anchor", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
					reportgrid.Write();
					reportgrid.Write( 0.0, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					reportgrid.Write( "N/A", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				}

				reportgrid.LineFeed( 3 );
				reportgrid.Write( "Data Summary", ReportGridAlignment.LEFT, ReportGridFontStyle.BOLD, ReportGridCellStyles.UNDERLINE );
				reportgrid.LineFeed( 1 );
				reportgrid.Write( "Number of Respondents", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( provider.RespondentCount, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 2 );
				reportgrid.Write( "Iteration", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.Write( "Chi-Square", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.Write( "Fit Statistic (RLH)", ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				for( int i = 0; i < iterations.Count; i++ )
				{
					reportgrid.Write( iterations[i].Iteration, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					reportgrid.Write( iterations[i].ChiSquare, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					reportgrid.Write( iterations[i].RLH, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
					reportgrid.LineFeed( 1 );
				}

				string sConvergenceMessage = string.Empty;

				// Ill-conditioning takes precedence over timing in the message.
				if( result == LogitResult.IllConditioned )
				{
					sConvergenceMessage = "*Warning: The data are ill-conditioned.  A ridge adjustment was made.";
				}
				else if( iIteration < Settings.MaxIterations )
				{
					// This branch is reached only when the loop broke early. Above an hour, it
					// prints the Hours and Minutes components, e.g. 90 minutes prints 1 hours, 30
					// minutes.
					if( span.TotalHours > 1 )
						sConvergenceMessage = String.Format( "*Converged after {0} hours, {1} minutes.", span.Hours, span.Minutes );
					else if( span.TotalMinutes > 1 )
						sConvergenceMessage = String.Format( "*Converged after {0} minutes, {1} seconds.", span.Minutes, span.Seconds );
					else
						sConvergenceMessage = String.Format( "*Converged after {0:F2} seconds.", span.TotalSeconds );
				}
				else
				{
					// Running all MaxIterations iterations is reported as non-convergence and
					// replaces Success.
					result = LogitResult.DidNotConverge;

					if( span.TotalDays > 1 )
						sConvergenceMessage = String.Format( "*Warning: The data did not converge.  Total elapsed time was {0} days, {1} hours.", span.Days, span.Hours );
					else if( span.TotalHours > 1 )
						sConvergenceMessage = String.Format( "*Warning: The data did not converge.  Total elapsed time was {0} hours, {1} minutes.", span.Hours, span.Minutes );
					else if( span.TotalMinutes > 1 )
						sConvergenceMessage = String.Format( "*Warning: The data did not converge.  Total elapsed time was {0} minutes, {1} seconds.", span.Minutes, span.Seconds );
					else
						sConvergenceMessage = String.Format( "*Warning: The data did not converge.  Total elapsed time was {0:F2} seconds.", span.TotalSeconds );

					strbWarnings.AppendLine( "The data did not converge." );
				}

				reportgrid.Write( sConvergenceMessage, ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.UNDERLINE );
				reportgrid.LineFeed( 2 );

				reportgrid.Write( "Log-likelihood for this model", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( this.dBestLogLikelihood, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Log-likelihood for null model", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( this.dNullLogLikelihood, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.TOP_BORDER );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Difference", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.Write( this.dBestLogLikelihood - this.dNullLogLikelihood, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 2 );

				// In these criteria, n is dSumResponses and k is VariableCount; e.g. LL -600 and k
				// 10 give AIC = 1200 + 20 = 1220.
				double dChiSquare = 2 * ( dBestLogLikelihood - dNullLogLikelihood );
				double dRelativeChiSquare = dChiSquare / DataProvider.VariableCount;
				double dAIC = -2 * dBestLogLikelihood + 2 * DataProvider.VariableCount;
				double dCAIC = -2 * dBestLogLikelihood + DataProvider.VariableCount * ( Math.Log( dSumResponses ) + 1.0 );
				double dBIC = -2 * dBestLogLikelihood + DataProvider.VariableCount * Math.Log( dSumResponses );
				// The adjusted BIC replaces ln n with ln((n + 2) / 24).
				double dAdjBIC = -2 * dBestLogLikelihood + DataProvider.VariableCount * Math.Log( ( dSumResponses + 2.0 ) / 24.0 );
				// This equals 100(1 − LL/LL0): null -1000 and model -600 give 40.
				double dPercCertainty = -100.0 * ( dBestLogLikelihood - dNullLogLikelihood ) / dNullLogLikelihood;

				reportgrid.Write( "Percent Certainty", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.Write( dPercCertainty, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Akaike Info Criterion", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.Write( dAIC, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Consistent Akaike Info Criterion", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( dCAIC, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Bayesian Information Criterion", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( dBIC, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Adjusted Bayesian Info Criterion", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.BOTTOM_BORDER );
				reportgrid.Write( dAdjBIC, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Chi-Square", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.Write( dChiSquare, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 1 );

				reportgrid.Write( "Relative Chi-Square", ReportGridAlignment.LEFT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.Write( dRelativeChiSquare, ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
				reportgrid.LineFeed( 3 );

				if( Settings.DisplayCovarianceMatrix )
				{
					reportgrid.Write( "Covariances Matrix", ReportGridAlignment.LEFT, ReportGridFontStyle.BOLD, ReportGridCellStyles.UNDERLINE );
					reportgrid.LineFeed( 1 );
					for( int i = 0; i < aadCovariances.RowCount(); i++ )
					{
						for( int j = 0; j < aadCovariances.ColumnCount(); j++ )
						{
							reportgrid.Write( aadCovariances[i][j], ReportGridAlignment.RIGHT, ReportGridFontStyle.NONE, ReportGridCellStyles.NONE );
						}

						reportgrid.LineFeed( 1 );
					}
				}

			}
			catch( System.OperationCanceledException )
			{
				// Cancellation is returned as a result, not thrown; other exceptions propagate
				// after the finally block runs.
				result = LogitResult.Canceled;
			}
			catch
			{
				throw;
			}
			finally
			{
				// This runs on success, cancel and failure alike, so the grid is closed and
				// progress hidden in every case.
				reportgrid.FinishedWriting();
				progress.HideProgress();
			}

			return result;
		}

		private void GetPostEstimationData( ref double[] adUtilities, ref double[] adStdErrors, ref double dDEfficiency, ref double dLogLikelihood, ref string strWarnings )
		{
			// The caller receives references to this instance's arrays, not copies.
			adUtilities = adFinalUtilities;
			adStdErrors = this.adStdErrors;

			// D-efficiency is det(covariance)^(−1/k); e.g. k 2 and determinant 0.25 give 0.25^−0.5
			// = 2. A non-positive determinant or an invalid result yields −1.
			double d = MatrixMath.Determinant( aadCovariances );
			if( d > 0 )
				dDEfficiency = Math.Pow( d, -1.0 / DataProvider.VariableCount );
			else
				dDEfficiency = -1;

			if( !dDEfficiency.IsValid() )
				dDEfficiency = -1;

			dLogLikelihood = this.dBestLogLikelihood;

			strWarnings = strbWarnings.ToString();
		}

		private void Initialize()
		{
			double dSumRespWeights = 0.0;
			dSumResponses = 0.0;
			dNullLogLikelihood = 0.0;

			// Each respondent is read once; with zero respondents the weight sum stays at zero and
			// the exception below is thrown.
			for( int i = 0; i < DataProvider.RespondentCount; i++ )
			{
				BuildRespondent respondent = DataProvider.GetRespondent( i );

				dSumRespWeights += respondent.Weight;
				double dTotalResponsesForCurrentRespondent = 0;

				foreach( var task in respondent.Tasks )
				{
					// iTotalTasks is only ever incremented and depends on a fresh instance per
					// run.
					iTotalTasks++;
					dTotalResponsesForCurrentRespondent += task.Y.Sum();
					// Every task adds the log of a uniform choice among its rows, whatever the sum
					// of its Y values.
					dNullLogLikelihood -= Math.Log( task.Y.Length );
				}

				dSumResponses += dTotalResponsesForCurrentRespondent;
			}

			if( dSumRespWeights == 0.0 )
				throw new Exception( "The respondent weights sum to zero.  Please adjust the weighting." );

			// E.g. weights 2 and 4 average 3, so weighted totals are later divided by 3.
			dAvgRespWeight = dSumRespWeights / DataProvider.RespondentCount;

			adFinalUtilities = new double[DataProvider.VariableCount];
			aadCovariances = CollectionExtensions.AllocateMatrix<double>( DataProvider.VariableCount );
		}

		private double[] ComputeGradient( double[] adUtilities, ref bool bIllConditioned )
		{
			double[] adGradient = new double[DataProvider.VariableCount];

			// The matrix is rebuilt from zero on each call, because the previous call replaced it
			// with its inverse.
			aadCovariances.InitializeZero();

			for( int i = 0; i < DataProvider.RespondentCount; i++ )
			{
				BuildRespondent respondent = DataProvider.GetRespondent( i );

				for( int j = 0; j < respondent.Tasks.Length; j++ )
				{
					// X is copied because the centering loop below overwrites its rows, and the
					// provider's matrix must stay intact for later calls.
					double[][] X = respondent.Tasks[j].X.Copy();
					double[] Y = ((double[])respondent.Tasks[j].Y.Clone());
					int iSets = Y.Length;

					// exp(x_k·β) for each alternative row k of the task.
					var XB = MatrixMath.Multiply( X, adUtilities ).Select( x => Math.Exp( x ) ).ToArray();
					double dSumXB = XB.Sum();

					// Compute estimated probability values for all choices
					double[] DivXB = XB.Select( x => x / dSumXB ).ToArray();

					// Probability-weighted mean row x̄ = Σ p_k x_k, which is subtracted from every
					// row next.
					double[] SumDivXB = MatrixMath.Multiply( DivXB, X );

					// Subtract estimated values from actual values
					for( int k = 0; k < iSets; k++ )
					{
						double[] rowiX = X[k];
						for( int u = 0; u < DataProvider.VariableCount; u++ )
							rowiX[u] -= SumDivXB[u];
					}

					// Compute gradient
					for( int k = 0; k < iSets; k++ )
					{
						// The gradient adds w·y_k·(x_k − x̄), observed minus expected attribute
						// totals.
						double dWeightedY = Y[k] * respondent.Weight;
						var rowX = X[k];
						for( int u = 0; u < DataProvider.VariableCount; u++ )
							adGradient[u] += rowX[u] * dWeightedY;
					}

					// Compute information matrix
					for( int k = 0; k < iSets; k++ )
					{
						// The information matrix adds w·p_k·(x_k − x̄)(x_k − x̄)ᵀ, using the
						// centered rows.
						double dWeightedXB = DivXB[k] * respondent.Weight;
						var rowX = X[k];

						for( int u = 0; u < DataProvider.VariableCount; u++ )
						{
							double dRowWeighted = rowX[u] * dWeightedXB;
							var rowCovar = aadCovariances[u];

							for( int v = 0; v < DataProvider.VariableCount; v++ )
								rowCovar[v] += dRowWeighted * rowX[v];
						}
					}
				}
			}

			// Skipped when the mean weight is 1, where dividing would change nothing.
			if( dAvgRespWeight != 1.0 )
			{
				for( int i = 0; i < DataProvider.VariableCount; i++ )
				{
					adGradient[i] = adGradient[i] / this.dAvgRespWeight;
					for( int j = 0; j < DataProvider.VariableCount; j++ )
						aadCovariances[i][j] = aadCovariances[i][j] / this.dAvgRespWeight;
				}
			}

			// Ridge adjustments, if necessary, for covariance matrix inversion
			for( int i = 0; i < 10000; i++ )
			{
				// While the determinant is below 1e-10, add 1e-5 to every diagonal entry, at most
				// 10000 times (0.1 in total); any addition marks the data ill-conditioned.
				if( !( MatrixMath.Determinant( aadCovariances ) < 1e-10 ) )
					break;

				bIllConditioned = true;

				for( int j = 0; j < DataProvider.VariableCount; j++ )
					aadCovariances[j][j] += 1e-05;
			}

			// From here aadCovariances holds the inverse (the covariance estimate), and the
			// returned product is the Newton step direction.
			aadCovariances = MatrixMath.Inverse( aadCovariances );
			return MatrixMath.Multiply( aadCovariances, adGradient );
		}

		private double ComputeLogLikelihood( double[] adUtilities )
		{
			double dLogLikelihood = 0;

			for( int i = 0; i < DataProvider.RespondentCount; i++ )
			{
				BuildRespondent respondent = DataProvider.GetRespondent( i );

				for( int j = 0; j < respondent.Tasks.Length; j++ )
					dLogLikelihood += ComputeTaskLogLikelihood( respondent.Tasks[j].X, respondent.Tasks[j].Y, adUtilities ) * respondent.Weight;
			}

			// Dividing by the mean weight keeps this on the same scale as the gradient and the
			// null log-likelihood.
			return dLogLikelihood / this.dAvgRespWeight;
		}

		/// <summary>
		/// Log of the logit probability of the task's responses: Σ y_i·xb_i minus the log of Σ
		/// exp(xb_i), after a shift by the maximum.
		/// </summary>
		double ComputeTaskLogLikelihood( double[][] aadX, double[] adY, double[] adBetas )
		{
			int iRows = aadX.RowCount();
			int iCols = aadX.ColumnCount();

			double[] adXBeta = MatrixMath.Multiply( aadX, adBetas );

			// Shifting by the maximum keeps Exp from overflowing, and the largest shifted value
			// becomes 0.
			double dMax = adXBeta.Max();
			for( int i = 0; i < iRows; i++ )
				adXBeta[i] -= dMax;

			double dSumXB = 0.0;
			double dLogLikelihood = 1.0;
			for( int i = 0; i < iRows; i++ )
			{
				// Example: values 2 and 0 with Y {1,0} shift to 0 and −2; the product is 1, the
				// sum is 1 + e^−2 ≈ 1.135, and the result is ln(1/1.135) ≈ −0.127.
				dLogLikelihood *= Math.Pow( Math.Exp( adXBeta[i] ), adY[i] );
				dSumXB += Math.Exp( adXBeta[i] );
			}

			return Math.Log( dLogLikelihood / dSumXB );
		}

		private double[] GetStdErrors()
		{
			double[] adStdErrors = new double[DataProvider.VariableCount];

			for( int i = 0; i < DataProvider.VariableCount; i++ )
				adStdErrors[i] = Math.Sqrt( aadCovariances[i][i] );

			return adStdErrors;
		}

		void Constrain( ref double[] adUtilities )
		{
			// Without constraints the utilities pass through unchanged.
			if( this.Settings.Constraints == null )
				return;

			double dBufferValue = 0.0001;

			int iIterations = 0;
			// Passes repeat until one pass changes nothing, because fixing one pair can break
			// another pair that shares an index.
			for( iIterations = 0; iIterations < 10000; iIterations++ )
			{
				bool bAdjusted = false;
				for( int i = 0; i < Settings.Constraints.RowCount(); i++ )
				{
					// Each row is {first, second}: second int.MaxValue means first ≥ 0,
					// int.MinValue means first ≤ 0, and otherwise first ≥ second.
					int iFirst = Settings.Constraints[i][0];
					int iSecond = Settings.Constraints[i][1];

					if( iSecond == int.MaxValue )
					{
						if( adUtilities[iFirst] < 0 )
						{
							// The value is set just inside the bound by dBufferValue, not to 0.
							adUtilities[iFirst] = dBufferValue;
							bAdjusted = true;
						}
					}
					else if( iSecond == int.MinValue )
					{
						if( adUtilities[iFirst] > 0 )
						{
							adUtilities[iFirst] = -1 * dBufferValue;
							bAdjusted = true;
						}
					}
					else if( adUtilities[iFirst] < adUtilities[iSecond] )
					{
						bAdjusted = true;
						// A violated order moves both values to their mean ± 0.0001, e.g. 0.2 and
						// 0.5 become 0.3501 and 0.3499.
						double dMean = ( adUtilities[iFirst] + adUtilities[iSecond] ) / 2.0;
						adUtilities[iFirst] = dMean + dBufferValue;
						adUtilities[iSecond] = dMean - dBufferValue;
					}
				}

				if( !bAdjusted )
					break;
			}

			// iIterations reaches 10000 only if no pass ever finished without changes.
			if( iIterations == 10000 )
				throw new Exception( "The constraints could not be satisfied.  Please try fewer constraints." );
		}
	}
}
