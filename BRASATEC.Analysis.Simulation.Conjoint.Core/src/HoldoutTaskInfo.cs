/*
 * Holds holdout tasks as a list; the constructor with the optional argument copies another info's
 * tasks in, and a null source leaves it empty.
 */
using System.Collections.Generic;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class HoldoutTaskInfo : List<HoldoutTask>, IHoldoutTaskInfo
    {
        public HoldoutTaskInfo()
        { }

        public HoldoutTaskInfo(IHoldoutTaskInfo holdoutinfo = null)
        {
            if (holdoutinfo != null)
            {
                AddRange(holdoutinfo);
            }
        }
    }
}
