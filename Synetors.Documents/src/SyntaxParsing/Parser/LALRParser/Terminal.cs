/*
 * A production term wrapping a TerminalSymbol, equal to any other Terminal that holds the same
 * symbol instance.
 */
namespace Synetors.SyntaxParsing.Parser.LALRParser
{
    internal class Terminal : TermBase
    {
        /// <summary>
        /// Taken from the symbol once at construction, or 0 when the symbol is null.
        /// </summary>
        private int cachedHashCode;
        private TerminalSymbol terminalSymbol;

        internal Terminal(TerminalSymbol terminalSymbol)
        {
            this.terminalSymbol = terminalSymbol;
            if (this.terminalSymbol != null)
                this.cachedHashCode = this.terminalSymbol.GetHashCode();
        }

        internal TerminalSymbol TerminalSymbol
        {
            get { return this.terminalSymbol; }
        }

        public override string ToString()
        {
            return this.TerminalSymbol.Name;
        }

        internal override Symbol Symbol
        {
            get
            {
                return this.terminalSymbol;
            }
        }

        public override int GetHashCode()
        {
            return this.cachedHashCode;
        }

        /// <summary>
        /// The reference check handles comparing an instance with itself; otherwise the wrapped
        /// symbols are compared by reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
                return true;

            Terminal term = obj as Terminal;
            return term != null && this.terminalSymbol == term.terminalSymbol;
        }
    }
}
