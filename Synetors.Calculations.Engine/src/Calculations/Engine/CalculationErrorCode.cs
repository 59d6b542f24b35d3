using System.Linq;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Identifies the kind of error value that can be returned from a formula.
    /// </summary>
    public enum CalculationErrorCode
    {
        /// <summary>
        /// Reference is 0, so default(CalculationErrorCode) reads as a reference error and not as
        /// "no error".
        /// </summary>
        Reference,
        Value,
        Div,
        NA,
        Num,
        Circularity
    }
}
