/*
 * Evaluates a script to a boolean and inherits type checking.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Evaluator
{
    public interface ILogicEvaluator : ITypeChecker
    {
        bool Evaluate(string script);
    }
}
