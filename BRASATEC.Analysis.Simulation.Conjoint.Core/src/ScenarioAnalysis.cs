/*
 * Runs one conjoint scenario and returns a SimulationResult. RunAsync stores its inputs and
 * derived helpers (merged attribute model, simulator, netted-share info, design constraints,
 * optional pricing evaluator) in fields, then checks the utility count and the options. It sends
 * the scenario to one of several analyses: range values go to a sensitivity, willingness-to-pay or
 * search analysis, chosen by the search algorithm; a single SOLVE value goes to the solver;
 * anything else gets a plain simulation. The solver calls the plain simulation many times, each
 * time on a copy of the option values with a different number for the solved attribute. RunAsync
 * must set the fields before any analysis method runs, because those methods read the fields
 * rather than taking them as parameters.
 */
using BRASATEC.Shared.OperationResult;
using BRASATEC.Shared.Progress.Abstractions;
using BRASATEC.Shared.SpecializedCollections;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Utilities.Conjoint;
using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Extensions.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core;

public partial class ScenarioAnalysis
{
    public const int MaxExhaustiveSearchCombinations = 1000000000;  // 1 Billion

    /// <summary>
    /// Inputs of the current run. Each RunAsync call overwrites them, so calls on the same instance
    /// share this state.
    /// </summary>
    private IConjointScenario _scenario;
    private IConjointUtilityProvider _utilityProvider;
    private IConjointExerciseSimulationInfo _exercise;
    private ISegmentationProvider _segmentationProvider;
    private IRespondentWeightingProvider _weightingProvider;
    private CultureInfo _locale;
    private ISimulatorConfiguration _simulatorConfiguration;
    private IProgress<ProgressUpdate> _progress;
    private CancellationToken _cancellationToken;

    /// <summary>
    /// Derived state that RunAsync rebuilds from the inputs above before it picks an analysis.
    /// </summary>
    private IAttributeModel _attributeModel;
    private IPricingEvaluator _pricingEvaluator = null;
    private Simulator _simulator = null;
    private INettedShareInfo _nettedShareInfo = null;
    private DesignConstraintsManager _designConstraintsManager;
    private double[][] _baseOptions;
    private MultiKeyDictionary<int, ScenarioOptionValue> _dynamicFields;
    private int[] _dynamicProducts;
    private int[] _scoredProducts;
    private ObjectiveLimit[] _perUnitLimits;
    private ObjectiveLimit[] _totalLimits;
    private int[] _priceAttributes;
    private bool _hasPriceTables;
    private bool _hasConditionalPriceTables;
    private int[] _continuousAttributes;


    private AlternativeSpecificModifierHandler _alternativeSpecificModifier;
    private ValidationPreSimCheckHandler _validationPreSimCheck;
    private ValidationPostSimCheckHandler _validationPostSimCheck;

    private TargetedValidationPreSimCheckHandler _targetedValidationPreSimCheck;
    private TargetedValidationPostSimCheckHandler _targetedValidationPostSimCheck;

    private ScoringHandler _toScore;
    private TargetedScoringHandler _targetedToScore;

    /// <summary>
    /// Any exception other than cancellation becomes a failed result that carries only its message,
    /// so callers get SimulationResult.Fail rather than an exception for bad input. Cancellation is
    /// rethrown.
    /// </summary>
    public async Task<SimulationResult> RunAsync(IConjointScenario scenario, IConjointUtilityProvider utilityProvider, double exponent, IConjointExerciseSimulationInfo exercise, ISegmentationProvider segmentationProvider, IRespondentWeightingProvider weightingProvider, CultureInfo locale, ISimulatorConfiguration simulatorConfiguration, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
    {
        try
        {
            _scenario = scenario;
            _utilityProvider = utilityProvider;
            _exponent = exponent;
            _exercise = exercise;
            // A null segmentation or weighting provider is replaced by a default, so the analyses
            // can use these fields without null checks.
            _segmentationProvider = segmentationProvider ?? new DefaultSegmentProvider();
            _weightingProvider = weightingProvider ?? new DefaultRespondentWeightingProvider();
            _locale = locale;
            _simulatorConfiguration = simulatorConfiguration;
            _progress = progress;
            _cancellationToken = cancellationToken;

            // The exercise's attribute info is merged with the utility provider's model. The
            // result drives both the utility-count check below and the design constraints.
            _attributeModel = _exercise.AttributeInfo.MergeModels(_utilityProvider.Model);
            _simulator = new Simulator(_exercise, _utilityProvider, _simulatorConfiguration);
            _nettedShareInfo = NettedShareInfoConverter.CreateInfo(_scenario);

            _designConstraintsManager = new DesignConstraintsManager(_exercise, _attributeModel);

            // Cleared on every run, so an exercise whose PricingInfo is not an IPricingEvaluator
            // does not keep an evaluator left over from an earlier run.
            _pricingEvaluator = null;
            if (exercise.PricingInfo is IPricingEvaluator pricingEvaluator)
            {
                _pricingEvaluator = pricingEvaluator;
                // The evaluator is reset against the current exercise before results are priced
                // with it.
                _pricingEvaluator.Reset(_exercise);
            }

            // The utilities must match the effects-coded parameter count of the merged model,
            // including the none parameter when the exercise has one. A mismatch throws, and the
            // catch below turns it into a failed result.
            int expectedUtilityCount = _attributeModel.GetCodedParameterCount(VariableCodingMethod.Effects, true, _exercise.NoneParameter);
            if(_utilityProvider.UtilityCount != expectedUtilityCount)
            {
                throw new Exception("The utility count does not match the attribute table.");
            }

            // With no options there is nothing to simulate, so the run is rejected early.
            if (!_scenario.Options.Any())
            {
                throw new Exception("The scenario has no defined options or products.");
            }

            // Each option becomes an array of ScenarioOptionValue, one per attribute. Every later
            // branch works on this jagged array rather than on the scenario's options.
            ScenarioOptionValue[][] scenarioOptionValues = _scenario.Options.Select(s => s.ToOptionValues(_exercise, _locale, false).ToArray()).ToArray();

            // A single range value anywhere makes the whole run a range analysis. Ranges and SOLVE
            // are checked first because no branch handles both.
            if (scenarioOptionValues.Any(o => o.Any(v => v.IsRange)))  //Sensitivity analysis
            {
                if (scenarioOptionValues.Any(o => o.Any(v => v.ExpressionType == "SOLVE")))
                {
                    throw new Exception("A scenario cannot have both ranges and solver functions.");
                }

                // The search algorithm in the scenario settings chooses the range analysis: full
                // factorial goes to sensitivity, willingness-to-pay to WTP, and every other
                // algorithm to the general search.
                if (_scenario.Settings.SearchSettings.SearchAlgorithm == SearchAlgorithm.FullFactorialSearch)
                {
                    return await SensitivityAnalysisAsync(scenarioOptionValues, _progress, _cancellationToken).ConfigureAwait(false);
                }
                else if(_scenario.Settings.SearchSettings.SearchAlgorithm == SearchAlgorithm.WillingnessToPaySearch)
                {
                    return await WtpAnalysisAsync(scenarioOptionValues).ConfigureAwait(false);
                }
                else
                {
                    return await SearchAnalysisAsync(scenarioOptionValues).ConfigureAwait(false);
                }


            }
            else if (scenarioOptionValues.Any(o => o.Any(v => v.ExpressionType == "SOLVE")))  //Solver
            {
                // SOLVE values are counted across all options. Two of them, whether in one option
                // or in two, are rejected because the solver varies only one attribute of one
                // product.
                if (scenarioOptionValues.Sum(o => o.Count(v => v.ExpressionType == "SOLVE")) > 1)
                {
                    throw new Exception("A scenario can have only a single solver function.");
                }

                return await SolverAnalysisAsync(scenarioOptionValues, _progress, _cancellationToken).ConfigureAwait(false);
            }
            else  //Standard simulation
            {
                return await SimulationAnalysisAsync(scenarioOptionValues, _progress, _cancellationToken).ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            return SimulationResult.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Runs one fixed scenario. It flattens the option values to numbers, checks them against the
    /// design's alternative-specific rules and prohibitions, simulates with the method built from
    /// the scenario settings, and copies the output into a new result. The solver calls it with
    /// null progress, so the repeated trial runs report nothing.
    /// </summary>
    private async Task<SimulationResult> SimulationAnalysisAsync(ScenarioOptionValue[][] scenarioOptionValues, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
    {
        var simmethod = SimulationMethodFactory.Create(_scenario.Settings.SimulationMethod, _exercise, _attributeModel, _scenario.IncludeNoneOption, _scenario.Settings);

        SimulationResult result = SimulationResult.Create("Simulation");
        await result.InitializeScenarioPropertiesAsync(_utilityProvider, _exercise, _scenario, _nettedShareInfo, _locale).ConfigureAwait(false);

        double[][] simulationValues = new double[scenarioOptionValues.Length][];
        for (int i = 0; i < scenarioOptionValues.Length; i++)
        {
            // Reads the number inside each value. Only the solver and the plain-simulation branch
            // reach this point, so range values never arrive here.
            simulationValues[i] = scenarioOptionValues[i].Select(v => v.Value.Value).ToArray();
        }

        List<string> warnings = new List<string>();

        // The alternative-specific check has three outcomes. A prohibition fails the run only when
        // the exercise's ShowErrorForProhibitions setting is true (false by default); otherwise it
        // adds a warning. A Warning status adds its own message if it has one.
        var constraintViolationResult = _designConstraintsManager.ViolatesAltSpecRules(simulationValues);
        if (constraintViolationResult.Status == DesignConstraintViolationResultStatus.Prohibited)
        {
            bool errorIfProhibited = _exercise.AdditionalSettings.GetValueAsType<bool>("ShowErrorForProhibitions", false);
            if (errorIfProhibited)
            {
                return SimulationResult.Fail("The scenario cannot be simulated because it violates one or more alternative-specific rules from the questionnaire design.");
            }
            else
            {
                warnings.Add("Warning: This scenario violates one or more alternative-specific rules from the questionnaire design.");
            }
        }
        else if (constraintViolationResult.Status == DesignConstraintViolationResultStatus.Warning && !string.IsNullOrEmpty(constraintViolationResult.Message))
        {
            warnings.Add(constraintViolationResult.Message);
        }

        // The prohibited-combination check reuses the same variable. Only its Prohibited status is
        // acted on; any other status from this check adds nothing.
        constraintViolationResult = _designConstraintsManager.IsProhibited(simulationValues);
        if (constraintViolationResult.Status == DesignConstraintViolationResultStatus.Prohibited)
        {
            bool errorIfProhibited = _exercise.AdditionalSettings.GetValueAsType<bool>("ShowErrorForProhibitions", false);
            if (errorIfProhibited)
            {
                return SimulationResult.Fail("The scenario cannot be simulated because it contains one or more prohibited combinations from the questionnaire design.");
            }
            else
            {
                warnings.Add("Warning: This scenario contains one or more prohibited combinations from the questionnaire design.");
            }
        }

        SimulatorOutput simulatorOutput;
        // Individual-level utilities are simulated per respondent, with segmentation, weighting,
        // optional saving of individual results, progress and cancellation. Aggregate-level
        // utilities use the shorter overload, which takes none of these.
        switch (_utilityProvider.UtilityType)
        {
            case UtilityType.IndividualLevel:
                simulatorOutput = await _simulator.SimulateAsync(simulationValues, _scenario.IncludeNoneOption, _exponent, simmethod, _segmentationProvider, _weightingProvider, _scenario.Settings.SaveIndividualResults, _nettedShareInfo, progress, cancellationToken).ConfigureAwait(false);
                break;
            case UtilityType.AggregateLevel:
                simulatorOutput = await _simulator.SimulateAsync(simulationValues, _scenario.IncludeNoneOption, _exponent, simmethod, _nettedShareInfo).ConfigureAwait(false);
                break;
            default:
                throw new Exception("No simulator exists for this type of utilities.");
        }

        // Simulator statuses become exceptions: a cancelled run raises OperationCanceledException
        // so it propagates out of RunAsync, and a failed run raises an exception whose message
        // becomes the failed result.
        if (simulatorOutput.ResultStatus == OperationResultStatus.Cancelled)
        {
            throw new OperationCanceledException();
        }
        else if (simulatorOutput.ResultStatus == OperationResultStatus.Failed)
        {
            throw new Exception(simulatorOutput.ErrorMessage);
        }

        // Results are set first and the warnings from the design checks are attached afterwards,
        // so a scenario that breaks rules still gets full results plus warnings.
        result.SetSimulationResults(simulatorOutput, _exercise, _locale, _pricingEvaluator);
        result.AddWarnings(warnings);

        // The result is finished before it is returned.
        result.Finish();
        return result;
    }

    /// <summary>
    /// Finds the value of one attribute that gives one product a target share. It simulates the
    /// lowest and highest level values, extends the bracket step by step when the target lies
    /// outside it, and then bisects. Each trial is a full SimulationAnalysisAsync run on a copy of
    /// the option values with the solved attribute replaced by a number. An exact hit returns that
    /// trial's result with the solver value recorded.
    /// </summary>
    private async Task<SimulationResult> SolverAnalysisAsync(ScenarioOptionValue[][] scenarioOptionValues, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
    {
        //Get valueToMatch and SolverAttribute
        int solverProductIndex = scenarioOptionValues.IndexOf(o => o.Any(v => v.ExpressionType == "SOLVE"));
        if (solverProductIndex == -1)
        {
            throw new Exception("There is no solver function.  Somebody really screwed up.");
        }

        int solverAttributeIndex = scenarioOptionValues[solverProductIndex].IndexOf(v => v.ExpressionType == "SOLVE");
        ScenarioOptionValue solverAttributeOptionValue = scenarioOptionValues[solverProductIndex][solverAttributeIndex];
        // The number entered in the SOLVE cell is the target share.
        double targetShare = solverAttributeOptionValue.Value.Value;
        // Shares are entered as percentages but simulated as fractions, so 35 becomes 0.35.
        targetShare /= 100;
        string solverProductLabel = _scenario.Options[solverProductIndex].Label;
        // Builds the level values available for the solved attribute from the product's current
        // values. Their minimum and maximum give the first bracket, and their spacing gives the
        // extrapolation step.
        double[] solverProductLevelValues = scenarioOptionValues[solverProductIndex].Select(v => v.Value.Value).ToArray();
        double[] solverAttributeLevelValues = solverProductLevelValues.GetLevelValues(solverAttributeIndex, _exercise).AsArray();

        try
        {
            //Consider all possible code values
            double left = solverAttributeLevelValues.Min();
            // Each trial starts from a fresh copy of the original option values, with the SOLVE
            // cell replaced by a plain value so the simulation can read it.
            var leftOptionValues = scenarioOptionValues.Copy();
            leftOptionValues[solverProductIndex][solverAttributeIndex] = ScenarioOptionValue.Create(left);
            // Progress is null so the inner runs don't report progress; the cancellation token is
            // still passed through.
            var leftResult = await SimulationAnalysisAsync(leftOptionValues, null, cancellationToken).ConfigureAwait(false);

            double leftShare = 0;
            // The share is read from the Total row under the solver product's label. A trial
            // within the default AlmostEquals tolerance of the target ends the search at once.
            if (leftResult.Success)
            {
                // The share read here is the solver product's share in the "Total" row of
                // the results.
                leftShare = leftResult.Results["Total", solverProductLabel][ObjectiveFunction.Share].Value;
                if (leftShare.AlmostEquals(targetShare))
                {
                    leftResult.SetSolverResults(solverProductIndex, solverAttributeIndex, left);
                    return leftResult;
                }
            }
            else
            {
                // A failed trial, for example one rejected for a prohibition when errors are
                // enabled, ends the search. The catch below turns the exception into a failed
                // result.
                throw new Exception("A value in the search resulted in a simulation error: " + leftResult.ErrorMessage);
            }

            double right = solverAttributeLevelValues.Max();
            var rightOptionValues = scenarioOptionValues.Copy();
            rightOptionValues[solverProductIndex][solverAttributeIndex] = ScenarioOptionValue.Create(right);
            var rightResult = await SimulationAnalysisAsync(rightOptionValues, null, cancellationToken).ConfigureAwait(false);

            double rightShare = 0;
            if (rightResult.Success)
            {
                rightShare = rightResult.Results["Total", solverProductLabel][ObjectiveFunction.Share].Value;
                if (rightShare.AlmostEquals(targetShare))
                {
                    rightResult.SetSolverResults(solverProductIndex, solverAttributeIndex, right);
                    return rightResult;
                }
            }
            else
            {
                throw new Exception("A value in the search resulted in a simulation error: " + rightResult.ErrorMessage);
            }

            //Linear Interpolation
            if (!targetShare.IsBetween(leftShare, rightShare))  //The target lies outside the current bounds, so extrapolate
            {
                if (!_scenario.Settings.SimulationMethod.AllowsExtrapolation())
                {
                    throw new Exception("While computing the target value, an extrapolated value was encountered. " + _scenario.Settings.SimulationMethod.ToDescription() + " cannot simulate extrapolated values.");
                }

                // Equal shares would make the interpolation below divide by zero and would give no
                // direction, so the search stops here.
                if (leftShare == rightShare)
                {
                    throw new Exception("The target cannot be found in the search space.");
                }

                {
                    //compute exact value based on the left and right results
                    double exactSolution = left + ((targetShare - leftShare) / (rightShare - leftShare)) * (right - left);

                    //extrapolate beyond the bounds
                    if (Math.Abs(right - exactSolution) < Math.Abs(left - exactSolution))  //If the solution is closer to the right than to the left, then we are extrapolating to the right
                    {
                        // The step is the spacing of the last two level values; with levels 10,
                        // 15, 20 it is 5. Fewer than two level values makes the index invalid, and
                        // the resulting exception becomes a failed result.
                        int last = solverAttributeLevelValues.Length;
                        double increment = solverAttributeLevelValues[last - 1] - solverAttributeLevelValues[last - 2];
                        // The window slides: the old right end becomes the new left end, and the
                        // new right end is one step further.
                        left = right;
                        leftShare = rightShare;
                        right = left + increment;

                        //Get the Share@Pt2 value
                        rightOptionValues = scenarioOptionValues.Copy();
                        rightOptionValues[solverProductIndex][solverAttributeIndex] = ScenarioOptionValue.Create(right);
                        rightResult = await SimulationAnalysisAsync(rightOptionValues, null, cancellationToken).ConfigureAwait(false);
                        if (rightResult.Success)
                        {
                            rightShare = rightResult.Results["Total", solverProductLabel][ObjectiveFunction.Share].Value;
                            if (rightShare.AlmostEquals(targetShare))
                            {
                                rightResult.SetSolverResults(solverProductIndex, solverAttributeIndex, right);
                                return rightResult;
                            }
                        }
                        else
                        {
                            throw new Exception("A value in the search resulted in a simulation error: " + rightResult.ErrorMessage);
                        }

                        //Keep increasing right until pt1 and pt2 are between pt3
                        int attemptCount = 0;
                        // The window keeps sliding right, up to 100 steps. Example: with step 5 it
                        // tries 25, 30, 35 and so on. It stops once the target lies between the
                        // two end shares, and it gives up if a step moves the right share farther
                        // from the target than the left share.
                        while (!(targetShare.IsBetween(leftShare, rightShare)))
                        {
                            if (++attemptCount > 100)
                            {
                                throw new Exception("The target cannot be found in the search space.");
                            }

                            left = right;
                            leftShare = rightShare;

                            right = left + increment;

                            //Get the Share@Pt3 value
                            rightOptionValues = scenarioOptionValues.Copy();
                            rightOptionValues[solverProductIndex][solverAttributeIndex] = (ScenarioOptionValue.Create(right));
                            rightResult = await SimulationAnalysisAsync(rightOptionValues, null, cancellationToken).ConfigureAwait(false);
                            if (rightResult.Success)
                            {
                                rightShare = rightResult.Results["Total", solverProductLabel][ObjectiveFunction.Share].Value;
                                if (rightShare.AlmostEquals(targetShare))
                                {
                                    rightResult.SetSolverResults(solverProductIndex, solverAttributeIndex, right);
                                    return rightResult;
                                }
                            }
                            else
                            {
                                throw new Exception("A value in the search resulted in a simulation error: " + rightResult.ErrorMessage);
                            }

                            if (targetShare.IsBetween(leftShare, rightShare))  //If they are between right and left, then we found it and we're done
                            {
                                break;
                            }
                            //If they are not between right and left, check to see if right moved them closer to or farther away from them.  If they are farther away, throw an error because it's not working.
                            if (Math.Abs(targetShare - rightShare) > Math.Abs(targetShare - leftShare))
                            {
                                throw new Exception("The target cannot be found in the search space.");
                            }
                        }

                        // The bracket now lies beyond the level range; bisection continues inside
                        // it.
                        Trace.WriteLine($"The result is extrapolated, but between points {left} [{leftShare:F2}] and {right} [{rightShare:F2}]");
                    }
                    else  //We are extrapolation to the left
                    {
                        // This mirrors the right-hand case. The step is the spacing of the first
                        // two level values, and the window slides downward from the lowest level.
                        double increment = solverAttributeLevelValues[1] - solverAttributeLevelValues[0];
                        right = left;
                        rightShare = leftShare;
                        left = right - increment;

                        //Get the Share@Pt2 value
                        leftOptionValues = scenarioOptionValues.Copy();
                        leftOptionValues[solverProductIndex][solverAttributeIndex] = ScenarioOptionValue.Create(left);
                        leftResult = await SimulationAnalysisAsync(leftOptionValues, null, cancellationToken).ConfigureAwait(false);

                        if (leftResult.Success)
                        {
                            leftShare = leftResult.Results["Total", solverProductLabel][ObjectiveFunction.Share].Value;
                            if (leftShare.AlmostEquals(targetShare))
                            {
                                leftResult.SetSolverResults(solverProductIndex, solverAttributeIndex, left);
                                return leftResult;
                            }
                        }
                        else
                        {
                            throw new Exception("A value in the search resulted in a simulation error: " + leftResult.ErrorMessage);
                        }

                        //Keep decreasing left until pt2 and pt3 are bewteen pt1
                        int attemptCount = 0;
                        // The window keeps sliding left, up to 100 steps, under the same stop and
                        // give-up rules as on the right side, with the roles of the two ends
                        // swapped.
                        while (!(targetShare.IsBetween(leftShare, rightShare)))
                        {
                            if (++attemptCount > 100)
                            {
                                throw new Exception("The target cannot be found in the search space.");
                            }

                            right = left;
                            rightShare = leftShare;

                            left = right - increment;

                            //Get the Share@Pt1 value
                            leftOptionValues = scenarioOptionValues.Copy();
                            leftOptionValues[solverProductIndex][solverAttributeIndex] = ScenarioOptionValue.Create(left);
                            leftResult = await SimulationAnalysisAsync(leftOptionValues, null, cancellationToken).ConfigureAwait(false);
                            if (leftResult.Success)
                            {
                                leftShare = leftResult.Results["Total", solverProductLabel][ObjectiveFunction.Share].Value;
                                if (leftShare.AlmostEquals(targetShare))
                                {
                                    leftResult.SetSolverResults(solverProductIndex, solverAttributeIndex, left);
                                    return leftResult;
                                }
                            }
                            else
                            {
                                throw new Exception("A value in the search resulted in a simulation error: " + leftResult.ErrorMessage);
                            }

                            if (targetShare.IsBetween(leftShare, rightShare))  //If they are between right and left, then we found it and we're done
                            {
                                break;
                            }
                            //If they are not between right and left, check to see if left moved them closer to or farther away from them.  If they are farther away, throw an error because it's not working.
                            if (Math.Abs(targetShare - leftShare) > Math.Abs(targetShare - rightShare))
                            {
                                throw new Exception("The target cannot be found in the search space.");
                            }

                        }
                        Trace.WriteLine($"The result is extrapolated, but between points {left} [{leftShare:F2}] and {right} [{rightShare:F2}]");
                    }
                }
            }

            //Otherwise, do normal binary search
            int attempts = 0;
            // Bisection is capped at 1000 iterations; progress is reported as a fraction of that
            // cap.
            while (attempts < 1000)
            {
                // Example: a bracket of 10 to 20 tries 15, then 12.5 or 17.5, depending on which
                // half holds the target.
                double middle = (left + right) / 2;

                //Get the Share@Pt2 value
                var middleOptionValues = scenarioOptionValues.Copy();
                middleOptionValues[solverProductIndex][solverAttributeIndex] = ScenarioOptionValue.Create(middle);
                var middleResult = await SimulationAnalysisAsync(middleOptionValues, null, cancellationToken).ConfigureAwait(false);

                double middleShare = 0;
                if (middleResult.Success)
                {
                    middleShare = middleResult.Results["Total", solverProductLabel][ObjectiveFunction.Share].Value;
                    // The search also stops when the midpoint equals an end. At that point the
                    // bracket can no longer be split in floating point, so the nearest value is
                    // returned instead of looping on.
                    if (middleShare.AlmostEquals(targetShare, 1E-5) || middle == left || middle == right)
                    {
                        middleResult.SetSolverResults(solverProductIndex, solverAttributeIndex, middle);
                        return middleResult;
                    }
                }
                else
                {
                    throw new Exception("A value in the search resulted in a simulation error: " + middleResult.ErrorMessage);
                }

                Trace.WriteLine($"left {left}, mid {middle}, right {right}");
                Trace.WriteLine($"leftshare {leftShare}, midshare {middleShare}, rightshare {rightShare}");

                // The bracket is narrowed to whichever half still holds the target. If neither
                // half holds it, the bounds stay the same, and each later iteration repeats the
                // same midpoint until the cap is reached.
                if (targetShare.IsBetween(leftShare, middleShare))       //The target is between left and middle
                {
                    right = middle;
                    rightShare = middleShare;
                    rightResult = middleResult;
                    Trace.WriteLine("It's between left and mid");
                }
                else if (targetShare.IsBetween(middleShare, rightShare))  //The target is between middle and right
                {
                    left = middle;
                    leftShare = middleShare;
                    leftResult = middleResult;
                    Trace.WriteLine("It's between mid and right");
                }

                progress?.Report(new ProgressUpdate((attempts + 1) / 1000.0, $"Iteration {attempts + 1}/{1000}"));
                // Cancellation is checked after each iteration. Cancellation raised inside a trial
                // simulation also propagates through the catch below.
                cancellationToken.ThrowIfCancellationRequested();

                attempts += 1;
            }
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Errors from trials or from the extrapolation limits become a failed result with the
            // exception's message.
            return SimulationResult.Fail(ex.Message);
        }

        // Reached only after 1000 bisection iterations end without meeting the target.
        return SimulationResult.Fail("Could not find a value that produces the desired share.  It may not be within the range of the level values, or there may be prohibitions that prevent finding it.");
    }
}
