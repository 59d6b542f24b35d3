/*
 * Turns filter tokens and leaf nodes back into filter text. Operators map to their keywords,
 * identifiers print their raw value, and literals are formatted by kind, with string quoting.
 * Anything unrecognised prints as "UNKNOWN" instead of throwing.
 */
using System;

namespace Synetors
{
    internal class FilterSyntaxPrintingHelper
    {
        #region public methods

        /// <summary>
        /// Maps the fourteen listed operator tokens to their lower-case keywords. Any other token,
        /// including literal kinds, yields "UNKNOWN".
        /// </summary>
        public static string OperatorToString(FilterSyntaxTokenType op)
        {
            switch (op)
            {
                case FilterSyntaxTokenType.AndToken: return "and";
                case FilterSyntaxTokenType.OrToken: return "or";
                case FilterSyntaxTokenType.EqToken: return "eq";
                case FilterSyntaxTokenType.NeToken: return "ne";
                case FilterSyntaxTokenType.LtToken: return "lt";
                case FilterSyntaxTokenType.LeToken: return "le";
                case FilterSyntaxTokenType.GtToken: return "gt";
                case FilterSyntaxTokenType.GeToken: return "ge";
                case FilterSyntaxTokenType.AddToken: return "add";
                case FilterSyntaxTokenType.SubToken: return "sub";
                case FilterSyntaxTokenType.MulToken: return "mul";
                case FilterSyntaxTokenType.DivToken: return "div";
                case FilterSyntaxTokenType.ModToken: return "mod";
                case FilterSyntaxTokenType.NotToken: return "not";

                default:
                    return "UNKNOWN";
            }
        }

        #endregion

        #region internal methods

        internal static string IdentifierToString(FilterSyntaxIdentifierExpressionSyntax node)
        {
            // A null Value prints as an empty string rather than "null".
            return node.Value == null ? "" : node.Value.ToString();
        }

        internal static string PrimitiveValueToString(FilterSyntaxPrimitiveValueExpressionSyntax node)
        {
            switch (node.ValueType)
            {
                // Embedded single quotes are doubled so the literal can be read back
                // unambiguously: a value of it's becomes 'it''s'.
                case FilterSyntaxTokenType.StringLiteral: return "'" + node.Value.ToString().Replace("'", "''") + "'";
                case FilterSyntaxTokenType.IntegerLiteral: return node.Value == null ? "" : node.Value.ToString();
                case FilterSyntaxTokenType.FloatingPointLiteral: return node.Value == null ? "" : node.Value.ToString();
                // NaN and Infinity print as fixed keywords and ignore Value.
                case FilterSyntaxTokenType.NotANumber: return "NaN";
                case FilterSyntaxTokenType.Infinity: return "Infinity";

                default:
                    return "UNKNOWN";
            }
        }

        #endregion
    }
}
