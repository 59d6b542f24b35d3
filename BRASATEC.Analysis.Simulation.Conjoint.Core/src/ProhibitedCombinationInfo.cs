/*
 * A list of prohibited combinations that starts empty or copies every entry of another
 * IProhibitedCombinationInfo; a null source gives an empty list.
 */
using System.Collections.Generic;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class ProhibitedCombinationInfo : List<ProhibitedCombination>, IProhibitedCombinationInfo
    {
        public ProhibitedCombinationInfo() { }
        public ProhibitedCombinationInfo(IProhibitedCombinationInfo prohibitionInfo = null)
        {
            if (prohibitionInfo != null)
            {
                AddRange(prohibitionInfo);
            }

        }

    }
}
