/*
 * Declares an enum of opening and closing group, repetition and optional symbols, plus None.
 */
namespace Synetors.SyntaxParsing.Ebnf
{
    enum BlockSymbolType
    {
        None,
        GroupOpening,
        GroupClosing,
        RepetitionOpening,
        RepetitionClosing,
        OptionalOpening,
        OptionalClosing
    }
}
