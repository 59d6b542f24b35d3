/*
 * Commands that add, remove or clear value conditions.
 */
namespace Synetors.Controls.Grids.Primitives
{
    public enum MeasureFilterFieldCommandType
    {
        AddValueCondition,
        RemoveValueCondition,
        ClearValueConditions
    }
}
