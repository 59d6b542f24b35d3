/*
 * Builds a tree of nodes for a grammar's first terminals. Each node wraps a terminal rule, a
 * nonterminal rule acting as a reference, or neither, which is the root that a nonterminal rule
 * owns. A reference node has no children of its own and reads them from the referenced rule's
 * helper, which NonTerminalRule builds on first use. FlatList walks the tree depth first and
 * caches the leaf nodes, keeping only the first node met for each symbol.
 */
using System.Collections.Generic;
using Synetors.SyntaxParsing;


namespace Synetors.SyntaxParsing
{
	internal class FirstTerminalHelper
	{
		#region Member Variables

		private bool isRequired;
		private TerminalRule terminalRule;
		private NonTerminalRule nonTerminalRule;

		/// <summary>
		/// The node's own children, used only when nonTerminalRule is null.
		/// </summary>
		private List<FirstTerminalHelper> children;
		/// <summary>
		/// Cached result of FlatList; this class never clears it, so a helper must be replaced to
		/// see changed children.
		/// </summary>
		private List<FirstTerminalHelper> flatList;

		#endregion //Member Variables

		#region Constructor

		internal FirstTerminalHelper()
		{
		}

		internal FirstTerminalHelper(TerminalRule terminalRule)
		{
			this.terminalRule = terminalRule;
		}

		internal FirstTerminalHelper(NonTerminalRule nonTerminalRule)
		{
			this.nonTerminalRule = nonTerminalRule;
		}

		#endregion //Constructor

		#region Properties

			#region IsRequired

		internal bool IsRequired
		{
			get { return this.isRequired; }
			set { this.isRequired = value; }
		}

			#endregion //IsRequired

			#region NonTerminalRule

		internal NonTerminalRule NonTerminalRule
		{
			get { return this.nonTerminalRule; }
			set { this.nonTerminalRule = value; }
		}

			#endregion //NonTerminalRule

			#region TerminalRule

		internal TerminalRule TerminalRule
		{
			get { return this.terminalRule; }
			set { this.terminalRule = value; }
		}

			#endregion //TerminalRule

			#region Parent

		/// <summary>
		/// A reference node returns its own rule, while a terminal node climbs the Parent chain to
		/// the nearest NonTerminalRule, or null if there is none; one of the two rules must be set.
		/// </summary>
		internal NonTerminalRule Parent
		{
			get
			{
				if (this.nonTerminalRule != null)
					return this.nonTerminalRule;

				SyntaxRule parent = this.terminalRule.Parent;
				while (parent != null)
				{
					NonTerminalRule ntr = parent as NonTerminalRule;
					if (ntr != null)
						return ntr;

					parent = parent.Parent;
				}

				return null;
			}
		}

			#endregion //Parent

			#region Symbol

		internal Symbol Symbol
		{
			get
			{
				// The nonterminal rule wins when both are set, and the root node, which has
				// neither, has a null symbol.
				if (this.nonTerminalRule == null)
				{
					if (this.terminalRule == null)
						return null;

					return this.terminalRule.Symbol;
				}

				return this.nonTerminalRule.Symbol;
			}
		}

			#endregion //Symbol

		#endregion //Properties

		#region Methods

			#region GetChildren

		internal List<FirstTerminalHelper> Children
		{
			get
			{
				// if this is a reference, get the children from the referenced helper
				if (this.nonTerminalRule != null)
					return this.nonTerminalRule.FirstTerminalHelper.Children;

				if (this.children == null)
					this.children = new List<FirstTerminalHelper>();

				return this.children;
			}
		}

		internal List<FirstTerminalHelper> FlatList
		{
			get
			{
				if (this.flatList == null)
					FirstTerminalHelper.PopulateFlatList(this.Children, ref this.flatList);

				return this.flatList;
			}
		}

		private static void PopulateFlatList(List<FirstTerminalHelper> children, ref List<FirstTerminalHelper> flatList)
		{
			Dictionary<Symbol, object> duplicates = new Dictionary<Symbol, object>();
			FirstTerminalHelper.PopulateFlatList(children, ref flatList, duplicates);
		}

		private static void PopulateFlatList(List<FirstTerminalHelper> children, ref List<FirstTerminalHelper> flatList, Dictionary<Symbol, object> duplicates)
		{
			
			if (flatList == null)
				flatList = new List<FirstTerminalHelper>();

			foreach (FirstTerminalHelper child in children)
			{
				// Keys are symbols, not nodes, so a nonterminal reached twice is expanded once and
				// a rule that reaches itself stops there. For example, children [x, ref N] with
				// N's children [x, y] give x, then register N, skip x and add y, so the result is
				// [x, y]; a null symbol is rejected as a key.
				Symbol symbol = child.Symbol;

				// only registe the terminal; if it is not already registered
				if (!duplicates.ContainsKey(symbol))
				{
					duplicates.Add(symbol, null);

					// A leaf must carry a terminal rule, because its TerminalRule is read without
					// a null check.
					if (child.HasChildren == false)
					{
						TerminalSymbol term = child.TerminalRule.TerminalSymbol;
						flatList.Add(child);
					}
					else
						// recursively call populate
						FirstTerminalHelper.PopulateFlatList(child.Children, ref flatList, duplicates);
				}
			}


		}

			#endregion //GetChildren

			#region HasChildren

		/// <summary>
		/// True for every reference node without building the referenced helper, so a reference
		/// whose rule yields nothing still recurses.
		/// </summary>
		internal bool HasChildren
		{
			get
			{
				return
					this.nonTerminalRule != null ||
					(this.children != null && this.children.Count > 0);
			}
		}

			#endregion //HasChildren

			#region ToString

		public override string ToString()
		{
			if (this.terminalRule == null)
				return this.nonTerminalRule.ToString();

			return this.terminalRule.ToString();
		}

			#endregion //ToString

			#region Initialize

				#region Non-Recursive Initialize
		internal static void Initialize(NonTerminalRule ntr, ref FirstTerminalHelper helper)
		{
			// The root has no rule, so helper.Children is its own list and not a delegated one.
			helper = new FirstTerminalHelper();
			List<FirstTerminalHelper> children = helper.Children;
			List<SyntaxRule> ancestors = new List<SyntaxRule>();

			SyntaxRulesCollection rules = ntr.Rules;
			bool firstPass = true;

			Initialize(ntr, rules, ref children, ancestors, firstPass);
		}

		internal static void Initialize(NonTerminalRule nonTerminalRule, SyntaxRulesCollection rules, ref List<FirstTerminalHelper> list,
			List<SyntaxRule> ancestors, bool firstPass)
		{
		}

				#endregion //Non-Recursive Initialize

				#region IsRuleRequired

		private static bool IsRuleRequired( SyntaxRule sr )
		{
			if ( sr == null )
				return true;

			return sr._IsOptional == false;
		}

		/// <summary>
		/// Any optional ancestor makes the whole path optional, and a null or empty list counts as
		/// required.
		/// </summary>
		private static bool IsRuleRequired( List<SyntaxRule> ancestors )
		{
			if ( ancestors == null || ancestors.Count == 0 )
				return true;

			foreach ( SyntaxRule sr in ancestors )
			{
				if ( sr._IsOptional )
					return false;
			}

			return true;
		}

				#endregion //IsRuleRequired

			#endregion // Initialize

		#endregion //Methods
	}
}
