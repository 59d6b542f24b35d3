/*
 * The kinds of change that can happen to a reference, including formulas being added or deleted.
 */
namespace Synetors.Calculations.Engine
{
    internal enum ReferenceActionCode
    {
        NA,
        Create,
        Remove,
        Insert,
        Delete,
        Resync,
        Sort,
        Visible,
        AddFormula,
        DeleteFormula
    }
}
