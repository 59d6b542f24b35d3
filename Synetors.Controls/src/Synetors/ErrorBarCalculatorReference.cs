/*
 * Public enum with two members, X as 0 and Y as 1.
 */
using System.Runtime.CompilerServices;

namespace Synetors
{
    [DontHide]
    [WFWidget]
    public enum ErrorBarCalculatorReference
    {
        X,
        Y
    }
}
