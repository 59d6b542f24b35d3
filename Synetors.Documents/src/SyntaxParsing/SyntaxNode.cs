using System;
using System.Collections;
using System.Collections.Generic;
using Synetors.Documents;
using System.Threading;
using Synetors.SyntaxParsing.Internal;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Class containing context specific information about a syntax node and its relationship to a source code document and its syntax tree.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Note that <see cref="SyntaxNode"/> instances are transient and should not be held onto such as by storing in a static variable. 
    /// A new snapshot is created whenever the document changes, thus invalidating previously returned <see cref="SyntaxNode"/> instances.
    /// </para>
    /// <para class="note">
    /// <b>Note</b>: Null trivia or token nodes that have no source text and are used merely to hold semantic information are not included in the syntax tree.
    /// </para>
    /// </remarks>
    /// <seealso cref="SyntaxNode"/>
    public class SyntaxNode
    {
        #region Member Variables

        /// <summary>
        /// Wrapped parser node; equality and hashing use its reference identity together with the
        /// snapshot's.
        /// </summary>
        private readonly ISyntaxNode _node;
        private readonly SyntaxNode _parent;
        /// <summary>
        /// Offset relative to the parent's start, not to the document; OverallOffset sums these up
        /// the parent chain.
        /// </summary>
        private readonly int _offset;
        /// <summary>
        /// Position among the parent's children, or -1 when the node was not reached through a
        /// parent (the root).
        /// </summary>
        private readonly int _index;
        private readonly LanguageBase _language;
        private readonly TextDocumentSnapshot _snapshot;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// The root is built with a null parent and offset 0, so its relative offset is also its
        /// document offset.
        /// </summary>
        internal SyntaxNode(
            SyntaxNode parent, 
            TextDocumentSnapshot snapshot, 
            LanguageBase parentLanguage, 
            ISyntaxNode node, 
            int offset, int index = -1)
        {
            if (snapshot == null)
                throw new ArgumentNullException("snapshot");

            if (node == null)
                throw new ArgumentNullException("node");

            if (parentLanguage == null)
                throw new ArgumentNullException("parent language");

            // Only terminal and nonterminal nodes are accepted, because terminal/nonterminal tests
            // elsewhere decide which symbol table and which traversal apply.
            if (node as TerminalSyntaxNode == null &&
                node as NonTerminalSyntaxNode == null)
            {
                throw new ArgumentException("node can only be a TerminalSyntaxNode or NonTerminalSyntaxNode");
            }

            this._parent = parent;
            this._snapshot = snapshot;
            this._node = node;
            this._offset = offset;
            this._index = index;
            this._language = parentLanguage;

            // A terminal takes its language from its own token, which may differ from the parent's
            // language when languages are embedded in one document.
            var t = node as TerminalSyntaxNode;
            if (t != null)
                this._language = t.Token.Language;

            // Reached when a root's first terminal is null, so CreateRootNode yields no language.
            if (this._language == null)
                throw new ArgumentException("SyntaxNode must have a language");
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region Equals

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>, false otherwise.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        public override bool Equals(object obj)
        {
            SyntaxNode syntaxNode = obj as SyntaxNode;
            // Two wrappers are equal only when they wrap the same parser node in the same
            // snapshot; matching offsets alone, or the same node in a different snapshot, are not
            // enough.
            return syntaxNode != null && ReferenceEquals(syntaxNode._node, this._node) && ReferenceEquals(syntaxNode._snapshot, this._snapshot);
        }

        #endregion // Equals

        #region GetHashCode

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the same two references that Equals compares, so equal instances hash
            // alike.
            return this._node.GetHashCode() ^ this._snapshot.GetHashCode();
        }

        #endregion // GetHashCode

        #region ToString

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            TerminalSyntaxNode tNode = this._node as TerminalSyntaxNode;
            if (tNode != null)
            {
                // An error node is also a terminal, so it is tested before the plain token text is
                // used.
                ErrorSyntaxNode errorNode = tNode as ErrorSyntaxNode;
                if (errorNode != null)
                    return errorNode.ToString();

                return tNode.Token.ToString();
            }

            Symbol symbol = this.Symbol;
            return symbol != null ? symbol.Name : base.ToString();
        }

        #endregion // ToString

        #endregion // Base Class Overrides

        #region Properties

        #region Public Properties

        #region ChildNodeCount

        /// <summary>
        /// Gets the number of child nodes.
        /// </summary>
        /// <value>
        /// Returns 0 if this node represents a terminal node in the grammar; otherwise the number of child nodes in a nonterminal node.
        /// </value>
        public int ChildNodeCount
        {
            get { return this._node.ChildCount; }
        }

        #endregion // ChildNodeCount

        #region HasErrors

        /// <summary>
        /// Indicates whether the node or any of its descendants is an <see cref="SyntaxError"/> node.
        /// </summary>
        public bool HasErrors
        {
            get { return this._node.HasErrors; }
        }

        #endregion // HasErrors

        #region Index

        /// <summary>
        /// Gets the position of this node among its <see cref="Parent"/>'s children.
        /// </summary>
        public int Index
        {
            get { return this._index; }
        }

        #endregion // Index

        #region IsTerminalNode

        /// <summary>
        /// Indicates whether this node represents a terminal.
        /// </summary>
        public bool IsTerminalNode
        {
            get { return this._node is TerminalSyntaxNode; }
        }

        #endregion // IsTerminalNode

        #region IsErrorNode

        /// <summary>
        /// Indicates whether this node is a <see cref="SyntaxError"/> node.
        /// </summary>
        public bool IsErrorNode
        {
            get { return this._node is ErrorSyntaxNode; }
        }

        #endregion // IsErrorNode

        #region Language

        /// <summary>
        /// Gets the <see cref="LanguageBase"/> associated with the node.
        /// </summary>
        public LanguageBase Language
        {
            get { return this._language; }
        }

        #endregion // Language

        #region LeadingTriviaLength

        /// <summary>
        /// Gets the length of the leading trivia.
        /// </summary>
        /// <value>
        /// Returns the length of the leading trivia of the <see cref="GetFirstTerminalNode"/> which represents the concrete syntax (including the whitespace).
        /// </value>
        public int LeadingTriviaLength
        {
            get
            {
                // For a nonterminal this walks down the first-child chain each time it is read, so
                // the cost grows with tree depth.
                TerminalSyntaxNode ts = this.GetFirstTerminalNode()._node as TerminalSyntaxNode;

                return ts != null ? ts.LeadingTriviaLength : 0;
            }
        }

        #endregion // LeadingTriviaLength

        #region Length

        /// <summary>
        /// Gets the length of the node.
        /// </summary>
        public int Length
        {
            get { return this._node.Length; }
        }

        #endregion // Length

        #region OverallOffset

        /// <summary>
        /// Returns the current node's offset within the snapshot.
        /// </summary>
        public int OverallOffset
        {
            get
            {
                // Recomputed on each read by recursion up to the root, so cost is proportional to
                // depth. Example: root 0, child at 10, grandchild at 4 gives 14.
                return this._parent != null
                    ? this._parent.OverallOffset + this._offset
                    : this._offset;

            }
        }

        #endregion // OverallOffset

        #region Parent

        /// <summary>
        /// Gets the <see cref="SyntaxNode"/> which represents the enclosing rule.
        /// </summary>
        public SyntaxNode Parent
        {
            get { return this._parent; }
        }

        #endregion // Parent

        #region RelativeOffset

        /// <summary>
        /// Returns the current node's offset from its parent node within the snapshot.
        /// </summary>
        public int RelativeOffset { get { return this._offset; } }

        #endregion // RelativeOffset

        #region Snapshot

        /// <summary>
        /// Indicates the text document version this node is associated with.
        /// </summary>
        public TextDocumentSnapshot Snapshot
        {
            get { return this._snapshot; }
        }

        #endregion // Snapshot

        #region SnapshotSpan

        /// <summary>
        /// The <see cref="SnapshotSpan"/> for this node within its text document.
        /// </summary>
        public SnapshotSpan SnapshotSpan { get { return new SnapshotSpan(Snapshot, TextSpan); } }

        #endregion // SnapshotSpan

        #region Symbol

        /// <summary>
        /// Gets the <see cref="Symbol"/> which this node represents.
        /// </summary>
        public Symbol Symbol
        {
            get
            {
                Grammar g = this._language.Grammar;
                if (this.IsTerminalNode)
                {
                    // Terminal and nonterminal ids index two separate tables, so the same id can
                    // name two different symbols.
                    return g.TerminalSymbols[this.SymbolId];
                }
                else
                {
                    return g.NonTerminalSymbols[this.SymbolId];
                }
            }
        }

        #endregion // Symbol

        #region SymbolId

        /// <summary>
        /// Gets id of the <see cref="Symbol"/> which this node represents.
        /// </summary>
        public int SymbolId { get { return this._node.SymbolId; } }

        #endregion // SymbolId

        #region TextSpan

        /// <summary>
        /// Represents the text spanned by this node which does not include whitespace.
        /// </summary>
        public TextSpan TextSpan
        {
            get
            {
                int ltl = this.LeadingTriviaLength;
                // Leading trivia is cut from both ends of the sum. Example: offset 20, length 9,
                // trivia 3 gives span 23..29 of length 6.
                return new TextSpan(this.OverallOffset + ltl, this.Length - ltl);
            }
        }

        #endregion // TextSpan

        #region NodeInternal

        internal ISyntaxNode NodeInternal { get { return _node; } }

        #endregion // NodeInternal

        #endregion // Public Properties

        #endregion // Properties

        #region Methods

        #region Public 

        #region AncestorNodes

        /// <summary>
        /// Gets an <see cref="IEnumerable{SyntaxNode}"/> over the ancestors of this node.
        /// </summary>
        /// <param name="includeSelf">
        /// Specifies whether to include the <see cref="SyntaxNode"/> instance on which this method was called as part of the enumeration.
        /// </param>
        /// <returns>An <see cref="IEnumerable{SyntaxNode}"/> over all the ancestor nodes of this node.</returns>
        public IEnumerable<SyntaxNode> AncestorNodes(bool includeSelf = true)
        {
            // With includeSelf false on the root there is nothing to walk, so the shared empty
            // sequence is returned.
            SyntaxNode node = includeSelf ? this : this.Parent;

            return node != null
                ? new AncestorEnumerable(node)
                : (IEnumerable<SyntaxNode>)EmptyEnumerable.Instance;
        }

        #endregion // AncestorNodes

        #region ChildNodes

        /// <summary>
        /// Gets child nodes of this node.
        /// </summary>
        /// <param name="span">Optional argument to limit child nodes to a text span.</param>
        /// <param name="filter">Optional function to filter child nodes that is called for each node returned by the enumerator.</param>
        /// <param name="enumerateBackwards">Specify true to enumerate backwards starting with the last child node; false to start with the first node.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{SyntaxNode}"/> that can be enumerated.</returns>
        public IEnumerable<SyntaxNode> ChildNodes(
            TextSpan? span = null,
            Func<SyntaxNode, bool> filter = null,
            bool enumerateBackwards = false)
        {
            return new ChildEnumerable(this, span, filter, enumerateBackwards);
        }

        #endregion // ChildNodes

        #region DescendantErrors

        /// <summary>
        /// Returns all descendant <see cref="SyntaxError"/> nodes.
        /// </summary>
        /// <param name="span">Optional argument to limit errors to a text span.</param>
        /// <param name="enumerateBackwards">Specify true to enumerate backwards starting with the last node; false to start with the first node.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{SyntaxError}"/> that can be enumerated.</returns>
        public IEnumerable<SyntaxError> DescendantErrors(
            TextSpan? span = null,
            bool enumerateBackwards = false)
        {
            // A node with no errors anywhere below it yields nothing, without starting a
            // traversal.
            if (this.HasErrors)
            {
                // Set by the filter and read after each yielded node, so enumeration stops once a
                // terminal reaches the span boundary in the current direction.
                bool endEumeration = false;

                // Terminals must lie wholly inside the span. Nonterminals only need to overlap it
                // so that errors deeper down can still be reached.
                Func<SyntaxNode, SyntaxNodeFilterAction> filter = node =>
                {
                    bool isTerminal = node.IsTerminalNode;

                    // for the comparison, this needs to be the offset we consider 
                    // for the node within this document as the offsets of the 
                    // child nodes of this node do not reflect the actual start of the node.
                    // Containment is used for terminal nodes while intersection
                    // is kept for non-terminal nodes.
                    if (span != null)
                    {
                        if (isTerminal)
                        {
                            var ltl = node.LeadingTriviaLength;
                            var nodeOffset = node.OverallOffset + ltl;
                            var nodeEnd = nodeOffset + node.Length - ltl;

                            // we want to know when we hit the end of consideration.
                            if (enumerateBackwards)
                                endEumeration = nodeOffset <= span.Value.Offset;
                            else
                                endEumeration = nodeEnd >= span.Value.End;

                            // Calculate the current node matching based on our calculations above.
                            //
                            bool isMatch = nodeOffset >= span.Value.Offset && nodeEnd <= span.Value.End;

                            if (!isMatch)
                                return SyntaxNodeFilterAction.SkipNodeAndItsDescendants;
                        }
                        else if (!span.Value.IntersectsWith(node.TextSpan))
                        {
                            return SyntaxNodeFilterAction.SkipNodeAndItsDescendants;
                        }
                    }


                    // Prunes whole subtrees that have no errors, so only branches that hold an
                    // error are walked.
                    if (!node.HasErrors)
                        return SyntaxNodeFilterAction.SkipNodeAndItsDescendants;

                    if (isTerminal)
                    {
                        if (!node.IsErrorNode)
                            return SyntaxNodeFilterAction.SkipNodeAndItsDescendants;

                        return SyntaxNodeFilterAction.ReturnNodeButSkipDescendants;
                    }

                    // A nonterminal with errors is not returned itself, but its children are still
                    // visited.
                    return SyntaxNodeFilterAction.SkipNode;
                };

                foreach (SyntaxNode node in this.DescendantNodes(span, filter, enumerateBackwards))
                {
                    SyntaxError error = node.GetError();

                    if (error != null)
                        yield return error;

                    // The check comes after the yield, so the error on the boundary node itself is
                    // still returned before the loop stops.
                    if (endEumeration)
                        break;
                }
            }
        }

        #endregion // DescendantErrors

        #region DescendantNodes

        /// <summary>
        /// Gets descendant nodes.
        /// </summary>
        /// <param name="span">Optional argument to limit returned descendant nodes to a text span.</param>
        /// <param name="filter">Optional function to filter descendant nodes. This function is called for each node on the stack returned by the enumerator.</param>
        /// <param name="enumerateBackwards">Specify true to enumerate backwards starting with the last descendent node; false to start with the first node.</param>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{SyntaxNode}"/> that can be enumerated.</returns>
        public IEnumerable<SyntaxNode> DescendantNodes(
            TextSpan? span = null,
            Func<SyntaxNode, SyntaxNodeFilterAction> filter = null,
            bool enumerateBackwards = false)
        {
            return new DescendantEnumerable(this, span, filter, enumerateBackwards);
        }

        #endregion // DescendantNodes

        #region GetChildEnumerator

        internal IEnumerator<SyntaxNode> GetChildEnumerator(
            TextSpan? span = null,
            Func<SyntaxNode, bool> filter = null,
            bool enumerateBackwards = false)
        {
            return new ChildEnumerator(this, span, filter, enumerateBackwards);
        }

        #endregion // GetChildEnumerator

        #region GetChildNodeAtIndex

        /// <summary>
        /// Gets the node at the specified index.
        /// </summary>
        /// <param name="childIndex">The index of the child node.</param>
        /// <returns>The child <see cref="SyntaxNode"/> at the index.</returns>
        public SyntaxNode GetChildNodeAtIndex(int childIndex)
        {
            // Terminal nodes have no children, so any index is out of range for them.
            if (!(this._node is NonTerminalSyntaxNode))
                throw new IndexOutOfRangeException();

            NonTerminalSyntaxNode ns = (NonTerminalSyntaxNode)this._node;

            int childCount = ns.ChildCount;

            if (childIndex < 0 || childIndex >= childCount)
                throw new IndexOutOfRangeException();

            ISyntaxNode childNode = ns.GetNodeAtIndex(childIndex);

            // We can calculate our own offset.
            int offset = ns.GetOffsetOfNode(childIndex);

            return new SyntaxNode(this, this._snapshot, this._language, childNode, offset, childIndex);
        }

        #endregion // GetChildNodeAtIndex

        #region GetError

        /// <summary>
        /// Gets <see cref="SyntaxError"/> for this node or null if the node is not an error.
        /// </summary>
        /// <returns><see cref="SyntaxError"/></returns>
        public SyntaxError GetError()
        {
            return this.IsErrorNode ? new SyntaxError(this) : null;
        }

        #endregion // GetError

        #region GetFirstTerminalNode

        /// <summary>
        /// Gets the first terminal node.
        /// </summary>
        /// <returns>A <see cref="SyntaxNode"/> representing the first terminal node within this node or this node it it is a terminal node.</returns>
        public SyntaxNode GetFirstTerminalNode()
        {
            return this.GetTerminalNodeHelper(true);
        }

        #endregion // GetFirstTerminalNode

        #region GetLastTerminalNode

        /// <summary>
        /// Gets the last terminal node.
        /// </summary>
        /// <returns>A <see cref="SyntaxNode"/> representing the last terminal node within this node or this node it it is a terminal node.</returns>
        public SyntaxNode GetLastTerminalNode()
        {
            return this.GetTerminalNodeHelper(false);
        }

        #endregion // GetLastTerminalNode

        #region GetText

        /// <summary>
        /// Gets the associated source text with or without leading whitespace.
        /// </summary>
        /// <param name="includeLeadingWhitespace">True to include leading whitespace.</param>
        /// <returns>Source text represented by this node.</returns>
        public string GetText(bool includeLeadingWhitespace = false)
        {
            var realStart = this.OverallOffset;
            var realLength = this.Length;

            if (!includeLeadingWhitespace)
            {
                var firstTerminal = this.GetFirstTerminalNode();

                // For a nonterminal, the first terminal's leading trivia is the amount cut.
                var ltl = this.IsTerminalNode
                    ? this.LeadingTriviaLength
                    : firstTerminal.LeadingTriviaLength;

                realStart += ltl;
                realLength -= ltl;
            }

            return _snapshot.GetText(realStart, realLength);
        }

        #endregion // GetText

        #endregion // Public Methods

        #region Internal/Private

        #region CreateRootNode

        /// <summary>
        /// Creates root node.
        /// </summary>
        /// <param name="snapshot">The <see cref="TextDocumentSnapshot"/> of the version for this node.</param>
        /// <param name="rootNode">The root node in the syntax tree.</param>
        /// <returns>SyntaxNode</returns>
        internal static SyntaxNode CreateRootNode(TextDocumentSnapshot snapshot, NonTerminalSyntaxNode rootNode)
        {
            TerminalSyntaxNode tn = rootNode.GetFirstTerminalNode();
            // A tree with no terminal gives a null language, and the constructor then throws.
            var parentLanguage = tn == null ? null : tn.Token.Language;

            return new SyntaxNode(null, snapshot, parentLanguage, rootNode, 0);
        }

        #endregion // CreateRootNode

        #region GetTerminalNodeHelper

        /// <summary>
        /// Descends through the first or last child of each level until it reaches a terminal. A
        /// nonterminal with no children makes GetChildNodeAtIndex throw.
        /// </summary>
        private SyntaxNode GetTerminalNodeHelper(bool first)
        {
            if (this.IsTerminalNode)
                return this;

            int index = first ? 0 : this.ChildNodeCount - 1;

            SyntaxNode node = this.GetChildNodeAtIndex(index);

            return node.GetTerminalNodeHelper(first);
        }

        #endregion // GetTerminalNodeHelper

        #endregion // Internal/Private

        #endregion // Methods

        #region Private Classes

        #region EmptyEnumerable

        /// <summary>
        /// Shared instance with no state, returned when an ancestor walk has no starting node.
        /// </summary>
        private class EmptyEnumerable : IEnumerable<SyntaxNode>
        {
            public IEnumerator<SyntaxNode> GetEnumerator()
            {
                return EmptyEnumerator.Instance;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }

            internal static readonly EmptyEnumerable Instance = new EmptyEnumerable();

            // singleton
            private EmptyEnumerable() { }
        }

        #region EmptyEnumerator Class

        /// <summary>
        /// MoveNext always returns false, and Current always throws.
        /// </summary>
        private class EmptyEnumerator : IEnumerator<SyntaxNode>
        {
            public SyntaxNode Current
            {
                get { throw new InvalidOperationException( Utilities.GetString("EmptyEnumerator") ); }
            }

            void IDisposable.Dispose()
            {
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            bool IEnumerator.MoveNext()
            {
                return false;
            }

            void IEnumerator.Reset()
            {
            }

            public static readonly EmptyEnumerator Instance = new EmptyEnumerator();
        }

        #endregion // EmptyEnumerator Class

        #endregion // EmptyEnumerable

        #region Ancestor Enumerable/Enumerator

        private class AncestorEnumerable : IEnumerable<SyntaxNode>
        {
            private SyntaxNode _node;

            internal AncestorEnumerable(SyntaxNode node)
            {
                this._node = node;
            }

            public IEnumerator<SyntaxNode> GetEnumerator()
            {
                return new AncestorEnumerator(_node);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Bound to the thread that created it. Every access from another thread, or after Dispose,
        /// throws.
        /// </summary>
        private class AncestorEnumerator : IEnumerator<SyntaxNode>
        {
            private Thread _thread;
            private SyntaxNode _node;
            private SyntaxNode _currentAncestorNode;
            private bool _started;

            internal AncestorEnumerator(SyntaxNode node)
            {
                this._thread = Thread.CurrentThread;
                this._node = node;
                // Starts on the start node itself, so the first MoveNext yields it.
                this.Reset();
            }

            public SyntaxNode Current
            {
                get
                {
                    this.Verify();

                    if (this._currentAncestorNode == null)
                        throw new InvalidOperationException( Utilities.GetString("EnumeratorPassedEnd") );

                    return this._currentAncestorNode;
                }
            }

            public void Dispose()
            {
                this._currentAncestorNode = null;
                this._node = null;
                this._thread = null;
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }

            public bool MoveNext()
            {
                this.Verify();

                if (!this._started)
                {
                    this._started = true;
                    return this._currentAncestorNode != null;
                }

                //SCENARIO: The ancestor enumeration has already ended.
                if (this._currentAncestorNode == null)
                    throw new InvalidOperationException( Utilities.GetString("EnumeratorPassedEnd") );

                this._currentAncestorNode = this._currentAncestorNode.Parent;

                return this._currentAncestorNode != null;
            }

            public void Reset()
            {
                this.Verify();

                this._currentAncestorNode = this._node;
                this._started = false;
            }

            private void Verify()
            {
                // SCENARIO: This enumerator was disposed.
                if (_thread == null)
                    throw new InvalidOperationException( Utilities.GetString("EnumeratorDisposed" ) );

                // SCENARIO: Multithreading
                if (this._thread != Thread.CurrentThread)
                    throw new InvalidOperationException( Utilities.GetString("ThreadAccessError", this.GetType().Name ) );
            }
        }

        #endregion // Ancestor Enumerable/Enumerator

        #region Child Enumerable/Enumerator

        private class ChildEnumerable : IEnumerable<SyntaxNode>
        {
            private SyntaxNode _parentNode;
            private TextSpan? _span;
            private Func<SyntaxNode, bool> _filter;
            private bool _enumerateBackwards;

            internal ChildEnumerable(SyntaxNode parentNode, TextSpan? span, Func<SyntaxNode, bool> filter, bool enumerateBackwards)
            {
                this._parentNode = parentNode;
                this._span = span;
                this._filter = filter;
                this._enumerateBackwards = enumerateBackwards;
            }

            public IEnumerator<SyntaxNode> GetEnumerator()
            {
                return new ChildEnumerator(this._parentNode, this._span, this._filter, this._enumerateBackwards);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        private class ChildEnumerator : IEnumerator<SyntaxNode>
        {
            private Thread _thread;
            private SyntaxNode _parentNode;
            private TextSpan? _relativeSpan;
            private Func<SyntaxNode, bool> _filter;
            private LanguageBase _parentLanguage;
            private bool _enumerateBackwards;
            private bool _endReached;

            private int _currentChildIndex;
            private int _childOffset;
            private SyntaxNode _currentChildNode;

            internal ChildEnumerator(SyntaxNode parentNode, TextSpan? span, Func<SyntaxNode, bool> filter, bool enumerateBackwards)
            {
                this._thread = Thread.CurrentThread;
                this._parentNode = parentNode;
                this._parentLanguage = parentNode.Language;
                this._filter = filter;
                this._enumerateBackwards = enumerateBackwards;

                if (span != null)
                {
                    // the span is relative to the enclosing snapshot
                    // so we need to offset it to compare it with child locations
                    _relativeSpan = new TextSpan(span.Value.Offset - _parentNode.OverallOffset, span.Value.Length, true);
                }

                this.Reset();
            }

            public SyntaxNode Current
            {
                get
                {
                    this.Verify();

                    if (_endReached || _currentChildNode == null)
                        throw new InvalidOperationException( Utilities.GetString("EnumeratorPassedEnd") );

                    return this._currentChildNode;
                }
            }

            public void Dispose()
            {
                this._currentChildNode = null;
                this._thread = null;
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }

            public bool MoveNext()
            {
                this.Verify();

                // A null child without the end flag means the child was outside the span, so the
                // loop moves on to the next child. Children rejected by the filter are skipped the
                // same way.
                while (true)
                {
                    _currentChildNode = GetNextChildNode();

                    if (_currentChildNode == null)
                    {
                        if (_endReached)
                            return false;

                        // skip nodes that don't apply to the span if specified
                        continue;
                    }

                    if (this._filter == null || this._filter(_currentChildNode))
                        break;
                }

                return true;
            }

            public void Reset()
            {
                this.Verify();

                this._currentChildNode = null;
                this._currentChildIndex = -1;
                this._childOffset = -1;
                this._endReached = false;
            }

            private SyntaxNode GetNextChildNode()
            {
                NonTerminalSyntaxNode nsn = this._parentNode._node as NonTerminalSyntaxNode;
                TextSpan? childSpan;                

                // A non-negative _childOffset means the first child has been placed, so later
                // calls only step the index.
                if (this._childOffset >= 0)
                {
                    if (_enumerateBackwards)
                    {
                        // Backwards walking ends after index 0, and forwards walking ends after
                        // the last index.
                        if (_currentChildIndex == 0)
                        {
                            _endReached = true;
                            return null;
                        }

                        --_currentChildIndex;
                    }
                    else
                    {
                        if (_currentChildIndex >= _parentNode.ChildNodeCount - 1)
                        {
                            _endReached = true;
                            return null;
                        }

                        ++_currentChildIndex;
                    }
                }
                else
                {
                    if (nsn == null || nsn.ChildCount == 0)
                    {
                        _endReached = true;
                        return null;
                    }

                    if (this._relativeSpan != null)
                    {
                        // check the parent before doing extra work
                        childSpan = new TextSpan(0, nsn.Length);

                        if (!childSpan.Value.IntersectsWith(this._relativeSpan.Value))
                        {
                            _endReached = true;
                            return null;
                        }
                    }

                    if (_enumerateBackwards)
                    {
                        // if we're enumerating backwards we'll start at the end and subtract instead of adding
                        _currentChildIndex = _parentNode.ChildNodeCount - 1;
                        // Backwards offsets start at the parent's end, and each child's length is
                        // taken off before the child is built.
                        this._childOffset = _parentNode.Length;
                    }
                    else
                    {
                        _currentChildIndex = 0;
                        this._childOffset = 0;
                    }

                    if (this._relativeSpan != null)
                    {
                        // if we have both a span and a sweep direction then we can do a
                        // lookup to see if there's a better node to start our enumeration
                        // that will allow us to not have to call IntersectsWith for every
                        // child until we're on the boundary.
                        int nodeIndex = nsn.GetIndexOfOffset(_enumerateBackwards
                            ? Math.Min(_relativeSpan.Value.End, nsn.Length - 1)
                            : Math.Max(_relativeSpan.Value.Start, 0));

                        if (nodeIndex >= 0 && nodeIndex != _currentChildIndex)
                        {
                            _currentChildIndex = nodeIndex;

                            this._childOffset = nsn.GetOffsetOfNode(_currentChildIndex);

                            // Going backwards, the offset is kept at the child's end, so the
                            // child's length is added to its start.
                            if (_enumerateBackwards)
                                this._childOffset += nsn.GetNodeAtIndex(_currentChildIndex).Length;
                        }
                    }
                }

                ISyntaxNode node = nsn.GetNodeAtIndex(_currentChildIndex);
                int nodeLength = node.Length;

                if (this._relativeSpan != null)
                {
                    if (_enumerateBackwards)
                        childSpan = new TextSpan(this._childOffset - nodeLength, nodeLength, true);
                    else
                        childSpan = new TextSpan(this._childOffset, nodeLength, true);

                    // A child outside the span still moves the offset, so the later children keep
                    // correct positions.
                    if (!childSpan.Value.IntersectsWith(this._relativeSpan.Value))
                    {
                        // if they don't match then update our offset
                        if (_enumerateBackwards)
                            this._childOffset -= nodeLength;
                        else
                            this._childOffset += nodeLength;

                        // and check to see if we should end the enumeration. there are
                        // two cases when we would and we can detect this by checking the
                        // relationship between the spans
                        if (_enumerateBackwards)
                            _endReached = childSpan.Value.Start < this._relativeSpan.Value.End; 
                        else
                            _endReached = childSpan.Value.End > this._relativeSpan.Value.Start; 

                        return null;
                    }
                }

                // Backwards: the offset is the child's end, so it drops to the child's start
                // before the child is built. Forwards: it moves past the child only after the
                // child is built.
                if (_enumerateBackwards)
                    this._childOffset -= nodeLength;

                SyntaxNode sn = new SyntaxNode(_parentNode, _parentNode._snapshot, this._parentLanguage, node, this._childOffset, _currentChildIndex);

                if (!_enumerateBackwards)
                    this._childOffset += nodeLength;

                return sn;               
            }

            private void Verify()
            {
                // SCENARIO: This enumerator was disposed.
                if (_thread == null)
                    throw new InvalidOperationException( Utilities.GetString("EnumeratorDisposed" ) );

                // SCENARIO: Multithreading
                if (this._thread != Thread.CurrentThread)
                    throw new InvalidOperationException( Utilities.GetString("ThreadAccessError", this.GetType().Name) );
            }
        }

        #endregion // Child Enumerable/Enumerator

        #region Descendant Enumerable/Enumerator

        private class DescendantEnumerable : IEnumerable<SyntaxNode>
        {
            private SyntaxNode _parentNode;
            private TextSpan? _span;
            private Func<SyntaxNode, SyntaxNodeFilterAction> _filter;
            private bool _enumerateBackwards;

            internal DescendantEnumerable(
                SyntaxNode parentNode, 
                TextSpan? span,
                Func<SyntaxNode, SyntaxNodeFilterAction> filter, 
                bool enumerateBackwards)
            {
                this._parentNode = parentNode;
                this._span = span;
                this._filter = filter;
                this._enumerateBackwards = enumerateBackwards;
            }

            public IEnumerator<SyntaxNode> GetEnumerator()
            {
                return new DescendantEnumerator(this._parentNode, this._span, this._filter, this._enumerateBackwards);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Depth-first walk that keeps one child enumerator per level on a stack. The same span is
        /// passed to every level.
        /// </summary>
        private class DescendantEnumerator : IEnumerator<SyntaxNode>
        {
            private SyntaxNode _parentNode;
            private TextSpan? _span;
            private Func<SyntaxNode, SyntaxNodeFilterAction> _filter;
            private bool _enumerateBackwards;
            private Stack<StackEntry> _descentStack;
            private SyntaxNode _currentNode;

            internal DescendantEnumerator(
                SyntaxNode parentNode, 
                TextSpan? span,
                Func<SyntaxNode, SyntaxNodeFilterAction> filter,
                bool enumerateBackwards)
            {
                this._parentNode = parentNode;
                this._span = span;
                this._filter = filter;
                this._enumerateBackwards = enumerateBackwards;
                this.Reset();
            }

            public SyntaxNode Current
            {
                get
                {
                    if (_currentNode == null)
                        throw new InvalidOperationException( Utilities.GetString("EnumeratorPassedEnd" ) );

                    return this._currentNode;
                }
            }

            public void Dispose()
            {
                if (_descentStack != null)
                {
                    while (_descentStack.Count > 0)
                    {
                        StackEntry entry = _descentStack.Pop();
                        entry.Dispose();
                    }

                    _descentStack = null;
                }

                _currentNode = null;
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }

            public bool MoveNext()
            {
                //SCENARIO: The enumerator has been disposed
                if (_descentStack == null || _descentStack.Count == 0)
                    throw new InvalidOperationException( Utilities.GetString("EnumeratorPassedEnd" ) );

                _currentNode = null;

                while (_descentStack.Count > 0)
                {
                    StackEntry entry = _descentStack.Peek();

                    // Finished levels are popped, so the walk goes back up to the parent level's
                    // next child.
                    if (entry.IsDisposed)
                    {
                        _descentStack.Pop();
                        continue;
                    }

                    bool result = entry.MoveNext();

                    if (result)
                    {
                        SyntaxNode itemNode = entry.CurrentNode;

                        // FilterChildren may push the node's children, and the next MoveNext then
                        // carries on from those children.
                        if (FilterChildren(itemNode))
                        {
                            this._currentNode = itemNode;
                            return true;
                        }
                    }
                }

                return false;
            }

            public void Reset()
            {
                _descentStack = new Stack<StackEntry>();
                // The walk starts from the node's children, so the start node itself is never
                // returned.
                _descentStack.Push(new StackEntry(_parentNode.GetChildEnumerator(_span, null, _enumerateBackwards)));
            }

            private bool FilterChildren(SyntaxNode node)
            {
                bool returnNode = true;
                bool shouldDescend = true;

                if (_filter != null)
                {
                    switch (_filter(node))
                    {
                        case SyntaxNodeFilterAction.SkipNodeAndItsDescendants:
                            returnNode = false;
                            shouldDescend = false;
                            break;

                        case SyntaxNodeFilterAction.SkipNode:
                            returnNode = false;
                            shouldDescend = true;
                            break;

                        case SyntaxNodeFilterAction.ReturnNodeButSkipDescendants:
                            returnNode = true;
                            shouldDescend = false;
                            break;

                        case SyntaxNodeFilterAction.ReturnNodeAndItsDescendants:
                        // Unknown actions, like having no filter, return the node and go into its
                        // children.
                        default:
                            returnNode = true;
                            shouldDescend = true;
                            break;
                    }
                }

                // Children are pushed even when the node itself is not returned, which is what
                // SkipNode relies on.
                if (shouldDescend && !node.IsTerminalNode)
                {
                    IEnumerator<SyntaxNode> enumerator = node.GetChildEnumerator(_span, null, this._enumerateBackwards);
                    _descentStack.Push(new StackEntry(enumerator));
                }

                return returnNode;
            }

            /// <summary>
            /// Moves its enumerator to the first item as soon as it is built, so an empty level is
            /// already marked disposed when it is pushed.
            /// </summary>
            private class StackEntry
            {
                private IEnumerator<SyntaxNode> _enumerator;
                private bool _isDisposed;
                private bool _moveNextCalled;

                internal StackEntry(IEnumerator<SyntaxNode> enumerator)
                {
                    this._enumerator = enumerator;

                    if (!_enumerator.MoveNext())
                    {
                        Dispose();
                    }
                }

                internal bool IsDisposed
                {
                    get { return this._isDisposed; }
                }

                internal SyntaxNode CurrentNode
                {
                    get { return _enumerator.Current; }
                }

                internal void Dispose()
                {
                    if (_isDisposed)
                        return;

                    _enumerator.Dispose();
                    _isDisposed = true;
                }

                internal bool MoveNext()
                {
                    // Since we're moving our own enumerator forward when we 
                    // construct the stackentry we need to handle the first
                    // move.
                    if (!_moveNextCalled)
                    {
                        _moveNextCalled = true;
                        return !_isDisposed;
                    }

                    bool result = _enumerator.MoveNext();

                    // Marks the entry disposed when its enumerator runs out, so the outer loop
                    // pops it.
                    if (!result)
                        Dispose();

                    return result;
                }
            }
        }

        #endregion // Descendant Enumerable/Enumerator

        #endregion // Private Classes
    }
}
