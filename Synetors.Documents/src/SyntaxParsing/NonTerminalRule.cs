/*
 * A rule that stands for a NonTerminalSymbol. Its Rules and HasRules come from the symbol, so
 * every such rule for one symbol shares that symbol's rule list. It caches a FirstTerminalHelper
 * that is built on first access and dropped whenever its rules change; the owning grammar is then
 * told as well.
 */
using System;

namespace Synetors.SyntaxParsing
{
	public partial class NonTerminalRule : SyntaxRule
	{
		#region Member Variables

		private NonTerminalSymbol nonTerminalSymbol;
		private FirstTerminalHelper firstTerminalHelper;

		#endregion //Member Variables

		#region Constructor

		internal NonTerminalRule(SyntaxRulesCollection owningCollection, NonTerminalSymbol nonTerminalSymbol)
			: base(owningCollection)
		{
			if (nonTerminalSymbol == null)
				throw new ArgumentNullException("nonTerminalSymbol");

			this.nonTerminalSymbol = nonTerminalSymbol;
		}

		#endregion //Constructor

		#region Base Class Overrides

		/// <summary>
		/// Gets the <see cref="NonTerminalSymbol"/> to which the rule corresponds.
		/// </summary>
		public NonTerminalSymbol NonTerminalSymbol { get { return this.nonTerminalSymbol; } }
		internal override NonTerminalSymbol _NonTerminalSymbol
		{
			get { return this.NonTerminalSymbol; }
		}

		internal override void OnRulesCollectionChanged()
		{
			base.OnRulesCollectionChanged();
			// Dropping the cache makes the next FirstTerminalHelper read rebuild it from the
			// current rules.
			this.firstTerminalHelper = null;

			Grammar g = this.Grammar;
			if (g != null)
				g.OnRulesCollectionChanged();
		}

		internal FirstTerminalHelper FirstTerminalHelper
		{
			get
			{
				string name = this.NonTerminalSymbol.Name;
				// Initialize fills the field through ref, so the build runs once until the cache
				// is dropped.
				if (this.firstTerminalHelper == null)
					FirstTerminalHelper.Initialize(this, ref this.firstTerminalHelper);

				return this.firstTerminalHelper;
			}
		}

		public override SyntaxRuleType RuleType
		{
			get { return SyntaxRuleType.NonTerminal; }
		}

		public override SyntaxRulesCollection Rules
		{
			get { return this.NonTerminalSymbol.Rules; }
		}

		internal override bool HasRules
		{
			get { return this.NonTerminalSymbol.HasRules; }
		}

		public override string ToString()
		{
			return nonTerminalSymbol.Name;
		}

		internal override SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			// cloned items will use the NonTerminalSymbol instance associated with the correct grammar
			NonTerminalSymbol nts = destinationGrammar.NonTerminalSymbols[this.NonTerminalSymbol.Name];

			NonTerminalRule r = new NonTerminalRule( destinationCollection, nts );

			return r;
		}
		#endregion //Base Class Overrides
	}
}
