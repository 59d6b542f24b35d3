/*
 * Finds the price at which a test product reaches a target share, and runs one-field-at-a-time
 * sensitivity sweeps. Both work by repeatedly building option grids and calling the simulator.
 * FindWtpEqualizationPriceAsync picks one price attribute of the first option and brackets the
 * target share between two prices, stepping past the outermost levels when extrapolation is
 * allowed. It then bisects that bracket and falls back to linear interpolation.
 * SensitivityAnalysisAsync dispatches on the configured method; the sequential variant starts
 * every ranged field at its default, varies one field at a time, skips prohibited or extrapolated
 * combinations and collects each run into one SimulationResult.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Core;
using BRASATEC.Extensions.Comparers;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.Progress.Abstractions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using BRASATEC.Data.Conjoint.Attributes.Core;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Shared.OperationResult;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public partial class ScenarioAnalysis
    {
        // It is possible to have a "supported" price level and one completely outside the range
        async Task<(double targetPrice, bool isExtrapolated)> FindWtpEqualizationPriceAsync(double[][] competitiveSet, double targetShare,
            string segmentLabel, Simulator simulator, ISimulationMethod simulationMethod)
        {
            // The tolerance, iteration limits and alternative-specific price mapping used
            // throughout the search all come from these scenario-level settings.
            var wtpSettings = _scenario.Settings.WtpSettings;
            var targetPriceAttribute = -1;
            // A price attribute counts as active for the first option only when its value exceeds
            // double.Epsilon, which this code treats as the marker for an empty field.
            var numPriceAttributes = _priceAttributes.Count(pa => competitiveSet[0][pa] > double.Epsilon);
            if (numPriceAttributes == 0)
            {
                // No prices are being considered thus WTP cannot be determined
                throw new Exception("The WTP product with its test level does not have any active price attributes.");
            }
            else if (numPriceAttributes == 1)
            {
                // If there is only one price attribute being considered, assign that to be the target price attribute
                targetPriceAttribute = _priceAttributes.First(pa => competitiveSet[0][pa] != double.Epsilon);
            }
            else
            {
                // Multiple price attributes have a level for this WTP object
                // Determine the target price attribute as the one in which the WTP test level appears

                var found = false;
                // With several active price attributes, the first configured entry whose attribute
                // holds that entry's level value in the first option decides the target, and no
                // later entry is checked.
                if (wtpSettings.WtpAltSpecTargetPrices is { })
                {
                    for (var i = 0; i < wtpSettings.WtpAltSpecTargetPrices.Length && !found; i++)
                    {
                        var targetPriceConfig = wtpSettings.WtpAltSpecTargetPrices[i];
                        // The configured level index is turned into its level value so it can be
                        // compared with the raw value stored in the first option.
                        var wtpLevelValue = _attributeModel[targetPriceConfig.Attribute][targetPriceConfig.Level].Value;
                        if (competitiveSet[0][targetPriceConfig.Attribute] == wtpLevelValue)
                        {
                            found = true;
                            targetPriceAttribute = targetPriceConfig.TargetPriceAttribute;
                        }
                    }
                }

                if (!found)
                {
                    // The WTP test level may not be on a price attribute, or the 
                    // WtpAltSpecTargetPrices may not have been configured properly
                    throw new Exception("The WTP product with its test level cannot determine the target price attribute.");
                }
            }

            // The attribute index is logged one-based.
            Trace.WriteLine($"The target price attribute for the equalization search is {targetPriceAttribute + 1}");

            // By default the search domain is the target attribute's level values in ascending
            // order. The first and last values form the initial bracket, and the gaps at either
            // end set the extrapolation step.
            double[] priceLevelValues = _attributeModel[targetPriceAttribute].GetLevelValues().OrderBy(x => x).ToArray();

            var conditionalPriceTable = _exercise.GetConditionalPriceTable(targetPriceAttribute);
            if (conditionalPriceTable is { })
            {
                // Need to re-create optionsValues with the revised price level values
                // First, use allowed values to find which rows in the conditional tuple table match the options

                var mapping = new List<int>();
                // The mapping is positional: one entry per participating attribute other than the
                // target, in the order the table lists them.
                foreach (var attribute in conditionalPriceTable.ParticipatingAttributes.Except(new[] { targetPriceAttribute }))
                {
                    // An empty field is passed as -1 instead of a level code.
                    if (competitiveSet[0][attribute] == double.Epsilon)
                    {
                        mapping.Add(-1);
                    }
                    else
                    {
                        // Otherwise the first option's value is converted to its level code within
                        // that attribute's level values.
                        mapping.Add(Convert.ToInt32(ValueCodeMapping.ToCode(competitiveSet[0][attribute], _attributeModel[attribute].GetLevelValues())));
                    }
                }

                var tupleMatchResults = conditionalPriceTable.GetTupleMatches(_exercise, mapping);

                // The price values of the matching tuples replace the default levels. The epsilon
                // marker and duplicates are removed before sorting, so only prices that apply to
                // this combination of the other attributes are searched.
                priceLevelValues = tupleMatchResults.Values.Select(x => x.Item2).Except(new[] { double.Epsilon}).Distinct().OrderBy(x => x).ToArray();

                Trace.WriteLine("Relevant values from conditional price table: " + string.Join(",", priceLevelValues));
            }

            // The share of the first product in the segment with its target price set to the value.
            async Task<double> simulateSingleOptionForWtpAsync(double priceValue)
            {
                // Each trial works on a copy of the competitive set with only the target price
                // replaced.
                var options = competitiveSet.Copy();
                options[0][targetPriceAttribute] = priceValue;
                // Uses the full simulator overload with segmentation, weighting and the instance
                // cancellation token rather than the one passed to the sensitivity methods.
                var output = await simulator.SimulateAsync(options, _scenario.IncludeNoneOption, _exponent, simulationMethod, _segmentationProvider,
                    _weightingProvider, false, _nettedShareInfo, null, _cancellationToken).ConfigureAwait(false);
                // Cancelled and failed runs become exceptions, so the search never continues from
                // a missing share.
                if (output.ResultStatus == OperationResultStatus.Cancelled)
                {
                    throw new OperationCanceledException();
                }
                else if (output.ResultStatus == OperationResultStatus.Failed)
                {
                    throw new Exception(output.ErrorMessage);
                }
                // Index 0 is the product under test, read from the requested segment only.
                return output.SharesBySegment[segmentLabel].Shares[0];
            }

            var left = priceLevelValues.First();
            var leftShare = await simulateSingleOptionForWtpAsync(left).ConfigureAwait(false);

            // When the share at the lowest price is already within BinarySearchTolerance of the
            // target, that level is returned directly and no bracketing is done.
            if (leftShare.AlmostEquals(targetShare, wtpSettings.BinarySearchTolerance))
            {
                Trace.WriteLine($"The result is the minimum level value {left}");
                return (left, isExtrapolated: false);
            }

            var right = priceLevelValues.Last();
            var rightShare = await simulateSingleOptionForWtpAsync(right).ConfigureAwait(false);

            // The same shortcut applies to the highest price, at the cost of one more simulation.
            if (rightShare.AlmostEquals(targetShare, wtpSettings.BinarySearchTolerance))
            {
                Trace.WriteLine($"The result is the maximum level value {right}");
                return (right, isExtrapolated: false);
            }

            // Stays false unless the bracket has to be pushed beyond the outermost levels. Once
            // set, it is returned with whatever price the bisection finds.
            var isExtrapolated = false;

            // When the target share does not fall between the shares at the lowest and highest
            // prices, the answer lies outside the level range.
            if (!targetShare.IsBetween(leftShare, rightShare))
            {
                // We need to start extrapolating

                if (!simulationMethod.AllowsExtrapolation())
                {
                    // The simulation method does not allow extrapolation, so don't bother running the simulation
                    return (double.NaN, isExtrapolated: true);
                }

                // Equal end shares mean price has no effect on share here, and the projection
                // below would divide by zero.
                if (leftShare == rightShare)
                {
                    // No sensitivity to this attribute
                    return (double.NaN, isExtrapolated: true);
                }

                isExtrapolated = true;
                // A straight line through the two end points picks the side to extend. Example:
                // levels 10 and 20 with shares 0.4 and 0.3 and target 0.2 give 10 + (-0.2 / -0.1)
                // * 10 = 30. That is closer to 20 than to 10, so the search moves upward.
                var expectedValue = left + (targetShare - leftShare) / (rightShare - leftShare) * (right - left);
                if (System.Math.Abs(right - expectedValue) < System.Math.Abs(left - expectedValue))
                {
                    // Start moving up from the right side
                    var numLevels = priceLevelValues.Length;
                    // The step equals the gap between the two highest levels, so with levels 5, 10
                    // and 20 the trial prices become 30, 40 and so on.
                    var increment = priceLevelValues[numLevels - 1] - priceLevelValues[numLevels - 2];
                    // The old upper end becomes the lower end of the new bracket and keeps its
                    // simulated share, so it is not simulated again.
                    left = right;
                    leftShare = rightShare;
                    right = left + increment;
                    rightShare = await simulateSingleOptionForWtpAsync(right).ConfigureAwait(false);

                    var attemptCount = 0;

                    while (!targetShare.IsBetween(leftShare, rightShare))
                    {
                        // After the first outward step, at most ExtrapolationAttemptCount further
                        // steps are taken before giving up with NaN.
                        if (++attemptCount > wtpSettings.ExtrapolationAttemptCount)
                        {
                            return (double.NaN, isExtrapolated: true);
                        }

                        left = right;
                        leftShare = rightShare;

                        try
                        {
                            right = left + increment;
                            rightShare = await simulateSingleOptionForWtpAsync(right).ConfigureAwait(false);
                        }
                        catch (OverflowException)
                        {
                            // An OverflowException from a trial price ends the search with NaN
                            // instead of propagating.
                            return (double.NaN, isExtrapolated: true);
                        }

                        if (targetShare.IsBetween(leftShare, rightShare))
                        {
                            break;
                        }

                        // If the new share is farther from the target than the previous one,
                        // stepping outward is moving away from it, so the search stops with NaN.
                        if (System.Math.Abs(targetShare - rightShare) > System.Math.Abs(targetShare - leftShare))
                        {
                            return (double.NaN, isExtrapolated: true);
                        }
                    }

                    Trace.WriteLine($"The result is extrapolated, but between points {left} [{leftShare:F2}] and {right} [{rightShare:F2}]");
                }
                else
                {
                    // Start moving down from the left side
                    var increment = priceLevelValues[1] - priceLevelValues[0];
                    // Mirror of the upward branch. The lowest level becomes the upper end and the
                    // step is the gap between the two lowest levels, so with levels 10 and 20 the
                    // trial prices are 0, -10 and so on.
                    right = left;
                    rightShare = leftShare;
                    left = right - increment;
                    leftShare = await simulateSingleOptionForWtpAsync(left).ConfigureAwait(false);


                    var attemptCount = 0;

                    while (!targetShare.IsBetween(leftShare, rightShare))
                    {
                        if (++attemptCount > wtpSettings.ExtrapolationAttemptCount)
                        {

                            // Same attempt limit as the upward branch.
                            return (double.NaN, isExtrapolated: true);
                        }

                        right = left;
                        rightShare = leftShare;

                        try
                        {
                            left = right - increment;
                            leftShare = await simulateSingleOptionForWtpAsync(left).ConfigureAwait(false);
                        }
                        catch (OverflowException)
                        {
                            // Overflow ends the downward search with NaN as well.
                            return (double.NaN, isExtrapolated: true);
                        }

                        if (targetShare.IsBetween(leftShare, rightShare))
                        {
                            break;
                        }

                        // Same divergence rule as above, measured on the new lower end.
                        if (System.Math.Abs(targetShare - leftShare) > System.Math.Abs(targetShare - rightShare))
                        {
                            return (double.NaN, isExtrapolated: true);
                        }
                    }

                    // At this point the target share lies between the shares of two consecutive
                    // outward steps.
                    Trace.WriteLine($"The result is extrapolated, but between points {left} [{leftShare:F2}] and {right} [{rightShare:F2}]");
                }
            }

            var binaryAttemptCount = 0;

            // Bisection runs for at most BinarySearchMaxIterations passes. It stops early when the
            // instance cancellation token is set, and the current bracket is then interpolated
            // below.
            while (binaryAttemptCount < wtpSettings.BinarySearchMaxIterations && !_cancellationToken.IsCancellationRequested)
            {
                var mid = (left + right) / 2;
                var midShare = await simulateSingleOptionForWtpAsync(mid).ConfigureAwait(false);

                // A midpoint share within tolerance is returned at once, carrying the
                // extrapolation flag.
                if (midShare.AlmostEquals(targetShare, wtpSettings.BinarySearchTolerance))
                {
                    Trace.WriteLine($"The result is the level value {mid}");
                    return (mid, isExtrapolated);
                }

                Trace.Write($"left {left} [{leftShare:F2}], mid {mid} [{midShare:F2}], right {right} [{rightShare:F2}]");

                // The half that still brackets the target becomes the new bracket. Each share
                // moves with its price, so the ends are never re-simulated. If neither half
                // matches, the bracket stays as it is.
                if (targetShare.IsBetween(leftShare, midShare))
                {
                    right = mid;
                    rightShare = midShare;
                    Trace.WriteLine(" -> It's between left and mid");
                }
                else if (targetShare.IsBetween(midShare, rightShare))
                {
                    left = mid;
                    leftShare = midShare;
                    Trace.WriteLine(" -> It's between mid and right");
                }

                binaryAttemptCount++;
            }

            // Without a tolerance hit, the answer is the straight-line interpolation inside the
            // final bracket. For example, prices 20 and 30 with shares 0.25 and 0.15 and target
            // 0.2 give 20 + (-0.05 / -0.1) * 10 = 25.
            var result = left + (targetShare - leftShare) / (rightShare - leftShare) * (right - left);
            Trace.WriteLine($"Max iterations reached, interpolating the result = {result}");
            return (result, isExtrapolated);
        }

        async Task<SimulationResult> SensitivityAnalysisAsync(ScenarioOptionValue[][] scenarioOptionValues, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
        {
            // Dispatches on SearchSettings.SensitivityMethod, and any value other than the three
            // handled ones throws.
            var result = _scenario.Settings.SearchSettings.SensitivityMethod switch
            {
                SensitivityMethod.Sequential => await SequentialSensitivityAnalysisAsync(scenarioOptionValues, progress, cancellationToken).ConfigureAwait(false),
                SensitivityMethod.Parallel => await ParallelSensitivityAnalysisAsync(scenarioOptionValues, progress, cancellationToken).ConfigureAwait(false),
                SensitivityMethod.Exhaustive => await ExhaustiveSensitivityAnalysisAsync(scenarioOptionValues, progress, cancellationToken).ConfigureAwait(false),
                _ => throw new Exception("unknown sensitivity method")
            };

            return result;
        }

        /// <summary>
        /// Varies each ranged field over its values while every other field stays at its default or
        /// fixed value. Each surviving combination is simulated and added as one sensitivity row.
        /// </summary>
        async Task<SimulationResult> SequentialSensitivityAnalysisAsync(ScenarioOptionValue[][] scenarioOptionValues, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
        {
            // The simulation method and the result object are created once and reused for every
            // combination.
            var simulationMethod = SimulationMethodFactory.Create(_scenario.Settings.SimulationMethod, _exercise, _attributeModel, _scenario.IncludeNoneOption, _scenario.Settings);
            var simulationResult = SimulationResult.Create("Sensitivity");
            await simulationResult.InitializeScenarioPropertiesAsync(_utilityProvider, _exercise, _scenario, _nettedShareInfo, _locale).ConfigureAwait(false);

            // The default handler passes segmentation, weighting and this method's cancellation
            // token to the simulator.
            Func<double[][], Task<SimulatorOutput>> simulateHandler = async tempOptions =>
            {
                return await _simulator.SimulateAsync(tempOptions,
                    _scenario.IncludeNoneOption, _exponent, simulationMethod, _segmentationProvider, _weightingProvider, false, _nettedShareInfo, null, cancellationToken).ConfigureAwait(false);
            };

            // Classic logit utilities use the shorter simulator overload without segmentation,
            // weighting or the token. The loop's own ThrowIfCancellationRequested still stops the
            // sweep between runs.
            if (_utilityProvider.UtilityType == UtilityType.ClassicLogit)
            {
                simulateHandler = (async tempOptions =>
                {
                    return await _simulator.SimulateAsync(tempOptions,
                        _scenario.IncludeNoneOption, _exponent, simulationMethod, _nettedShareInfo).ConfigureAwait(false);
                });
            }

            try
            {
                // Cache some variables we will use later
                Dictionary<(int option, int variable), ScenarioOptionValue> rangedOptions = new Dictionary<(int option, int variable), ScenarioOptionValue>();
                // Because a ranged field without a default throws below, this ends up holding the
                // same fields as rangedOptions.
                Dictionary<(int option, int variable), ScenarioOptionValue> fieldsWithDefaultValues = new Dictionary<(int option, int variable), ScenarioOptionValue>();
                // The starting grid holds each ranged field at its default and every other field
                // at its fixed Value.
                var baseOptions = new double[scenarioOptionValues.Length][];
                for (var option = 0; option < scenarioOptionValues.Length; option++)
                {
                    baseOptions[option] = new double[scenarioOptionValues[option].Length];
                    for (var variable = 0; variable < scenarioOptionValues[option].Length; variable++)
                    {
                        if (scenarioOptionValues[option][variable].IsRange)
                        {
                            rangedOptions[(option, variable)] = scenarioOptionValues[option][variable];
                            if (scenarioOptionValues[option][variable].Default is { })
                            {
                                baseOptions[option][variable] = (double)scenarioOptionValues[option][variable].Default;
                                fieldsWithDefaultValues[(option, variable)] = scenarioOptionValues[option][variable];
                            }
                            else
                            {
                                throw new Exception("No default value has been specified for a sensitivity search field.");
                            }
                        }
                        else
                        {
                            baseOptions[option][variable] = (double)scenarioOptionValues[option][variable].Value;
                        }
                    }
                }

                var addProhibitionWarning = false;

                var filteredProhibitedCombinations = false;

                // One simulation per value of each ranged field, not the cross product: two fields
                // with 3 and 4 values give 7 runs.
                var numCombos = rangedOptions.Sum(d => d.Value.Values.Length);

                // Progress advances by this fraction only for simulated runs, so skipped
                // combinations leave the reported progress below 1.
                var progressValuePerIteration = (double)1 / numCombos;
                var currentProgress = (double)0;
                var currentCombo = 1;

                foreach (var rangedOption in rangedOptions)
                {
                    (int option, int variable) = rangedOption.Key;
                    ScenarioOptionValue box = rangedOption.Value;

                    foreach (var value in box.Values)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // A fresh copy is taken for each value, so fallback levels written into
                        // other fields below do not carry over to later values of the same field.
                        var tempOptions = baseOptions.Copy();
                        // Only the field being swept differs from the base grid at this point.
                        tempOptions[option][variable] = value;

                        var prohibitedConcepts = new List<int>();
                        // Newly added method in January 2020 to handle allowing prohibitions
                        prohibitedConcepts.AddRange(_designConstraintsManager.AnyProhibited(tempOptions));
                        // Newly added method to allow for alternative-specific constraints
                        prohibitedConcepts.AddRange(_designConstraintsManager.FindAltSpecViolators(tempOptions));

                        // A prohibited or rule-violating combination is dropped when
                        // ExcludeProhibitionsFromSearch is set. Otherwise it is simulated, a
                        // warning is flagged, and its offending concept indices are recorded with
                        // the result.
                        if (prohibitedConcepts.Any())
                        {
                            if (_designConstraintsManager.ExcludeProhibitionsFromSearch)
                            {
                                filteredProhibitedCombinations = true;
                                continue;
                            }

                            addProhibitionWarning = true;
                        }

                        // For every other default field, a value that is extrapolated only because
                        // of the conditional price table is replaced. The replacement is the
                        // lowest of that field's own range values that passes the check; it is
                        // written into tempOptions and reported with the result.
                        var fixedDefaultValues = new Dictionary<(int option, int variable), double>();
                        foreach (var attribute in fieldsWithDefaultValues)
                        {
                            var fixedOption = attribute.Key.option;
                            var fixedVariable = attribute.Key.variable;
                            if (fixedOption != option || fixedVariable != variable)
                            {
                                if (tempOptions[fixedOption].IsExtrapolatedDueOnlyToConditionalPrice(fixedVariable, _exercise))
                                {
                                    // If no value passes, the field is left at the highest value
                                    // tried and gets no entry in fixedDefaultValues.
                                    var options = attribute.Value.Values.OrderBy(d => d).ToArray();
                                    for (var optionIndex = 0; optionIndex < options.Length; optionIndex++)
                                    {
                                        tempOptions[fixedOption][fixedVariable] = options[optionIndex];

                                        if (!tempOptions[fixedOption].IsExtrapolatedDueOnlyToConditionalPrice(fixedVariable, _exercise))
                                        {
                                            fixedDefaultValues[attribute.Key] = options[optionIndex];
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // A default that is not extrapolated is reported unchanged.
                                    fixedDefaultValues[attribute.Key] = attribute.Value.Default.Value;
                                }
                            }
                        }

                        var hasExtrapolated = false;
                        // After those adjustments, any remaining extrapolated cell in any concept
                        // skips the combination. The outer condition stops scanning at the first
                        // hit.
                        for (var concept = 0; concept < tempOptions.RowCount() && !hasExtrapolated; concept++)
                        {
                            for (var testLevel = 0; testLevel < tempOptions[concept].Length; testLevel++)
                            {
                                if (tempOptions[concept].IsExtrapolated(testLevel, _exercise))
                                {
                                    hasExtrapolated = true;
                                    break;
                                }
                            }
                        }

                        if (hasExtrapolated)
                        {
                            // Combinations containing extrapolated values are skipped
                            continue;
                        }

                        // The handler chosen above decides which simulator overload runs.
                        var simulatorOutput = await simulateHandler(tempOptions).ConfigureAwait(false);
                        // Cancellation and error statuses become exceptions, which the catch below
                        // handles by disposing the result.
                        if (simulatorOutput.ResultStatus == OperationResultStatus.IncompleteDueToCancellation)
                        {
                            throw new OperationCanceledException();
                        }
                        else if (simulatorOutput.ResultStatus == OperationResultStatus.Error)
                        {
                            throw new Exception(simulatorOutput.ErrorMessage);
                        }

                        // values1 holds the swept field and its value; values2 holds the values
                        // the other default fields were actually run with.
                        var values1 = new OptionVariableValueTupleList();
                        values1.AddOrReplace(option, variable, value);

                        var values2 = new OptionVariableValueTupleList();
                        foreach (var d in fixedDefaultValues)
                        {
                            values2.AddOrReplace(d.Key.option, d.Key.variable, d.Value);
                        }


                        simulationResult.AddSensitivityResult(simulatorOutput, _exercise, values1, values2, prohibitedConcepts, _locale, _pricingEvaluator);
                        // The counter and progress advance only for combinations that reach the
                        // simulator.
                        progress?.Report(new ProgressUpdate(currentProgress += progressValuePerIteration,
                            $"Simulation {currentCombo++}/{numCombos}"));
                    }
                }

                // The warnings are added once per run, not once per prohibited combination.
                if (addProhibitionWarning)
                {
                    simulationResult.AddWarnings("Warning: The results contain combinations with one or more prohibitions.");
                }

                if (filteredProhibitedCombinations)
                {
                    simulationResult.AddWarnings("Warning: Some results contained prohibited combinations and have been automatically filtered out.");
                }

                // If every combination was skipped, or there were no ranged fields, this loop
                // added nothing and the run fails instead of returning an empty result.
                if (simulationResult.SensitivityResultCount == 0)
                {
                    throw new Exception("There were no sensitivity results. It may be that every possible combination contains a prohibited combination, violates an alternative-specific rule, or contains extrapolated values. Please check the scenario, the alternative-specific rules, and prohibitions.");
                }

                // Called only after all warnings and rows have been added.
                simulationResult.Finish();
                return simulationResult;
            }
            catch
            {
                // The partially filled result is disposed before the exception, cancellation
                // included, is rethrown unchanged.
                simulationResult?.Dispose();
                throw;
            }
        }
    }
}
