/*
 * Numeric codes for the formula parser, split into two blocks. Codes in the 1000s are lexical
 * tokens: parentheses, numbers, text, whitespace, the comparison, arithmetic, concatenation and
 * percent operators, argument and range separators, references and quoted strings. Codes in the
 * 2000s are parse-tree node types, one for each grammar level from the whole formula through
 * comparison, concatenation, additive, multiplicative, exponent, prefix and postfix terms, down to
 * constants, ranges and function calls.
 */
using Synetors.Calculations.Engine;

namespace Synetors.Calculations.Engine
{
    internal enum UCparserConstants
    {
        // Tokens
        LEFT_PAREN = 1001,
        RIGHT_PAREN = 1002,
        NUMBER = 1003,
        TEXT = 1004,
        WHITESPACE = 1005,
        OP_DOT = 1006,
        OP_EQUAL = 1007,
        OP_GT = 1008,
        OP_LT = 1009,
        OP_GE = 1010,
        OP_LE = 1011,
        OP_NE = 1012,
        /// <summary>
        /// A second spelling of not-equal gets its own token code, separate from OP_NE.
        /// </summary>
        OP_ALT_NE = 1013,
        OP_CONCAT = 1014,
        OP_PLUS = 1015,
        OP_MINUS = 1016,
        OP_TIMES = 1017,
        OP_DIV = 1018,
        OP_EXPON = 1019,
        OP_PERCENT = 1020,
        ARG_SEP = 1021,
        RANGE_SEP = 1022,
        REFERENCE = 1023,
        QUOTED_STRING = 1024,
        // NodeTypes
        FORMULA = 2001,
        COMPARISON_OP = 2002,
        COMPARISON_TERM = 2003,
        CONCAT_OP = 2004,
        CONCAT_TERM = 2005,
        ADDITIVE_OP = 2006,
        ADDITIVE_TERM = 2007,
        MULT_OP = 2008,
        MULT_TERM = 2009,
        EXPON_OP = 2010,
        POSTFIX_OP = 2011,
        EXPON_TERM = 2012,
        PREFIX_OP = 2013,
        POSTFIX_TERM = 2014,
        CONSTANT = 2015,
        TERM = 2016,
        RANGE = 2017,
        FUNC_ID = 2018,
        FUNC_ARGS = 2019,
        FUNC_ARG = 2020,
        FUNCTION = 2021,
    }
}
