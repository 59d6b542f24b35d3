/*
 * Holds the three constraint collections of a design: alternative-specific rules, prohibited
 * combinations and null-level prohibitions. Both constructors fill every property with a new
 * concrete collection. The explicit interface properties return those same objects when read, but
 * their setters build a new concrete collection from the assigned value rather than storing it.
 */
#region

using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

#endregion

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class DesignConstraintInfo : IDesignConstraintInfo
    {
        public DesignConstraintInfo()
        {
            AlternativeSpecificRuleInfo = new AlternativeSpecificRuleInfo();
            ProhibitionInfo = new ProhibitedCombinationInfo();
            NullLevelProhibitionInfo = new NullLevelProhibitionInfo();
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor instead; an explicit
        /// null altSpecInfo still gives an empty rule list.
        /// </summary>
        public DesignConstraintInfo(IAlternativeSpecificRuleInfo altSpecInfo = null, IProhibitedCombinationInfo prohibitionInfo = null, INullLevelProhibitionInfo nullProhibitionInfo = null)
        {
            AlternativeSpecificRuleInfo = new AlternativeSpecificRuleInfo(altSpecInfo);
            ProhibitionInfo = new ProhibitedCombinationInfo(prohibitionInfo);
            NullLevelProhibitionInfo = new NullLevelProhibitionInfo(nullProhibitionInfo);            
        }

        /// <summary>
        /// These public setters keep the given instance itself, unlike the interface setters below,
        /// which copy.
        /// </summary>
        public AlternativeSpecificRuleInfo AlternativeSpecificRuleInfo { get; set; }
        public ProhibitedCombinationInfo ProhibitionInfo { get; set; }
        public NullLevelProhibitionInfo NullLevelProhibitionInfo { get; set; }

        #region Conversion Operators

        IAlternativeSpecificRuleInfo IDesignConstraintInfo.AlternativeSpecificRuleInfo
        {
            get
            {
                return AlternativeSpecificRuleInfo;
            }
            set
            {
                // Copying means later additions to or removals from the caller's collection are
                // not seen here; a null value gives an empty list.
                AlternativeSpecificRuleInfo = new AlternativeSpecificRuleInfo(value);
            }
        }

        IProhibitedCombinationInfo IDesignConstraintInfo.ProhibitionInfo
        {
            get
            {
                return ProhibitionInfo;
            }
            set
            {
                ProhibitionInfo = new ProhibitedCombinationInfo(value);
            }
        }

        INullLevelProhibitionInfo IDesignConstraintInfo.NullLevelProhibitionInfo
        {
            get
            {
                return NullLevelProhibitionInfo;
            }
            set
            {
                NullLevelProhibitionInfo = new NullLevelProhibitionInfo(value);
            }
        }
        #endregion
    }
}
