/*
 * Finds the exponent that brings simulated shares closest to target shares across a set of
 * scenarios. The public method holds a one-slot semaphore and calls the core search. The core
 * search checks utility counts, normalizes the targets, copies each scenario's settings and
 * numeric option values into static fields, and builds one simulator. SimAsync reads those fields
 * to score a candidate exponent as the mean Euclidean distance between target and simulated total
 * shares over the scenarios. The search walks log10 of the exponent from -4 to 4, and the step
 * shrinks tenfold each pass to narrow in on the best point found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Mathematics.Core.Statistics;
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Class encapsulating the calculations required to determine an exponent.
    /// </summary>
    public static class ExponentCalculator
    {
        /// <summary>
        /// Search state is held in static fields for SimAsync, so calls to
        /// ComputeExponentAdjustmentAsync are run one at a time.
        /// </summary>
        private static readonly SemaphoreSlim _searchLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Normalized target shares, one row per scenario; row x lines up with _settings[x],
        /// _options[x] and _includenone[x] in SimAsync.
        /// </summary>
        private static double[][] _targets;
        private static ConjointScenarioSettings[] _settings;
        private static IConjointUtilityProvider _utilities;
        private static IConjointExerciseSimulationInfo _exercise;
        private static IAttributeModel _model;
        /// <summary>
        /// For each scenario, an option-by-attribute matrix of numeric level values that is passed
        /// to the simulator.
        /// </summary>
        private static double[][][] _options;
        private static bool[] _includenone;
        private static Simulator _simulator;

        /// <summary>
        /// Asynchronously computes an exponent that can be applied to utilities to achieve
        /// a target share of preference holding all other criteria steady.
        /// </summary>
        /// <param name="targets">The collection of desired share of preference for each scenario.</param>
        /// <param name="usemultistore">Indicates whether utility adjustments are being used.</param>
        /// <param name="scenarios">The collection of scenario data.</param>
        /// <param name="utilities">The utilities.</param>
        /// <param name="exercise">The conjoint exercise.</param>
        /// <param name="locale">The desired simulation locale.</param>
        /// <param name="simulatorConfiguration">The simulator configuration.</param>
        public static async Task<double> ComputeExponentAdjustmentAsync(double[][] targets, bool usemultistore, IConjointScenario[] scenarios, IConjointUtilityProvider utilities, IConjointExerciseSimulationInfo exercise, CultureInfo locale, ISimulatorConfiguration simulatorConfiguration)
        {
            await _searchLock.WaitAsync().ConfigureAwait(false);
            try
            {
                return await ComputeExponentAdjustmentCoreAsync(targets, usemultistore, scenarios, utilities, exercise, locale, simulatorConfiguration).ConfigureAwait(false);
            }
            finally
            {
                // Released in finally so that a thrown search does not leave later callers waiting
                // on the lock.
                _searchLock.Release();
            }
        }

        /// <summary>
        /// Performs the exponent search; callers hold the search lock.
        /// </summary>
        private static async Task<double> ComputeExponentAdjustmentCoreAsync(double[][] targets, bool usemultistore, IConjointScenario[] scenarios, IConjointUtilityProvider utilities, IConjointExerciseSimulationInfo exercise, CultureInfo locale, ISimulatorConfiguration simulatorConfiguration)
        {
            _model = utilities.Model;

            var utilitycount = utilities.UtilityCount;
            // Dummy-coded parameter count, including the none parameter, which the utility vector
            // must match in length.
            var codedparametercount = _model.GetCodedParameterCount(VariableCodingMethod.Dummy, true, exercise.NoneParameter);

            // sanity check to make sure the utilities match the attributes
            if (utilitycount != codedparametercount)
                throw new Exception("The utility count does not match the attribute table.");

            // Each row is replaced in the caller's own array, so the caller sees normalized
            // targets afterwards.
            for (int i = 0; i < targets.Length; i++)
                targets[i] = AnalysisFunctions.Normalize(targets[i]);

            _targets = targets;
            _utilities = utilities;
            _exercise = exercise;
            _options = new double[scenarios.Length][][];
            _settings = new ConjointScenarioSettings[scenarios.Length];

            // adjust scenario options to be based off of order
            for (int i = 0; i < scenarios.Length; i++)
            {
                var scenario = scenarios[i];

                if (!scenario.Options.Any())
                    throw new Exception("The scenario has no defined options or products.");

                // Cloned so that the forced simulation method and multistore flag set below do not
                // change the caller's scenario.
                _settings[i] = scenario.Settings.Clone();

                // Multistore is on only when the caller requests it and the scenario's multistore
                // settings have info.
                _settings[i].ExternalEffectsSettings.UseMultistore = usemultistore && _settings[i].ExternalEffectsSettings.MultiStoreSettings.HasInfo;
                _settings[i].SimulationMethod = SimulationMethod.RandomizedFirstChoice;

                ScenarioOptionValue[][] examples = (from x in scenario.Options select x.ToOptionValues(exercise, locale).ToArray()).ToArray();

                _options[i] = MatrixExtensions.AllocateMatrix<double>(examples.RowCount(), examples.ColumnCount());

                for (int z = 0; z < examples.Length; z++)
                {
                    for (int y = 0; y < examples[z].Length; y++)
                    {
                        // A range attribute contributes its default value rather than a span.
                        if (examples[z][y].IsRange)
                        {
                            _options[i][z][y] = examples[z][y].Default.Value;
                        }
                        else
                        {
                            _options[i][z][y] = examples[z][y].Value.Value;
                        }
                    }
                }
            }

            _includenone = (from s in scenarios select s.IncludeNoneOption).ToArray();

            // Built once and reused for every candidate exponent.
            _simulator = new Simulator(_exercise, utilities, simulatorConfiguration);

            double startvalue = -4;
            double endvalue = 4;
            // Starts at int.MaxValue, the same value SimAsync returns for a failed simulation, so
            // a failure never counts as an improvement.
            double mindistance = int.MaxValue;
            double minexponent = 0;

            // Coarse-to-fine search: each pass divides the step by ten until it falls below
            // 0.0001, and it scans only the bracket left by the previous pass.
            for (double increment = 0.1; increment >= 0.0001; increment /= 10)
            {
                double preloopmin = mindistance;
                bool decreasing = false;

                for (double i = startvalue; i <= endvalue; i += increment)
                {
                    // The scan runs over the power of ten, so the range -4 to 4 covers exponents
                    // from 0.0001 to 10000.
                    double newexponent = Math.Pow(10, i);

                    double dist = await SimAsync(newexponent).ConfigureAwait(false);

                    if (dist < mindistance)
                    {
                        // Backing off one step brackets the minimum for the next, finer pass. For
                        // example, a best point at 0.3 with step 0.1, followed by a worse 0.4,
                        // makes the next pass scan 0.2 to 0.4 in steps of 0.01.
                        startvalue = i - increment;
                        mindistance = dist;
                        minexponent = newexponent;
                        decreasing = true;
                    }
                    else if (dist > mindistance && decreasing)
                    {
                        // The first rise after an improvement within this pass ends the pass and
                        // caps the range of the next pass.
                        endvalue = i;
                        break;
                    }
                }

                // Stops refining when a whole pass improved the distance by less than 0.00001;
                // when no simulation succeeds, this ends the search after the first pass.
                if (preloopmin - mindistance < 0.00001)
                    break;
            }

            // Stays 0 when no candidate improved on the initial distance.
            return minexponent;
        }

        private static async Task<double> SimAsync(double exponent)
        {
            List<double> lstDistances = new List<double>();

            for (int x = 0; x < _options.RowCount(); x++)
            {
                // The method is rebuilt for each scenario on every call so that it uses that
                // scenario's cloned settings and none-option flag.
                ISimulationMethod simmethod = SimulationMethodFactory.Create(_settings[x].SimulationMethod, _exercise, _model, _includenone[x], _settings[x]);

                SimulatorOutput output;
                // Part-worth utilities use the short overload; other utility types pass explicit
                // null arguments and no cancellation.
                if (_utilities.UtilityType == UtilityType.PartWorth)
                {
                    output = await _simulator.SimulateAsync(_options[x], _includenone[x], exponent, simmethod).ConfigureAwait(false);
                }
                else
                {
                    output = await _simulator.SimulateAsync(
                                _options[x], 
                                _includenone[x], 
                                exponent, 
                                simmethod, 
                                null, 
                                null, 
                                false, 
                                null, 
                                null, 
                                // we do not support cancelation of this operation.
                                CancellationToken.None).ConfigureAwait(false);
                }

                double[] results;
                if (output.ResultStatus == BRASATEC.Shared.OperationResult.OperationResultStatus.Success)
                {
                    // Only the total segment's shares are compared with the target row.
                    results = output.SharesBySegment["Total@INTERNAL"].Shares;
                    lstDistances.Add(_targets[x].EuclideanDistance(results));
                }
                else
                {
                    // One failed scenario scores the whole exponent as int.MaxValue.
                    return int.MaxValue;
                }

            }

            // Averaging weights each scenario equally; with no scenarios, Average throws on the
            // empty list.
            double dbldist = lstDistances.Average();

            // The distances are non-negative, so this only caps the value at int.MaxValue.
            return Math.Max(Math.Min(dbldist, int.MaxValue), int.MinValue);
        }
    }
}
