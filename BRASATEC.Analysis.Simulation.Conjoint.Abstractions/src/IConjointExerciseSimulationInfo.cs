/*
 * Describes one conjoint exercise set up for simulation: its label, attribute table, none
 * parameter, pricing, conditional price, design constraint and holdout data, the utility run
 * manager, the scenarios to simulate, and free-form string settings.
 */
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface IConjointExerciseSimulationInfo {
        string ExerciseLabel { get; set; }
        IAttributeTable AttributeInfo { get; set; }

        bool NoneParameter { get; set; }

        /// <summary>
        /// Conditional price, design constraint and holdout task data each come as a pair of
        /// get-only properties, one with a ReadOnly prefix. The interface lets neither of them be
        /// replaced through a setter.
        /// </summary>
        ConditionalPriceInfo ReadOnlyConditionalPriceInfo { get; }
        ConditionalPriceInfo ConditionalPriceInfo { get; }
        IPricingInfo PricingInfo { get; }
        IDesignConstraintInfo ReadOnlyDesignConstraintInfo { get; }
        IDesignConstraintInfo DesignConstraintInfo { get; }
        IHoldoutTaskInfo ReadOnlyHoldoutTaskInfo { get; }
        IHoldoutTaskInfo HoldoutTaskInfo { get; }
        IUtilityRunManager UtilityManager { get; set; }
        IList<IConjointScenario> Scenarios { get; set; }
        IDictionary<string, string> AdditionalSettings { get; }
    }
}
