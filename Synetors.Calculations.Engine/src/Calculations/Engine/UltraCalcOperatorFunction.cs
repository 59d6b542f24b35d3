using Synetors.Calculations.Engine;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// These values do not match UCparserConstants: OP_PLUS is 1015 but Add is 0, and OP_GT
    /// precedes OP_GE while GreaterThanOrEqual precedes GreaterThan. Map between the two by name,
    /// never by arithmetic.
    /// </summary>
    internal enum UltraCalcOperatorFunction
    {
        /// <summary>
        /// Add
        /// </summary>
        Add,
        /// <summary>
        /// Subtract
        /// </summary>
        Subtract,
        /// <summary>
        /// Multiply
        /// </summary>
        Multiply,
        /// <summary>
        /// Divide
        /// </summary>
        Divide,
        /// <summary>
        /// Equal to
        /// </summary>
        Equal,
        /// <summary>
        /// Not Equal to
        /// </summary>
        NotEqual,
        /// <summary>
        /// Greater the or Equal to
        /// </summary>
        GreaterThanOrEqual,
        /// <summary>
        /// Greater than
        /// </summary>
        GreaterThan,
        /// <summary>
        /// Less than or equal to
        /// </summary>
        LessThanOrEqual,
        /// <summary>
        /// Less Than
        /// </summary>
        LessThan,
        /// <summary>
        /// Concatenate
        /// </summary>
        Concatenate,
        /// <summary>
        /// Exponent
        /// </summary>
        Exponent,
        /// <summary>
        /// Percent
        /// </summary>
        Percent,
        /// <summary>
        /// Unary Minus
        /// </summary>
        UnaryMinus,
        /// <summary>
        /// Unary Plus
        /// </summary>
		UnaryPlus
    }
}
