/*
 * Describes one axis in result metadata by its name and the hierarchies laid out along it, each
 * with its own property types.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class AxisInfo
    {
        public AxisInfo(string name, IEnumerable<HierarchyInfo> hierarchies)
        {
            Hierarchies = hierarchies;
            Name = name;
        }

        public IEnumerable<HierarchyInfo> Hierarchies { get; private set; }

        public string Name { get; private set; }
    }
}
