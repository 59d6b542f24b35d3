/*
 * The reasons a value can be dirtied: references, rows or formulas added or removed, a rows
 * collection resynched, sorted or changed in visibility, or a value changing.
 */
namespace Synetors.Calculations
{
    using Synetors.Calculations.Engine;

    public enum ValueDirtiedAction
    {
        ReferenceAdded,
        ReferenceRemoved,
        RowReferenceAdded,
        RowReferenceRemoved,
        RowsCollectionReferenceResynched,
        RowsCollectionReferenceSorted,
        RowsCollectionVisibilityChanged,
        FormulaAdded,
        FormulaRemoved,
        ValueChanged
    }
}
