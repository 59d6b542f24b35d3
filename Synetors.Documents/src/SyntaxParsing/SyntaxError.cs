using System.Diagnostics;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Class containing context specific information about a syntax error on a node within the syntax tree.
    /// </summary>
    [DebuggerDisplay("{Text}")]
    public class SyntaxError
    {
        /// <summary>
        /// The wrapped node is always an error node, since SyntaxError is only built by GetError.
        /// </summary>
        private SyntaxNode _errorNode;

        internal SyntaxError(SyntaxNode errorNode)
        {
            this._errorNode = errorNode;
        }

        /// <summary>
        /// The error text.
        /// </summary>
        public string Text { get { return this._errorNode.GetText(); } }

        public SyntaxNode Node { get { return this._errorNode; } }
    }
}
