using System;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Represents a generic (and loose) parse tree that comprises <see cref="SyntaxNode"/> objects. 
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Syntax trees are populated via the <see cref="SyntaxParser"/> object's various <b>Parse</b> methods.
    /// </para>
    /// </remarks>
    public class SyntaxTree
    {
        private SyntaxNode _rootNode;
        /// <summary>
        /// The snapshot must not be null, but the root node can be null, and then the offset lookup
        /// cannot run.
        /// </summary>
        private Documents.TextDocumentSnapshot _snapshot;
        
        internal SyntaxTree(Synetors.Documents.TextDocumentSnapshot snapshot, SyntaxNode rootNode)
        {
            if (snapshot == null)
                throw new ArgumentNullException("snapshot");
            _snapshot = snapshot;
            _rootNode = rootNode;
        }
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// For debug purposes only, this method returns the name of the type.
        /// </para>
        /// </remarks>
        public override string ToString()
        {
            return string.Format("SyntaxTree", new object[0]);
        }
        /// <summary>
        /// Returns a <see cref="SyntaxNode"/> that is the root of the parse tree.
        /// </summary>
        public SyntaxNode RootNode { get { return _rootNode; } }        

        /// <summary>
        /// Returns the snapshot associated with the tree.
        /// </summary>
        public Documents.TextDocumentSnapshot Snapshot { get { return _snapshot; } }
        internal Synetors.SyntaxParsing.Internal.TokenLineBufferInternal LineBuffer
        {
            get { return _snapshot.TokenLineBuffer; }
        }
        internal SyntaxNode TerminalNodeFromOffset(int offset, bool includeLeadingTrivia = true)
        {
            return TerminalNodeFromOffset(offset, _rootNode, includeLeadingTrivia);
        }
        /// <summary>
        /// Depth-first search in child order. It returns the first terminal whose range holds the
        /// offset, or null when no terminal holds it.
        /// </summary>
        private static SyntaxNode TerminalNodeFromOffset(int offset, SyntaxNode parent, bool includeLeadingTrivia = true)
        {
            for (int i = 0; i < parent.ChildNodeCount; i++)
            {
                SyntaxNode child = parent.GetChildNodeAtIndex(i);
                var terminalNode = child.IsTerminalNode ? child.NodeInternal as Internal.TerminalSyntaxNode : null;
                if (terminalNode != null)
                {
                    // With includeLeadingTrivia false, the range starts after the leading trivia,
                    // so an offset inside trivia matches no token.
                    int offsetStart = child.OverallOffset;
                    if (!includeLeadingTrivia)
                        offsetStart += child.LeadingTriviaLength;
                    var l = child.Length;
                    // The end offset is inclusive. A terminal at 10 with length 3 covers offsets
                    // 10 to 12, and a zero-length terminal matches only its own start offset.
                    int offsetEnd = l == 0
                                  ? offsetStart
                                  : offsetStart + l - 1;
                    if (offsetStart <= offset && offsetEnd >= offset)
                        return child;
                }
                else
                {
                    child = TerminalNodeFromOffset(offset, child, includeLeadingTrivia);
                    if (child != null)
                        return child;
                }
            }

            return null;
        }
    }
}
