using System;

namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    /// <summary>
    /// The operators of the language, one flag each, so a configuration can enable a set of them.
    /// The upper-case names are the evaluators' words for the same operators. The unary minus and
    /// plus (NegationOperator, AbsOperator) are flags of their own, apart from the binary minus and
    /// plus; the boolean NOT is only ever unary.
    /// </summary>
    [Flags]
    public enum OperatorToken
    {
        Unknown = 0,
        Not = 1 << 0,
        Plus = 1 << 1,
        Minus = 1 << 2,
        Pow = 1 << 3,
        Mult = 1 << 4,
        Div = 1 << 5,
        Mod = 1 << 6,
        Concat = 1 << 7,
        And = 1 << 8,
        Or = 1 << 9,
        LessThan = 1 << 10,
        GreaterThan = 1 << 11,
        LessThanEqual = 1 << 12,
        GreaterThanEqual = 1 << 13,
        Equal = 1 << 14,
        NotEqual = 1 << 15,
        NegationOperator = 1 << 16,
        AbsOperator = 1 << 17,
        /// <summary>
        /// Has no token in this grammar; a configuration may set it beside the operators.
        /// </summary>
        NotEmpty = 1 << 18,

        NOT = Not,
        BooleanNotOperator = Not,
        PLUS = Plus,
        MINUS = Minus,
        POW = Pow,
        MUL = Mult,
        DIV = Div,
        MOD = Mod,
        CAT = Concat,
        AND = And,
        OR = Or,
        LT = LessThan,
        GT = GreaterThan,
        LE = LessThanEqual,
        GE = GreaterThanEqual,
        EQUAL = Equal,
        NOT_EQUAL = NotEqual,

        All = Not | Plus | Minus | Pow | Mult | Div | Mod | Concat | And | Or | LessThan | GreaterThan |
              LessThanEqual | GreaterThanEqual | Equal | NotEqual | NegationOperator | AbsOperator,
    }
}
