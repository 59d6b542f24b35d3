/*
 * Describes one addressable item in the calculation mesh and how it relates to the others. A
 * reference can build new references from strings, either singly or as a range between two names.
 * It can compare itself with another reference as a sibling, a container or a subset, and can
 * resolve another reference for the left-hand or right-hand side of a formula. It also carries its
 * current value, any formula, its parent and children, and flags for deferred or visible
 * recalculation.
 */
namespace Synetors.Calculations.Engine
{
    public interface ICalculationReference
    {
        ICalculationReference CreateRange(string fromReference, string toReference);
        ICalculationReference CreateReference(string referenceString);
        bool IsSiblingReference(ICalculationReference reference);
        void MarkRelativeIndices(ICalculationReference inReference);
        ICalculationReference ResolveReference(ICalculationReference reference, ResolveReferenceType referenceType);

        bool ContainsReference(ICalculationReference inReference);

        bool IsSubsetReference(ICalculationReference inReference);

        bool RecalcDeferred { get; set; }

        bool RecalcVisible { get; set; }

        object Context { get; }

        string ElementName { get; }

        ICalculationReferenceCollection References { get; }

        bool HasRelativeIndex { get; }

        bool HasAbsoluteIndex { get; }

        bool HasScopeAll { get; }

        bool IsEnumerable { get; }

        /// <summary>
        /// The flags argument narrows which children come back, for example only those with
        /// formulas.
        /// </summary>
        ICalculationReference[] GetChildReferences(ChildReferenceType referenceType);

        string AbsoluteName { get; }

        CalculationValue Value { get; set; }

        ICalculationFormula Formula { get; }

        bool IsDataReference { get; }

        ICalculationReference Parent { get; }

        bool IsDisposedReference { get; }

        string NormalizedAbsoluteName { get; }
    }
}
