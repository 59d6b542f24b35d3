/*
 * Holds the options of a randomized first choice simulation: iteration count, attribute error and
 * product error settings, with defaults set in the constructor and a Clone that gives the copy its
 * own array.
 */
using System;

using ICloneable = BRASATEC.Extensions.Core.ICloneable<BRASATEC.Analysis.Simulation.Conjoint.Abstractions.RandomizedFirstChoiceSettings>;

using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class RandomizedFirstChoiceSettings
    {
        public bool AutoComputeIterations
        {
            get;
            set;
        }
        public int IterationsPerRespondent
        {
            get;
            set;
        }
        public bool AutoCalibrateAttributeError
        {
            get;
            set;
        }
        public double AttributeErrorMultiplier
        {
            get;
            set;
        }
        public int[] AttributesUsingCorrelatedError
        {
            get;
            set;
        }
        public bool ApplyProductError
        {
            get;
            set;
        }
        public double ProductErrorMultiplier
        {
            get;
            set;
        }

        /// <summary>
        /// By default iterations and attribute error are auto-computed, IterationsPerRespondent is
        /// 500, no product error is applied and no attribute uses correlated error.
        /// </summary>
        public RandomizedFirstChoiceSettings()
        {
            AutoComputeIterations = true;
            IterationsPerRespondent = 500;
            AutoCalibrateAttributeError = true;
            AttributeErrorMultiplier = 0.0;
            AttributesUsingCorrelatedError = null;
            ApplyProductError = false;
            ProductErrorMultiplier = 0.0;
        }

        /// <summary>
        /// Scalar settings are copied directly, while the correlated-error array is copied only
        /// when present. A null array stays null, and the clone never shares the array with the
        /// source.
        /// </summary>
        public RandomizedFirstChoiceSettings Clone()
        {
            var clone = new RandomizedFirstChoiceSettings
            {
                AutoComputeIterations = this.AutoComputeIterations,
                IterationsPerRespondent = this.IterationsPerRespondent,
                AutoCalibrateAttributeError  = this.AutoCalibrateAttributeError,
                AttributeErrorMultiplier  = this.AttributeErrorMultiplier,
                ApplyProductError = this.ApplyProductError,
                ProductErrorMultiplier = this.ProductErrorMultiplier
            };
            if (this.AttributesUsingCorrelatedError != null)
            {
                clone.AttributesUsingCorrelatedError  = this.AttributesUsingCorrelatedError.Copy();
            }
            return clone;
        }
    }
}
