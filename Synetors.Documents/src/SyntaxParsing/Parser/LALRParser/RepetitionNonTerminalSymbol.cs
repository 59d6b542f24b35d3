/*
 * A nonterminal generated for a repetition inside a parent symbol's rules, named from the parent's
 * name and a numeric id, for example "Expr.2".
 */
namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	internal class RepetitionNonTerminalSymbol : NonTerminalSymbol
	{
		#region Member variables

		private NonTerminalSymbol parent;
		private int id;
		private int min;
		private int? max = null;

		#endregion // Member variables

		#region Constructors

		/// <summary>
		/// Takes over the repetition rule's collection, reparenting it to this symbol's
		/// NonTerminalRule, and keeps the rule's minimum and maximum counts. It calls the base
		/// constructor directly, so it is not registered in the grammar's NonTerminalSymbols as
		/// Create does.
		/// </summary>
		internal RepetitionNonTerminalSymbol(RepetitionRule repRule, NonTerminalSymbol parent, int id)
            : base(parent.Grammar, string.Format("{0}.{1}", parent.Name, id))
        {
			if (repRule != null)
			{
				repRule.Rules.SetParentRule(this.NonTerminalRule);
				this.Rules = repRule.Rules;
			}

			this.parent = parent;
			this.id = id;
			this.min = repRule.MinimumOccurrences;
			this.max = repRule.MaximumOccurrences;
		}

		#endregion // Constructors

		#region Parent

		internal override NonTerminalSymbol Parent
		{
			get { return this.parent; }
		}

		#endregion // Parent

		#region IsRepetition

		internal override bool IsRepetition
		{
			get { return true; }
		}

		#endregion // IsRepetition

		#region IsOptional

		/// <summary>
		/// A minimum of zero means the repeated part may be absent.
		/// </summary>
		internal bool IsOptional
		{
			get { return this.min == 0; }
		}

		#endregion // IsOptional
	}
}
