using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core.Statistics;
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.OperationResult;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Provides an algorithm for computing an optimal set of multiplier or utility adjustments.
    /// </summary>
    public static class ExternalEffectAdjustmentCalculator
    {
        /// <summary>
        /// Computes the utilty adjustment.
        /// </summary>
        /// <param name="targets">The target share of preference.</param>
        /// <param name="usemultistore">Indicates whether to use multi-store settings.</param>
        /// <param name="scenario">The <see cref="IConjointScenario"/> to use for simulation.</param>
        /// <param name="utilityProvider">The <see cref="IUtilityProvider"/> to use for utility access.</param>
        /// <param name="exponent">the sensitivity/exponent factor</param>
        /// <param name="exercise">The <see cref="IConjointExerciseInfo"/> to use for the conjoint study info.</param>
        /// <param name="weighting">The <see cref="IRespondentWeightingProvider"/> to use for weighted respondents.</param>
        /// <param name="locale">The <see cref="CultureInfo"/> to use for simulation.</param>
        /// <param name="simulatorConfiguration">The <see cref="ISimulatorConfiguration"/> containing additional simulation settings.</param>
        /// <param name="progress">A progress feedback handler. This arugment can be <c>null</c>.</param>
        /// <returns>
        /// An <see cref="UtilityAdjustmentResult"/> containing the adjustments and convergence status.
        /// </returns>
        public static async Task<UtilityAdjustmentResult> ComputeUtilityAdjustmentAsync(
            double[] targets,
            bool usemultistore,
            IConjointScenario scenario,
            IConjointUtilityProvider utilityProvider,
            double exponent,
            IConjointExerciseSimulationInfo exercise,
            IRespondentWeightingProvider weighting,
            CultureInfo locale,
            ISimulatorConfiguration simulatorConfiguration,
            IProgress<ProgressUpdate> progress,
            CancellationToken cancellationToken)
        {
            // Targets are normalised so they compare directly with simulated shares, which are
            // taken to sum to one.
            targets = targets.Normalize();

            var utilitycount = utilityProvider.UtilityCount;
            var codedparametercount = utilityProvider.Model.GetCodedParameterCount(VariableCodingMethod.Dummy, true, exercise.NoneParameter);

            // sanity check to make sure the utilities match the attributes
            if (utilitycount != codedparametercount)
                throw new Exception("The utility count does not match the attribute table.");

            if (!scenario.Options.Any())
                throw new Exception("The scenario has no defined options or products.");

            ScenarioOptionValue[][] examples = (from x in scenario.Options select x.ToOptionValues(exercise, locale).ToArray()).ToArray();

            double[][] options = MatrixExtensions.AllocateMatrix<double>(examples.RowCount(), examples.ColumnCount());

            for (int x = 0; x < examples.Length; x++)
            {
                for (int y = 0; y < examples[x].Length; y++)
                {
                    // Range-valued attributes are fixed at their default value for every
                    // iteration.
                    if (examples[x][y].IsRange)
                    {
                        options[x][y] = examples[x][y].Default.Value;
                    }
                    else
                    {
                        options[x][y] = examples[x][y].Value.Value;
                    }
                }
            }

            double[] adjustments = new double[targets.Length];
            // Converged means every option's simulated share is within 0.00001 of its target.
            double convergencelimit = 0.00001;

            Simulator sim = new Simulator(exercise, utilityProvider, simulatorConfiguration);

            // The settings are cloned, so turning on summed-utility share adjustment here never
            // touches the caller's scenario.
            ConjointScenarioSettings settings = scenario.Settings.Clone();

            settings.ExternalEffectsSettings.UseMultistore = usemultistore && settings.ExternalEffectsSettings.MultiStoreSettings.HasInfo;
            settings.ExternalEffectsSettings.UseShareAdjustment = true;
            settings.ExternalEffectsSettings.ShareAdjustmentMethod = ShareAdjustmentMethod.SummedUtility;

            bool converged = false;

            // At most 100 iterations. Cancellation or the iteration limit returns the current
            // adjustments with converged set to false.
            for (int attempts = 0; attempts < 100; attempts++)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                progress?.Report(new ProgressUpdate((double)attempts / 100d, $"Iteration {(attempts + 1)}"));

                // This is the same array that the update step below replaces, so each simulation
                // uses the adjustments from the previous iteration.
                settings.ExternalEffectsSettings.UtilityAdjustments = adjustments;

                // The method type comes from the original settings, while the adjustments come
                // from the cloned settings.
                ISimulationMethod simmethod = SimulationMethodFactory.Create(scenario.Settings.SimulationMethod, exercise, utilityProvider.Model, scenario.IncludeNoneOption, settings);

                SimulatorOutput output;
                if (utilityProvider.UtilityType == UtilityType.PartWorth)
                {
                    output = await sim.SimulateAsync(options, scenario.IncludeNoneOption , exponent, simmethod).ConfigureAwait(false);
                }
                else
                {
                    output = await sim.SimulateAsync(
                                options, 
                                scenario.IncludeNoneOption, 
                                exponent, 
                                simmethod, 
                                null, 
                                weighting, 
                                false, 
                                null, 
                                null, 
                                // we do not support cancelation of this operation.
                                CancellationToken.None).ConfigureAwait(false);
                }

                // Only an Error status throws; any other non-success status falls through to
                // reading the shares.
                if (output.ResultStatus == OperationResultStatus.Error)
                    throw new Exception(output.ErrorMessage);

                double[] shares = output.SharesBySegment["Total@INTERNAL"].Shares;

                System.Diagnostics.Trace.WriteLine($"Average share difference: {targets.Select((t, x) => Math.Abs(shares[x] - t)).Average()}");

                if (targets.Select((t, x) => Math.Abs(shares[x] - t)).Max() < convergencelimit)
                {
                    converged = true;
                    break;
                }

                // handle edge case where one or more shares is zero.
                if (shares.Contains(0))
                {
                    shares = shares.Select(s => s + 0.0025).ToArray().Normalize();
                }

                // Each ratio of target to share is bounded to [0.1, 5] to limit the step. For
                // example, target 0.3 and share 0.05 give 6, bounded to 5.
                double[] ratios = targets.Select((t, x) => SafeDivide(t, shares[x])).Select(x => x.Bound(0.1, 5)).ToArray();
                // Centring the ratios on their mean makes each step's changes sum to zero. Ratios
                // 2, 1 and 0.5 give +0.83, -0.17 and -0.67.
                double[] zcratios = ratios.Select(r => r - ratios.Average()).ToArray();
                adjustments = adjustments.Select((a, x) => a + zcratios[x]).ToArray();
            }

            return new UtilityAdjustmentResult(adjustments, converged);
        }

        /// <summary>
        /// A zero denominator yields 0 instead of infinity or NaN.
        /// </summary>
        private static double SafeDivide(double x, double y)
        {
            return (y != 0) ? (x / y) : 0;
        }

        /// <summary>
        /// Computes the multiplier adjustment.
        /// </summary>
        /// <param name="targets">The target share of preference.</param>
        /// <param name="usemultistore">Indicates whether to use multi-store settings.</param>
        /// <param name="scenario">The <see cref="IConjointScenario"/> to use for simulation.</param>
        /// <param name="utilityProvider">The <see cref="IUtilityProvider"/> to use for utility access.</param>
        /// <param name="exponent">the sensitivity/exponent factor</param>
        /// <param name="exercise">The <see cref="IConjointExerciseInfo"/> to use for the conjoint study info.</param>
        /// <param name="weighting">The <see cref="IRespondentWeightingProvider"/> to use for weighted respondents.</param>
        /// <param name="locale">The <see cref="CultureInfo"/> to use for simulation.</param>
        /// <param name="simulatorConfiguration">The <see cref="ISimulatorConfiguration"/> containing additional simulation settings.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to use for cancellation.</param>
        /// <returns>
        /// The calculated adjustment multipliers.
        /// </returns>
        public static async Task<double[]> ComputeMultiplierAdjustmentAsync(
            double[] targets,
            bool usemultistore,
            IConjointScenario scenario,
            IConjointUtilityProvider utilityProvider,
            double exponent,
            IConjointExerciseSimulationInfo exercise,
            IRespondentWeightingProvider weighting,
            CultureInfo locale,
            ISimulatorConfiguration simulatorConfiguration,
            CancellationToken cancellationToken)
        {
            // Multipliers are single-pass ratios of target to simulated share, with no iteration.
            targets = targets.Normalize();

            // The returned instance is discarded, so this call only checks that the settings can
            // build a simulation method.
            SimulationMethodFactory.Create(scenario.Settings.SimulationMethod, exercise, utilityProvider.Model, scenario.IncludeNoneOption, scenario.Settings);

            var utilitycount = utilityProvider.UtilityCount;
            var codedparametercount = utilityProvider.Model.GetCodedParameterCount(VariableCodingMethod.Dummy, true, exercise.NoneParameter);

            // sanity check to make sure the utilities match the attributes
            if (utilitycount != codedparametercount)
                throw new Exception("The utility count does not match the attribute table.");

            if (!scenario.Options.Any())
                throw new Exception("The scenario has no defined options or products.");

            ScenarioOptionValue[][] examples = (from x in scenario.Options select x.ToOptionValues(exercise, locale).ToArray()).ToArray();

            // The scenario is copied so that replacing range variables and changing settings does
            // not modify the caller's scenario.
            var clone = new ConjointScenario(scenario);

            for (int x = 0; x < examples.Length; x++)
            {
                for (int y = 0; y < examples[x].Length; y++)
                {
                    if (examples[x][y].IsRange)
                    {
                        // The range default is written back as text in the simulation locale, so
                        // the scenario parser reads the same number.
                        clone.Options[x].Variables[y] = examples[x][y].Default.Value.ToString(locale);
                    }
                }
            }

            // run simulation
            clone.Settings.ExternalEffectsSettings.UseShareAdjustment = false;
            // Multistore is not checked against HasInfo here, unlike the utility path; the
            // calculator factory only uses it when info exists.
            clone.Settings.ExternalEffectsSettings.UseMultistore = usemultistore;

            ScenarioAnalysis analysis = new ScenarioAnalysis();

            SimulationResult result = await analysis.RunAsync(clone, utilityProvider, exponent, exercise, null, weighting, locale, simulatorConfiguration, null, CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                throw new Exception(result.ErrorMessage);

            double[] shares = result.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.PercentPreferring);

            // Where a simulated share is 0, the multiplier is infinity or NaN.
            return targets.Select((t, x) => t / shares[x]).ToArray();
        }

        /// <summary>
        /// Defines a conjoint scenario.
        /// </summary>
        private class ConjointScenario : IConjointScenario
        {
            private readonly List<ScenarioOption> _options = new List<ScenarioOption>();

            public ConjointScenario(IConjointScenario scenario)
            {
                // A new ID keeps the temporary copy distinct from the source scenario.
                ID = Guid.NewGuid().ToString();
                Label = scenario.Label;

                foreach (var o in scenario.Options)
                    _options.Add(o.Clone());

                IncludeNoneOption = scenario.IncludeNoneOption;
                Settings = scenario.Settings.Clone();
            }

            public string ID { get; set; }

            public string Label { get; set; }

            public IList<ScenarioOption> Options
            {
                get { return _options; }
                // Assigning null clears the options without throwing.
                set
                {
                    _options.Clear();
                    if (value != null)
                        _options.AddRange(value);
                }
            }

            public bool IncludeNoneOption { get; set; }

            public ConjointScenarioSettings Settings { get; set; }
        }
    }
}
