/*
 * A Level that also keeps the HierarchyLevelDescriptor it was built from and passes every other
 * value to the base Level constructor.
 */
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap.FlatData
{
    public class FlatLevel : Level
    {
        public FlatLevel(HierarchyLevelDescriptor levelDescriptor, string name, string caption, string uniqueName, string description, int depth, Synetors.Olap.Data.IHierarchy parentHierarchy)
            : base(name, caption, uniqueName, description, depth, parentHierarchy)
        {
            this.LevelDescriptor = levelDescriptor;
        }

        public HierarchyLevelDescriptor LevelDescriptor { get; private set; }
    }
}
