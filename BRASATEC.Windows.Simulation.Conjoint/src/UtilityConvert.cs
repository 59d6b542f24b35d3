using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Rescaled utilities and importances of a run in the older attribute model, through the
    /// utility rescaler (229).
    /// </summary>
    internal static class UtilityConvert
    {
        public static double[] Rescale(ConjointUtilityScalingMethod method, IAttributeModel model, bool none, double[] utilities)
        {
            return ConjointUtilityRescaler.Rescale(method, AttributeModelConversion.ToNewerModel(model), none, utilities);
        }

        public static double[] GetImportances(IAttributeModel model, double[] utilities)
        {
            return ConjointUtilityRescaler.GetImportances(AttributeModelConversion.ToNewerModel(model), utilities);
        }
    }
}
