using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities.Conjoint;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Extensions.Core;
using BRASATEC.Extensions.ParallelAsync;
using BRASATEC.Shared.OperationResult;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public partial class ScenarioAnalysis
    {
        /// <summary>
        /// Runs every competitive set for one bootstrap sample and one segment, and adds one WTP
        /// result per test attribute and non-reference level to resultsCache. It returns without
        /// work when the segment has no members, so empty segments add nothing and do not advance
        /// progress.
        /// </summary>
        private async Task BootstrapSamplesTask(int sample, string segmentLabel)
        {
            Trace.WriteLine($"Beginning sample {sample + 1}, segment {segmentLabel}...");
            _cancellationToken.ThrowIfCancellationRequested();
            // Segments without members are skipped here. The progress total below counts only
            // segments with members, so the two checks must stay in step.
            if (segmentMembership.ContainsAnyMembers(segmentLabel))
            {
                IBootstrapSampleProvider bootstrapSampleProvider;
                // With bootstrapping off, the passthrough provider uses respondents as they are.
                // Progress is reported only in that mode.
                if (wtpSettings.UseBootstrapSamples)
                {
                    bootstrapSampleProvider = new BootstrapSampleProvider(_utilityProvider);
                }
                else
                {
                    bootstrapSampleProvider = new PassthroughSampleProvider(_utilityProvider);
                }
                // The sample seed is the global seed plus the per-sample offset. Every segment in
                // the same sample therefore draws with the same seed, but over its own members.
                bootstrapSampleProvider.GenerateSample(wtpSettings.RandomSeed + bootstrapSampleRandomSeeds[sample],
                    segmentMembership.GetSegmentMembers(segmentLabel));
                var simulator = new Simulator(_exercise,
                    bootstrapSampleProvider,
                    _simulatorConfiguration);

                // A new simulator and simulation method are built per task, so parallel tasks
                // share nothing here except the locked and interlocked fields.
                var simulationMethod = SimulationMethodFactory.Create(_scenario.Settings.SimulationMethod,
                    _exercise, _attributeModel, _scenario.IncludeNoneOption, _scenario.Settings);

                for (int competitiveSet = 0; competitiveSet < competitiveSets; competitiveSet++)
                {
                    // The random seed is based only on the sample number and the number
                    // of the competitive set, not any other key, to ensure that the competitive
                    // sets don't differ within a sample based simply on the segment
                    var random = new Random(wtpSettings.RandomSeed + bootstrapSampleRandomSeeds[sample] + competitiveSetRandomSeeds[competitiveSet]);

                    Trace.WriteLine($"Beginning sample {sample + 1}, segment {segmentLabel}, set {competitiveSet + 1}...");

                    _cancellationToken.ThrowIfCancellationRequested();

                    // Counts draws across all parallel tasks. If a later check throws or the loop
                    // breaks, the draw is still counted.
                    Interlocked.Increment(ref actualSamplingDraws);

                    // The competitive sets are all the same except at each WTP option attribute
                    (var competitiveSetMatrix, var randomComponentExists) = GenerateWtpCompetitiveSet(scenarioOptionValues, wtpTestAttributes, leastPreferredLevelInfo, random);

                    // Do a simulation using the current bootstrap sample and competitive set for each WTP test attribute
                    foreach (var attribute in wtpTestAttributes)
                    {
                        // Find the base WTP reference value for each test attribute
                        Trace.WriteLine($"Testing attribute {attribute + 1}");
                        _cancellationToken.ThrowIfCancellationRequested();
                        // Each test attribute works on its own copy, so changes for one attribute
                        // never leak into the shared matrix or into the next attribute.
                        var referenceCompetitiveSet = competitiveSetMatrix.Copy();
                        referenceCompetitiveSet[0][attribute] = referenceLevels[attribute];

                        // Alternative-specific rules are applied after the WTP level is set,
                        // because the rules may rewrite price columns based on that level. The
                        // prohibition check and the price-attribute lookup below need the
                        // rewritten set.
                        _alternativeSpecificModifier.Invoke(ref referenceCompetitiveSet);
                        // Prohibited sets are either skipped or simulated anyway. When they are
                        // simulated, the flag records that results include prohibited
                        // combinations.
                        if (_designConstraintsManager.AnyProhibited(referenceCompetitiveSet).Any())
                        {
                            if (_designConstraintsManager.ExcludeProhibitionsFromSearch)
                            {
                                // Skip this current attribute since the ref CS of the WTP option with its ref level and all the other attributes is prohibited 
                                continue;
                            }
                            else
                            {
                                includesProhibitedCombinations = true;
                            }
                        }

                        Trace.WriteLine($"The reference competitive set (wtp product is first row):");
                        foreach (var competitiveSetOption in referenceCompetitiveSet)
                        {
                            Trace.WriteLine(string.Join(",", competitiveSetOption));
                        }

                        // Only if we have a single target price attribute because another attribute uses a price value. Eg: The product is based on some other product
                        // So this is different from the following section which handles the case when a particular level is used by multiple price attributes and there is no other attribute
                        // which uses a price attribute value
                        var targetPriceAttribute = -1;
                        // A price attribute whose value is double.Epsilon counts as inactive for
                        // the WTP product. So the product must have at least one price attribute
                        // with any other value, or the search cannot run.
                        var priceAttributesWithWtpRefLevels = _priceAttributes.Count(x => referenceCompetitiveSet[0][x] != double.Epsilon);
                        if (priceAttributesWithWtpRefLevels == 0)
                        {
                            throw new Exception("The WTP product with its reference level does not have any active price attributes.");
                        }
                        else if (priceAttributesWithWtpRefLevels == 1)
                        {
                            targetPriceAttribute = _priceAttributes.First(x => referenceCompetitiveSet[0][x] != double.Epsilon);
                        }
                        else
                        {
                            // If we have multiple target price attributes because the price level of the target price attribute is used by another price attribute
                            // We need to avoid that by checking whether the ref level used by multiple price attributes is the target price attribute. And if not, then we cannot do wtp because
                            // we cannot really know with certainty which target attribute to use and even if we tried, we might have to vary both target attributes simultaneously which is not ideal trying
                            // to find the equalized price level
                            // I'm assuming it's ok for the ref CS to have two non-zero price attributes at this point. It's just that one of them is shared and used by the wtp product
                            // and the target CS may have another non-zero price level at the other price attribute
                            // Basically, find the single attribute whose ref CS level is shared by another attribute. All other attributes are either 0 or another value
                            // and are used by the target CS. Check that the shared attribute is not another non-zero price attribute i.e. an alternative price attribute when the ref product level
                            // is the same. If it is, then we're going to prohibit that because the methodology does not support this
                            var containsTargetPriceAttribute = false;
                            // When the reference row is priced in several columns, only a
                            // configured alternative-specific target whose price level matches the
                            // reference row can settle the choice. The first match wins and ends
                            // the loop. If none is configured or none matches, the exception below
                            // is thrown.
                            if (wtpSettings.WtpAltSpecTargetPrices != null)
                            {
                                for (var i = 0; i < wtpSettings.WtpAltSpecTargetPrices.Length && !containsTargetPriceAttribute; i++)
                                {
                                    var altSpecTargetPrice = wtpSettings.WtpAltSpecTargetPrices![i];
                                    var targetPriceLevel = _attributeModel[altSpecTargetPrice.Attribute][altSpecTargetPrice.Level].Value;
                                    if (referenceCompetitiveSet[0][altSpecTargetPrice.Attribute] == targetPriceLevel)
                                    {
                                        containsTargetPriceAttribute = true;
                                        targetPriceAttribute = altSpecTargetPrice.TargetPriceAttribute;
                                    }
                                    // else this one is not being used. There can be multiple alt spec targets, but only one actually used per ref wtp product combo
                                }
                            }

                            if (!containsTargetPriceAttribute)
                            {
                                throw new Exception("The WTP product with its reference level matches multiple potential price attributes. Please check the scenario and any alternative-specific rules.");
                            }
                        }

                        Trace.WriteLine($"The reference target price attribute is {targetPriceAttribute + 1}");

                        // Do a simulation with the reference competitive set to get a reference share and reference price value
                        var referencePriceValue = referenceCompetitiveSet[0][targetPriceAttribute];
                        // Candidate prices come from the scenario option's list of values, sorted
                        // ascending. A single-valued option becomes a one-element array instead.
                        // Only values below the reference price are used later, in the fallback.
                        var options = scenarioOptionValues[0][targetPriceAttribute].Values?.OrderBy(x => x).ToArray() ?? new[] { scenarioOptionValues[0][targetPriceAttribute].Value!.Value };
                        Trace.WriteLine($"The reference price value is {referencePriceValue}");
                        // This simulation gives the share that each enhanced set must match by
                        // moving its price.
                        var simulationRefResult = await simulator.SimulateAsync(referenceCompetitiveSet,
                            _scenario.IncludeNoneOption,
                            _exponent,
                            simulationMethod,
                            _segmentationProvider,
                            _weightingProvider,
                            false,
                            netshareinfo: _nettedShareInfo, progress: null,
                            cancellationToken: _cancellationToken).ConfigureAwait(false);
                        if (simulationRefResult.ResultStatus == OperationResultStatus.Failed)
                        {
                            throw new Exception(simulationRefResult.ErrorMessage);
                        }
                        _cancellationToken.ThrowIfCancellationRequested();

                        // Only the WTP product's share in the current segment is used. It is
                        // always the first row.
                        var referenceShare = simulationRefResult.SharesBySegment![segmentLabel].Shares![0];
                        Trace.WriteLine($"The reference share is {referenceShare}");
                        // Tasks run concurrently, so the lock makes sure the first completed
                        // reference simulation sets summaryInfo exactly once.
                        lock (summaryInfoLock)
                        {
                            // SummaryInfo does not depend on price attribute or WTP option level so we can grab it from any simulation
                            if (summaryInfo == null)
                            {
                                summaryInfo = simulationRefResult.SummaryInfo;
                            }
                        }

                        // For each price value do a simulation to get an enhanced price value
                        // Start with the regular price values which can just be lower values than reference
                        foreach (var priceValue in scenarioOptionValues[0][attribute].Values.Except(new[] { referenceLevels[attribute] }))
                        {
                            Trace.WriteLine($"Testing enhanced value {priceValue}");
                            // Check for Excel script execution cancellation
                            _cancellationToken.ThrowIfCancellationRequested();
                            var enhancedCompetitiveSet = competitiveSetMatrix.Copy();
                            enhancedCompetitiveSet[0][attribute] = priceValue;
                            _alternativeSpecificModifier.Invoke(ref enhancedCompetitiveSet);

                            // Same deal here. We can't allow prohibTive products to be simulated. This should probably actually throw an exception, because we are now stepping out pretty far from the scenario
                            // generated experimental design. Though possibly the enhanced product is insanely popular so we are trying to subject it to another price value stepsize backwards. We'll see, but
                            // I don't think users will run into this (it's a big design anyway), so I will leave it as an undocumented somewhat arbitrary app-specific tweak
                            if (_designConstraintsManager.AnyProhibited(enhancedCompetitiveSet).Any())
                            {
                                if (_designConstraintsManager.ExcludeProhibitionsFromSearch)
                                {
                                    // Skip this enhanced value since the enhanced CS of the WTP option with this value and all the other attributes is prohibited 
                                    continue;
                                }
                                else
                                {
                                    includesProhibitedCombinations = true;
                                }
                            }

                            Trace.WriteLine($"The enhanced competitive set (wtp product is first row):");
                            foreach (var competitiveSetOption in enhancedCompetitiveSet)
                            {
                                Trace.WriteLine(string.Join(",", competitiveSetOption));
                            }

                            // This searches for the price at which the enhanced product's share
                            // comes back to referenceShare. Extrapolated means the match was found
                            // outside the searched price range.
                            var (enhancedReferencePriceValue, isEnhancedExtrapolated) = await FindWtpEqualizationPriceAsync(enhancedCompetitiveSet, referenceShare, segmentLabel, simulator, simulationMethod).ConfigureAwait(false);
                            Trace.WriteLine($"The enhanced price value is {enhancedReferencePriceValue}, isExtrapolated = {isEnhancedExtrapolated}");

                            // The sentinel value is only replaced in the branches that actually
                            // store a result.
                            var wtpValue = double.MinValue;

                            if (!isEnhancedExtrapolated)
                            {
                                // WTP is the extra price the enhanced product can carry at equal
                                // share. For example, if the enhanced set equalizes at 120 against
                                // a reference price of 100, the WTP is 20.
                                wtpValue = enhancedReferencePriceValue - referencePriceValue;
                                resultsCache.Add((sample, segmentLabel, attribute, referenceLevels[attribute], priceValue, wtpValue, isEnhancedExtrapolated));
                                Trace.WriteLine($"The wtp value is {wtpValue} based on an enhanced price value of {enhancedReferencePriceValue} and a reference price value of {referencePriceValue}");
                            }
                            else
                            {
                                // In some cases we may not be able to find wtp due to the fact that the enhanced price change doesn't flip the share equalizes over the whole range of the +/- step size max
                                // specified range. Consider using a CI like 95% and the standard error from the sample variances of a prior to determining the size of that range
                                // Note this wtp will not be associated with an inner equalizer price value because the equalizer is technically extrapolated. It's a "best guess" price value search
                                // that most likely didn't use spline interpolation (but could have), and the default is while reaching extremes of the search range, the last known weight/leverage
                                // of the target price attribute is used to change it further and further (constant rate)
                                // Try a series of reference prices lower to first limit which of our lower alt prices to use
                                // before extrapolating and deriving the share equalization price for the enhanced CS
                                var equalizerPriceValues = new List<double>();

                                // Depending on the nature of the attribute levels we want to use some set of the prior reference price levels to iteratively try for an enhanced CS that is
                                // not beyond the observed price range.
                                // The "result" of this loop is to establish which reference price value to use. When making a range of competitive sets with the price value at a target CS we explicitly
                                // have a way to indicate zeroes, and so we can always use 0 as the minimum if we want. But sometimes we have a conditional price design where some conditional attributes
                                // include specific breakpoint values (including 0) and others don't. These two sets probably don't overlap, and so going below a non-zero attribute price level that is not
                                // 0 won't help find an equalized enhanced CS. Although if it's significantly lower we will probably extrapolate and flag the result
                                if (!ConditionalPriceTableExtensions.IsConditionalPriceAttribute(_exercise, targetPriceAttribute))
                                {
                                    // For non-conditional price attributes, the lowest level of
                                    // the attribute is added as a floor. Conditional price
                                    // attributes may not contain that floor in the matching
                                    // breakpoints, so they skip it.
                                    equalizerPriceValues.Add(_attributeModel[targetPriceAttribute].GetLevelValues(false).Min());
                                }
                                // Only prices below the reference are tried. A lower base price
                                // leaves room above it for the enhanced product to reach equal
                                // share inside the observed range.
                                equalizerPriceValues.AddRange(options!.Where(x => x < referencePriceValue));
                                // The rest of the range will be checked by the extrapolation
                                if (equalizerPriceValues.Except(new[] { referencePriceValue }).Any())
                                {
                                    // Try a series of lower reference prices to resolve this
                                    var interpolEqualitiesIfFound = double.Epsilon;
                                    // double.Epsilon is a sentinel meaning no equalization was
                                    // obtained. The check after the loop relies on it.
                                    var interpolReferencePriceValue = double.Epsilon;
                                    var isInterpolExtrapolated = false;

                                    Trace.WriteLine($"Trying to find unextrapolated wtp by stepping backwards, using new price values {string.Join(",", equalizerPriceValues.Distinct().OrderByDescending(x => x))}");
                                    // Lower prices are tried from highest to lowest, so the first
                                    // non-extrapolated result is the one closest to the original
                                    // reference price.
                                    foreach (var equalizerPriceValue in equalizerPriceValues.Distinct().OrderByDescending(x => x))
                                    {
                                        Trace.WriteLine($"Trying new reference price value of {equalizerPriceValue}");
                                        // Check for Excel script execution cancellation
                                        _cancellationToken.ThrowIfCancellationRequested();

                                        // This is also the value subtracted from the result after
                                        // the loop. It must be set before any skip, because a
                                        // skipped price still changes it.
                                        interpolEqualitiesIfFound = equalizerPriceValue;

                                        var newCompetitiveSet = competitiveSetMatrix.Copy();
                                        // The reference row is rebuilt at the reference level with
                                        // the trial price. It is then simulated to get a new share
                                        // to match.
                                        newCompetitiveSet[0][attribute] = referenceLevels[attribute];
                                        newCompetitiveSet[0][targetPriceAttribute] = interpolEqualitiesIfFound;
                                        _alternativeSpecificModifier.Invoke(ref newCompetitiveSet);
                                        if (_designConstraintsManager.AnyProhibited(newCompetitiveSet).Any())
                                        {
                                            if (_designConstraintsManager.ExcludeProhibitionsFromSearch)
                                            {
                                                // Skipping keeps the previous search result with the
                                                // new trial price. The subtraction after the loop
                                                // then pairs values from different iterations.
                                                continue;
                                            }
                                            else
                                            {
                                                includesProhibitedCombinations = true;
                                            }
                                        }

                                        Trace.WriteLine($"The new reference competitive set (wtp product is first row):");
                                        foreach (var competitiveSetOption in newCompetitiveSet)
                                        {
                                            Trace.WriteLine(string.Join(",", competitiveSetOption));
                                        }

                                        var simulationRefResult2 = await simulator.SimulateAsync(newCompetitiveSet,
                                            _scenario.IncludeNoneOption,
                                            _exponent,
                                            simulationMethod,
                                            _segmentationProvider,
                                            _weightingProvider,
                                            false,
                                            netshareinfo: _nettedShareInfo, progress: null,
                                            cancellationToken: _cancellationToken).ConfigureAwait(false);
                                        if (simulationRefResult2.ResultStatus == OperationResultStatus.Failed)
                                        {
                                            throw new Exception(simulationRefResult2.ErrorMessage);
                                        }

                                        _cancellationToken.ThrowIfCancellationRequested();

                                        var referenceShare2 = simulationRefResult2.SharesBySegment![segmentLabel].Shares![0];

                                        // Since we're stepping back from enhanced product values, we need to use an enhanced competitive set that's mathematically adjacent
                                        // to the current reference one we're testing
                                        var enhancedCompetitiveSet2 = competitiveSetMatrix.Copy();
                                        enhancedCompetitiveSet2[0][attribute] = priceValue;
                                        enhancedCompetitiveSet2[0][targetPriceAttribute] = interpolEqualitiesIfFound;
                                        _alternativeSpecificModifier.Invoke(ref enhancedCompetitiveSet2);

                                        if (_designConstraintsManager.AnyProhibited(enhancedCompetitiveSet2).Any())
                                        {
                                            if (_designConstraintsManager.ExcludeProhibitionsFromSearch)
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                includesProhibitedCombinations = true;
                                            }
                                        }

                                        Trace.WriteLine($"The new enhanced competitive set (wtp product is first row):");
                                        foreach (var competitiveSetOption in enhancedCompetitiveSet2)
                                        {
                                            Trace.WriteLine(string.Join(",", competitiveSetOption));
                                        }               

                                        (interpolReferencePriceValue, isInterpolExtrapolated) = await FindWtpEqualizationPriceAsync(enhancedCompetitiveSet2, referenceShare2, segmentLabel, simulator, simulationMethod).ConfigureAwait(false);

                                        if (!isInterpolExtrapolated)
                                        {
                                            Trace.WriteLine($"The new enhanced price value is not extrapolated!");
                                            // The search stops at the first non-extrapolated
                                            // equalization. If none is found, the last tried
                                            // price's result, still flagged as extrapolated, is
                                            // stored below.
                                            break;
                                        }
                                    }

                                    // This stores a result only if at least one enhanced search
                                    // ran. If every trial price was skipped as prohibited, nothing
                                    // is stored for this level.
                                    if (interpolReferencePriceValue != double.Epsilon)
                                    {
                                        // If we found any results
                                        var interpolWtp = (interpolReferencePriceValue - interpolEqualitiesIfFound);
                                        // The WTP is the difference against the trial price
                                        // actually used, not the original reference price, so it
                                        // stays a price difference at equal share.
                                        resultsCache.Add((sample, segmentLabel, attribute, referenceLevels[attribute], priceValue, interpolWtp, isInterpolExtrapolated));
                                        Trace.WriteLine($"The wtp value is {interpolWtp} based on an enhanced price value of {interpolReferencePriceValue} and a reference price value of {interpolEqualitiesIfFound}; isExtrapolated = {isInterpolExtrapolated}");
                                    }
                                }
                                else
                                {
                                    // When no lower price exists to fall back on, the extrapolated
                                    // result is stored as it is, and the flag marks it as
                                    // extrapolated.
                                    wtpValue = enhancedReferencePriceValue - referencePriceValue;
                                    resultsCache.Add((sample, segmentLabel, attribute, referenceLevels[attribute], priceValue, wtpValue, isEnhancedExtrapolated));
                                    Trace.WriteLine($"The wtp value is {wtpValue} based on an enhanced price value of {enhancedReferencePriceValue} and a reference price value of {referencePriceValue}");
                                }
                            }
                        }
                        // Nothing to do for non-zero price values that were a higher price than a regular option
                        // In case this is being used to grab WTP for a non-price attribute, we also may need to collect additional searches at an upper zero price level because
                        // there may have been an option in the scenario that was not available in the design-based experimental data (like todays cars are priced +20 and our new product is -200)
                        // but I realize now that I've covered that with the scenario-level attribute parameters for highest and lowest price
                    }

                    // Note that in the cases above when we prevented testing a prohibited competitive set, the fact that we skip the attribute prevents IF the random competitive set is deterministic i.e.
                    // the competitive set generated is only going to be prohibitive because of a non-random component. In random ones, the competitive set may differ and result in different prices.
                    // It's unclear if we could possibly attempt to use a competitive set whose reference or target set will be non-prohibited seeing as the random components haven't been treated yet
                    // and results would also be weighted towards the random components (in some way)
                    if (!randomComponentExists)
                    {
                        // If we don't have random components, then the above pair of competitive
                        // sets will always be the same regardless of the selected random number
                        // generator seed. Therefore we only need to perform the above once
                        // for such scenarios
                        Trace.WriteLine($"There are no random components, so we're breaking out of the set loop");
                        // Without random components every set in the loop would be identical, so
                        // only one is simulated. In that case progress is never reported for this
                        // task, because reporting comes after this break.
                        break;
                    }

                    if (!wtpSettings.UseBootstrapSamples && _progress != null)
                    {
                        // With several segments, completed counts sets across all segments. The
                        // displayed set number divides by the number of non-empty segments and is
                        // at least 1. For example, 7 completed over 3 segments shows set 2.
                        if (segmentLabels.Count > 1)
                        {
                            Interlocked.Increment(ref completed);
                            var trimmedSegment = SegmentationProviderConstants.ConvertToDisplayLabel(segmentLabel);

                            var maxSegmentIterations = segmentLabels.Where(l => segmentMembership.ContainsAnyMembers(l)).Count();
                            var maxIterations = (competitiveSets * maxSegmentIterations);
                            // This uses integer division, so the displayed set only moves forward
                            // once all non-empty segments have finished a set.
                            var iterationCompletedRounded = Math.Max(1, completed / maxSegmentIterations);
                            var elapsedTimeSpan = DateTime.Now - startTime;
                            var percentageComplete = (double)completed / maxIterations;
                            // For the first ten seconds the speed sample is too short, so no time
                            // estimate is given.
                            if (elapsedTimeSpan.TotalSeconds > 10)
                            {
                                var speedPerSec = completed / elapsedTimeSpan.TotalSeconds;
                                // The remaining time assumes a constant rate. For example, 30 of
                                // 100 sets done in 60 s gives 0.5 per second, so about 140 s
                                // remain.
                                var estimatedRemainingSeconds = (maxIterations - completed) / speedPerSec;
                                _progress.Report(new ProgressUpdate(
                                    percentageComplete,
                                    $"Completed set {iterationCompletedRounded}/{competitiveSets}, {elapsedTimeSpan.ToFriendlyTimeString()} elapsed, {TimeSpan.FromSeconds(estimatedRemainingSeconds).ToFriendlyTimeString()} remaining"));
                            }
                            else
                            {
                                _progress.Report(new ProgressUpdate(
                                    percentageComplete,
                                    $"Completed set {iterationCompletedRounded}/{competitiveSets}"));
                            }
                        }
                        else
                        {
                            Interlocked.Increment(ref completed);
                            var elapsedTimeSpan = DateTime.Now - startTime;
                            // With a single segment, each completed set is one iteration out of
                            // competitiveSets.
                            var percentageComplete = (double)completed / competitiveSets;
                            if (elapsedTimeSpan.TotalSeconds > 10)
                            {
                                var speedPerSec = completed / elapsedTimeSpan.TotalSeconds;
                                var estimatedRemainingSeconds = (competitiveSets - completed) / speedPerSec;
                                _progress.Report(new ProgressUpdate(
                                    percentageComplete,
                                    $"Completed set {completed}/{competitiveSets}, {elapsedTimeSpan.ToFriendlyTimeString()} elapsed, {TimeSpan.FromSeconds(estimatedRemainingSeconds).ToFriendlyTimeString()} remaining"));
                            }
                            else
                            {
                                _progress.Report(new ProgressUpdate(
                                    percentageComplete,
                                    $"Completed set {completed}/{competitiveSets}"));
                            }
                        }
                    }
                }
            }
        }
    }
}
