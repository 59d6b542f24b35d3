/*
 * Declares two bool-returning delegates, one taking a NonTerminalRule and one taking a
 * TerminalRule.
 */
namespace Synetors.SyntaxParsing
{
    using Synetors.SyntaxParsing.Internal;
    using Synetors.SyntaxParsing.Ebnf;


    internal delegate bool NonTerminalRuleHandler( NonTerminalRule rule );

    internal delegate bool TerminalRuleHandler( TerminalRule rule );
}
