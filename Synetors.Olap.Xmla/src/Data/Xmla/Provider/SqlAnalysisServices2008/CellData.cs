/*
 * Wraps the cells read from a result's CellData element, in document order.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class CellData
    {
        public const string TagName = "CellData";
        public CellData(IEnumerable<Cell> cells)
        {
            Cells = cells;
        }

        public IEnumerable<Cell> Cells { get; private set; }
    }
}
