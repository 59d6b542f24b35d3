using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    /// <summary>
    /// The list of AlternativeSpecificRule items of an exercise (written from its implementer in Core and its users).
    /// </summary>
    public interface IAlternativeSpecificRuleInfo : IList<AlternativeSpecificRule>
    {
    }
}
