using Synetors.Calculations.Engine;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// There is no separate operator kind; operators are carried by function tokens through
    /// FunctionOperator.
    /// </summary>
    internal enum UltraCalcFormulaTokenType
    {
        /// <summary>
        /// Value token defines a constant value.
        /// </summary>
        Value,

        /// <summary>
        /// Function token defines a function call.
        /// <see cref="Synetors.Calculations.Engine.IUltraCalcFunctionToken"/>
        /// </summary>
        Function
    }
}
