using System.Collections.Generic;
using System.Text;
using Synetors.SyntaxParsing;


namespace Synetors.SyntaxParsing.Internal
{
    /// <summary>
    /// Leaf that marks a parse error. Its symbol id can differ from the token's, for example the
    /// expected symbol paired with an epsilon missing token.
    /// </summary>
    internal class ErrorSyntaxNode : TerminalSyntaxNode
    {
        #region Constructor

        /// <summary>
        /// The leadingTrivia argument is ignored here and 0 is always passed on.
        /// </summary>
        private ErrorSyntaxNode( ushort symbolId, ushort stateId, int leadingTrivia )
            : this( symbolId, LexerToken.Empty, stateId, 0 )
		{
		}

		private ErrorSyntaxNode( ushort symbolId, LexerToken token, ushort stateId, int leadingTrivia )
			: base( token, stateId )
		{
			this.symbolId = symbolId;
			this.leadingTrivia = leadingTrivia;			
		}
		#endregion Constructor

        #region Internal Create methods

        /// <summary>
        /// Wraps a real token that was not expected, reusing the token's own terminal id as the
        /// error symbol.
        /// </summary>
        internal static ErrorSyntaxNode Create( LexerToken token, ushort stateId, int leadingOffset = 0 )
        {
            return new ErrorSyntaxNode( (ushort)token.TerminalSymbolId, token, stateId, leadingOffset );
        }

        /// <summary>
        /// Builds the error node for an expected symbol. A terminal gives a bare error leaf. A
        /// non-terminal gives a one-child NonTerminalSyntaxNode wrapping an epsilon error leaf.
        /// </summary>
        internal static ISyntaxNode Create( LanguageBase language, Symbol symbol, LexerToken? unexpected, ushort stateId, int leadingTrivia )
        {
            NonTerminalSymbol nts = symbol as NonTerminalSymbol;
            // ts is only set when the symbol is not a non-terminal. Any other Symbol kind leaves
            // both null and reaches nts.Parent with nts null.
            TerminalSymbol ts = nts == null ? symbol as TerminalSymbol : null;

            var symbolId = symbol.IdAsShort;
            ErrorSyntaxNode result = null;

			/// If the symbol is a terminal symbol, we need to create a TerminalSyntaxNode
			/// Usually this would the kind of symbol an ISyntaxErrorRecoverer would supply
			if ( ts != null )
			{
				// With no unexpected token, a missing token for the expected terminal is
				// synthesised.
				var token = unexpected.HasValue ? unexpected.Value : LexerToken.CreateMissingToken( ts, null, language );

				// A synthesised missing token has no source text, so no trivia can be attributed
				// to it.
				if ( !unexpected.HasValue )
					leadingTrivia = 0;

				result = new ErrorSyntaxNode( symbolId, token, stateId, leadingTrivia );
				return result;
			}

			/// If this is a non-terminal symbol, if it has a parent non-terminal symbol,
			/// we need to substitute the parent nts for this one.
			/// We do this because of rules/non-terminal symbol combinations like this:
			/// 
			/// varator ::= prefix mutator 
			/// varator ::= mutator
			/// mutator ::= "++"
			/// mutator ::= "--"
			/// 
			/// If \epsilon is provided as the next item in the stream, the stack should have 
			/// two states on it "varator" and "mutator".  If we want to do something reasonable
			/// in this case, it makes more sense to be "varator" rather than "mutator" (or + or - here).
			/// 
			/// The TrimAndShift and ReduceToNonTerminalSymbol will then resolve the stack, thereby we
			/// don't have to.
			/// 

			NonTerminalSymbol parentSymbol = nts.Parent;
            // Only one level of parent is substituted, not the whole ancestor chain.
            if ( parentSymbol != null )
            {
                nts = parentSymbol;
                symbolId = nts.IdAsShort;
            }

            /// This is a little tricky grammar-wise, because really, there's no such thing 
            /// as an empty token or a corresponding TerminalSyntaxNode for that matter, but we need to
            /// account for that, and I don't think it's worth it to introduce another factory
			/// for basically one use case in this public class.
            /// 
            var tsEmpty = language.Grammar.EpsilonSymbol;
            result = new ErrorSyntaxNode( symbolId, LexerToken.CreateMissingToken( tsEmpty, null, language ), stateId, leadingTrivia );

            /// Here we're creating the ISyntaxNode that represents the ErrorSyntaxNode.  
            /// 
            List<ISyntaxNode> children = new List<ISyntaxNode>();
            children.Add( result );

            var hasPriority = nts.HasPriority;
            // The wrapper uses the possibly substituted parent's id and priority, so it and its
            // child leaf share the same symbol id.
            return NonTerminalSyntaxNode.Create( children, symbolId, stateId, hasPriority );
        }

        #endregion Internal Create methods

        #region Base Class Overrides

        public override bool HasErrors
        { 
            get { return true; }
        }

        #endregion Base Class Overrides

        #region Properties

        public override int LeadingTriviaLength
        {
            get { return this.leadingTrivia; }
        }

        internal ushort SymbolId
        {
            get { return this.symbolId; }
        }

        /// <summary>
        /// Resolved through the token's language on each access. This needs Token.Language to be
        /// non-null, which ToString guards against and this getter does not.
        /// </summary>
        internal Symbol Symbol
        {
            get
            {
                var grammar = this.Token.Language.Grammar;
                return grammar.SymbolFromId( this.symbolId );
            }
        }

        #endregion Properties

        #region Overrides

        public override string ToString()
		{
			var language = this.Token.Language;
			if ( language == null ) 
				return base.ToString();

			var grammar = language.Grammar;
			var symbol = grammar.SymbolFromId( this.SymbolId );
			var alias = language.GetErrorAlias( symbol );
			
            // An unexpected real token is reported by its text. Only a missing token reports the
            // expected symbol's alias.
            if ( !this.Token.IsMissing )
				return Utilities.GetString( "SyntaxError_Unexpected", this.Token.Text ); 
            
            return Utilities.GetString( "SyntaxError_Expected", alias );
        }

        #endregion Overrides

        #region Member Variables

        private readonly ushort symbolId;
		private readonly int leadingTrivia;

		#endregion Member Variables
    }
}
