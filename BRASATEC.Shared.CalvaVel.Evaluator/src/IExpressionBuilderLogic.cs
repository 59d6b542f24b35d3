/*
 * Hooks that turn identifiers and function calls into LINQ expression trees, plus a flag for
 * nullable value types.
 */
using BRASATEC.Shared.CalvaVel.Abstractions;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRASATEC.Shared.CalvaVel.Evaluator
{
    public interface IExpressionBuilderLogic
    {
        Expression IdentifierToExpressionTree(string identifierName, CalvaVelType valueType, ParameterExpression parameter);
        /// <summary>
        /// Each argument carries a set of possible types rather than one fixed type.
        /// </summary>
        Expression FunctionCallToExpressionTree(string functionName, ISet<CalvaVelType>[] argumentTypes, Expression[] expressions);
        bool NullableValueTypes { get; }
    }
}
