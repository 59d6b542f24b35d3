/*
 * Extends the draws metadata with an attribute model and a flag saying whether a none parameter is
 * included.
 */
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public class ConjointUtilityDrawsProviderMetaData : UtilityDrawsProviderMetaData
    {
        public IAttributeModel Model { get; set; }

        public bool ContainsNoneParameter { get; set; }
    }
}
