/*
 * Groups three kinds of design constraint: alternative-specific rules, prohibited combinations and
 * null-level prohibitions. Each one can be set on its own.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    //Prohibitions
    //AS Rules
    //NL Prohibs
    public interface IDesignConstraintInfo {
        IAlternativeSpecificRuleInfo AlternativeSpecificRuleInfo { get; set; }
        IProhibitedCombinationInfo ProhibitionInfo { get; set; }
        INullLevelProhibitionInfo NullLevelProhibitionInfo { get; set; }
    }
}
