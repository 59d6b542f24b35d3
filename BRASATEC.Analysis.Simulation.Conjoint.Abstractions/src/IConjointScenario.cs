/*
 * A single scenario in an exercise: an identifier, a label, the options being compared, whether a
 * none option is added, and its settings.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface IConjointScenario {
        string ID { get; set; }
        string Label { get; set; }
        IList<ScenarioOption> Options { get; set; }
        bool IncludeNoneOption { get; set; }
        ConjointScenarioSettings Settings { get; }
    }
}
