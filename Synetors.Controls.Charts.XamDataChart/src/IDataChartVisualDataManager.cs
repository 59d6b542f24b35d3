/*
 * Exports a XamDataChart's visual data as an untyped object.
 */
using Synetors.Controls.Charts.Util;
namespace Synetors.Controls.Charts
{
    internal interface IDataChartVisualDataManager
    {
        object ExportVisualData(XamDataChart xamDataChart);
    }
    
}
