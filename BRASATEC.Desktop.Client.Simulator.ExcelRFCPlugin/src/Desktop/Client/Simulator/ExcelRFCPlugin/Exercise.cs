/*
 * Provides the exercise information the simulation factory takes, holding only a utility run
 * manager and a flag for whether the utilities include a none parameter. Every other member throws
 * NotSupportedException, so the object only works with code that reads those two.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System;
using System.Collections.Generic;

namespace BRASATEC.Desktop.Client.Simulator.ExcelRFCPlugin
{
    internal class Exercise : IConjointExerciseSimulationInfo
    {
        public IUtilityRunManager UtilityManager { get; set; }
        public bool NoneParameter { get; set; }

        /// <summary>
        /// The flag is the raw hasNoneUtility argument, set even when the none option itself is
        /// excluded from the simulation.
        /// </summary>
        public Exercise(bool none)
        {
            NoneParameter = none;
        }

        /// <summary>
        /// Each member from here down throws on get and on set; if the simulation reads one, the
        /// exception ends in RFCDynamicArrays' catch and its message shows in the cell.
        /// </summary>
        public IAttributeTable AttributeInfo { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string ExerciseLabel { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ConditionalPriceInfo ReadOnlyConditionalPriceInfo => throw new NotSupportedException();
        public ConditionalPriceInfo ConditionalPriceInfo => throw new NotSupportedException();
        public IPricingInfo PricingInfo => throw new NotSupportedException();
        public IDesignConstraintInfo ReadOnlyDesignConstraintInfo => throw new NotSupportedException();
        public IDesignConstraintInfo DesignConstraintInfo => throw new NotSupportedException();
        public IHoldoutTaskInfo ReadOnlyHoldoutTaskInfo => throw new NotSupportedException();
        public IHoldoutTaskInfo HoldoutTaskInfo => throw new NotSupportedException();
        public IList<IConjointScenario> Scenarios { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IDictionary<string, string> AdditionalSettings { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
    }
}
