/*
 * Groups the cubes listed in a result's metadata.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class CubeInfo
    {
        public CubeInfo(IEnumerable<Cube> cubes)
        {
            Cubes = cubes;
        }

        public IEnumerable<Cube> Cubes { get; private set; }
    }
}
