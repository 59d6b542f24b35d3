using System;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// static factory class instantiating an appropriate
    /// <see cref="IExternalEffectsCalculator"/> implementation from configuration.
    /// </summary>
    internal class ExternalEffectsCalculatorFactory
    {
        /// <summary>
        /// Creates an instance of an <see cref="IExternalEffectsCalculator"/> based on
        /// the provided <see cref="ExternalEffectsSettings"/>.
        /// </summary>
        /// <param name="settings">Settings to configure the action of the calculator.</param>
        /// <param name="optioncount">Count of options over which to calculate.</param>
        /// <param name="model"> <see cref="IAttributeModel"/></param>
        /// <param name="noneoption">set <c>true</c> to use product none option; <c>false</c> otherwise</param>
        /// <param name="method"><see cref="SimulationMethod"/></param>
        public static IExternalEffectsCalculator Create(
            ExternalEffectsSettings settings, 
            int optioncount, 
            IAttributeModel model, 
            bool noneoption,
            SimulationMethod method)
        {
            // Multistore applies only when it is enabled and has data; otherwise the single-store
            // branch is used.
            if (settings.UseMultistore && settings.MultiStoreSettings.HasInfo)
            {
                // With multistore on, share adjustment combines with it; product awareness is
                // never used in this branch.
                if (settings.UseShareAdjustment)
                {
                    switch (settings.ShareAdjustmentMethod)
                    {
                        case ShareAdjustmentMethod.SummedMultiplier:
                            return new MultiplierPlusMultistoreExternalEffectsCalculator(settings, optioncount, model, noneoption, method);
                        case ShareAdjustmentMethod.SummedUtility:
                            return new UtilityPlusMultistoreExternalEffectsCalculator(settings, optioncount, model, noneoption, method);
                        // Any other share adjustment method value is rejected instead of silently
                        // ignored.
                        default:
                            throw new Exception("Invalid external effects method");
                    }
                }

                return new MultistoreExternalEffectsCalculator(settings, optioncount, model,  noneoption, method);
            }
            else
            {
                if (settings.UseShareAdjustment)
                {
                    switch (settings.ShareAdjustmentMethod)
                    {
                        case ShareAdjustmentMethod.SummedMultiplier:
                            return new MultiplierExternalEffectsCalculator(settings);
                        case ShareAdjustmentMethod.SummedUtility:
                            return new UtilityExternalEffectsCalculator(settings);
                        default:
                            throw new Exception("Invalid external effects method");
                    }
                }

                // Product awareness is used on its own only when no share adjustment is active;
                // otherwise it is not chosen here.
                if (settings.UseProductAwareness)
                {
                    return new ProductAwarenessExternalEffectsCalculator(settings);
                }
            }
            
            // Reached when none of the effects apply; the calculator it returns applies no
            // adjustment.
            return new NoneExternalEffectsCalculator();
        }
    }
}
