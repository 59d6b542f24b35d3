/*
 * Models a syntax-tree node for a nonterminal symbol that holds an ordered list of child syntax
 * nodes and reports their total length, whether any of them has errors, and a priority level.
 * Create picks the storage: a flat array for fewer than 20 children, or a tiered container tree
 * for 20 or more. ArrayBased and ThreadSafeArrayBased are never changed after construction; their
 * Insert/Remove/Replace methods build and return a new node. ListBased edits its own list in place
 * and returns itself, and ToImmutable turns it back into an array or tree node through Create.
 * Symbol id, state id and priority are carried into each node that an edit produces.
 */
using System;
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Internal
{
	[System.Diagnostics.DebuggerDisplay("NonTerminalSyntaxNode: Id = {_nonTerminalSymbolId}")]
	internal abstract class NonTerminalSyntaxNode : ISyntaxNode, IThreadSafeArrayItem<ISyntaxNode>
	{
        /// <summary>
        /// Shared by the tree representation's rebalancing check and its LoadFactor property.
        /// </summary>
        private const int LOAD_FACTOR = 10;

        #region Member Variables

        private ushort						_nonTerminalSymbolId;
		private ushort                      _stateId;
        /// <summary>
        /// Read through the internal getter; only the explicit ISyntaxNode property can set it.
        /// </summary>
        private List<ISyntaxNode>	_prunedNodes;
        private ushort                      _parseData;
		/// <summary>
		/// Set by each subclass constructor or edit, normally through
		/// CalculateChildrenPriorityLevel.
		/// </summary>
		protected NonTerminalPriorityLevel _priorityLevel;

		#endregion //Member Variables

		#region Constructor

		protected NonTerminalSyntaxNode(ushort nonTerminalSymbolId, ushort stateId)
		{
			_nonTerminalSymbolId = nonTerminalSymbolId;
            _stateId = stateId;
		}

		#endregion //Constructor

        #region Static Methods

        /// <summary>
        /// The child count alone picks the representation. For example, 19 children give an
        /// ArrayBased node and 20 give a ThreadSafeArrayBased one. Because every edit on the base
        /// class goes back through here, an edit that moves the count across 20 also changes the
        /// representation.
        /// </summary>
        internal static NonTerminalSyntaxNode Create(IList<ISyntaxNode> children, ushort nonTerminalSymbolId, ushort stateId, bool hasPriority)
        {
            if (children.Count < 20)
                return new ArrayBased(children, nonTerminalSymbolId, stateId, hasPriority);

            return new ThreadSafeArrayBased(children, nonTerminalSymbolId, stateId, hasPriority);
        }

        #endregion //Static Methods

		#region Properties

		public abstract int ChildCount { get; }

		public abstract bool HasErrors { get; }

		public abstract int Length { get; }

		public virtual bool IsMutable { get { return false; } }

		public ushort SymbolId { get { return _nonTerminalSymbolId; } }

        internal ushort ParseData { get { return _parseData; } set { _parseData = value; } }
        /// <summary>
        /// Explicit interface members forward to the internal property so that both access paths
        /// share one field.
        /// </summary>
        ushort ISyntaxNode.ParseData 
        { 
            get { return this.ParseData; }
            set { this.ParseData = value; }
        }

		public NonTerminalPriorityLevel PriorityLevel { get { return _priorityLevel; } }

        internal List<ISyntaxNode> PrunedNodes { get { return _prunedNodes; } }
        List<ISyntaxNode> ISyntaxNode.PrunedNodes
        {
            get { return _prunedNodes; }
            set { _prunedNodes = value; }
        }

		#endregion //Properties

		#region Methods

		#region Public
        
        #region CalculateChildrenPriorityLevel

        /// <summary>
        /// An explicit hasPriority wins outright. Otherwise the result is ChildHasPriority if any
        /// direct child is a nonterminal whose level is not None, and None otherwise. A child that
        /// is itself ChildHasPriority therefore passes the flag up one more level. Terminal and
        /// null children are skipped, so an empty list gives None.
        /// </summary>
        public static NonTerminalPriorityLevel CalculateChildrenPriorityLevel(IList<ISyntaxNode> children, bool hasPriority)
        {
            if (hasPriority)
                return NonTerminalPriorityLevel.HasPriority;

            NonTerminalPriorityLevel result = NonTerminalPriorityLevel.None;
            for (int c = 0, childCount = children.Count; c < childCount; c++)
            {
                NonTerminalSyntaxNode nonTerminalNode = children[c] as NonTerminalSyntaxNode;
                if (nonTerminalNode != null && nonTerminalNode.PriorityLevel != NonTerminalPriorityLevel.None)
                {
                    result = NonTerminalPriorityLevel.ChildHasPriority;
                    break;
                }
            }

            return result;
        }

        #endregion //CalculateChildrenPriorityLevel

        #region GetFirstTerminalNode

        /// <summary>
        /// Follows the first child at each level down to a terminal node. The result is null when
        /// the nonterminal it reaches first has no children.
        /// </summary>
        public TerminalSyntaxNode GetFirstTerminalNode()
		{
			return this.GetTerminalNodeHelper(true);
		}

		#endregion //GetFirstTerminalNode

		#region GetLastTerminalNode

		public TerminalSyntaxNode GetLastTerminalNode()
		{
			return this.GetTerminalNodeHelper(false);
		}

		#endregion //GetLastTerminalNode

        #region InsertNode/s

        /// <summary>
        /// Copies the current children into a new list, splices newNodes in before nodeIndex and
        /// builds a fresh node through Create, leaving this node unchanged. Only an explicit
        /// HasPriority is passed on; ChildHasPriority is worked out again from the new children.
        /// </summary>
        public virtual NonTerminalSyntaxNode InsertNodes(int nodeIndex, ISyntaxNode[] newNodes)
        {
            int childCount = this.ChildCount;

            List<ISyntaxNode> newChildren = new List<ISyntaxNode>(childCount + newNodes.Length);

            for(int c = 0; c < childCount; c++)
                newChildren.Add(this.GetNodeAtIndex(c));

            newChildren.InsertRange(nodeIndex, newNodes);

            return Create(newChildren, _nonTerminalSymbolId, _stateId, this.PriorityLevel == NonTerminalPriorityLevel.HasPriority);
        }

        #endregion //InsertNode/s

        #region RemoveNode/s

        /// <summary>
        /// Keeps each child whose index falls outside the inclusive range nodeIndex to nodeIndex +
        /// nodesToRemove - 1. For example, nodeIndex 2 with nodesToRemove 3 drops children 2, 3 and
        /// 4. The capacity is clamped to at least 1 so that removing everything still gives a valid
        /// list size.
        /// </summary>
        public virtual NonTerminalSyntaxNode RemoveNodes(int nodeIndex, int nodesToRemove)
        {
            int childCount = this.ChildCount;

            List<ISyntaxNode> newChildren = new List<ISyntaxNode>(Math.Max(childCount - nodesToRemove, 1));

            int lastNodeIndexToRemove = nodeIndex + nodesToRemove - 1;

            for(int c = 0; c < childCount; c++)
                if (c < nodeIndex || c > lastNodeIndexToRemove)
                    newChildren.Add(this.GetNodeAtIndex(c));

            return Create(newChildren, _nonTerminalSymbolId, _stateId, this.PriorityLevel == NonTerminalPriorityLevel.HasPriority);
        }

        #endregion //RemoveNode/s

        #region ReplaceNode/s

        /// <summary>
        /// Swaps exactly one child by removing one and inserting one at the same index.
        /// </summary>
        internal NonTerminalSyntaxNode ReplaceNode(int nodeIndex, ISyntaxNode newNode)
        {
            return this.ReplaceNodes(nodeIndex, 1, new ISyntaxNode[] { newNode });
        }

        /// <summary>
        /// First removes the range as RemoveNodes does, then inserts newNodes at nodeIndex. The
        /// replacements therefore sit where the removed run began. For example, with children A B C
        /// D, a call with (1, 2, [X]) gives A X D.
        /// </summary>
        public virtual NonTerminalSyntaxNode ReplaceNodes(int nodeIndex, int nodesToRemove, ISyntaxNode[] newNodes)
        {
            int childCount = this.ChildCount;

            List<ISyntaxNode> newChildren = new List<ISyntaxNode>(childCount + newNodes.Length - nodesToRemove);

            int lastNodeIndexToRemove = nodeIndex + nodesToRemove - 1;

            for(int c = 0; c < childCount; c++)
                if (c < nodeIndex || c > lastNodeIndexToRemove)
                    newChildren.Add(this.GetNodeAtIndex(c));

            newChildren.InsertRange(nodeIndex, newNodes);

            return Create(newChildren, _nonTerminalSymbolId, _stateId, this.PriorityLevel == NonTerminalPriorityLevel.HasPriority);
        }

        #endregion //ReplaceNode/s

        /// <summary>
        /// Array and tree nodes are already immutable, so they return themselves; ListBased
        /// overrides this to build a copy.
        /// </summary>
        public virtual NonTerminalSyntaxNode ToImmutable()
        {
            return this;
        }

        #region ToString

        public override string ToString()
        {
            return string.Format("{0} (Id = {1})", this.GetType().Name, _nonTerminalSymbolId);
        }

        #endregion //ToString

		#endregion //Public

        #region Private/Internal

        #region AddNodesTo (internal)

        internal abstract void AddNodesTo(List<ISyntaxNode> newList);

        #endregion //AddNodesTo (internal)

        #region GetIndexOfOffset (internal)

        internal abstract int GetIndexOfOffset(int offset);

        #endregion //GetIndexOfOffset (internal)

		#region GetNodeAtIndex

		internal abstract ISyntaxNode GetNodeAtIndex(int index);

		#endregion //GetNodeAtIndex

		#region GetOffsetOfNode

		internal abstract int GetOffsetOfNode(int nodeIndex);

		#endregion //GetOffsetOfNode

		#region GetTerminalNodeHelper

		/// <summary>
		/// Recurses into the first or last child until it reaches a TerminalSyntaxNode. Each child
		/// reached along the way must be either a terminal or a nonterminal, because any other type
		/// fails the cast. A nonterminal with no children stops the walk and makes the whole call
		/// return null, even when other children hold terminals.
		/// </summary>
		private TerminalSyntaxNode GetTerminalNodeHelper(bool first)
		{
			if (0 == this.ChildCount)
				return null;

			int childIndex = (first) ? 0 : this.ChildCount - 1;

			ISyntaxNode node = this.GetNodeAtIndex(childIndex);

			TerminalSyntaxNode terminalNode = node as TerminalSyntaxNode;

			if (null != terminalNode)
				return terminalNode;

			return ((NonTerminalSyntaxNode)node).GetTerminalNodeHelper(first);
		}

		#endregion //GetTerminalNodeHelper

        #region ThrowReadOnly

        private bool ThrowReadOnly()
        {
            throw new System.InvalidOperationException(Utilities.GetString("CollectionReadOnly"));
        }

        #endregion //ThrowReadOnly

        #endregion //Private/Internal

        #endregion //Methods

        #region ArrayBased

        internal class ArrayBased : NonTerminalSyntaxNode
        {
            #region Member Variables

            /// <summary>
            /// Holds the summed child length, stored as its bitwise complement when any child has
            /// errors, so that one int carries both values.
            /// </summary>
            private readonly int _length;
            /// <summary>
            /// May be the caller's own array, because an ISyntaxNode[] argument is stored without
            /// copying.
            /// </summary>
            private readonly ISyntaxNode[] _children;

            #endregion //Member Variables

            #region Constructor

            internal ArrayBased(IList<ISyntaxNode> children, ushort nonTerminalSymbolId, ushort stateId, bool hasPriority)
                : base(nonTerminalSymbolId, stateId)
            {
                bool hasErrors = false;

                // Reuses an incoming array directly; any other IList is copied into a new array of
                // the same size.
                _children = children as ISyntaxNode[];

                if (_children == null)
                {
                    _children = new ISyntaxNode[children.Count];
                    children.CopyTo(_children, 0);
                }

                _priorityLevel = CalculateChildrenPriorityLevel(children, hasPriority);

                for (int c = 0, count = _children.Length; c < count; c++)
                {
                    ISyntaxNode child = _children[c];

                    // Null children raise a debug failure, then are skipped for the length and
                    // error totals but remain in the array.
                    if (null == child)
                    {
                        Utilities.DebugFail("The child should not be null.");
                        continue;
                    }

                    _length += child.Length;

                    if (!hasErrors)
                        hasErrors = child.HasErrors;
                }

                // Complementing marks the errors: a length of 5 is stored as -6. Length turns -6
                // back into 5, and HasErrors sees a negative value. A zero length works too,
                // because ~0 is -1.
                if (hasErrors)
                    _length = ~_length;
            }

            #endregion //Constructor

            #region Base class overrides

            internal override void AddNodesTo(List<ISyntaxNode> list)
            {
                list.AddRange(_children);
            }

			public override int ChildCount
			{
				get { return _children.Length; }
			}

			public override bool HasErrors
			{
				get { return _length < 0; }
			}

			public override int Length
			{
				get 
				{
					if (_length < 0)
						return ~_length;

					return _length; 
				}
			}

            /// <summary>
            /// Returns the index of the first child whose end is at or past offset, so an offset
            /// that falls exactly on a boundary belongs to the earlier child. With lengths 3 and 4,
            /// offset 3 gives index 0, offset 4 gives index 1, and offset 8 is past the total of 7
            /// and gives -1. Offsets below 1 always give index 0.
            /// </summary>
            internal override int GetIndexOfOffset(int offset)
            {
                if (offset < 1)
                    return 0;

                int overallOffset = 0;

                for (int i = 0, count = _children.Length; i < count; i++)
                {
                    var node = _children[i];
                    int nodeLength = node.Length;

                    if (overallOffset + nodeLength >= offset)
                        return i;

                    overallOffset += node.Length;
                }

                return -1;
            }

			internal override ISyntaxNode GetNodeAtIndex(int index)
			{
				return _children[index];
			}

			/// <summary>
			/// Sums the lengths of the children before nodeIndex. With lengths 3, 4, 5, index 2
			/// gives 7. An index at or past the end gives the full total.
			/// </summary>
			internal override int GetOffsetOfNode(int nodeIndex)
			{
                int offset = 0;

                for (int i = 0, count = _children.Length; i < count; i++)
				{
					if (i == nodeIndex)
						return offset;

					offset += _children[i].Length;
				}

				return offset;
			}

            #endregion //Base class overrides
        }

        #endregion //ArrayBased

        #region ListBased

        /// <summary>
        /// A mutable node whose Insert/Remove/Replace methods change its own list and return this,
        /// so callers that hold it see each edit.
        /// </summary>
        internal class ListBased : NonTerminalSyntaxNode
        {
            #region Member Variables

            private bool _hasErrors;
            private int _length;

            private readonly List<ISyntaxNode> _children;

            #endregion //Member Variables

            #region Constructor

            internal ListBased(IList<ISyntaxNode> children, ushort nonTerminalSymbolId, ushort stateId, bool hasPriority) : base(nonTerminalSymbolId, stateId)
            {
                // A List<ISyntaxNode> argument is kept by reference, so the caller and this node
                // share one list; any other IList is copied.
                _children = children as List<ISyntaxNode>;

                if (null == _children)
                    _children = new List<ISyntaxNode>(children);

                _priorityLevel = CalculateChildrenPriorityLevel(children, hasPriority);

                for (int c = 0, count = _children.Count; c < count; c++)
                {
                    ISyntaxNode child = _children[c];

                    if (null == child)
                    {
                        Utilities.DebugFail("The child should not be null.");
                        continue;
                    }

                    _length += child.Length;

                    if (!_hasErrors)
                        _hasErrors = child.HasErrors;
                }
            }

            /// <summary>
            /// Trusts the length and priority level it is given and computes nothing. _hasErrors
            /// keeps its default of false.
            /// </summary>
            internal ListBased(List<ISyntaxNode> children, int length, ushort nonTerminalSymbolId, ushort stateId, NonTerminalPriorityLevel priorityLevel)
                : base(nonTerminalSymbolId, stateId)
            {
                _children = children;
                _length = length;
                _priorityLevel = priorityLevel;
            }

            #endregion //Constructor

            #region Base class overrides

            internal override void AddNodesTo(List<ISyntaxNode> list)
            {
                list.AddRange(_children);
            }

			public override int ChildCount
			{
				get { return _children.Count; }
			}

			public override bool HasErrors
			{
				get { return _hasErrors; }
			}

			public override int Length
			{
				get { return _length; }
			}

            internal override int GetIndexOfOffset(int offset)
            {
                if (offset < 1)
                    return 0;

                int overallOffset = 0;

                for (int i = 0, count = _children.Count; i < count; i++)
                {
                    var node = _children[i];
                    int nodeLength = node.Length;

                    if (overallOffset + nodeLength >= offset)
                        return i;

                    overallOffset += node.Length;
                }

                return -1;
            }

			internal override ISyntaxNode GetNodeAtIndex(int index)
			{
				return _children[index];
			}

			internal override int GetOffsetOfNode(int nodeIndex)
			{
                int offset = 0;

                for (int i = 0, count = _children.Count; i < count; i++)
				{
					if (i == nodeIndex)
						return offset;

					offset += _children[i].Length;
				}

				return offset;
			}

            /// <summary>
            /// Updates length and the error flag only for the inserted nodes, skipping nulls,
            /// rather than rescanning every child. Priority is worked out again from all children
            /// unless it is already HasPriority.
            /// </summary>
            public override NonTerminalSyntaxNode InsertNodes(int nodeIndex, ISyntaxNode[] newNodes)
            {
                _children.InsertRange(nodeIndex, newNodes);

                foreach (ISyntaxNode node in newNodes)
                {
                    if (null == node)
                        continue;

                    _length += node.Length;

                    if (!_hasErrors)
                        _hasErrors = node.HasErrors;
                }

                if (_priorityLevel != NonTerminalPriorityLevel.HasPriority)
                    _priorityLevel = CalculateChildrenPriorityLevel(_children, false);

                return this;
            }

            public override bool IsMutable
            {
                get { return true; }
            }

            public override NonTerminalSyntaxNode RemoveNodes(int nodeIndex, int nodesToRemove)
            {
                _children.RemoveRange(nodeIndex, nodesToRemove);

                // Removing children cannot add priority, so a level of None stays None without a
                // rescan. Otherwise the level is recomputed, and HasPriority is kept as it is.
                if(_priorityLevel != NonTerminalPriorityLevel.None)
                    _priorityLevel = CalculateChildrenPriorityLevel(_children, _priorityLevel == NonTerminalPriorityLevel.HasPriority);

                return this;
            }

            public override NonTerminalSyntaxNode ReplaceNodes(int nodeIndex, int nodesToRemove, ISyntaxNode[] newNodes)
            {
                _children.RemoveRange(nodeIndex, nodesToRemove);
                _children.InsertRange(nodeIndex, newNodes);

                // Recomputes priority over the whole list because the inserted nodes may add it
                // and the removed ones may take it away. An explicit HasPriority is passed
                // through.
                _priorityLevel = CalculateChildrenPriorityLevel(_children, _priorityLevel == NonTerminalPriorityLevel.HasPriority);

                return this;
            }

            public override NonTerminalSyntaxNode ToImmutable()
            {
                // Builds a new array or tree node through Create from the current list. The new
                // node's length and error state come from a fresh scan of the children.
                return Create(_children, _nonTerminalSymbolId, _stateId, _priorityLevel == NonTerminalPriorityLevel.HasPriority);
            }

            /// <summary>
            /// Gives out the internal list itself, so any change made through it alters this node
            /// without updating its cached length or error flag.
            /// </summary>
            public List<ISyntaxNode> List
            {
                get 
                {
                    return _children;
                }
            }

            #endregion //Base class overrides
        }

        #endregion //ListBased

        #region ThreadSafeArrayBased

        /// <summary>
        /// Keeps a large child set in a tree of NodeContainer tiers below a single root. Offset,
        /// index and length lookups go through that root. Each edit asks the root for a new root
        /// container and wraps it in a new node, because _rootContainer is readonly.
        /// </summary>
        private class ThreadSafeArrayBased 
            : NonTerminalSyntaxNode
            , IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>
        {
            #region NodeContainer

            /// <summary>
            /// Containers are ISyntaxNodes themselves, so they can sit as items inside other
            /// containers. Members without meaning for a container return neutral values, and their
            /// setters throw NotSupportedException.
            /// </summary>
            private class NodeContainer
                : ThreadSafeArrayItemContainer<ISyntaxNode, SyntaxNodeInternalWrapper>
                , ISyntaxNode
            {
                #region Constructor

                /// <summary>
                /// The base container is given node.HasErrors as the predicate behind BitFlag,
                /// which is what HasErrors reports.
                /// </summary>
                internal NodeContainer(IList<ISyntaxNode> children)
                    : base(children, (node) => node.HasErrors)
                { }

                #endregion //Constructor

                #region ISyntaxNode Members

                public bool HasErrors { get { return this.BitFlag; } }

                public int LeadingTriviaLength { get { return 0; } }

                public ushort SymbolId { get { return 0; } }

                public ushort ParseData
                {
                    get { return 0; }
                    set { throw new NotSupportedException(); }
                }

                public List<ISyntaxNode> PrunedNodes
                {
                    get { return null; }
                    set { throw new NotSupportedException(); }
                }

                #endregion //ISyntaxNode Members
            }

            #endregion //NodeContainer

            #region Member Variables

            private readonly NodeContainer _rootContainer;

            #endregion //Member Variables

            #region Constructor

            internal ThreadSafeArrayBased(IList<ISyntaxNode> children, ushort nonTerminalSymbolId, ushort stateId, bool hasPriority)
                : base(nonTerminalSymbolId, stateId)
            {
                _priorityLevel = CalculateChildrenPriorityLevel(children, hasPriority);

                int depthCreated = 0;
                // The tier builder groups the source children under containers and reports the
                // depth it created through depthCreated. The root then wraps the top-level list it
                // returns.
                var trimmedChildren = ((IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>)this).CreateItemContainerTiers(children, ref depthCreated);
                _rootContainer = new NodeContainer(trimmedChildren);
            }

            /// <summary>
            /// Used by the edit methods to wrap a root container that already exists, with no
            /// rescan of the children.
            /// </summary>
            private ThreadSafeArrayBased(ushort nonTerminalSymbolId, NodeContainer newRootContainer, ushort stateId, NonTerminalPriorityLevel precedenceLevel)
                : base(nonTerminalSymbolId, stateId)
            {
                _rootContainer = newRootContainer;
                _priorityLevel = precedenceLevel;
            }

            #endregion //Constructor

            #region Base class overrides

            #region ChildCount

            public override int ChildCount
            {
                get { return _rootContainer.ItemCount; }
            }

            #endregion //ChildCount

            #region HasErrors

            public override bool HasErrors
            {
                get { return _rootContainer.HasErrors; }
            }

            #endregion //HasErrors

            #region Length

            public override int Length
            {
                get { return _rootContainer.Length; }
            }

            #endregion //Length

            #region AddNodesTo (internal)

            internal override void AddNodesTo(List<ISyntaxNode> list)
            {
                _rootContainer.AddChildrenTo(list);
            }

            #endregion //AddNodesTo (internal)

            #region GetIndexOfOffset (internal)

            internal override int GetIndexOfOffset(int offset)
            {
                return _rootContainer.GetIndexOfOffset(offset);
            }

            #endregion //GetIndexOfOffset (internal)

            #region GetNodeAtIndex (internal)

            internal override ISyntaxNode GetNodeAtIndex(int index)
            {
                return _rootContainer.GetItemAtIndex(index);
            }

            #endregion //GetNodeAtIndex (internal)

            #region GetOffsetOfItem (internal)

            internal override int GetOffsetOfNode(int itemIndex)
            {
                return _rootContainer.GetOffsetOfItem(itemIndex);
            }

            #endregion //GetOffsetOfItem (internal)

            #region InsertNodes

            /// <summary>
            /// Inserts through the root, passing this as the factory for new containers and
            /// wrappers, and rebalances when depth and count call for it under LOAD_FACTOR 10. If
            /// the old level was None, only the new nodes can add priority, so only they are
            /// scanned. Any other level is kept as it was.
            /// </summary>
            public override NonTerminalSyntaxNode InsertNodes(int nodeIndex, ISyntaxNode[] newNodes)
            {
                int depthCreated = 0;
                var newRootContainer = _rootContainer.InsertItems(this, nodeIndex, newNodes, ref depthCreated) as NodeContainer;

                if (Utilities.RequiresRebalancing(depthCreated, newRootContainer.ItemCount, LOAD_FACTOR))
                    newRootContainer = newRootContainer.CreateRebalancedRoot(this) as NodeContainer;

                NonTerminalPriorityLevel priorityLevel = _priorityLevel;
                if (priorityLevel == NonTerminalPriorityLevel.None)
                    priorityLevel = CalculateChildrenPriorityLevel(newNodes, false);

                return new ThreadSafeArrayBased(_nonTerminalSymbolId, newRootContainer, _stateId, priorityLevel);
            }

            #endregion //InsertNodes

            #region RemoveNodes

            public override NonTerminalSyntaxNode RemoveNodes(int nodeIndex, int nodesToRemove)
            {
                int childCount = _rootContainer.ItemCount;

                // If fewer than 20 children would remain, the base method rebuilds the node
                // through Create, which returns an ArrayBased node. For example, removing 3 of 22
                // children leaves 19. Otherwise the removal goes through the tree, and the
                // priority level is kept as it was.
                if (childCount - nodesToRemove < 20)
                    return base.RemoveNodes(nodeIndex, nodesToRemove);

                NodeContainer newRootContainer = _rootContainer.RemoveItems(this, null, 0, nodeIndex, nodesToRemove) as NodeContainer;

                return new ThreadSafeArrayBased(_nonTerminalSymbolId, newRootContainer, _stateId, _priorityLevel);
            }

            #endregion //RemoveNodes

            #region ReplaceNodes

            public override NonTerminalSyntaxNode ReplaceNodes(int nodeIndex, int nodesToRemove, ISyntaxNode[] newNodes)
            {
                int childCount = _rootContainer.ItemCount;
                // A null newNodes counts as zero insertions.
                int nodesToInsert = (null == newNodes) ? 0 : newNodes.Length;

                if (childCount + nodesToInsert - nodesToRemove < 20)
                    return base.ReplaceNodes(nodeIndex, nodesToRemove, newNodes);

                int depthCreated = 0;

                NodeContainer newRootContainer;

                // Chooses the cheapest tree edit: removal alone, a direct one-for-one swap, or a
                // removal followed by an insertion. Only the insertion path can set depthCreated,
                // but the rebalancing check runs after every path.
                if (nodesToInsert < 1)
                {
                    newRootContainer = _rootContainer.RemoveItems(this, null, 0, nodeIndex, nodesToRemove) as NodeContainer;
                }
                else if (nodesToInsert == 1 && nodesToRemove == 1)
                {
                    newRootContainer = _rootContainer.ReplaceItem(this, nodeIndex, newNodes[0]) as NodeContainer;
                }
                else
                {
                    newRootContainer = _rootContainer.RemoveItems(this, null, 0, nodeIndex, nodesToRemove) as NodeContainer;

                    newRootContainer = newRootContainer.InsertItems(this, nodeIndex, newNodes, ref depthCreated) as NodeContainer;
                }

                if (Utilities.RequiresRebalancing(depthCreated, newRootContainer.ItemCount, LOAD_FACTOR))
                    newRootContainer = newRootContainer.CreateRebalancedRoot(this) as NodeContainer;
                
                // Priority is carried over unchanged rather than recomputed from the new children.
                return new ThreadSafeArrayBased(_nonTerminalSymbolId, newRootContainer, _stateId, _priorityLevel);
            }

            #endregion //ReplaceNodes

            #endregion //Base class overrides

            #region IThreadSafeArray<ISyntaxNode,SyntaxNodeInternalWrapper> Members

            int IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>.LoadFactor 
            {
                get { return NonTerminalSyntaxNode.LOAD_FACTOR; }
            }

            IThreadSafeArrayItemContainer<ISyntaxNode, SyntaxNodeInternalWrapper> IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>.RootContainer
            {
                get { return _rootContainer; }
            }

            IList<ISyntaxNode> IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>.CreateItemContainerTiers(IList<ISyntaxNode> source, ref int depthCreated)
            {
                return Utilities.CreateItemContainerTiers(this, source, ref depthCreated);
            }

            ISyntaxNode IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>.CreateItemContainer(IList<ISyntaxNode> children)
            {
                return new NodeContainer(children);
            }

            SyntaxNodeInternalWrapper IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>.CreateItemWrapper()
            {
                return new SyntaxNodeInternalWrapper();
            }

            SyntaxNodeInternalWrapper IThreadSafeArray<ISyntaxNode, SyntaxNodeInternalWrapper>.CreateItemWrapper(ISyntaxNode node, int overallOffset, int overallIndex)
            {
                // Wraps the node's ItemToUse, not the node itself, together with its overall
                // offset and index.
                return new SyntaxNodeInternalWrapper(node.ItemToUse, overallOffset, overallIndex);
            }

            #endregion //IThreadSafeArray<ISyntaxNode,SyntaxNodeInternalWrapper> Members
        }

        #endregion //ThreadSafeArrayBased

        #region SyntaxNodeInternalWrapper

        /// <summary>
        /// Pairs a child node with its absolute character offset and its index within the whole
        /// child sequence, as the container tiers report them.
        /// </summary>
        internal struct SyntaxNodeInternalWrapper
        {
            private ISyntaxNode _node;
            private int _overallOffset;
            private int _nodeIndex;

            internal SyntaxNodeInternalWrapper(ISyntaxNode node, int overallOffset, int nodeIndex)
            {
                _node = node;
                _overallOffset = overallOffset;
                _nodeIndex = nodeIndex;
            }

            internal ISyntaxNode Node { get { return _node; } }
            internal int NodeIndex { get { return _nodeIndex; } }
            internal int OverallOffset { get { return _overallOffset; } }
        }

        #endregion //SyntaxNodeInternalWrapper

        #region IThreadSafeArrayItem<ISyntaxNode> Members

        /// <summary>
        /// A nonterminal always counts as one item when it sits inside a container, no matter how
        /// many children it has.
        /// </summary>
        int IThreadSafeArrayItem<ISyntaxNode>.ItemCount
        {
            get { return 1; }
        }

        /// <summary>
        /// A nonterminal stands for itself as an array item.
        /// </summary>
        ISyntaxNode IThreadSafeArrayItem<ISyntaxNode>.ItemToUse
        {
            get { return this; }
        }

        #endregion //IThreadSafeArrayItem<ISyntaxNode> Members
    }
}
