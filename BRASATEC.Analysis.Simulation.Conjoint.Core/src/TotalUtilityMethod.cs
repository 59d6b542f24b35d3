/*
 * Implements ISimulationMethod for the total-utility simulation type with bodies that do nothing.
 * The constructor keeps none of its arguments. Initialize, AdjustShares and FinalProcessing leave
 * their by-ref arrays and dictionaries exactly as passed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
#pragma warning disable 1591
   internal class TotalUtilityMethod : ISimulationMethod
    {

        public TotalUtilityMethod(IConjointExerciseSimulationInfo exercise, IAttributeModel model, bool estimatenone, ConjointScenarioSettings settings)
        {
        }

        public BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SimulationMethod Type
        {
            get { return SimulationMethod.TotalUtility; }
        }

        public void Initialize(double[][] options, double[][] codedoptions, int recordcount, double exponent, bool individualresults)
        {
        }

        /// <summary>
        /// Returns without touching shares, so the caller's share array for this respondent stays
        /// as it was before the call.
        /// </summary>
        public void AdjustShares(string id, double weight, ref double[] shares, CancellationToken cancellationToken)
        {
        }

        public void FinalProcessing(ref SimulationShareInfo[] buckets, ref Dictionary<string, object> summaryinfo)
        {
        }

       
    }
#pragma warning restore 1591
}
