using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Synetors.SyntaxParsing
{
	#region SyntaxRuleBase class

	/// <summary>
	/// Abstract base class for the two classes derived from it:
	/// <see cref="TerminalRule"/> and <see cref="SyntaxRule"/>.
	/// </summary>
	/// <seealso cref="SyntaxRulesCollection"/>
	public abstract class SyntaxRuleBase
	{
		/// <summary>
		/// Null for a root rule. IsRoot and Parent both depend on this.
		/// </summary>
		private SyntaxRulesCollection owningCollection;

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owningCollection">Parent collection.</param>
		internal SyntaxRuleBase( SyntaxRulesCollection owningCollection )
		{
			this.InitParentCollection( owningCollection );
		}
		#endregion //Constructor

		#region Properties

		#region Protected Properties

		#region HasRules
		
		internal virtual bool HasRules { get { return false; } }
		
		#endregion HasRules

		#endregion Protected Properties

		#region Internal Properties

		#region Parent

		internal SyntaxRule Parent
		{
			get
			{ 
				if ( this.owningCollection == null )
					return null;

				return this.owningCollection.ParentRule;
			}
		}
		
		#endregion //Parent

		#region ParentCollection

		internal SyntaxRulesCollection ParentCollection
		{
			get
			{
				return this.owningCollection;
			}
		}
		#endregion ParentCollection


		internal void InitParentCollection( SyntaxRulesCollection parentCollection )
		{
			this.owningCollection = parentCollection;
		}
		#endregion //Internal

		#region Internal Properties

		#region IsTerminal
		
		internal bool IsTerminal { get { return this.RuleType == SyntaxRuleType.Terminal; } }
		
		#endregion //IsTerminal

		#region _TerminalSymbol
		
		internal virtual TerminalSymbol _TerminalSymbol { get { return null; } }
		
		#endregion //_TerminalSymbol

		#region IsNonTerminal
		
		internal bool IsNonTerminal { get { return this.RuleType == SyntaxRuleType.NonTerminal; } }
		
		#endregion //IsNonTerminal

		#region _NonTerminalSymbol
		
		internal virtual NonTerminalSymbol _NonTerminalSymbol { get { return null; } }
		
		#endregion //_NonTerminalSymbol

		#region Symbol

		/// <summary>
		/// Only terminal and non-terminal rules have a symbol. Structural rules return null.
		/// </summary>
		internal Symbol Symbol { get { return this.IsTerminal ? this._TerminalSymbol : this.IsNonTerminal ? (Symbol)this._NonTerminalSymbol : null; } }

		#endregion //Symbol

		#region _MinimumOccurrences
		
		/// <summary>
		/// Defaults mean exactly once. OptionalRule overrides them to 0..1.
		/// </summary>
		internal virtual int _MinimumOccurrences { get { return 1; } }
		
		#endregion //_MinimumOccurrences

		#region _MaximumOccurrences
		
		internal virtual int? _MaximumOccurrences { get { return 1; } }
		
		#endregion //_MaximumOccurrences

		#region IsRoot

		internal bool IsRoot
		{
			get
			{ 
				return this.owningCollection == null; 
			}
		}
		#endregion IsRoot

		#region _HasCircularReference

		internal virtual bool _HasCircularReference { get { return false; } }

		#endregion //_HasCircularReference

		#endregion //Internal Properties

		#region Public Properties

		#region Root

		/// <summary>
		/// The root <see cref="NonTerminalSymbol"/> for this rule.
		/// </summary>
		public NonTerminalSymbol Root
		{
			// A NonTerminalRule is its own root. Otherwise the nearest NonTerminalRule ancestor is
			// used, or null if the rule is detached.
			get
			{
				var nts = this as NonTerminalRule;

				if ( nts != null )
					return nts.NonTerminalSymbol;

				for ( SyntaxRule rule = this.Parent; rule != null; rule = rule.Parent )
				{
					nts = rule as NonTerminalRule;

					if ( nts != null )
						return nts.NonTerminalSymbol;
				}

				return null;
			}
		}
		#endregion //Root

		#region RuleType
		
		/// <summary>
		/// Returns the <see cref="SyntaxRuleType"/> for this rule.
		/// </summary>
		public abstract SyntaxRuleType RuleType { get; }
		#endregion RuleType

		#endregion //Public Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		#region ToString
		
		/// <summary>
		/// Returns the <see cref="RuleType"/> value as a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.RuleType.ToString();
		}
		#endregion //ToString	
		#endregion //Public Methods

		#region Internal Methods

		#region GetRules

		/// <summary>
		/// For an internal use only.
		/// </summary>
		/// <returns></returns>
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Advanced )]
		[System.ComponentModel.Browsable( false )]
		public virtual SyntaxRulesCollection GetRules()
		{
			throw new NotSupportedException();
		}
		#endregion //GetRules

		#region Clone
		internal virtual SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			throw new NotSupportedException();
		}
		#endregion Clone

		#endregion //Internal Methods

		#endregion //Methods
	}
	#endregion //SyntaxRuleBase class

	#region SyntaxRule Class

	/// <summary>
	/// Abstract base class for syntax rules other than <see cref="TerminalRule"/>.
	/// </summary>
	public abstract class SyntaxRule : SyntaxRuleBase
	{
		private SyntaxRulesCollection rules;

		#region Constructor

		internal SyntaxRule( SyntaxRulesCollection owningCollection )
			: base( owningCollection )
		{
		}
		#endregion //Constructor

		#region Properties

		#region Internal Properties

		#region _IsOptional
		
		internal virtual bool _IsOptional { get { return false; } }
		
		#endregion //_IsOptional

		#endregion //Internal Properties 

		#region Public Properties

		#region Rules
		
		/// <summary>
		/// Rules collection.
		/// </summary>
		public virtual SyntaxRulesCollection Rules
		{
			get
			{
				// The collection is created lazily on first access. HasRules reads the field
				// directly so that checking does not allocate it.
				if ( this.rules == null )
					this.rules = new SyntaxRulesCollection( this );

				return this.rules;
			}
		}
		#endregion //Rules

		#region HasRules

		internal override bool HasRules
		{
			get
			{
				return this.rules != null && this.rules.Count > 0;
			}
		}
		#endregion HasRules

		#region Grammar
		
		/// <summary>
		/// The <see cref="Grammar"/> object this rule belongs to.
		/// </summary>
		internal Grammar Grammar
		{
			get
			{ 
				NonTerminalSymbol nts = null;
				TerminalSymbol ts = null;

				// Walks up to the nearest rule that carries a symbol and takes that symbol's
				// grammar. A detached structural rule gives null.
				for ( SyntaxRuleBase rule = this; rule != null; rule = rule.Parent )
				{
					nts = rule._NonTerminalSymbol;

					if ( nts != null )
						return nts.Grammar;

					ts = rule._TerminalSymbol;

					if ( ts != null )
						return ts.Grammar;
				}

				return null;
			}
		}
		#endregion //Grammar

		#endregion //Public Properties

		#endregion //Properties

		#region Methods

		#region Protected Methods

		#region OnRulesCollectionChanged

		internal virtual void OnRulesCollectionChanged()
		{
		} 
		#endregion //OnRulesCollectionChanged

		#endregion //Protected Methods 

		#region Internal Methods

		#region GetRules

		/// <summary>
		/// Returns the <see cref="Rules"/> collection.
		/// </summary>
		/// <returns></returns>
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Advanced )]
		public override SyntaxRulesCollection GetRules()
		{
			return this.Rules;
		}
		#endregion //GetRules

		#endregion //Internal Methods

		#endregion //Methods
	}
	#endregion //SyntaxRule Class

	#region AlternationRule
	
	/// <summary>
	/// This syntax rule represents an "alternation" or a OR statement in
	/// parsing terms.  A string is alternation of child rules if any one
	/// child rule matches the string.
	/// </summary>
	/// <example>The following illustrates an AlternationRule with multiple
	/// child rules.
	/// <code>
	/// &lt;Expression&gt; ::= &lt;Number&gt;
	///                    |  &lt;String&gt;
	///                    |  &lt;Variable&gt;
	/// </code>
	/// </example>
	public class AlternationRule : SyntaxRule
	{
		#region Constructor
		internal AlternationRule( SyntaxRulesCollection owningCollection ) : base( owningCollection )
		{
		}
		#endregion //Constructor	
	
		#region Base Class Overrides

		#region RuleType
		
		/// <summary>
		/// Returns <see cref="SyntaxRuleType.Alternation"/>.
		/// </summary>
		public override SyntaxRuleType RuleType { get { return SyntaxRuleType.Alternation; } }
		#endregion RuleType

		#region Clone
		/// <summary>
		/// Creates only an empty rule of the same kind in the destination. Children are not copied
		/// here.
		/// </summary>
		internal override SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			return new AlternationRule( destinationCollection );
		}
		#endregion Clone

		#endregion //Base Class Overrides
	} 
	#endregion //AlternationRule

	#region ConcatenationRule
	
	/// <summary>
	/// This syntax rule represents an "concatenation" in
	/// parsing terms.  A string is a concatenation of child rules if the
	/// child rules match consecutive parts of the string.
	/// </summary>
	/// <example>The following illustrates a ConcatenationRule with multiple
	/// child rules.
	/// <code>
	/// &lt;Compound&gt; ::= &lt;Terminator&gt; "end" &lt;Terminator&gt;
	/// </code>
	/// </example>
	public class ConcatenationRule : SyntaxRule
	{
		#region Constructor
		internal ConcatenationRule( SyntaxRulesCollection owningCollection )	: base( owningCollection )
		{
		}
		#endregion //Constructor

		#region Base Class Overrides

		#region RuleType
		
		/// <summary>
		/// Returns <see cref="SyntaxRuleType.Concatenation"/>.
		/// </summary>
		public override SyntaxRuleType RuleType { get { return SyntaxRuleType.Concatenation; } }
		#endregion RuleType

		#region Clone
		internal override SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			return new ConcatenationRule( destinationCollection );
		}
		#endregion Clone

		#endregion //Base Class Overrides
	} 
	#endregion //ConcatenationRule

	#region RepetitionRuleBase
	
	/// <summary>
	/// Base class for <see cref="OptionalRule"/> and <see cref="RepetitionRule"/>.
	/// </summary>
	public class RepetitionRuleBase : SyntaxRule
	{
		#region Constructor
		internal RepetitionRuleBase( SyntaxRulesCollection owningCollection ) : base( owningCollection )
		{
		}
		#endregion //Constructor	
	
		#region Properties

		#region Public Properties

		#region RuleType

		/// <summary>
		/// Throws a <see cref="NotSupportedException"/>.
		/// </summary>
		public override SyntaxRuleType RuleType { get { throw new NotSupportedException(); } }
		
		#endregion //RuleType

		#region IsOptional
		
		/// <summary>
		/// Returns true if the <see cref="RepetitionRule.MinimumOccurrences"/>
		/// value is 0.
		/// </summary>
		public bool IsOptional { get { return this._MinimumOccurrences == 0; } }
		
		#endregion //IsOptional

		#endregion //Public Properties

		#region Internal Properties

		#region _IsOptional
		
		internal override bool _IsOptional { get { return this.IsOptional; } }
		#endregion //_IsOptional

		#endregion //Internal Properties

		#endregion //Properties
	}
	#endregion //RepetitionRuleBase

	#region OptionalRule
	
	/// <summary>
	/// This syntax rule represents child rules that may occur once or not at all.
	/// </summary>
	public class OptionalRule : RepetitionRuleBase
	{
		#region Constructor
		internal OptionalRule( SyntaxRulesCollection owningCollection ) : base( owningCollection )
		{
		}
		#endregion //Constructor	
	
		#region Base Class Overrides

		#region RuleType
		
		/// <summary>
		/// Returns <see cref="SyntaxRuleType.Optional"/>.
		/// </summary>
		public override SyntaxRuleType RuleType { get { return SyntaxRuleType.Optional; } }
		#endregion //RuleType

		#region _MinimumOccurrences
		
		/// <summary>
		/// Returns 0.
		/// </summary>
		internal override int _MinimumOccurrences { get { return 0; } }
		#endregion //_MinimumOccurrences

		#region _MaximumOccurrences
		
		/// <summary>
		/// Returns 1.
		/// </summary>
		internal override int? _MaximumOccurrences { get { return 1; } }
		#endregion //_MaximumOccurrences

		#region Clone
		internal override SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			return new OptionalRule( destinationCollection );
		}
		#endregion Clone

		#endregion //Base Class Overrides
	}
	#endregion //OptionalRule

	#region ConjunctionRule
	
	/// <summary>
	/// This syntax rule represents an "conjunction" in
	/// parsing terms.  A string is a conjunction of child rules if all
	/// child rules match the string.
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	internal class ConjunctionRule : SyntaxRule
	{
		#region Constructor
		
		internal ConjunctionRule( SyntaxRulesCollection owningCollection )
			: base( owningCollection )
		{
		}
		#endregion //Constructor	
	
		#region Base Class Overrides

		#region RuleType
		
		/// <summary>
		/// Returns <see cref="SyntaxRuleType.Conjunction"/>.
		/// </summary>
		public override SyntaxRuleType RuleType { get { return SyntaxRuleType.Conjunction; } }
		#endregion //RuleType

		#region Clone
		internal override SyntaxRuleBase Clone( SyntaxRulesCollection destinationCollection, Grammar destinationGrammar )
		{
			return new ConjunctionRule( destinationCollection );
		}
		#endregion Clone

		#endregion //Base Class Overrides 
	
		#region Internal members

		/// <summary>
		/// Collects every rule under the conjunction, in pre-order, through non-terminal
		/// references. It rejects concatenation, optional and repetition anywhere, and a negation
		/// that comes before any terminal in that order.
		/// </summary>
		internal static void VerifyDescendantChain( ConjunctionRule conjunctionRule, out InvalidDescendantOfConjunctionRuleException exception )
		{
			exception = null;

			if ( !conjunctionRule.HasRules )
				return;

			var table = new Dictionary<NonTerminalSymbol, object>();
			var path = new List<SyntaxRuleBase>();

			// Descent is rooted at the conjunction rule so that non-terminal references are
			// followed. The table shared across the walk keeps each non-terminal from being
			// expanded twice.
			SyntaxRulesCollection.GetDescendants( conjunctionRule, table, conjunctionRule.Rules, null, path, true, false );

			bool returnFalse = false;

			foreach ( SyntaxRuleBase rule in path )
			{	
				switch ( rule.RuleType )
				{
					case SyntaxRuleType.Terminal:
						// Once any terminal has appeared in the pre-order path, later negations
						// are allowed.
						returnFalse = true;
						break;

					case SyntaxRuleType.Negation:
						if ( !returnFalse )
						{ 
							exception = new InvalidDescendantOfConjunctionRuleException( conjunctionRule, rule as SyntaxRule );
						}
						break;

					case SyntaxRuleType.Concatenation:
					case SyntaxRuleType.Optional:
					case SyntaxRuleType.Repetition:
						exception = new InvalidDescendantOfConjunctionRuleException( conjunctionRule, rule as SyntaxRule );
						break;
				}

				if ( exception != null )
					break;
			}
		}
		#endregion //Internal members 
	}
	#endregion //ConjunctionRule
}
