/*
 * A conjunction rule that reports itself as a negation; cloning creates a fresh negation rule in
 * the destination collection and carries over no settings of its own.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Synetors.SyntaxParsing
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal partial class NegationRule : ConjunctionRule
	{
		#region Constructor

		internal NegationRule( SyntaxRulesCollection owningCollection )
			:
		base( owningCollection ) { }

		public override SyntaxRuleType RuleType
		{
			get { return SyntaxRuleType.Negation; }
		}

		internal override SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			return new NegationRule( destinationCollection );
		}
		#endregion //Constructor
	}
}
