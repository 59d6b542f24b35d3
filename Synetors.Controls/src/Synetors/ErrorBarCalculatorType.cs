/*
 * Public enum of five calculator kinds; IErrorBarCalculator.GetCalculatorType returns one of them.
 */
using System.Runtime.CompilerServices;

namespace Synetors
{
    [DontHide]
    [WFWidget]
    public enum ErrorBarCalculatorType
    {
        Fixed,
        Percentage,
        Data,
        StandardDeviation,
        StandardError
    }
}
