/*
 * A function-call token with a name, an argument count, and a nullable operator kind.
 */
namespace Synetors.Calculations.Engine
{
    internal interface IUltraCalcFunctionToken : IUltraCalcFormulaToken
    {
        int ArgumentCount { get; }

        string FunctionName { get; }

        UltraCalcOperatorFunction? FunctionOperator { get; }
    }
}
