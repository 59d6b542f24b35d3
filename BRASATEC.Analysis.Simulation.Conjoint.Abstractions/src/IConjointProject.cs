using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BRASATEC.Data.Demographics.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// Represents a conjoint project.
    /// </summary>
    /// <remarks>
    /// This interface represents a high-level project containing conjoint setup, exercise,
    /// and interview data.
    /// </remarks>
    [PublicAPI]
    public interface IConjointProject
    {
        /// <summary>
        /// Gets a provider for the demographic information.
        /// </summary>
        [PublicAPI]
        IDemographicProvider DemographicProvider { get; }

        /// <summary>
        /// Gets or sets the textual label used to identify the project.
        /// </summary>
        /// <remarks>
        /// The label is a minimal project descriptor.
        /// </remarks>
        [PublicAPI]
        string ProjectLabel { get; set; }

        /// <summary>
        /// Gets the collection of [exr.##] labels that are present in the project.
        /// </summary>
        [PublicAPI]
        IList<string> ExerciseLabels { get; }

        /// <summary>
        /// Gets the designated exercise label that should be used to access [exr.##] exercise data
        /// using the <see cref="GetExerciseAsync"/> method.
        /// </summary>
        [PublicAPI]
        string SelectedExerciseLabel { get; set; }

        /// <summary>
        /// Access the [exr.##] exercise data using the provided label.
        /// </summary>
        /// <param name="exerciseLabel">The [exr.##] exercise label to acces.</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> to monitor for a cancellation request.</param>
        /// <returns>A conjoint exercise information provider.</returns>
        [PublicAPI]
        Task<IConjointExerciseInfo> GetExerciseAsync(string exerciseLabel, CancellationToken cancellationToken);

        /// <summary>
        /// Gets an empty-by-default collection (dictionary) of additional key-value settings that cannot be represented
        /// in an explicit property.
        /// </summary>
        [PublicAPI]
        IDictionary<string, string> AdditionalSettings { get; }

        /// <summary>
        /// Gets a provider for results persistence.
        /// </summary>
        [PublicAPI]
        IPersistResultInfo ResultsProvider { get; }
    }
}
