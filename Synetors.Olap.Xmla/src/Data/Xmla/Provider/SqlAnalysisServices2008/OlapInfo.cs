/*
 * Groups the three parts of result metadata, cube list, axis layouts and cell property types,
 * built in one constructor call.
 */
namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class OlapInfo
    {
        public OlapInfo(CubeInfo cubeInfo, AxesInfo axesInfo, CellInfo cellInfo)
        {
            CubeInfo = cubeInfo;
            AxesInfo = axesInfo;
            CellInfo = cellInfo;
        }

        public CubeInfo CubeInfo { get; private set; }
        public AxesInfo AxesInfo { get; private set; }
        public CellInfo CellInfo { get; private set; }
    }
}
