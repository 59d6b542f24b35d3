using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// The prohibited combinations of an exercise, in the order they were added. It is a plain
    /// list, so a project file stores it as XML.
    /// </summary>
    public class ProhibitionsManager : List<ProhibitedCombination>, IProhibitedCombinationInfo
    {
        public ProhibitedCombination GetProhibition(int index)
        {
            return this[index];
        }

        public void AddProhibition(ProhibitedCombination prohibition)
        {
            Add(prohibition);
        }

        public void RemoveProhibition(int index)
        {
            RemoveAt(index);
        }
    }
}
