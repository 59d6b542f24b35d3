/*
 * Turns each option's value in shares into a logistic probability, 1/(1+e^-x), one option at a
 * time, so the results do not sum to one across options. Only AdjustShares changes data, and it
 * works in place on the shares array; the constructor, Initialize and FinalProcessing do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Diagnostics.Core;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
  internal class PurchaseLikelihoodMethod : ISimulationMethod
  {
    public PurchaseLikelihoodMethod(IConjointExerciseSimulationInfo exercise, IAttributeModel model, bool estimatenone,
      ConjointScenarioSettings settings)
    {
    }

    public SimulationMethod Type
    {
      get { return SimulationMethod.PurchaseLikelihood; }
    }

    public void Initialize(double[][] options, double[][] codedoptions, int recordcount, double exponent,
      bool individualresults)
    {
    }

    public void AdjustShares(string id, double weight, ref double[] shares, CancellationToken cancellationToken)
    {
      for (int optionindex = 0; optionindex < shares.Length; optionindex++)
      {
        double expsum = Math.Exp(-shares[optionindex]);
        // Math.Exp(-x) underflows to zero for large positive values and overflows to infinity for
        // large negative ones. Before throwing, the id, the weight and all current shares are
        // traced.
        if (expsum == 0 || !expsum.IsValid())
        {
          System.Diagnostics.Trace.WriteLine(string.Format("shares: {0}, {1}, {2}", id, weight,
            MatrixDiagnostics.FormatString(shares)));
          throw new
            OverflowException(
              "An error has occurred in computing the shares.  The absolute magnitude of the product utilities is outside the capability of this simulator.  This may have been caused by an extreme 'Exponent' setting, or by part worths or linear terms with unexpectedly large scaling.  The computation for this scenario will be halted.  Please contact Valletec Software for more information.");
        }

        // Example: 0 gives 0.5, and 2 gives e^-2 ≈ 0.135, so 1/1.135 ≈ 0.881.
        shares[optionindex] = 1 / (1 + expsum);
      }
    }

    public void FinalProcessing(ref SimulationShareInfo[] buckets, ref Dictionary<string, object> summaryinfo)
    {
    }
  }
}
