/*
 * Exposes four read-only axis filter elements, for columns, rows, filters and measures.
 */
namespace Synetors.Olap.Xmla
{
    public interface IMdxFilterInfo
    {
		IAxisFilterElement ColumnsFilter { get; }
		IAxisFilterElement RowsFilter { get; }
		IAxisFilterElement FiltersFilter { get; }
		IAxisFilterElement MeasureFilter { get; }
    }
}
