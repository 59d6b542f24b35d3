using Synetors.Collections;
using System.Xml.Serialization;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// This rule describes the repetition of its single descendant rule.
	/// </summary>
	public partial class RepetitionRule : RepetitionRuleBase
	{
		#region Member Variables

		/// <summary>
		/// Lower bound on how many times the descendant rule must repeat; 0 makes the descendant
		/// optional.
		/// </summary>
		private int minimumOccurrences;
		/// <summary>
		/// Upper bound on repetitions; null means unbounded, shown by ToString as "N or more".
		/// </summary>
		private int? maximumOccurrences = null;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Defaults to zero or more occurrences, with no upper limit.
		/// </summary>
		internal RepetitionRule(SyntaxRulesCollection owningCollection)
			: this(owningCollection, 0, null)
		{
		}

		internal RepetitionRule(SyntaxRulesCollection owningCollection, int min, int? max)
			:base(owningCollection)
		{
			this.minimumOccurrences = min;
			this.maximumOccurrences = max;
		}

		#endregion //Constructor

		#region Base Overrides

		internal int MinimumOccurrences { get { return minimumOccurrences; } }
		internal int? MaximumOccurrences { get { return maximumOccurrences; } }

		/// <summary>
		/// Returns <see cref="SyntaxRuleType.Repetition"/>.
		/// </summary>
		public override SyntaxRuleType RuleType
		{
			get { return SyntaxRuleType.Repetition; }
		}

		internal override int _MinimumOccurrences { get { return this.MinimumOccurrences; } }
		internal override int? _MaximumOccurrences { get { return this.MaximumOccurrences; } }

		/// <summary>
		/// Returns a formatted message indicating the minimum and maximum number of times the descendant rule is required to be repeated. 
		/// </summary>
		/// <returns>A string formatted to show the minimum and maximum number of times the descendant rule is required to be repeated.</returns>
		public override string ToString()
		{
			// Example: min 1 and max 3 gives "Repetition (1, 3)"; min 2 with no max gives
			// "Repetition (2 or more)".
			string s = maximumOccurrences.HasValue ?
				string.Format("{0}, {1}", this.minimumOccurrences, this.maximumOccurrences.Value) :
				string.Format("{0} or more", this.minimumOccurrences);
			return string.Format("{0} ({1})", this.RuleType.ToString(), s);
		}

		/// <summary>
		/// Only the bounds are copied onto the new rule in the destination collection; the grammar
		/// argument is not used here.
		/// </summary>
		internal override SyntaxRuleBase Clone(SyntaxRulesCollection destinationCollection, Grammar destinationGrammar)
		{
			return new RepetitionRule(destinationCollection)
			{
				minimumOccurrences = this.minimumOccurrences,
				maximumOccurrences = this.maximumOccurrences,
			};
		}

		#endregion //Base Overrides
	}
}
