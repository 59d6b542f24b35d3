/*
 * Exports an axis's visual data as an untyped object.
 */
namespace Synetors.Controls.Charts
{
    internal interface IAxisVisualDataManager
    {
        object ExportVisualData(Axis axis);
    }
}
