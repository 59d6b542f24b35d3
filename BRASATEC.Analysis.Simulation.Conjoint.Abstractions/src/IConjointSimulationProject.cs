/*
 * Represents a simulation project that holds several exercises, keyed by label. Callers read
 * ExerciseLabels and load one exercise with GetExercise. The project also supplies demographics,
 * additional settings and a results provider.
 */
using BRASATEC.Data.Demographics.Abstractions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface IConjointSimulationProject {
        string ProjectLabel { get; set; }
        IDemographicProvider DemographicProvider { get; }
        IList<string> ExerciseLabels { get; }
        /// <summary>
        /// Asynchronous and cancellable, so callers must await the task before using the returned
        /// exercise.
        /// </summary>
        Task<IConjointExerciseSimulationInfo> GetExercise(string exerciseLabel, CancellationToken cancellationToken);
        string SelectedExerciseLabel { get; set; }
        IDictionary<string, string> AdditionalSettings { get; }
        IPersistResultInfo ResultsProvider { get; }
    }
}
