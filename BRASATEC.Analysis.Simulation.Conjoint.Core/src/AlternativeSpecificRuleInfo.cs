/*
 * A list of alternative-specific rules that also implements the rule-info interface used by design
 * constraints.
 */
using System.Collections.Generic;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class AlternativeSpecificRuleInfo : List<AlternativeSpecificRule>, IAlternativeSpecificRuleInfo
    {
        public AlternativeSpecificRuleInfo() { }

        /// <summary>
        /// Null gives an empty list; otherwise the source's rules are copied in.
        /// </summary>
        public AlternativeSpecificRuleInfo(IAlternativeSpecificRuleInfo altSpecInfo = null)
        {
            if (altSpecInfo != null)
            {
                AddRange(altSpecInfo);
            }
        }
    }
}
