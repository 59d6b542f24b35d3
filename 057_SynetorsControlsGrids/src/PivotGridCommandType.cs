/*
 * Names the grid commands. MultiDimensional, RemoveColumns, RemoveRows and RemoveMeasures have no
 * case in XamPivotGridCommandSource, so they resolve to null.
 */
namespace Synetors.Controls.Grids
{
    public enum PivotGridCommandType
    {
        NeedChangeSource,
        MultiDimensional,
        RefreshGrid,
        RefreshGridImmediately,
        LoadCubes,
        PivotGrid,
        RequestMembers,
        RemoveColumns,
        RemoveRows,
        RemoveMeasures,
        PivotChanged,
        RemoveFilterCell,
        SwitchAxisMember,
        SortAxisMember,
        HideAxis
    }
}
