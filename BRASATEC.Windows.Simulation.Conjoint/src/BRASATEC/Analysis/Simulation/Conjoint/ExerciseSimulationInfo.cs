/*
 * Adapts the simulator's IConjointExerciseInfo to the engine's IConjointExerciseSimulationInfo and
 * exposes engine calls as extension methods on simulator types. ExerciseSimulationInfo takes
 * snapshots of the attribute table, design constraints and scenario list at construction; its
 * other properties read through to the exercise on each access. Most extension methods build a
 * fresh ExerciseSimulationInfo with ToSimulationInfo. The three that call the engine's
 * asynchronous methods pass a HostConfiguration and block on the task. Where a meter is given,
 * progress is scaled from 0..1 to 0..100 and reported synchronously; only Run connects the meter's
 * cancel to a token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Shared.Progress.Abstractions;
using BRASATEC.Analysis.Utilities.Abstractions;
using AttributeRankOrder = BRASATEC.Data.Conjoint.Attributes.Abstractions.AttributeRankOrder;
using NewAttribute = BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute;
using NewAttributeLevel = BRASATEC.Data.Conjoint.Attributes.Abstractions.AttributeLevel;
using EngineUtilityRunManager = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IUtilityRunManager;
using IConjointExerciseSimulationInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IConjointExerciseSimulationInfo;
using IDesignConstraintInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IDesignConstraintInfo;
using ISimulatorConfiguration = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ISimulatorConfiguration;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// A simulator exercise as the engine (006) reads it: its attributes as the newer attribute
    /// table, its own conditional prices, pricing and prohibitions (as design constraints).
    /// </summary>
    internal sealed class ExerciseSimulationInfo : IConjointExerciseSimulationInfo
    {
        /// <summary>
        /// The pass-through properties read this on every access, so they follow later changes to
        /// the exercise.
        /// </summary>
        private readonly IConjointExerciseInfo exercise;

        public ExerciseSimulationInfo(IConjointExerciseInfo exercise)
        {
            this.exercise = exercise;
            // Converted once, so changes made later to the exercise's attributes are not seen by
            // this instance.
            AttributeInfo = ToAttributeTable(exercise.AttributeInfo);
            // Whether or not this branch runs, each constraint property is null when its
            // prohibition table is null.
            if (exercise.LocalProhibitionInfo != null || exercise.ProhibitionInfo != null)
            {
                // The shared prohibitions become the read-only constraints and the exercise's own
                // become the editable ones, following the ReadOnly and local pairing of the other
                // tables.
                ReadOnlyDesignConstraintInfo = exercise.ProhibitionInfo == null ? null : new DesignConstraintInfo(null, exercise.ProhibitionInfo, null);
                DesignConstraintInfo = exercise.LocalProhibitionInfo == null ? null : new DesignConstraintInfo(null, exercise.LocalProhibitionInfo, null);
            }
            // A new list, so adding or removing scenarios here leaves exercise.Scenarios
            // unchanged.
            Scenarios = exercise.Scenarios == null ? new List<IConjointScenario>() : exercise.Scenarios.Cast<IConjointScenario>().ToList();
        }

        public string ExerciseLabel
        {
            get { return exercise.ExerciseLabel; }
            // The label belongs to the wrapped exercise, so the engine may read it but not set it.
            set { throw new NotSupportedException(); }
        }

        public IAttributeTable AttributeInfo { get; set; }

        public bool NoneParameter
        {
            get { return exercise.NoneParameter; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The as cast gives null both when there is no shared table and when the table is some
        /// other IConditionalPriceInfo implementation.
        /// </summary>
        public ConditionalPriceInfo ReadOnlyConditionalPriceInfo
        {
            get { return exercise.ConditionalPriceInfo as ConditionalPriceInfo; }
        }

        /// <summary>
        /// The same cast on the exercise's own table, with the same two null cases.
        /// </summary>
        public ConditionalPriceInfo ConditionalPriceInfo
        {
            get { return exercise.LocalConditionalPriceInfo as ConditionalPriceInfo; }
        }

        public IPricingInfo PricingInfo
        {
            get { return exercise.PricingInfo; }
        }

        public IDesignConstraintInfo ReadOnlyDesignConstraintInfo { get; private set; }

        public IDesignConstraintInfo DesignConstraintInfo { get; private set; }

        public IHoldoutTaskInfo ReadOnlyHoldoutTaskInfo
        {
            get { return exercise.HoldoutTaskInfo; }
        }

        public IHoldoutTaskInfo HoldoutTaskInfo
        {
            get { return exercise.LocalHoldoutTaskInfo; }
        }

        /// <summary>
        /// Never filled from the exercise, so it is null until a caller assigns it.
        /// </summary>
        public EngineUtilityRunManager UtilityManager { get; set; }

        public IList<IConjointScenario> Scenarios { get; set; }

        /// <summary>
        /// Returns the exercise's own dictionary, so writes through it change the exercise's
        /// settings.
        /// </summary>
        public IDictionary<string, string> AdditionalSettings
        {
            get { return exercise.AdditionalSettings; }
        }

        /// <summary>
        /// The attributes, levels, level values and price flags of the older attribute table.
        /// </summary>
        internal static IAttributeTable ToAttributeTable(IAttributeInfo attinfo)
        {
            var table = new BRASATEC.Data.Conjoint.Attributes.Core.AttributeModel();
            for (int a = 0; a < attinfo.AttributeCount; a++)
            {
                // A continuous attribute becomes Numeric with false as the boolean argument. Any
                // other type becomes Categorical with true.
                bool continuous = attinfo.GetAttributeVariableType(a) == VariableDataType.Continuous;
                var attribute = new NewAttribute(attinfo.GetAttributeLabel(a), AttributeRankOrder.NotRanked, !continuous, continuous ? VariableType.Numeric : VariableType.Categorical)
                {
                    IsPrice = attinfo.GetAttributeIsPrice(a)
                };
                // Levels are added in index order, so level l of attribute a keeps the same
                // indices in the new table.
                for (int l = 0; l < attinfo.GetAttributeLevelCount(a); l++)
                {
                    attribute.Add(new NewAttributeLevel(attinfo.GetAttributeLevelLabel(a, l), attinfo.GetAttributeLevelValue(a, l)));
                }
                table.Add(attribute);
            }
            return table;
        }
    }

    /// <summary>
    /// The engine's calls (006) in the form the simulator makes them, on its own exercises,
    /// progress meter and synchronous runs.
    /// </summary>
    public static class ConjointExerciseExtensions
    {
        public static IAttributeTable ToAttributeTable(this IAttributeInfo attinfo)
        {
            return ExerciseSimulationInfo.ToAttributeTable(attinfo);
        }

        /// <summary>
        /// Each call converts the attribute table again, so callers pay that cost once per call.
        /// </summary>
        public static IConjointExerciseSimulationInfo ToSimulationInfo(this IConjointExerciseInfo exercise)
        {
            return new ExerciseSimulationInfo(exercise);
        }

        public static IList<ScenarioOptionValue> ToOptionValues(this ScenarioOption option, IConjointExerciseInfo exercise, CultureInfo locale, bool blankIsNA = false)
        {
            return option.ToOptionValues(exercise.ToSimulationInfo(), locale, blankIsNA);
        }

        public static bool IsExtrapolated(this ScenarioOption option, int attribute, IConjointExerciseInfo exercise, CultureInfo locale)
        {
            return option.IsExtrapolated(attribute, exercise.ToSimulationInfo(), locale);
        }

        public static void GetIndividualResult(this SimulationResult result, int idx, IConjointExerciseInfo exercise, IPricingInfo pricing, CultureInfo locale,
            ref string id, ref bool[] segmentmembership, ref Dictionary<string, ObjectivesResultItem> results)
        {
            // Pricing that does not implement IPricingEvaluator is passed on as null.
            result.GetIndividualResult(idx, exercise.ToSimulationInfo(), pricing as IPricingEvaluator, locale, ref id, ref segmentmembership, ref results);
        }

        /// <summary>
        /// The search results of a segment, best first by the objectives, with each result's
        /// domination rank.
        /// </summary>
        public static IEnumerable<SearchResultList.SearchResultListItem> GetSortedSearchResults(this SimulationResult result, string segment,
            ObjectiveFunction[] objectives, ref Dictionary<string, int> dominationranks)
        {
            return result.GetSortedSearchResults(segment, objectives, new HostConfiguration(), ref dominationranks);
        }

        public static int[] ToConditionalTuple(this ScenarioOption option, int priceAttribute, IConjointExerciseInfo exercise, CultureInfo locale)
        {
            return option.ToConditionalTuple(priceAttribute, exercise.ToSimulationInfo(), locale);
        }

        /// <summary>
        /// Runs the scenario and waits for its result. The meter shows the engine's progress
        /// (0..1 as 0..100) and a cancel on the meter stops the run.
        /// </summary>
        public static SimulationResult Run(this ScenarioAnalysis analysis, IConjointScenario scenario, IConjointUtilityProvider utilities, double exponent,
            IConjointExerciseInfo exercise, ISegmentationProvider segmentation, IRespondentWeightingProvider weighting, CultureInfo locale,
            IProgressMeter progress, IUserInteraction userinteraction)
        {
            // The source is disposed once the run ends; its Cancel is only reached from progress
            // reports, which arrive during the run.
            using (var cancel = new CancellationTokenSource())
            {
                // A null report means the engine runs without progress reporting.
                IProgress<ProgressUpdate> report = null;
                if (progress != null)
                {
                    // The range is set before Begin so the first position already falls within
                    // 0..100.
                    progress.SetParameters(0, 100);
                    progress.EnableCancel(true);
                    progress.Begin();
                    report = new SynchronousProgress(update =>
                    {
                        // The value is clamped to 0..1, scaled and rounded to even: 0.456 gives
                        // 46, 0.125 gives 12, 1.3 gives 100 and -0.2 gives 0.
                        progress.SetPosition((int)Math.Round(Math.Max(0, Math.Min(1, update.Value)) * 100), update.Status ?? string.Empty);
                        // Cancel is only checked when the engine reports, so it takes effect at
                        // the next report and only if the engine observes the token.
                        if (progress.CheckForCancel())
                        {
                            cancel.Cancel();
                        }
                    });
                }
                try
                {
                    // GetAwaiter().GetResult() blocks this thread and rethrows the task's
                    // exception itself, not wrapped in an AggregateException.
                    return analysis.RunAsync(scenario, utilities, exponent, exercise.ToSimulationInfo(), segmentation, weighting, locale, new HostConfiguration(), report, cancel.Token)
                        .GetAwaiter().GetResult();
                }
                finally
                {
                    // The meter is ended even when the run throws.
                    progress?.End();
                }
            }
        }

        /// <summary>
        /// Utility adjustments that bring the scenario's shares to the targets (006), with
        /// progress on the meter when there is one; converged tells whether they were reached.
        /// </summary>
        public static double[] ComputeUtilityAdjustment(ref double[] targets, bool usemultistore, IConjointScenario scenario, IConjointUtilityProvider utilities,
            double exponent, IConjointExerciseInfo exercise, IRespondentWeightingProvider weighting, CultureInfo locale, IProgressMeter progress, ref bool converged)
        {
            // Unlike Run, this method offers no cancel: the engine gets CancellationToken.None.
            IProgress<ProgressUpdate> report = null;
            if (progress != null)
            {
                progress.SetParameters(0, 100);
                progress.Begin();
                report = new SynchronousProgress(update => progress.SetPosition((int)Math.Round(Math.Max(0, Math.Min(1, update.Value)) * 100), update.Status ?? string.Empty));
            }
            try
            {
                var result = ExternalEffectAdjustmentCalculator.ComputeUtilityAdjustmentAsync(targets, usemultistore, scenario, utilities, exponent, exercise.ToSimulationInfo(),
                    weighting, locale, new HostConfiguration(), report, CancellationToken.None).GetAwaiter().GetResult();
                // converged is assigned only when the computation returns; if it throws, the
                // caller's value stays as it was.
                converged = result.Converged;
                return result.Adjustments;
            }
            finally
            {
                progress?.End();
            }
        }

        /// <summary>
        /// Share multipliers that bring the scenario's shares to the targets (006).
        /// </summary>
        public static double[] ComputeMultiplierAdjustment(ref double[] targets, bool usemultistore, IConjointScenario scenario, IConjointUtilityProvider utilities,
            double exponent, IConjointExerciseInfo exercise, IRespondentWeightingProvider weighting, CultureInfo locale)
        {
            // Runs without a meter or a cancel and blocks until the multipliers are ready.
            return ExternalEffectAdjustmentCalculator.ComputeMultiplierAdjustmentAsync(targets, usemultistore, scenario, utilities, exponent, exercise.ToSimulationInfo(),
                weighting, locale, new HostConfiguration(), CancellationToken.None).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The simulator runs the engine on every processor.
        /// </summary>
        private sealed class HostConfiguration : ISimulatorConfiguration
        {
            public int MaxDegreeOfParallelism
            {
                // For example, 8 on a machine with 8 logical processors.
                get { return Environment.ProcessorCount; }
            }
        }

        /// <summary>
        /// Reports on the engine's own thread (System.Progress would post to a context the
        /// waiting caller blocks).
        /// </summary>
        private sealed class SynchronousProgress : IProgress<ProgressUpdate>
        {
            private readonly Action<ProgressUpdate> report;

            public SynchronousProgress(Action<ProgressUpdate> report)
            {
                this.report = report;
            }

            public void Report(ProgressUpdate value)
            {
                // The action is called at once on the reporting thread, with no queuing, so
                // updates reach the meter in the order they were reported.
                report(value);
            }
        }
    }
}
