/*
 * Lists the typed properties each cell of a result carries in metadata; the constants name the
 * value, formatted-value and ordinal properties.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class CellInfo
    {
        public const string PropertyNameValue = "Value";
        public const string PropertyNameFormattedValue = "FmtValue";
        public const string PropertyNameCellOrdinal = "CellOrdinal";

        public CellInfo(IEnumerable<XmlaPropertyType> properties)
        {
            Properties = properties;
        }

        public IEnumerable<XmlaPropertyType> Properties { get; private set; }
    }
}
