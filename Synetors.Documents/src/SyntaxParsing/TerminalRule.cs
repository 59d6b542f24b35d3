using System;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// A rule that corresponds to a <see cref="TerminalSymbol"/>.
	/// </summary>
	public partial class TerminalRule : SyntaxRuleBase
	{
		#region Member Variables

		private TerminalSymbol terminalSymbol;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// A terminal rule always wraps a symbol, so a null symbol is rejected here.
		/// </summary>
		internal TerminalRule(SyntaxRulesCollection owningCollection, TerminalSymbol terminalSymbol)
			:base(owningCollection)
		{
			if (terminalSymbol == null)
				throw new ArgumentNullException("terminalSymbol");

			this.terminalSymbol = terminalSymbol;
		}

		#endregion //Constructor

		#region Base Class Overrides

		/// <summary>
		/// A terminal rule is a leaf and never has descendant rules.
		/// </summary>
		internal override bool HasRules
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the <see cref="TerminalSymbol"/> referenced by this rule.
		/// </summary>
		/// <seealso cref="Grammar.TerminalSymbols"/>
		/// <seealso cref="TerminalSymbol"/>
		public TerminalSymbol TerminalSymbol { get { return this.terminalSymbol; } }

		internal override global::Synetors.SyntaxParsing.TerminalSymbol _TerminalSymbol
		{
			get { return this.TerminalSymbol; }
		}

		public override SyntaxRuleType RuleType
		{
			get { return SyntaxRuleType.Terminal; }
		}

		public override string ToString()
		{
			if (this.terminalSymbol == null)
				return this.GetType().Name;
			else
				return terminalSymbol.ToString();
		}

		internal override SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			// The whitespace symbol is read from the source grammar through Parent, so this rule
			// must be attached to a parent with a grammar before it is cloned.
			TerminalSymbol whitespaceSymbol = Parent.Grammar.WhitespaceSymbol;
			// An explicitly named whitespace symbol with the same name maps to the destination grammar's
			// whitespace symbol; any other name is looked up in the destination grammar and must already
			// exist there, or the indexer throws.
			TerminalSymbol ts = whitespaceSymbol.IsExplicitlyNamed && whitespaceSymbol.Name == this.TerminalSymbol.Name ? destinationGrammar.WhitespaceSymbol : destinationGrammar.TerminalSymbols[this.TerminalSymbol.Name];

			// cloned items will use the TerminalSymbol instance associated with the correct grammar
			TerminalRule r = new TerminalRule( destinationCollection, ts );

			return r;
		}
		#endregion //Base Class Overrides

	}
}
