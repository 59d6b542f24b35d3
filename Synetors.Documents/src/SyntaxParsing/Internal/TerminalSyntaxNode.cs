/*
 * Represents a leaf of the syntax tree: one lexer token plus the parser state id it was created
 * with. Create chooses between this plain node and a private subclass that also stores a leading
 * trivia length, so nodes without trivia carry no extra field. Length adds that trivia to the
 * token's length. Clone rebuilds a node through Create, keeping the state id and falling back to
 * the current token and trivia for any argument left null. ParseData and the pruned-node list are
 * mutable slots that are read and written through ISyntaxNode.
 */
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Internal
{
	internal class TerminalSyntaxNode : ISyntaxNode, IThreadSafeArrayItem<ISyntaxNode>
    {
		#region Member Variables

		private readonly LexerToken _token;
		/// <summary>
		/// Set only in the constructor and never changed afterwards, although the field is not
		/// readonly.
		/// </summary>
		private ushort _stateId;
		private ushort _parseData;
		private List<ISyntaxNode> _prunedNodes;

		#endregion Member Variables

		#region Constructors

		protected TerminalSyntaxNode( LexerToken token, ushort stateId )
		{
			_token = token;
			_stateId = stateId;
		}

        #endregion Constructors

        #region Create

        internal static TerminalSyntaxNode Create( LexerToken token, ushort stateId, int leadingOffset = 0 )
		{
			// Only a positive offset gets the subclass. Zero or a negative offset gives the base
			// node, whose LeadingTriviaLength is 0, so a negative value is dropped.
			if ( leadingOffset > 0 )
				return new TokenWithLeadingOffset( token, stateId, leadingOffset );

			return new TerminalSyntaxNode( token, stateId );
        }

        #endregion Create

        #region Base Class Overrides

        #region ISyntaxNode Members

        #region ChildCount

        public int ChildCount { get { return 0; } }

        #endregion ChildCount

        #region HasErrors

        public virtual bool HasErrors { get { return false; } }

        #endregion HasErrors

        #region Length

        /// <summary>
        /// Trivia counts toward the node's span: for example, a token of length 5 with 3 leading
        /// trivia gives 8.
        /// </summary>
        public int Length { get { return this._token.Length + this.LeadingTriviaLength; } }

        #endregion Length

        #region NodeCount 

        public int NodeCount { get { return 1; } }

        #endregion NodeCount 

        #region SymbolId 

        /// <summary>
        /// Read from the token on each access, not stored on the node.
        /// </summary>
        public ushort SymbolId { get { return (ushort)this._token.TerminalSymbolId; } }

        #endregion SymbolId 

        #region ParseData

        internal ushort ParseData
        {
            get { return this._parseData; }
            set { this._parseData = value; }
        }

        ushort ISyntaxNode.ParseData
        {
            get { return this.ParseData; }
            set { this.ParseData = value; }
        } 

        #endregion ParseData

        #region PrunedNodes

        internal List<ISyntaxNode> PrunedNodes
        {
            get { return this._prunedNodes; }
        }

        internal void AddPrunedNode( ISyntaxNode node )
        {
            // Passes this node to Utilities.AddPrunedNode. _prunedNodes stays null until it is
            // assigned through the ISyntaxNode setter.
            Utilities.AddPrunedNode( this, node );
        }

        List<ISyntaxNode> ISyntaxNode.PrunedNodes
        {
            get 
            { 
                return this._prunedNodes; 
            }
            set 
            {
                this._prunedNodes = value;
            }
        } 
 
        #endregion PrunedNodes

        #endregion ISyntaxNode Members

        #region ToString

        public override string ToString() 
		{
            return this._token.ToString();
        } 
 
        #endregion ToString

        #endregion Base Class Overrides

        #region Properties

        #region LeadingTriviaLength

        public virtual int LeadingTriviaLength
        {
            get { return 0; }
        }

        #endregion LeadingTriviaLength

        #region Token

        public LexerToken Token
        {
            get { return this._token; }
        }

        #endregion Token

        #region StateId

        internal ushort StateId
        {
            get { return this._stateId; }
        }

        #endregion StateId

        #endregion Properties

        #region Public Methods

        internal TerminalSyntaxNode Clone( int? leadingTrivia, LexerToken? token )
		{
            // Null arguments keep the current values. Passing 0 for trivia yields a plain node
            // even when cloning a TokenWithLeadingOffset. The result always comes from this
            // class's static Create, so it is a TerminalSyntaxNode or TokenWithLeadingOffset
            // whatever the runtime type of this node is.
            var leadingTriviaToUse = leadingTrivia.HasValue ? leadingTrivia.Value : this.LeadingTriviaLength;
            var tokenToUse = token.HasValue ? token.Value : this.Token;

			return Create( tokenToUse, this._stateId, leadingTriviaToUse );
		} 
		#endregion Public Methods

		#region TokenWithLeadingOffset Private Class

		// Token preceded by leading trivia
		private class TokenWithLeadingOffset : TerminalSyntaxNode
		{
			#region Constructor

			internal TokenWithLeadingOffset( LexerToken token, ushort stateId, int leadingOffset )
				: base( token, stateId )
			{
				this._leadingOffset = leadingOffset;
			} 
			#endregion //Constructor

			#region Properties

			#region LeadingTriviaLength

			/// <summary>
			/// Replaces the base value of 0, which is the only difference from the plain node.
			/// </summary>
			public override int LeadingTriviaLength { get { return this._leadingOffset; } }

			#endregion // LeadingTriviaLength

			#endregion //Properties

			#region Member Variables

			private int _leadingOffset;

			#endregion //Member Variables
		}

		#endregion //TokenWithLeadingOffset Private Class

		#region IThreadSafeArrayItem Interface members

        /// <summary>
        /// A terminal node counts as a single item and supplies itself as the item to use.
        /// </summary>
        int IThreadSafeArrayItem<ISyntaxNode>.ItemCount
        {
            get { return 1; }
        }

        ISyntaxNode IThreadSafeArrayItem<ISyntaxNode>.ItemToUse
        {
            get { return this; }
        }

        #endregion //IThreadSafeArrayItem Interface members

    }
}
