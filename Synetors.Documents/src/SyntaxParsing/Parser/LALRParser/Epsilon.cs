/*
 * Represents the empty term in LALR productions as a single instance bound to the grammar's
 * epsilon terminal. Create must run before Instance is read, because Instance is null until then,
 * and each call to Create replaces the previous instance.
 */
namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	internal class Epsilon : TermBase
	{
		#region Member Vars

		/// <summary>
		/// The Greek small letter epsilon, used as the term's display text.
		/// </summary>
		internal static readonly string EPSILON = '\u03b5'.ToString();

		private TerminalSymbol symbol;
		private static Epsilon instance = null;

		#endregion Member Vars

		#region Constructor

		private Epsilon( TerminalSymbol symbol )
		{
			this.symbol = symbol;
		}

		#endregion // Constructor

		#region Create

		internal static void Create( Grammar grammar )
		{
			Epsilon.instance = new Epsilon( grammar.EpsilonSymbol );
		}

		#endregion // Create

		#region Instance

		internal static Epsilon Instance
		{
			get
			{
				return Epsilon.instance;
			}
		}

		#endregion // Instance

		#region HasTerms

		internal override bool HasTerms
		{
			get { return false; }
		}

		#endregion // HasTerms

		#region ToString

		public override string ToString()
		{
			return Epsilon.EPSILON;
		}

		#endregion // ToString

		#region Symbol

		internal override Symbol Symbol
		{
			get { return this.symbol; }
		}

		#endregion // Symbol

		#region Overridden Methods

		public override int GetHashCode()
		{
			return this.symbol.GetHashCode();
		}

		/// <summary>
		/// Equality and hashing go through the wrapped symbol, so instances made for the same
		/// grammar symbol compare equal even after Create replaces the singleton.
		/// </summary>
		public override bool Equals( object obj )
		{
			Epsilon epsilon = obj as Epsilon;
			return null != epsilon && this.symbol == epsilon.symbol;
		}

		#endregion // Overriden Methods
	}
}
