using System.Collections.Generic;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// A conjoint project as the simulator edits it: its exercises, demographics and settings.
    /// (The engine's newer IConjointProject (005) reads a project asynchronously; the simulator
    /// hands the engine an exercise through ExerciseSimulationInfo.)
    /// </summary>
    public interface IConjointProject
    {
        string ProjectLabel { get; set; }

        IDemographicProvider DemographicProvider { get; }

        int ExerciseCount { get; }

        IEnumerable<string> ExerciseLabels { get; }

        string SelectedExerciseLabel { get; set; }

        IConjointExerciseInfo GetExercise(string label);

        IConjointExerciseInfo GetExercise(int idx);

        SerializableDictionary<string, string> AdditionalSettings { get; }
    }

    /// <summary>
    /// One exercise of a project: attributes, utility runs, prices, holdout tasks, prohibitions
    /// and scenarios. The Local tables are the exercise's own; the others are shared ones a host
    /// supplies (null when there are none).
    /// </summary>
    public interface IConjointExerciseInfo
    {
        string ExerciseLabel { get; }

        IAttributeInfo AttributeInfo { get; }

        bool NoneParameter { get; }

        IConditionalPriceInfo ConditionalPriceInfo { get; }

        IConditionalPriceInfo LocalConditionalPriceInfo { get; }

        IPricingInfo PricingInfo { get; }

        IHoldoutTaskInfo HoldoutTaskInfo { get; }

        IHoldoutTaskInfo LocalHoldoutTaskInfo { get; }

        IProhibitedCombinationInfo ProhibitionInfo { get; }

        IProhibitedCombinationInfo LocalProhibitionInfo { get; }

        IUtilityRunManager UtilityManager { get; }

        IEnumerable<ConjointScenario> Scenarios { get; set; }

        SerializableDictionary<string, string> AdditionalSettings { get; }
    }

    /// <summary>
    /// The utility runs of an exercise, by label.
    /// </summary>
    public interface IUtilityRunManager
    {
        int RunCount { get; }

        IEnumerable<string> RunLabels { get; }

        string SelectedUtilityRun { get; set; }

        IUtilityDataProvider GetRun(string label);

        IUtilityDataProvider GetRun(int idx);

        void Add(IUtilityDataProvider run, string label);

        void Remove(string label);
    }

    /// <summary>
    /// A saved scenario: its products (options), the none option and the simulation settings.
    /// </summary>
    public class ConjointScenario : IConjointScenario
    {
        public ConjointScenario()
        {
            Options = new ScenarioOption[0];
            Settings = new ConjointScenarioSettings();
        }

        public string ID { get; set; }

        public string Label { get; set; }

        public bool IncludeNoneOption { get; set; }

        public ScenarioOption[] Options { get; set; }

        public ConjointScenarioSettings Settings { get; set; }

        IList<ScenarioOption> IConjointScenario.Options
        {
            get { return Options; }
            set { Options = value == null ? null : new List<ScenarioOption>(value).ToArray(); }
        }
    }
}
