using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BRASATEC.Analysis.Utilities.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// Manages a set of future estimation setup runs.
    /// </summary>
    /// <remarks>
    /// The structure should play the same role as the IList and ICollection<typeparamref name="T"/> 
    /// with <typeparamref name="T"/> = ConjointUtilityProvider.
    /// 
    /// The structure should have all the IList insertion functionality and be
    /// equipped to accept labels as indeces to resolve utility runs.
    /// </remarks>
    [PublicAPI]
    public interface IUtilityRunManager
    {
        /// <summary>
        /// Gets the frequency count of utility runs.
        /// </summary>
        [PublicAPI]
        int RunCount { get; }

        /// <summary>
        /// Gets an enumeration of the utility run labels.
        /// </summary>
        [PublicAPI]
        IEnumerable<string> RunLabels { get; }

        /// <summary>
        /// Gets or sets the utility run that is currently selected.
        /// </summary>
        /// <remarks>
        /// The runs should incorporate a concept of the concept of having a a currently selected run.
        /// Almost all other aspects of the API are designed to work with naively with the currently selected run
        /// until a run has been selected by assigning a value to this property.
        /// </remarks>
        [PublicAPI]
        string SelectedUtilityRun { get; set; }

        /// <summary>
        /// Adds a new provider using a label.
        /// </summary>
        /// <param name="label">A textual label to be associated with the primary utility estimations.</param>
        /// <param name="provider">An <see cref="IConjointUtilityProvider"/> representing utilities resulting from a utility estimation.</param>
        /// <param name="cancellationToken">An enabled <see cref="CancellationToken"/> for task cancellation.</param>
        /// <returns>The asynchronous task.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="label"/> or
        /// <paramref name="provider"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="label"/> is
        /// <see langword="empty"/> or all whitespace.</exception>
        /// <exception cref="InvalidOperationException">Thrown when a run exists with the provided
        /// <paramref name="label"/> or the provider has been added to the table.</exception>
        [PublicAPI]
        Task AddRunAsync(string label, IConjointUtilityProvider provider, CancellationToken cancellationToken);

        /// <summary>
        /// Deletes an existing utility run.
        /// </summary>
        /// <param name="label">The label of the utility run to be removed.</param>
        /// <param name="cancellationToken">An enabled <see cref="CancellationToken"/> for task cancellation.</param>
        /// <returns>The asynchronous task.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="label"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="label"/> is <see langword="empty"/> or all whitespace.</exception>
        /// <exception cref="KeyNotFoundException">Thrown when a run does not exist with the provided <paramref name="label"/>.</exception>
        [PublicAPI]
        Task RemoveRunAsync(string label, CancellationToken cancellationToken);

        /// <summary>
        /// Gets the utility run associated with the specified label or returns <see langword="null"/>
        /// if it is not found.
        /// </summary>
        /// <param name="label">The utility run's label.</param>
        /// <param name="cancellationToken">An enabled <see cref="CancellationToken"/> for task cancellation.</param>
        /// <returns>The asynchronous task.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="label"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="label"/> is <see langword="empty"/> or all whitespace.</exception>
        [PublicAPI]
        Task<IConjointUtilityProvider> GetRunAsync(string label, CancellationToken cancellationToken);
    }
}
