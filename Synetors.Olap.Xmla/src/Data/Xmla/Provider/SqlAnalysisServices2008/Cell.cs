/*
 * Holds one cell of a result: its ordinal position and its properties as name/text pairs.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Cell
    {
        public const string TagName = "Cell";
        public const string CellOrdinalAttribute = "CellOrdinal";
        public const string PropertyNameValue = "Value";
        public const string PropertyNameFormattedValue = "FmtValue";

        /// <summary>
        /// Deserializer fills this from the CellOrdinal attribute and from every child element of
        /// Cell; Value and FmtValue name two of those children.
        /// </summary>
        public Cell(int cellOrdinal, IEnumerable<XmlaProperty> properties)
        {
            CellOrdinal = cellOrdinal;
            Properties = properties;
        }

        public int CellOrdinal { get; private set; }

        public IEnumerable<XmlaProperty> Properties { get; private set; }

    }
}
