using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents;
using Synetors.SyntaxParsing.Debugging;
using Synetors.SyntaxParsing.Internal;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
    internal class GLRParseHelper
    {
        #region Fields (and var-like accessors) and Constructors

        // Constants
        private const int InitialStateId = 0;
        private const int NoPriorityFound = int.MaxValue;
        private const ushort EndOfStreamTerminalId = 3;
        [ThreadStatic]
        private static HashSet<ushort> _emptyStateIds;

        // Local cache fields
        private List<ISyntaxNode> _collapsedErrors;
        private Token _currentToken;
        private ushort _currentTerminalId;
        private GLRParseHelper _errorParser;
        private ParseState? _errorStackState;
        private bool _hasUnhandledError;
        private LanguageBase _language;
        private ParseGraph _graph;
        private LinkedList<MultiStackGraph<ParseGraphVertexData, ISyntaxNode, ParseGraphPathData>.Path> _pendingReductions
            = new LinkedList<MultiStackGraph<ParseGraphVertexData, ISyntaxNode, ParseGraphPathData>.Path>();

        // Cached results
        private Dictionary<Symbol, HashSet<ushort>> _transitionIdsByStartSymbol;

        // Constructor paramters
        private LALRParser _owner;
        private GLRParseHelper _parentParser;

        // Local paramter-backed fields
        private LALRParseTable _parseTable;
        private Token? _previousToken;
        private ProductionTable _productionTable;
        private TextDocumentSnapshotScanner _scanner;
        private Func<Token, bool> _tokenFilter;
        private LALRParseStackTracer _tracer;


        public GLRParseHelper(LALRParser owner, LanguageBase language, TextDocumentSnapshotScanner scanner, LALRParseStackTracer tracer)
        {
            _language = language;
            _owner = owner;
            _scanner = scanner;
            _tracer = tracer;

            _parseTable = _owner.ParseTable;
            _productionTable = _owner.ProductionTable;
            _tokenFilter = _owner.IsSignificant;
            _graph = new ParseGraph();

            this.Initialize();
        }

        /// <summary>
        /// Used for error sub-parsers. It has no tracer, and its non-null _parentParser is what
        /// IsParsingErrorTokens tests.
        /// </summary>
        private GLRParseHelper(GLRParseHelper parentParser)
            : this(parentParser._owner, parentParser._language, parentParser._scanner, null)
        {
            _parentParser = parentParser;
            // Cleared so InitializeErrorParser can start again from a fresh initial vertex.
            _graph.ClearAll();
        }

        #endregion //Fields (and var-like accessors) and Constructors

        #region Fields (and var-like accessors) of Type ParseGraph

        private class ParseGraph : MultiStackGraph<ParseGraphVertexData, ISyntaxNode, ParseGraphPathData>
        {
            public ParseGraph(): base(new VertexDataEqualityComparer())
            {
            }

            public int AcceptStateCount { get; set; }

            /// <summary>
            /// Vertices are merged on state id alone; the offset is ignored.
            /// </summary>
            public class VertexDataEqualityComparer : EqualityComparer<ParseGraphVertexData>
            {
                public override bool Equals(ParseGraphVertexData x, ParseGraphVertexData y)
                {
                    return x.StateId == y.StateId;
                }

                public override int GetHashCode(ParseGraphVertexData obj)
                {
                    return obj.StateId.GetHashCode();
                }
            }
        }

        #endregion //Fields (and var-like accessors) of Type ParseGraph

        #region Methods

        public NonTerminalSyntaxNode Parse()
        {
            // A sub-parser that finished during initialization has nothing more to parse.
            if (_collapsedErrors != null)
                return this.Finalize();

            // Parse tokens until we find one that's not parsable, and start handling it, or run out of tokens.
            do
            {
            } while (this.ParseCurrentToken() &&
                        !_hasUnhandledError &&
                        !_currentToken.IsEndOfStream &&
                        this.MoveToNextToken());

            return this.Finalize();
        }

        private bool ParseCurrentToken()
        {
            // A sub-parser yields the token when its parent can handle it.
            if (_parentParser != null && _parentParser.ShouldHandleCurrentToken())
                return false;

            return this.LALRParseCurrentToken() || this.GLRParseCurrentToken();
        }
        /// <summary>
        /// Queues reductions for every stack, runs them in priority order, then shifts the token on
        /// the stacks that survive. Returns false when no stack is left.
        /// </summary>
        private bool GLRParseCurrentToken()
        {
            for (int i = 0; i < _graph.Count; i++)
            {
                AddPendingReductions(_graph[i]);
            }

            ProcessPendingReductions();
            this.ShiftCurrentTerminalOnAllStacks();

            return _graph.Count != 0;
        }

        /// <summary>
        /// A fast path used only while exactly one stack exists. It reduces in place and then
        /// shifts. Returning false hands the token to the GLR path, which happens on error, on an
        /// ambiguous action, on accept, or when a reduction is blocked.
        /// </summary>
        private bool LALRParseCurrentToken()
        {
            // Pure LALR only happens when there is exactly one stack.
            if (_graph.Count != 1)
                return false;

            ParseGraph.Stack stack = _graph[0];
            int tokenOffset = _currentToken.OverallOffset;

            while (true)
            {
                ushort currentStateId = stack.Top.Data.StateId;
                ParseState currentState = _parseTable[currentStateId];
                ParseAction currentAction = currentState.Actions[_currentTerminalId];

                if (_tracer != null)
                {
                    Symbol symbol = _productionTable.SymbolFromId(_currentTerminalId);
                    _tracer.Add(currentStateId, symbol, this.CurrentNonTerminal, _currentToken, currentAction);
                }

                switch (currentAction.ActionType)
                {
                    case ActionType.Error:
                        return false;

                    case ActionType.GoTo:
                        Utilities.DebugFail("Wasn't expecting to see a GOTO here.");
                        return false;

                    case ActionType.Accept:
                    case ActionType.Ambiguous:
                        return false;

                    case ActionType.Shift:
                        int leadingTriviaLength = this.CalculateLeadingTrivia();
                        ushort stateId = currentAction.Index;
                        TerminalSyntaxNode syntaxNode = TerminalSyntaxNode.Create(_currentToken.LexerToken, stateId, leadingTriviaLength);
                        // The terminal's ParseData is the state before the shift;
                        // CurrentNonTerminal uses it to look up the production.
                        syntaxNode.ParseData = currentStateId; // Terminals use the state they are being shifted into
                        stack.Push(new ParseGraphVertexData(stateId, tokenOffset), syntaxNode);
                        return true;

                    case ActionType.Reduce:
                        break;

                    default:
                        Utilities.DebugFail("Unknown ActionType: " + currentAction.ActionType);
                        return false;
                }

                // Now for reductions
                ushort productionIndex = currentAction.Index;
                ushort reductionCount = 0;
                ushort nonTerminalId = _parseTable.FromProductionIndex(productionIndex, out reductionCount);

                // If we are trying to reduce more tokens than there are in the stack then something has gone wrong
                if (stack.Top.LinearDepth < reductionCount)
                    return false;

                // In an error sub-parser a reduction may not reach back to the initial placeholder
                // state. The walk stops with false if the edges run out before reductionCount
                // steps.
                if (this.IsParsingErrorTokens)
                {
                    // If we are reducing and we are handling error tokens, this means we are starting a new repetition of an ERROR.
                    // Validate that there is linear depth enough to have come from ERRORs. If we reduce past the beginning
                    // of the line (excluding down to 0), this is not a valid reduction.
                    ParseGraph.Vertex verifyVertex = stack.Top;
                    for (int i = reductionCount - 1; i >= 0; i--)
                    {
                        ParseGraph.Edge verifyEdge = verifyVertex.FirstEdge;
                        if (verifyEdge == null)
                            return false;

                        verifyVertex = verifyEdge.PreviousVertex;
                    }

                    if (verifyVertex.Data.StateId == InitialStateId)
                        return false;
                }

                ISyntaxNode[] childNodes = new ISyntaxNode[reductionCount];
                List<ISyntaxNode> nodes = null;

                for (int i = reductionCount - 1; i >= 0; i--)
                {
                    ParseGraph.Vertex vertex = stack.Pop();
                    this.GatherChildNode(vertex, vertex.FirstEdge, i, ref tokenOffset, ref childNodes, ref nodes);
                }

                if (nodes != null)
                    childNodes = nodes.ToArray();

                // Execute the GoTo action, as part of the LALR(1) reduction (we are just inlining rather than spending time making a recursive call).
                ushort newStateId = stack.Top.Data.StateId;
                ParseAction postReductionAction = _parseTable[newStateId].Actions[nonTerminalId];
                if (postReductionAction.ActionType != ActionType.GoTo)
                    return false; // Surprised to not have some sort of GoTo action here.
                NonTerminalSyntaxNode newNode = this.PerformReduction(newStateId, nonTerminalId, childNodes, true);

                // Move to the new state.
                currentStateId = postReductionAction.Index;
                ParseGraphVertexData newVertexData = new ParseGraphVertexData(currentStateId, tokenOffset);
                stack.Push(newVertexData, newNode);
            }
        }

        private void AddPendingReductions(
            ParseGraph.Stack stack,
            ParseGraph.Edge requiredEdge = null)
        {
            ParseState currentState = _parseTable[stack.Top.Data.StateId];
            ParseAction currentAction = currentState.Actions[_currentTerminalId];

            AddPendingReductions(stack, currentAction, requiredEdge);
        }

        private void AddPendingReductions(
            ParseGraph.Stack stack,
            ParseAction action,
            ParseGraph.Edge requiredEdge,
            bool isAmbiguous = false)
        {
            #region Pending reduction addition helper
            // Inserts the path into the proper place in the order.
            Func<ParseGraph.Path, bool> pathRetriever = (path) =>
            {
                var node = _pendingReductions.First;
                while (node != null)
                {
                    // Keep paths of higher priority ahead of the new one.
                    if (HasHigherPriority(node.Value, path))
                        node = node.Next;
                    else
                        break;
                }

                if (node != null)
                {
                    _pendingReductions.AddBefore(node, path);
                }
                else
                {
                    _pendingReductions.AddLast(path);
                }

                return true;
            };
            #endregion //Pending reduction addition helper

            switch (action.ActionType)
            {
                default:
                    return;

                case ActionType.Reduce:
                    ushort productionIndex = action.Index;
                    ushort reductionCount = 0;
                    this._parseTable.FromProductionIndex(productionIndex, out reductionCount);

                    ParseGraph.Vertex previousVertex = stack.Top;
                    ParseGraphPathData pathData = new ParseGraphPathData(productionIndex, isAmbiguous);
                    ushort edgeCount = reductionCount; ParseGraph.Edge edge = requiredEdge;
                    previousVertex.EnumeratePaths(pathData, edgeCount, edge, pathRetriever);

                    break;

                case ActionType.Ambiguous:
                    AmbiguousParseAction ambiguousAction = _parseTable.AmbiguousActionFromIndex(action.Index);
                    foreach (ParseAction currentOption in ambiguousAction.Actions)
                    {
                        this.AddPendingReductions(stack, currentOption, requiredEdge, isAmbiguous: true);
                    }
                    break;
            }
        }

        private void CacheCurrentToken()
        {
            _currentToken = _scanner.CurrentToken;
            _currentTerminalId = (ushort)(_currentToken.LexerToken.TerminalSymbolId);
        }

        private int CalculateLeadingTrivia()
        {
            return _previousToken.HasValue
                ? _currentToken.OverallOffset - _previousToken.Value.OverallEnd
                : _currentToken.OverallOffset;
        }

        private void CopyScanningState(GLRParseHelper from)
        {
            _previousToken = from._previousToken;
            _currentToken = from._currentToken;
            _currentTerminalId = from._currentTerminalId;
        }

        /// <summary>
        /// Runs the remaining reductions first, then gathers the stack's nodes from bottom to top.
        /// Empty non-terminals are left out, and each node gets its first real terminal marked as
        /// an error. Only the first call has any effect.
        /// </summary>
        private void CreateCollapsedErrors(ParseGraph.Stack stack)
        {
            if (_collapsedErrors != null)
                return; // We already have collapsed errors.

            // Before collapsing errors make sure all reductions have been performed on the stack.
            this.PerformAvailableReductionsOnError(ref stack);

            _collapsedErrors = new List<ISyntaxNode>();

            ParseGraph.Edge edge = stack.Top.FirstEdge;
            while (edge != null && edge.Data != null)
            {
                ISyntaxNode node = edge.Data;

                // Empty non-terminals are left out; the others are stored immutable.
                NonTerminalSyntaxNode asNonTerminal = node as NonTerminalSyntaxNode;
                if (asNonTerminal != null)
                {
                    if (asNonTerminal.ChildCount == 0)
                        node = null;
                    else
                        node = asNonTerminal.ToImmutable();
                }

                if (node != null)
                    _collapsedErrors.Insert(0, MarkFirstTerminalAsError(node));

                edge = edge.PreviousVertex.FirstEdge;
            }
        }

        private ISyntaxNode CreateErrorFromCurrentToken(ushort stateId)
        {
            return ErrorSyntaxNode.Create(_language, _currentToken.TerminalSymbol, _currentToken.LexerToken, stateId, this.CalculateLeadingTrivia());
        }

        /// <summary>
        /// Builds the parent from nodes, flattening any non-terminal child that IncludeInSyntaxTree
        /// leaves out and making mutable children immutable. The node list is copied only on the
        /// first change. When the first child is a mutable list-based node left out of the tree,
        /// its list is reused outright only if canReuseWorkingLists is true. Length and priority
        /// level are worked out only for mutable parents.
        /// </summary>
        private static NonTerminalSyntaxNode CreateParentNode(
            NonTerminalSymbol nonTerminalSymbol,
            ushort stateIdBeforeReduction,
            IList<ISyntaxNode> nodes,
            bool isMutable,
            bool canReuseWorkingLists,
            LanguageBase language,
            ref ParseContext context)
        {
            bool hasPriority = nonTerminalSymbol.HasPriority;
            
            int length = 0;
            NonTerminalPriorityLevel priorityLevel = hasPriority
                ? NonTerminalPriorityLevel.HasPriority
                : NonTerminalPriorityLevel.None;

            List<ISyntaxNode> modifiableNodeList = null;
            int nodeIndex;
            for (nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++)
            {
                ISyntaxNode node = nodes[nodeIndex];

                if (node == null)
                {
                    Utilities.DebugFail("All nodes should be non-null");
                    continue;
                }

                NonTerminalSyntaxNode asNonTerminal = node as NonTerminalSyntaxNode;

                if (isMutable)
                {
                    // Child nodes are immutable, and have their priorities evaluated already
                    if (priorityLevel == NonTerminalPriorityLevel.None && asNonTerminal != null && asNonTerminal.PriorityLevel != NonTerminalPriorityLevel.None)
                        priorityLevel = NonTerminalPriorityLevel.ChildHasPriority;

                    length += node.Length;
                }

                if (asNonTerminal != null && !ParseStack.IncludeInSyntaxTree(language, asNonTerminal, ref context))
                {
                    // Priority carries up from a flattened child, because that child no longer
                    // exists as a node that could hold it.
                    if (!hasPriority && asNonTerminal.PriorityLevel == NonTerminalPriorityLevel.HasPriority)
                    {
                        hasPriority = true;
                        if (isMutable)
                            priorityLevel = NonTerminalPriorityLevel.HasPriority;
                    }

                    if (modifiableNodeList == null)
                    {
                        if (nodeIndex == 0 && asNonTerminal != null && asNonTerminal.IsMutable && asNonTerminal is NonTerminalSyntaxNode.ListBased)
                        {
                            modifiableNodeList = canReuseWorkingLists
                                                    ? ((NonTerminalSyntaxNode.ListBased)asNonTerminal).List
                                                    : new List<ISyntaxNode>(((NonTerminalSyntaxNode.ListBased)asNonTerminal).List);
                            continue;
                        }
                        else
                        {
                            modifiableNodeList = new List<ISyntaxNode>();
                            for (int priorNodeIndex = 0; priorNodeIndex < nodeIndex; priorNodeIndex++)
                            {
                                modifiableNodeList.Add(nodes[priorNodeIndex]);
                            }
                        }
                    }

                    // This will flatten for us.
                    asNonTerminal.AddNodesTo(modifiableNodeList);

                    continue;
                }
                else
                {
                    // If we have already allocated a modifiable node list, then make sure we insert
                    // into it rather than into the master list.

                    if (asNonTerminal != null && asNonTerminal.IsMutable)
                    {
                        if (modifiableNodeList == null)
                        {
                            modifiableNodeList = new List<ISyntaxNode>();
                            for (int priorNodeIndex = 0; priorNodeIndex < nodeIndex; priorNodeIndex++)
                            {
                                modifiableNodeList.Add(nodes[priorNodeIndex]);
                            }
                        }

                        node = asNonTerminal.ToImmutable();
                    }

                    if (modifiableNodeList != null)
                        modifiableNodeList.Add(node);
                }
            }

            IList<ISyntaxNode> childNodes = modifiableNodeList ?? nodes;

            NonTerminalSyntaxNode parent;
            if (isMutable)
            {
                // If we've allocated a modifiable node list, reuse it
                List<ISyntaxNode> listChildNodes = childNodes as List<ISyntaxNode> ??
                                                    new List<ISyntaxNode>(childNodes);

                parent = new NonTerminalSyntaxNode.ListBased(
                                    listChildNodes,
                                    length,
                                    nonTerminalSymbol.IdAsShort,
                                    stateIdBeforeReduction,
                                    priorityLevel);
            }
            else
            {
                parent = NonTerminalSyntaxNode.Create(childNodes, nonTerminalSymbol.IdAsShort, stateIdBeforeReduction, hasPriority);
            }

            parent.ParseData = stateIdBeforeReduction;

            return parent;
        }

        /// <summary>
        /// A sub-parser gives back an empty root and leaves its output in _collapsedErrors. The
        /// main parser needs exactly one stack, one accept, and a single edge down to the bottom
        /// vertex; otherwise it falls back to HandleParseFailure. Reset always runs, so the helper
        /// can be used again.
        /// </summary>
        private NonTerminalSyntaxNode Finalize()
        {
            if (this.IsParsingErrorTokens)
            {
                // In this case, the "parent" is actually the grammar start symbol.
                // We want to finish our parsing as best we can, with the tokens we
                // are currently parsing. There may not exist a valid parse tree, but
                // creating on our current error tokens is only going to cause the
                // error parse to break more into sub parsing sessions until every token
                // has been passed through.

                // Grab the last stack, if there are any stacks left.
                if (_graph.Count != 0)
                    this.CreateCollapsedErrors(_graph[_graph.Count - 1]);

                return _owner.CreateEmptyRootNode(_language);
            }

            try
            {
                // Make sure there is only one stack. If not, give up... something went wrong.
                if (_graph.Count != 1)
                    return this.HandleParseFailure();

                if (_graph.AcceptStateCount != 1)
                {
                    return this.HandleParseFailure();
                }

                // Rebuild the fully nested syntax tree. Make certain that we aren't backtracking on the stack.
                ParseGraph.Stack stack = _graph[0];
                ParseGraph.Vertex vertex = stack.Top;
                ParseGraph.Edge acceptEdge = vertex.SingleEdge;
                if (acceptEdge == null || acceptEdge.PreviousVertex.HasEdges)
                    return this.HandleParseFailure();

                Grammar grammar = _language.Grammar;
                int offset = vertex.Data.Offset;
                ISyntaxNode[] childNodes = new ISyntaxNode[1];
                List<ISyntaxNode> childNodeList = null;
                this.GatherChildNode(vertex, acceptEdge, 0, ref offset, ref childNodes, ref childNodeList);

                if (childNodeList == null)
                    childNodeList = new List<ISyntaxNode>(childNodes);

                // Add the EOF terminal to the resulting parse tree.
                ushort terminalParseData = acceptEdge.PreviousVertex.Data.StateId;
                childNodeList.Add(TerminalSyntaxNode.Create(LexerToken.CreateEndOfStreamToken(_language), terminalParseData, 0));

                // Special case. If we have parsed exactly two nodes, and the "start" symbol is actually
                // the augmented start symbol, let us merge the child (or lift up the child).
                NonTerminalSyntaxNode result = TryPromoteNonAugmentedStartSymbol(_language, childNodeList, ref _owner.context);
                if (result != null)
                {
                    return result;
                }

                return CreateParentNode(grammar.StartSymbol, terminalParseData, childNodeList, false, true, _language, ref _owner.context);
            }
            finally
            {
                this.Reset();
            }
        }
        
        /// <summary>
        /// Writes the edge's node into childNodes[currentIndex]. Once a vertex has error nodes in
        /// its Tag, it switches to the growable childNodeList, copying the entries already filled
        /// above currentIndex and putting the errors in front. Callers go from the last index to
        /// the first, so offset ends at the first child's vertex offset.
        /// </summary>
        private void GatherChildNode(ParseGraph.Vertex vertex, ParseGraph.Edge edge, int currentIndex, ref int offset, ref ISyntaxNode[] childNodes, ref List<ISyntaxNode> childNodeList)
        {
            List<ISyntaxNode> errorNodes = (List<ISyntaxNode>)vertex.Tag;
            if (errorNodes != null)
            {
                if (childNodes != null)
                {
                    childNodeList = new List<ISyntaxNode>();
                    for (int i = currentIndex + 1; i < childNodes.Length; i++)
                    {
                        childNodeList.Add(childNodes[i]);
                    }

                    childNodes = null;
                }

                childNodeList.InsertRange(0, errorNodes);
            }

            offset = vertex.Data.Offset;
            ISyntaxNode childNode = edge.Data;
            if (childNodes != null)
                childNodes[currentIndex] = childNode;
            else
                childNodeList.Insert(0, childNode);
        }

        private ParseStack.ParseData? GetCurrentParseData(ParseGraph.Stack stack)
        {
            if (!stack.Top.HasEdges)
                return null;

            ISyntaxNode node = stack.Top.FirstEdge.Data;
            return ParseStack.ParseData.FromNode(_parseTable, node);
        }

        /// <summary>
        /// Returns the shallowest depth at which a HasPriority node appears, with priorityCount set
        /// to how many such nodes share that depth. Depth grows by one per level through
        /// ChildHasPriority nodes, and int.MaxValue means none was found. A child with no priority
        /// keeps its int.MaxValue unchanged, so it can never overflow when one is added.
        /// </summary>
        private static int GetPriorityDepth(NonTerminalSyntaxNode nonTerminal, out int priorityCount)
        {
            priorityCount = 0;

            if (nonTerminal.PriorityLevel == NonTerminalPriorityLevel.None)
                return int.MaxValue;

            if (nonTerminal.PriorityLevel == NonTerminalPriorityLevel.HasPriority)
            {
                priorityCount = 1;
                return 0;
            }

            int lowestPriorityDepth = int.MaxValue;

            for (int i = 0, count = nonTerminal.ChildCount; i < count; i++)
            {
                NonTerminalSyntaxNode child = nonTerminal.GetNodeAtIndex(i) as NonTerminalSyntaxNode;

                if (child == null)
                    continue;

                int childPriorityCount;
                int childDepth = GetPriorityDepth(child, out childPriorityCount);

                if (childDepth != int.MaxValue)
                    childDepth++;

                if (childDepth < lowestPriorityDepth)
                {
                    priorityCount = childPriorityCount;
                    lowestPriorityDepth = childDepth;
                }
                else if (childDepth == lowestPriorityDepth)
                    priorityCount = priorityCount + childPriorityCount;
            }

            return lowestPriorityDepth;
        }

        /// <summary>
        /// Keeps a Reduce action as it is; otherwise uses the state's own reduce action if it has
        /// one. Returns false when neither exists.
        /// </summary>
        private static bool GetReduceActionOnError(ref ParseState currentState, ref ParseAction actionForCurrentToken)
        {
            if (actionForCurrentToken.ActionType == ActionType.Reduce)
                return true;

            ParseAction? reduceActionForState = currentState.GetReduceAction();
            if (!reduceActionForState.HasValue)
                return false;

            actionForCurrentToken = reduceActionForState.Value;
            return true;
        }

        /// <summary>
        /// Cached for each helper. A null helper result is turned into one shared empty set per
        /// thread, and callers must never change it.
        /// </summary>
        private HashSet<ushort> GetTransitionIdsBeginningWithSymbol(Symbol symbol)
        {
            if (_transitionIdsByStartSymbol == null)
            {
                _transitionIdsByStartSymbol = new Dictionary<Symbol, HashSet<ushort>>();
            }

            HashSet<ushort> result;
            if (!_transitionIdsByStartSymbol.TryGetValue(symbol, out result))
            {
                result = GetTransitionIdsBeginningWithSymbolHelper(symbol);
                _transitionIdsByStartSymbol.Add(symbol, result);
            }

            if (result == null)
            {
                if (_emptyStateIds == null)
                {
                    _emptyStateIds = new HashSet<ushort>();
                }

                return _emptyStateIds;
            }

            return result;
        }

        private HashSet<ushort> GetTransitionIdsBeginningWithSymbolHelper(Symbol symbol)
        {
            HashSet<ushort> result = null;

            // Find all transitions in the parse table that begin with the symbol.
            ushort symbolId = symbol.IdAsShort;
            // States whose action on the symbol is a shift or GoTo at position 0, meaning a
            // transition that starts with this symbol. State 0 is left out. The value is null when
            // there are none.
            ushort stateCount = (ushort)_parseTable.States.Length;
            for (ushort id = 0; id < stateCount; id++)
            {
                // The initial state is skipped.
                if (id == InitialStateId)
                    continue;

                ParseState state = _parseTable[id];
                ParseAction action = state.Actions[symbolId];

                // If this symbol is in the beginning of a transition, then this could be the syntax for a
                // repetition of our error tokens. We only want shifts.
                switch (action.ActionType)
                {
                    case ActionType.Shift:
                    case ActionType.GoTo:
                        if (action.Position == 0)
                        {
                            if (result == null)
                                result = new HashSet<ushort>();
                            result.Add(action.Index);
                        }
                        break;
                    case ActionType.Ambiguous:
                        AmbiguousParseAction ambiguousAction = _parseTable.AmbiguousActionFromIndex(action.Index);
                        ParseAction? shiftAction = ambiguousAction.ShiftAction;
                        if (shiftAction.HasValue)
                        {
                            action = shiftAction.Value;
                            goto case ActionType.Shift;
                        }
                        break;
                }
            }

            return result;
        }
        
        /// <summary>
        /// Runs nested error sub-parsers over the following tokens and adds their collapsed error
        /// nodes to the stack top's Tag list, where GatherChildNode later splices them back into
        /// the tree. It stops at end of stream, or once the saved error state can shift the current
        /// token. Always returns true unless it starts at end of stream.
        /// </summary>
        private bool HandleInvalidTokenError(ParseGraph.Stack stack, bool stackShouldTryToHandleTokens = true)
        {
            if (_currentToken.IsEndOfStream)
                return false;

            List<ISyntaxNode> errors = (List<ISyntaxNode>)stack.Top.Tag;
            if (errors == null)
            {
                errors = new List<ISyntaxNode>();
                stack.Top.Tag = errors;
            }

            // When false, as in HandleParseFailure, no token is ever judged resumable, so every
            // token up to end of stream is consumed as errors.
            if (stackShouldTryToHandleTokens)
                _errorStackState = _parseTable[stack.Top.Data.StateId];

            if(_errorParser == null)
                _errorParser = new GLRParseHelper(this);

            // Begin error handling. Basically, treat the input token stream as if it were the beginning of
            // a completely new LALRParser (ie AcceptStateCount is 0, etc). Attempt to parse as much of the
            // incoming stream as possible. If we make it far enough to handle more than one token, then
            // we'll stop handling errors and collapse the tokens we did fit into a sub-parse-tree error token.
            // If we are not able to handle any more tokens, then we'll pass the first token (only the first one,
            // since no parse was found) to the ast error generator and continue on.
            while (!_currentToken.IsEndOfStream)
            {
                // Make sure that we parse *some* stuff or, if we find repetition, try again with the next token
                int tokenOffset = _currentToken.OverallOffset;
                _errorParser.InitializeErrorParser();
                _errorParser.Parse();

                if (_errorParser._collapsedErrors != null)
                    errors.AddRange(_errorParser._collapsedErrors);

                this.CopyScanningState(_errorParser);
                _errorParser.Reset();

                // If the sub-parser used no token, the token is skipped here so the loop always
                // moves forward.
                if (_currentToken.OverallOffset == tokenOffset && !this.MoveToNextToken())
                    break;

                if (this.ShouldHandleCurrentToken())
                    break;
            }

            _errorStackState = null;
            return true;
        }

        /// <summary>
        /// Builds the root from whatever is on the first stack. Remaining tokens become errors, Tag
        /// error lists are spliced in from bottom to top, repetition placeholders are removed, and
        /// end of stream is added when it was reached.
        /// </summary>
        private NonTerminalSyntaxNode HandleParseFailure()
        {
            // The lr parser seems to have something wrong with it, try simple repair

            // If there aren't any stacks left to repair, there is nothing left that we can do.
            if (_graph.Count == 0)
            {
                return _owner.CreateEmptyRootNode(_language);
            }

            // Grab the first stack, if there are any stacks left. The other stacks are just backups due to repeating and such.
            ParseGraph.Stack stack = _graph[0];
            ushort terminalParseData = stack.Top.Data.StateId;
            this.HandleInvalidTokenError(stack, false);

            List<ISyntaxNode> syntaxNodes = new List<ISyntaxNode>();
            ParseGraph.Vertex vertex = stack.Top;
            while (true)
            {
                List<ISyntaxNode> errorNodes = vertex.Tag as List<ISyntaxNode>;
                if (errorNodes != null)
                    syntaxNodes.InsertRange(0, errorNodes);

                ParseGraph.Edge edge = vertex.FirstEdge;
                if (edge == null)
                    break;

                syntaxNodes.Insert(0, edge.Data);
                vertex = edge.PreviousVertex;
            }

            IList<ISyntaxNode> childNodes = RepetitionPlaceholderParseNode.RemoveRepetitions(syntaxNodes);

            if (_currentToken.IsEndOfStream)
                childNodes.Add(TerminalSyntaxNode.Create(_currentToken.LexerToken, terminalParseData, this.CalculateLeadingTrivia()));

            // Special case. If we have parsed exactly two nodes, and the "start" symbol is actually
            // the augmented start symbol, let us merge the child (or lift up the child).
            NonTerminalSyntaxNode result = TryPromoteNonAugmentedStartSymbol(_language, childNodes, ref _owner.context);
            if (result != null)
            {
                return result;
            }

            return CreateParentNode(_language.Grammar.StartSymbol, terminalParseData, childNodes, false, true, _language, ref _owner.context);
        }


        /// <summary>
        /// Check to see if path is valid(higher priority) than the other path.
        /// </summary>
        /// Sorts by the offset of the vertices and the production index.
        private static bool HasHigherPriority(ParseGraph.Path path, ParseGraph.Path other)
        {
            int verticesDiff = 0;
            if (path.PreviousVertex != other.PreviousVertex)
                verticesDiff = path.PreviousVertex.Data.Offset - other.PreviousVertex.Data.Offset;

            if (verticesDiff == 0)
                return path.Data.ProductionIndex < other.Data.ProductionIndex;
            else
                return verticesDiff < 0;
        }

        private void Initialize()
        {
            //Initialize first token
            this.CacheCurrentToken();

            _graph.Initialize(new ParseGraphVertexData(InitialStateId, _currentToken.OverallOffset));
        }

        /// <summary>
        /// Takes the parent's scanner position and previous token. When no transition starts with
        /// the current token, that single token becomes the whole result as an error node.
        /// </summary>
        private void InitializeErrorParser()
        {
            this.Initialize();

            _previousToken = _parentParser._previousToken;

            if(!InitializeWithFirstErrorToken())
                _collapsedErrors = new List<ISyntaxNode>() { CreateErrorFromCurrentToken(InitialStateId) };
        }

        /// <summary>
        /// Branches a stack for every state that can start with the current token, then drops the
        /// initial stack and moves past the token. Returns false when there is no such state.
        /// </summary>
        private bool InitializeWithFirstErrorToken()
        {
            // Find all transitions in the parse table that begin with the symbol.
            HashSet<ushort> startingIds = GetTransitionIdsBeginningWithSymbol(_currentToken.TerminalSymbol);

            // If there are not transitions that begin with this token, lets just consume it, and see if we can start an error session.
            if (startingIds.Count == 0)
                return false;

            // This token can take us directly into a transition. So, create a new stack that is redirected
            // to find the proper place in the parse table for a new parse action.
            int leadingTriviaLength = this.CalculateLeadingTrivia();
            ParseGraph.Stack initialStack = _graph[0];
            ParseGraph.Vertex vertex = initialStack.Top;
            foreach (ushort id in startingIds)
            {
                ISyntaxNode node = TerminalSyntaxNode.Create(_currentToken.LexerToken, id, leadingTriviaLength);
                ParseGraph.Edge edge;

                _graph.TryBranchToNewStack(
                    new ParseGraphVertexData(id, _currentToken.OverallOffset),
                    node,
                    vertex,
                    out edge,
                    (a, b) =>
                    {
                        // If an edge merge happens here, the state for both of the stacks is going to be same for a
                        // given token, so the only reason for a merge is that the nodes are the same. This should never
                        // happen since the only reason a node is created here is for a terminal, which is always
                        // going to be a new terminal (the lexer should never return the same terminal to us on
                        // repeat for the same error).
                        Utilities.DebugFail("There should never be any edge merges.");
                        return a;
                    });
            }

            _graph.Remove(initialStack);
            return this.MoveToNextToken();
        }

        /// <summary>
        /// Returns the node itself when it is already an error or is of an unknown kind.
        /// </summary>
        private static ISyntaxNode MarkFirstTerminalAsError(ISyntaxNode node)
        {
            if (node is ErrorSyntaxNode)
                return node;
            
            TerminalSyntaxNode terminalNode = node as TerminalSyntaxNode;
            if (terminalNode != null)
                return ErrorSyntaxNode.Create(terminalNode.Token, terminalNode.StateId, terminalNode.LeadingTriviaLength);
            
            NonTerminalSyntaxNode nonTerminalNode = node as NonTerminalSyntaxNode;
            if (nonTerminalNode == null)
                return node;

            MarkFirstTerminalAsErrorHelper(ref nonTerminalNode);
            return nonTerminalNode;
        }

        /// <summary>
        /// Mark the first non-optional terminal that is not in an error node with an error node.
        /// </summary>
        private static bool MarkFirstTerminalAsErrorHelper(ref NonTerminalSyntaxNode parentNode)
        {
            // Only DFS for terminal nodes, when we find one that isn't part of an already erroneous subtree,
            // convert it to an erroneous node, and return.
            for (int index = 0, count = parentNode.ChildCount; index < count; index++)
            {
                ISyntaxNode child = parentNode.GetNodeAtIndex(index);

                // If the node is already an error, don't change it, and don't mark anything else as being
                // an error.
                if (child is ErrorSyntaxNode)
                {
                    // Found error node, indicating that we have been fully
                    // corrected with this parent node on our error first token.
                    return true;
                }

                ISyntaxNode replacementNode = null;

                TerminalSyntaxNode terminalNode = child as TerminalSyntaxNode;
                if (terminalNode != null)
                {
                    // Missing terminals are present to accommodate error handling. We don't want to treat
                    // a missing terminal as an error, as that would make the multi-pruner fail. The next
                    // non-missing leaf node will become the erroneous node.
                    if (terminalNode.Token.IsMissing)
                        continue;

                    // This is a terminal. Replace this node with an error node
                    replacementNode = ErrorSyntaxNode.Create(terminalNode.Token, terminalNode.StateId, terminalNode.LeadingTriviaLength);
                }
                else
                {
                    // If this node doesn't already have an error in it, try to mark one...
                    NonTerminalSyntaxNode nonTerminalNode = child as NonTerminalSyntaxNode;
                    if (nonTerminalNode != null)
                    {
                        if (MarkFirstTerminalAsErrorHelper(ref nonTerminalNode))
                            replacementNode = nonTerminalNode;
                    }
                    else
                    {
                        Utilities.DebugFail("Unknown ISyntaxNode");
                    }
                }

                if (replacementNode != null)
                {
                    // We found a node that we want to make sure ends up as the error. This will walk
                    // back up the dfs path and replace the nodes on the way out.
                    parentNode = parentNode.ReplaceNode(index, replacementNode);
                    return true;
                }
            }

            // If we are here, it means we didn't have an error token in DFS. We could error here, but it almost means
            // that the grammar isn't well formed, which can be ok.
            
            return false;
        }

        /// <summary>
        /// Skips missing tokens. Returns false at end of stream, leaving the cached current token
        /// unchanged.
        /// </summary>
        private bool MoveToNextToken()
        {
            _previousToken = _currentToken;

            // The scanner is allowed to provide tokens that are part of
            // the final node tree, but aren't included in the AST generation.
            // Skip them now.
            do
            {
                // Move the scanner to the next token
                bool endOfStreamFound = !_scanner.SeekToToken(TokenScanType.NextTokenStart, _tokenFilter);
                if (endOfStreamFound)
                    return false;
            }
            while (_scanner.CurrentToken.IsMissing);

            this.CacheCurrentToken();

            return true;
        }

        /// <summary>
        /// Reduces on the current token, falling back to the state's default reduce, until a shift,
        /// GoTo or accept applies, or no useful reduction is left. stack may be swapped for the
        /// stack a reduction made. Returns whether anything was reduced.
        /// </summary>
        private bool PerformAvailableReductionsOnError(ref ParseGraph.Stack stack)
        {
            bool reducedError = false;

            while (true)
            {
                ushort currentStateId = stack.Top.Data.StateId;
                ParseState currentState = _parseTable[currentStateId];
                ParseAction currentAction = currentState.Actions[_currentTerminalId];

                switch (currentAction.ActionType)
                {
                    case ActionType.Shift:
                    case ActionType.GoTo:
                    case ActionType.Accept:
                        // We can't reduce unless there is not an applicable shift.
                        return reducedError;
                }

                ParseAction reduceActionForCurrentToken = currentAction;
                if (!GetReduceActionOnError(ref currentState, ref reduceActionForCurrentToken))
                    break;

                ushort productionIndex = reduceActionForCurrentToken.Production;
                ushort reductionCount = 0;
                ushort nonTerminalId = _parseTable.FromProductionIndex(productionIndex, out reductionCount);

                ParseGraph.Path nodePath = null;
                ParseGraphPathData pathData = new ParseGraphPathData(productionIndex, false);
                stack.Top.EnumeratePaths(pathData, reductionCount, null, (temp) =>
                {
                    nodePath = temp;
                    return false; // stop after the first path
                });

                // If the node path was null, the path was invalid
                // We are going to validate that the reduction we are trying to perform is going to do anything useful first.
                // If not, then error parsing is going to infinite loop.
                if (nodePath == null || WillReductionCauseErrorHandlingLoop(reduceActionForCurrentToken, nodePath))
                    break;

                ParseGraph.Stack newStack;
                ParseGraph.Edge newEdge;
                if (!ReducePath(nodePath, nonTerminalId, true, out currentStateId, out newStack, out newEdge))
                    break;

                reducedError = true;

                if (newStack != null)
                {
                    _graph.Remove(stack);
                    stack = newStack;
                }
            }

            return reducedError;
        }

        private NonTerminalSyntaxNode PerformReduction(ushort stateBeforeReductionId, ushort nonTerminalId, ISyntaxNode[] childNodes, bool canReuseWorkingLists)
        {
            NonTerminalSymbol nonTerminalSymbol = _productionTable.SymbolFromId(nonTerminalId) as NonTerminalSymbol;
            if (nonTerminalSymbol == null)
            {
                Utilities.DebugFail("We were not able to create the non-terminal.");
                return null;
            }

            return CreateParentNode(nonTerminalSymbol, stateBeforeReductionId, childNodes, true, canReuseWorkingLists, _language, ref _owner.context);
        }

        /// <summary>
        /// Any reduction can add a new edge, and that edge's reductions are queued in priority
        /// order, so the loop runs until nothing is left.
        /// </summary>
        private void ProcessPendingReductions()
        {
            // Perform the first reduction in the list, constantly check if there are more. Pending reductions are inserted
            // in the right place when they have been added through GLRParseCurrentToken().
            while (_pendingReductions.Count != 0)
            {
                ParseGraph.Path reductionPath = _pendingReductions.First.Value;
                _pendingReductions.RemoveFirst();

                int productionIndex = reductionPath.Data.ProductionIndex;
                ushort reductionCount = 0;
                ushort nonTerminalId = _parseTable.FromProductionIndex(productionIndex, out reductionCount);

                ParseGraph.Stack newStack;
                ParseGraph.Edge newEdge;

                ushort stateId;

                if (ReducePath(reductionPath, nonTerminalId, false, out stateId, out newStack, out newEdge))
                {
                    if (newEdge != null)
                        AddPendingReductions(newStack, newEdge);
                }
            }
        }

        /// <summary>
        /// Pops the path's edges into a new non-terminal and pushes it through the GoTo from the
        /// vertex below the path. newEdge is non-null only when a new edge was made that may itself
        /// need more reductions. It returns false when no GoTo exists, or when no start transition
        /// exists in error mode.
        /// </summary>
        private bool ReducePath(ParseGraph.Path path, ushort nonTerminalId, bool isErrorHandling, out ushort currentStateId, out ParseGraph.Stack stack, out ParseGraph.Edge newEdge)
        {
            currentStateId = 0; stack = null; newEdge = null;
            
            ParseGraph.Vertex previousVertex = path.PreviousVertex;
            ISyntaxNode[] childNodes = new ISyntaxNode[path.Length];
            List<ISyntaxNode> childNodeList = null;
            int offset = path.PreviousVertex.Data.Offset;
            // Stays true only while every vertex on the path has exactly one reference. Despite
            // its name, true means the path is not shared with another stack.
            bool containsDuplicateVertex = true;

            // Update the child nodes for the parse tree.
            ParseGraph.Vertex vertex = path.FirstVertex;
            for (int i = path.Length - 1; i >= 0; i--)
            {
                containsDuplicateVertex &= vertex.ReferenceCount == 1;

                ParseGraph.Edge edge = path.Edges[i];
                GatherChildNode(vertex, edge, i, ref offset, ref childNodes, ref childNodeList);
                vertex = edge.PreviousVertex;
            }

            if (childNodeList != null)
                childNodes = childNodeList.ToArray();

            // Execute the GoTo action, as part of the LALR(1) reduction (we are just inlining rather than spending time making a recursive call).
            ushort previousStateId = previousVertex.Data.StateId;

            // Create a syntax node for the nonTerminal
            NonTerminalSyntaxNode newNode;

            // We should not be using a placeholder GoTo-state-id to create our nonterminal.
            if (previousStateId == 0 && this.IsParsingErrorTokens)
            {
                Symbol nonTerminalSymbol = _productionTable.SymbolFromId(nonTerminalId);
                if (nonTerminalSymbol == null)
                {
                    Utilities.DebugFail("Could not find non-terminal symbol being created.");
                    return false;
                }

                HashSet<ushort> startingIds = GetTransitionIdsBeginningWithSymbol(nonTerminalSymbol);
                if (startingIds.Count == 0)
                    return false;

                newNode = this.PerformReduction(previousStateId, nonTerminalId, childNodes, false);

                foreach (ushort stateId in startingIds)
                {
                    this.ReducePathHelper(newNode, stateId, offset, ref stack, previousVertex, out newEdge);
                    // When error handling only handle the first state, to make sure we don't return more than one branch from recover stack.
                    if (isErrorHandling)
                        return true;
                    else if (newEdge != null)
                        this.AddPendingReductions(stack, newEdge);
                }
                // Each branch already queued its own reductions, so the caller must not queue the
                // last one a second time.
                newEdge = null; // Hide the last new edge.
                return true;
            }

            // When the path covers this stack's whole linear part, and that part is not shared or
            // ambiguous, the stack is popped in place and removed after the push instead of being
            // copied.
            ParseGraph.Stack removeStack =
                path.Length != 0 &&
                containsDuplicateVertex &&
                !path.Data.IsAmbiguous &&
                path.Length <= path.FirstVertex.LinearDepth
                    ? _graph.Find(path.FirstVertex.Data)
                    : null;

            if (removeStack != null)
            {
                // This path pops all the vertices in the stack, and therefore is equivalent to the removal
                // of the entire stack. We'll optimize that by simply doing the pops here, and then we can
                // re-use the entire stack once we're done.
                for (int childCount = path.Length - 1; childCount >= 0; childCount--)
                {
                    removeStack.Pop();
                }
            }
            // Now that we have a full list of all of the nodes we are going to use for the parent node,
            // construct the node, and push the node onto our stack.

            // Execute the GoTo action, as part of the LALR(1) reduction (we are just inlining rather than spending time making a recursive call).
            ParseAction postReductionAction = _parseTable[previousStateId].Actions[nonTerminalId];
            if (postReductionAction.ActionType != ActionType.GoTo)
                return false; // Surprised to not have some sort of GoTo action here.

            newNode = this.PerformReduction(previousStateId, nonTerminalId, childNodes, false);

            // Move to the new state by following the GoTo action.
            this.ReducePathHelper(newNode, postReductionAction.Index, offset, ref stack, previousVertex, out newEdge);

            // Removed only after the push, so ReducePathHelper can still branch off the popped
            // vertices.
            if (removeStack != null)
                _graph.Remove(removeStack);

            return true;
        }

        private void ReducePathHelper(NonTerminalSyntaxNode nonTerminal, ushort gotoStateId, int offset, ref ParseGraph.Stack stack, ParseGraph.Vertex previousVertex, out ParseGraph.Edge newEdge)
        {
            ParseGraphVertexData nonTerminalVertexData = new ParseGraphVertexData(gotoStateId, offset);

            stack = _graph.TryBranchToNewStack(
                nonTerminalVertexData,
                nonTerminal,
                previousVertex,
                out newEdge,
                this.ResolveAmbiguity);
        }

        /// <summary>
        /// Makes up the next symbol the current production needs: a terminal when exactly one first
        /// terminal is possible, otherwise the non-terminal. It pushes an error node for that
        /// symbol and reduces, repeating until the current token has a non-error action. Returns
        /// true when parsing can go on with the current token.
        /// </summary>
        private bool RepairStackOnError(ref ParseGraph.Stack stack)
        {
            FirstTerminalsTable firstTerminalsTable = _owner.FirstTerminalsTable;

            // Attempt to reduce using the current token (by looking 1 lookahead still) and all
            // the nodes in the stack.
            this.PerformAvailableReductionsOnError(ref stack);

            // Find the production we are currently parsing...
            while (true)
            {
                ParseStack.ParseData? currentProductionData = this.GetCurrentParseData(stack);

                if (!currentProductionData.HasValue)
                    break;

                // GetNonTerminalSymbol is just here for debugging
                currentProductionData.Value.GetNonTerminalSymbol(_productionTable);

                // Check if this production's position is in the middle of the right hand side,
                // or at the end of the right hand side. If in the middle, get the next symbol
                // that is required to reduce the production, we'll have to push an error token
                // on the stack to force a reduce than pushing this token of forcing a shift.
                Production production = _productionTable.ProductionFromIndex(currentProductionData.Value.Production);
                ushort currentPosition = currentProductionData.Value.Position;
                ushort stateIdBeforeReduction = stack.Top.Data.StateId;
                int productionPosition = currentPosition + 1;

                if (productionPosition >= production.Count)
                    break;

                Symbol requiredSymbol = production[productionPosition].Symbol;

                TerminalSymbol terminal = null;
                if (firstTerminalsTable.GetFirstTerminalsCount(requiredSymbol, out terminal) == 1)
                    requiredSymbol = terminal;

                // If we can't figure out what to do next, do the old scoot-and-hoot
                if (requiredSymbol == null)
                    break;

                // The parse state that contains the current production being parsed, and the parse action that we
                // will perform on the required token to repair the error.
                ParseState parseState = _parseTable[stateIdBeforeReduction];
                ParseAction action = parseState.Actions[requiredSymbol.IdAsShort];

                // When only end of stream is still expected, every remaining token is wrapped as
                // an error, and parsing then finishes at end of stream.
                if (requiredSymbol.IdAsShort == EndOfStreamTerminalId)
                {
                    // The required symbol was the EOF symbol. So, just handle all the remaining tokens
                    do
                    {
                        this.HandleInvalidTokenError(stack);
                    } while (this.MoveToNextToken() && !_currentToken.IsEndOfStream);

                    return true;
                }
                
                switch (action.ActionType)
                {
                    case ActionType.Reduce:
                        // We should never be in a state where the table says we need a reduce here.
                        Utilities.DebugFail("Bad action in HandleError.");
                        return false;
                    case ActionType.Error:
                        // We can't handle this one. Don't do any error handling, this token will
                        // just get dropped!
                        return this.HandleInvalidTokenError(stack);
                    case ActionType.Ambiguous:
                        AmbiguousParseAction ambiguousAction = _parseTable.AmbiguousActionFromIndex(action.Index);

                        // If the action we end up with is not a shift, we have to error really. Remember that
                        // the table will not have ambiguous reductions in error mode since it merges LALR states.
                        ParseAction? shiftAction = ambiguousAction.ShiftAction;
                        if (!shiftAction.HasValue)
                        {
                            this.HandleInvalidTokenError(stack);
                            return true;
                        }
                        action = shiftAction.Value;
                        break;
                }

                // We found a state to do a shift action in, perform the shift by creating our error token
                // when we could not create one from the input stream given, then update the top of the
                // stack with the error token.
                ushort errorStateId = action.Index;
                ISyntaxNode errorNode = ErrorSyntaxNode.Create(_language, requiredSymbol, null, errorStateId, 0);

                // We don't want to create an error token here like HandleInvalidTokenError does, because we just want to
                // build up our syntax tree as best as possible from this perspective. It won't allow us enough tokens
                // on the stream for us to recover well, rather, forcing the continuation of the outer LALRParser as if nothing
                // went wrong (rather than doing our collapseErrors where the rest of the tokens are ERROR).

                errorNode.ParseData = stateIdBeforeReduction;
                stack = stack.Push(new ParseGraphVertexData(errorStateId, _currentToken.OverallOffset), errorNode);

                // We have to do the reduction at the next step immediately, this is because
                // the next Parse currentToken lets us handle another token (which we don't want)
                // To do this we may lose the need to perform the reduction, that's OK because
                // that means we weren't at the end of the production anyway, so the missing symbol
                // will just be ignored (error token).
                if (!PerformAvailableReductionsOnError(ref stack) && productionPosition == production.Count - 1)
                    return false;

                // Now look at all the possible actions again, and find one for the current token, if
                // there is one, stop immediately, otherwise continue.
                ParseState parseStateAfterReduction = _parseTable[stack.Top.Data.StateId];
                ParseAction actionAfterReduction = parseStateAfterReduction.Actions[_currentTerminalId];
                if (actionAfterReduction.ActionType != ActionType.Error)
                    return true;
            }

            return false;
        }

        private void Reset()
        {
            _graph.ClearAll();
            _pendingReductions.Clear();
            _collapsedErrors = null;
            // Clears all per-parse state, so the same helper, which is also a cached error
            // sub-parser, can run again.
            _currentToken = default(Token);
            _currentTerminalId = 0;
            _errorStackState = null;
            _hasUnhandledError = false;
            _previousToken = null;
        }

        /// <summary>
        /// Used as the merge callback when two stacks reach the same vertex. A terminal on either
        /// side wins at once, so priority only decides between two non-terminals.
        /// </summary>
        private ISyntaxNode ResolveAmbiguity(ISyntaxNode option1, ISyntaxNode option2)
        {
            NonTerminalSyntaxNode nonTerminal1 = option1 as NonTerminalSyntaxNode;
            NonTerminalSyntaxNode nonTerminal2 = option2 as NonTerminalSyntaxNode;

            if (nonTerminal1 == null)
                return option1;

            if (nonTerminal2 == null)
                return option2;

            return ResolveAmbiguity(nonTerminal1, nonTerminal2);
        }

        /// <summary>
        /// Picks the node whose priority sits shallower in the tree; depth 0 means the node itself
        /// has priority and int.MaxValue means no priority anywhere. On equal depth the one with
        /// more priority nodes at that depth wins, and a full tie keeps nt1. For example, depths 1
        /// and 2 choose nt1, while equal depth 1 with counts 1 and 3 chooses nt2.
        /// </summary>
        private NonTerminalSyntaxNode ResolveAmbiguity(NonTerminalSyntaxNode nt1, NonTerminalSyntaxNode nt2)
        {
            // If one of the two options has a higher priority, always choose it.
            int priorityCount1, priorityCount2;
            int priorityDepth1 = GetPriorityDepth(nt1, out priorityCount1);
            int priorityDepth2 = GetPriorityDepth(nt2, out priorityCount2);

            if (priorityDepth1 == priorityDepth2)
            {
                if (priorityCount1 < priorityCount2)
                    return nt2;
                
                return nt1;
            }

            if (priorityDepth1 < priorityDepth2)
                return nt1;
            
            return nt2;
        }

        /// <summary>
        /// Stacks are moved to old storage and only those that accept or shift are added back, so
        /// stacks with an error action drop out. One error stack is kept back and is used only when
        /// every other stack has died.
        /// </summary>
        private void ShiftCurrentTerminalOnAllStacks()
        {
            // Now, we have processed all of the reductions possible, and every stack is either going to be removed due to a ParseError
            // given the current token, or it will shift the current token into the proper state for the next token. This step handles that
            ushort terminalId = _currentTerminalId;
            int tokenOffset = _currentToken.OverallOffset;
            int leadingTriviaLength = this.CalculateLeadingTrivia();

            // Holds the error stack. Remember that we delay being in error mode because
            // we can often fix ourselves so we should not instantly trigger a LALRParser
            // error until all other stacks have died. At that point, this stack will only
            // contain actions that will output errors.
            ParseGraph.Stack errorStack = null;

            List<MultiStackGraph<ParseGraphVertexData, ISyntaxNode, ParseGraphPathData>.Stack> prunedStacks = _graph.MoveStacksToOldStorage();

            // Walked backwards so that, of several error stacks, the one left in errorStack comes
            // earliest in the list.
            for (int i = prunedStacks.Count - 1; i >= 0; i--)
            {
                ParseGraph.Stack stack = prunedStacks[i];
                ushort currentStateId = stack.Top.Data.StateId;
                ParseState currentState = _parseTable[currentStateId];
                ParseAction currentAction = currentState.Actions[terminalId];

                ushort? stateToShiftTo = null;
                switch (currentAction.ActionType)
                {
                    case ActionType.Accept:
                        ++_graph.AcceptStateCount;
                        _graph.ReAddOldStack(stack);
                        break;

                    case ActionType.Shift:
                        stateToShiftTo = currentAction.Index;
                        break;

                    case ActionType.Error:
                        errorStack = stack;
                        break;

                    case ActionType.Ambiguous:
                        AmbiguousParseAction ambiguousAction = _parseTable.AmbiguousActionFromIndex(currentAction.Index);
                        ParseAction? shiftAction = ambiguousAction.ShiftAction;
                        if (shiftAction.HasValue)
                        {
                            ParseAction currentOption = shiftAction.Value;
                            stateToShiftTo = currentOption.Index;
                        }
                        break;
                }

                if (stateToShiftTo.HasValue)
                {
                    TerminalSyntaxNode syntaxNode = TerminalSyntaxNode.Create(_currentToken.LexerToken, stateToShiftTo.Value, leadingTriviaLength);
                    // The terminal's ParseData is the state before the shift, not stateToShiftTo.
                    syntaxNode.ParseData = currentStateId; // Terminal should have the state it shifts into
                    stack = stack.Push(new ParseGraphVertexData(stateToShiftTo.Value, tokenOffset), syntaxNode);
                    _graph.ReAddOldStack(stack);
                }
            }

            if (_graph.Count == 0)
            {
                // A sub-parser that runs out of stacks ends here. What it built on the last pruned
                // stack becomes its collapsed errors, which stops its parse loop.
                if (this.IsParsingErrorTokens && prunedStacks.Count != 0)
                {
                    // If we are in error parsing mode, we need to always keep the parser alive
                    // as long as it is handling a token that we have given it.
                    errorStack = null;

                    ParseGraph.Stack successfulStack = prunedStacks[prunedStacks.Count - 1];
                    this.CreateCollapsedErrors(successfulStack);
                    _graph.ClearAll();
                }
                else if (errorStack != null)
                {
                    _graph.ReAddOldStack(errorStack);
                }
            }
            else
            {
                errorStack = null;
            }

            _graph.ClearOldStacks();

            // Now we know whether we are in error mode or not. If we are, then we are going to want to create
            // an entirely new stack based on the current stack, and make it handle all the tokens it can. 
            // This is the core functionality of AST Error Repairing...
            if (errorStack != null)
            {
                if (_graph.Count == 1)
                {
                    // Modify the graph to throw out this token or to represent it as an error in a more useful way.
                    // Only try to repair error conditions when no repairs currently exist in the parse graph.
                    if (this.RepairStackOnError(ref errorStack))
                    {
                        this.ParseCurrentToken();
                    }
                    else
                    {
                        // Stops the main Parse loop, and Finalize then goes to HandleParseFailure.
                        _hasUnhandledError = true; ;
                    }
                }
                else
                {
                    // We already have a repair error stack...
                    _graph.Remove(errorStack);
                }
            }
        }

        /// <summary>
        /// Only an error sub-parser's parent has _errorStackState set. When that parent could shift
        /// the current token, the child stops so the parent takes it back.
        /// </summary>
        private bool ShouldHandleCurrentToken()
        {
            Token currentScannerToken = _scanner.CurrentToken;

            // We should always handle this token if we are coming across the end of the stream.
            if (currentScannerToken.IsEndOfStream)
                return true;

            if (_errorStackState.HasValue)
            {
                ParseAction action = _errorStackState.Value.Actions[currentScannerToken.LexerToken.TerminalSymbolId];
                switch (action.ActionType)
                {
                    // If we can shift, the stack would take us to a new state, with more context
                    // than we had initially. So, we know that we will be able to parse the rest of
                    // our error tokens and still return to a useful state. So, bail out of the
                    // error parser, merge the error tokens into one, and go on. A repeat of the
                    // error will happen if there is a real problem further in the stream.
                    case ActionType.Shift:
                        return true;
                    case ActionType.Ambiguous:
                        AmbiguousParseAction ambiguousAction = _parseTable.AmbiguousActionFromIndex(action.Index);
                        return ambiguousAction.ShiftAction.HasValue;
                }
            }

            return false;
        }

        /// <summary>
        /// Used only when the grammar's resolved start symbol differs from StartSymbol. When the
        /// first child already is a StartSymbol node, the remaining children are appended to it.
        /// Otherwise a new StartSymbol parent is made. Returns null when this does not apply or the
        /// list is empty.
        /// </summary>
        public static NonTerminalSyntaxNode TryPromoteNonAugmentedStartSymbol(LanguageBase language, IList<ISyntaxNode> childNodeList, ref ParseContext context)
        {
            Grammar grammar = language.Grammar;
            if(childNodeList.Count != 0 && grammar.StartSymbolResolved != grammar.StartSymbol)
            {
                NonTerminalSyntaxNode result = childNodeList[0] as NonTerminalSyntaxNode;
                if (result != null && result.SymbolId == grammar.StartSymbol.IdAsShort)
                {

                    // Rather than going through the work of calculating the length again, copy the nodes to a temporary
                    // array, and edit nodes in place.
                    ISyntaxNode[] secondaryChildNodes = new ISyntaxNode[childNodeList.Count - 1];
                    for (int index = 1; index < childNodeList.Count; index++)
                    {
                        secondaryChildNodes[index - 1] = childNodeList[index];
                    }

                    result = result.InsertNodes(result.ChildCount, secondaryChildNodes)
                                        .ToImmutable();

                    return result;
                }

                result = CreateParentNode(language.Grammar.StartSymbol,
                                  grammar.StartSymbol.IdAsShort,
                                  childNodeList,
                                  false,
                                  false,
                                  language,
                                  ref context);

                return result;
            }

            return null;
        }

        /// <summary>
        /// For a given reduce path and its reduce action, check if repeating this reduction can cause us to infinitely repeat without reaching it's goal.
        /// </summary>
        private bool WillReductionCauseErrorHandlingLoop(ParseAction reduceAction, ParseGraph.Path reducePath)
        {
            if (reducePath.Length == 0)
                return true;
            if (reducePath.Length > 1)
                return false;

            ushort reducedSymbolId = reducePath.Edges[0].Data.SymbolId;
            // Ids below the first non-terminal id are terminals, and reducing a terminal always
            // makes progress.
            if (reducedSymbolId < _language.Grammar.NonTerminalSymbols.FirstId)
                return false;

            ushort currentStateId = reducePath.PreviousVertex.Data.StateId;
            ParseState state = _parseTable[currentStateId];
            ParseStack.ParseData resultData = ParseStack.ParseData.FromParseAction(currentStateId, reduceAction);
            NonTerminalSymbol resultNonTerminal = resultData.GetNonTerminalSymbol(_productionTable);

            HashSet<ushort> visitedProductionIndexIndexes = new HashSet<ushort>();
            while (true)
            {
                ParseAction actionForResult = state.Actions[resultNonTerminal.IdAsShort];
                if (actionForResult.ActionType != ActionType.GoTo || actionForResult.Position != 0)
                    return false;

                // GoTo states have no actions, so we can skip over them in our check, but also check
                // if we should be skipping them in the repair earlier, since there may be an action
                // we can perform before the GoTo action, that we want to perform.
                currentStateId = actionForResult.Index;
                ParseState nextState = _parseTable[currentStateId];
                ParseAction preGoToAction = nextState.Actions[_currentTerminalId];

                // When the GoTo target can reduce on error, follow that production; otherwise
                // follow the GoTo's own production.
                ushort productionToCheck = GetReduceActionOnError(ref nextState, ref preGoToAction) ? preGoToAction.Index : actionForResult.Production;
                if (!visitedProductionIndexIndexes.Add(productionToCheck))
                    return true;

                resultNonTerminal = _productionTable.NonTerminalSymbolFromProductionId(productionToCheck);

                if (resultNonTerminal.IdAsShort == reducedSymbolId)
                    return true;
            }
        }

        #region Inline methods

        private bool IsParsingErrorTokens
        {
            get { return _parentParser != null; }
        }

        /// <summary>
        /// The non-terminal from the production of the top node, found through its ParseData state.
        /// Falls back to the resolved start symbol when there is no stack or no edge. Used only for
        /// tracing.
        /// </summary>
        private NonTerminalSymbol CurrentNonTerminal
        {
            get
            {
                if (_graph.Count == 0)
                {
                    return _productionTable.Grammar.StartSymbolResolved;
                }
                else
                {
                    ParseGraph.Edge firstEdge = _graph[0].Top.FirstEdge;
                    ISyntaxNode node = firstEdge != null ? firstEdge.Data : null;
                    if (node == null)
                    {
                        return _productionTable.Grammar.StartSymbolResolved;
                    }
                    else
                    {
                        ushort stateId = node.ParseData;
                        ParseAction action = _parseTable[stateId].Actions[node.SymbolId];
                        ushort productionIndex = action.Production;
                        return _productionTable.NonTerminalSymbolFromProductionId(productionIndex);
                    }
                }
            }
        }

        #endregion // Inline methods

        #endregion //Methods

        #region Other used types

        private struct ParseGraphPathData
        {
            #region Fields    
            public readonly bool IsAmbiguous;
            public readonly ushort ProductionIndex;
            #endregion

            public ParseGraphPathData(ushort productionIndex, bool isAmbiguous)
            {
                this.ProductionIndex = productionIndex;
                this.IsAmbiguous = isAmbiguous;
            }
        }

        private struct ParseGraphVertexData
        {
            #region Fields
            public readonly ushort StateId;
            public readonly int Offset;
            #endregion

            public ParseGraphVertexData(ushort stateId, int offset)
            {
                this.StateId = stateId;
                this.Offset = offset;
            }

            public override string ToString()
            {
                return this.StateId.ToString();
            }
        }
        #endregion //Used local types
    }
}
