/*
 * Commands that add, remove or clear label conditions, or select a hierarchy subtree.
 */
namespace Synetors.Controls.Grids.Primitives
{
    public enum AdvancedFilterFieldCommandType
    {
        AddLabelCondition,
        RemoveLabelCondition,
        ClearLabelConditions,
        SelectHierarchySubTree
    }
}
