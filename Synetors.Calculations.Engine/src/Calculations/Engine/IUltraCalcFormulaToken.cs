/*
 * The base for formula tokens; Type tells a value token from a function token.
 */
namespace Synetors.Calculations.Engine
{
    using System;

    internal interface IUltraCalcFormulaToken
    {
        UltraCalcFormulaTokenType Type { get; }
    }
}
