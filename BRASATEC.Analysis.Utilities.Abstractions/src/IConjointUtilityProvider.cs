using BRASATEC.Analysis.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public interface IConjointUtilityProvider : IUtilityProvider, IRespondentIdsProvider
    {
        /// <summary>
        /// Supplies the attribute model and none-parameter flag on top of the plain metadata.
        /// </summary>
        IAttributeModel Model { get; }

        bool ContainsNoneParameter { get; }
    }
}
