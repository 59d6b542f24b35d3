/*
 * Picks a report title for an objective: Likelihood uses the simulation method's title and passes
 * on the plural flag, and every other objective uses its description.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public static class ObjectiveFunctionExtensions
    {
        public static string ToReportTitle(this ObjectiveFunction func, SimulationMethod method, bool pluralshares = true)
        {
            if (func == ObjectiveFunction.Likelihood)
                return method.ToReportTitle(pluralshares);

            return func.ToDescription();
        }
    }
}
