/*
 * Base of all production terms; by default a term has no symbol and no child terms, and subclasses
 * override Symbol.
 */
namespace Synetors.SyntaxParsing.Parser.LALRParser
{
    internal class TermBase
    {
        internal virtual bool HasTerms
        {
            get { return false; }
        }

        internal virtual Symbol Symbol
        {
            get { return null; }
        }

        /// <summary>
        /// Returns -1 for terms with no symbol, such as Repetition.
        /// </summary>
        internal int SymbolId
        {
            get
            {
                Symbol symbol = this.Symbol;
                if (symbol == null)
                    return -1;

                return symbol.IdAsShort;
            }
        }

        /// <summary>
        /// True only for a terminal whose Id equals the end-of-stream identifier.
        /// </summary>
        internal bool IsEndOfStream
        {
            get
            {
                TerminalSymbol ts = this.Symbol as TerminalSymbol;
                return ts != null && ts.Id == TerminalSymbol.EndOfStreamSymbolIdentifier;
            }
        }
    }
}
