/*
 * Describes a formula to the engine: its source text, syntax-error state, the references it
 * depends on, its base reference, and evaluation against a reference.
 */
namespace Synetors.Calculations.Engine
{
    public interface ICalculationFormula
    {
        CalculationValue Evaluate(ICalculationReference reference);

        string FormulaString { get; }

        bool HasSyntaxError { get; }

        bool HasAlwaysDirty { get; }

        string SyntaxError { get; }

        ICalculationReferenceCollection References { get; }

        ICalculationReference BaseReference { get; }
    }
}
