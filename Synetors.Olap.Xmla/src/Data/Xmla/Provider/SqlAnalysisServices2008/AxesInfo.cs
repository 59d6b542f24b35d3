/*
 * Groups the per-axis layout descriptions of a result's metadata, one AxisInfo for each axis.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class AxesInfo
    {
        public AxesInfo(IEnumerable<AxisInfo> axes)
        {
            Axes = axes;
        }

        public IEnumerable<AxisInfo> Axes { get; private set; }
    }
}
