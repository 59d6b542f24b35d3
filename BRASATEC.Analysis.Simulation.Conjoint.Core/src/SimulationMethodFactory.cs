/*
 * Builds the simulation method object for a SimulationMethod value, passing the same exercise,
 * model, none-estimation flag and scenario settings to every constructor. It also lists all enum
 * values and their descriptions for selection.
 */
using BRASATEC.Extensions.Core;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public static class SimulationMethodFactory
    {
        /// <summary>
        /// Enumerates every SimulationMethod value, so a value added to the enum is listed here
        /// even if Create has no case for it.
        /// </summary>
        public static IEnumerable<SimulationMethod> AvailableMethods => EnumerationExtensions.GetValues<SimulationMethod>();
        public static IEnumerable<string> AvailableMethodNames => EnumerationExtensions.GetValues<SimulationMethod>().Select(m => m.ToDescription());
        public static ISimulationMethod Create(SimulationMethod method, IConjointExerciseSimulationInfo exercise, IAttributeModel model, bool estimatenone, ConjointScenarioSettings settings)
        {
            switch (method)
            {
                case SimulationMethod.RandomizedFirstChoice:
                    return new RandomizedFirstChoiceMethod(exercise, model, estimatenone, settings); 
                case SimulationMethod.ShareOfPreference:
                    return new ShareOfPreferenceMethod(exercise, model, estimatenone, settings);
                case SimulationMethod.FirstChoiceReferenceMethod:
                    return new FirstChoiceMethod(exercise, model, estimatenone, settings);
                case SimulationMethod.PurchaseLikelihoodReferenceMethod:
                    return new PurchaseLikelihoodMethod(exercise, model, estimatenone, settings);
                case SimulationMethod.TotalUtility:
                    return new TotalUtilityMethod(exercise, model, estimatenone, settings);
                // Any value without a case, such as an integer cast to SimulationMethod outside
                // the defined members, throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
