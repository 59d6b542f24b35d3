using System.Collections.Generic;
using JetBrains.Annotations;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// Represents a provider of standard conjoint exercise data.
    /// </summary>
    public interface IConjointExerciseInfo
    {
        /// <summary>
        /// Gets or sets the label for the exercise.
        /// </summary>
        /// <remarks>
        /// The label is a minimal descriptor of the exercise.
        /// </remarks>
        [PublicAPI]
        string ExerciseLabel { get; set; }

        /// <summary>
        /// Gets or sets the attribute information table for the exercise.
        /// </summary>
        [PublicAPI]
        IAttributeTable AttributeInfo { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the [none/outside option] parameter is included in the exercise.
        /// </summary>
        [PublicAPI]
        bool NoneParameter { get; set; }

        /// <summary>
        /// Gets the table of conditional price tables associated with the exercise.
        /// </summary>
        [PublicAPI]
        IConditionalPriceInfo ReadOnlyConditionalPriceInfo { get; }

        /// <summary>
        /// Gets the table of conditional price tables associated with the exercise.
        /// </summary>
        [PublicAPI]
        IConditionalPriceInfo ConditionalPriceInfo { get; }

        /// <summary>
        /// Gets the information about market pricing.
        /// </summary>
        [PublicAPI]
        IPricingInfo PricingInfo { get; }

        /// <summary>
        /// Gets the <see cref="IDesignConstraintInfo"/> that contains information about the design constraints.
        /// </summary>
        [PublicAPI]
        IDesignConstraintInfo ReadOnlyDesignConstraintInfo { get; }

        /// <summary>
        /// Gets the <see cref="IDesignConstraintInfo"/> that contains information about the design constraints.
        /// </summary>
        [PublicAPI]
        IDesignConstraintInfo DesignConstraintInfo { get; }

        /// <summary>
        /// Gets the information about holdout tasks.
        /// </summary>
        [PublicAPI]
        IHoldoutTaskInfo ReadOnlyHoldoutTaskInfo { get; }

        /// <summary>
        /// Gets the information about holdout tasks.
        /// </summary>
        [PublicAPI]
        IHoldoutTaskInfo HoldoutTaskInfo { get; }

        /// <summary>
        /// Gets or sets the run manager containing all futue estimation runs associated with the exercise.
        /// </summary>
        [PublicAPI]
        IUtilityRunManager UtilityManager { get; set; }

        /// <summary>
        /// Gets or sets the collection of future scenarios that are always available as options for any project
        /// that uses this exercise. Scenarios may also be definedin the [dmg] sections of the .cho file.
        /// </summary>
        [PublicAPI]
        IList<IConjointScenario> Scenarios { get; set; }

        /// <summary>
        /// Gets an empty-by-default collection (dictionary) of additional key-value settings that cannot be represented
        /// in an explicit property.
        /// </summary>
        [PublicAPI]
        IDictionary<string, string> AdditionalSettings { get; }
    }
}
