/*
 * Keeps a grammar's terminal symbols in a case-insensitive table keyed by name. A lookup by name
 * first maps the grammar's whitespace, newline and end-of-stream names to its built-in symbols; a
 * lookup by number goes through the grammar's identifier table. Every change to the table passes
 * through OnCollectionChanged first, so edits fail once the grammar is compiled. Compile numbers
 * the stored symbols in table order, and the InitializeFrom methods rebuild the contents from
 * another collection or from imported EBNF tokens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// A collection of <see cref="TerminalSymbol"/> instances that are associated with a particular <see cref="Grammar"/> object.
	/// </summary>
	/// <seealso cref="TerminalSymbol"/>
	/// <seealso cref="Grammar"/>
	public partial class TerminalSymbolsCollection : IEnumerable<TerminalSymbol>, IEnumerable
	{
		#region Member Variables

		private Dictionary<string, TerminalSymbol> table;
		private Grammar grammar;

		#endregion //Member Variables

		#region Constructor

		internal TerminalSymbolsCollection(Grammar grammar)
		{
			// Names compare with InvariantCultureIgnoreCase, so "If" and "IF" are the same key and
			// count as a duplicate.
			table = new Dictionary<string, TerminalSymbol>(StringComparer.InvariantCultureIgnoreCase);
			this.grammar = grammar;
		}

		#endregion //Constructor

		#region Properties

		internal Grammar Grammar
		{
			get { return this.grammar; }
		}

				#region Item[string]

		public TerminalSymbol this [string name]
		{
			get
			{
				Grammar g = this.Grammar;
				if ( g != null )
				{
					// Unlike Exists, this matches the default names whether or not they were
					// explicitly named, and it never consults the table for them.
					if ( Utilities.EqualsIgnoreCase( name, g.WhitespaceSymbolName ) )
						return g.WhitespaceSymbol;

					if ( Utilities.EqualsIgnoreCase( name, g.NewLineSymbolName ) )
						return g.NewLineSymbol;

					if ( Utilities.EqualsIgnoreCase( name, "$" ) )
						return g.EndOfStreamSymbol;
				}

				// The Dictionary indexer throws KeyNotFoundException for an unknown name, whereas
				// the int indexer returns null.
				return this.table[name];
			}
		}

				#endregion //Item[string]

				#region Item[int]

		/// <summary>
		/// Gets the <see cref="TerminalSymbol"/> with the specified identifier or null if one with the specified identifier does not exist.
		/// </summary>
		public TerminalSymbol this[int id]
		{
			get
			{
				// Negative ids throw, and id 0 always means the epsilon symbol.
				if (id < 0)
					throw new ArgumentOutOfRangeException("id");
				else if (id == 0)
					return this.grammar.EpsilonSymbol;

				// The cast keeps the low 16 bits, so 65540 looks up identifier 4.
				ushort uid = (ushort)id;
				Symbol symbol = null;
				if (this.grammar.SymbolIdTable.TryGetValue(uid, out symbol))
				{
					TerminalSymbol term = symbol as TerminalSymbol;
					// An id that belongs to a non-terminal symbol raises a debug failure and then
					// falls through to return null.
					if (term == null)
						Utilities.DebugFail(string.Format("The identifier {0} is not associated with a TerminalSymbol.", id));
					else
						return term;
				}

				return null;
			}
		}

				#endregion //Item[int]

		#endregion //Properties

		#region Methods

				#region Add

		internal void AddHelper(string name, TerminalSymbol symbol)
		{
			// With no name, the symbol's value becomes its key.
			if (string.IsNullOrEmpty(name))
				name = symbol.Value; // it's an auto-generated key name

			TerminalSymbol dummy = null;
			// The duplicate check includes the default symbols, so a name equal to an explicitly
			// named whitespace or newline symbol, or "$", throws. This check runs before the
			// compiled check.
			if (this.Exists(name, true, out dummy))
				throw new Exception(Utilities.GetString("TerminalSymbolsCollection_Exception_DuplicateKey", name));

			this.OnCollectionChanged();

			this.table.Add(name, symbol);
		}

		/// <summary>
		/// Adds the specified <see cref="TerminalSymbol"/> to the collection.
		/// </summary>
		/// <param name="name">The name of the <see cref="TerminalSymbol"/>.</param>
		/// <param name="value">The value of the <see cref="TerminalSymbol"/>.</param>
		/// <param name="comparison">The comparison type for the symbol.</param>
		/// <returns>A <see cref="TerminalSymbol"/> instance.</returns>
		public TerminalSymbol Add(string name, string value, TerminalSymbolComparison comparison)
		{
			return TerminalSymbol.Create(this.grammar, name, value, comparison);
		}

				#endregion //Add

				#region Remove

		public void Remove(string name)
		{
			// A missing name is ignored, and the default symbols are only removed here if they are
			// stored in the table.
			if (this.Exists(name))
				this.RemoveHelper(name);
		}

				#endregion //Remove

				#region Clear

		public void Clear()
		{
			this.ClearHelper();

			// clear the start symbol since the symbols within have been cleared
			this.grammar.StartSymbol = null;
		}

				#endregion //Clear

				#region Exists

		public bool Exists(TerminalSymbol symbol)
		{
			return this.Exists(symbol.Name);
		}

		public bool Exists(string name)
		{
			TerminalSymbol symbol = null;
			return this.Exists(name, out symbol);
		}

		public bool Exists(string name, out TerminalSymbol symbol)
		{
			return this.Exists(name, false, out symbol);
		}

		internal bool Exists(string name, bool checkDefaultSymbols, out TerminalSymbol symbol)
		{
			symbol = null;
			// Null or empty names are never found.
			if (string.IsNullOrEmpty(name))
				return false;

			if (checkDefaultSymbols && this.grammar != null)
			{
				TerminalSymbol whitespace = this.grammar.WhitespaceSymbol;
				TerminalSymbol newline = this.grammar.NewLineSymbol;
				// Whitespace and newline match only when explicitly named, while "$" below always
				// matches.
				if (whitespace != null && whitespace.IsExplicitlyNamed && Utilities.EqualsIgnoreCase(whitespace.Name, name))
				{
					symbol = whitespace;
					return true;
				}

				if (newline != null && newline.IsExplicitlyNamed && Utilities.EqualsIgnoreCase(newline.Name, name))
				{
					symbol = newline;
					return true;
				}

				if (Utilities.EqualsIgnoreCase(name, "$"))
				{
					symbol = this.grammar.EndOfStreamSymbol;
					return true;
				}
			}

			return this.table.TryGetValue(name, out symbol);
		}

				#endregion //Exists

				#region Count

		public int Count
		{
			// Counts table entries only, so built-in symbols that are not stored in the table are
			// excluded.
			get { return this.table != null ? this.table.Count : 0; }
		}
		#endregion //Count

				#region Helper Methods

		internal void ClearHelper()
		{
			this.OnCollectionChanged();

			this.table.Clear();
		}

		internal void RemoveHelper(string value)
		{
			this.OnCollectionChanged();
			this.table.Remove(value);
		}

				#endregion //Helper Methods

				#region Values

		internal Dictionary<string, TerminalSymbol>.ValueCollection Values
		{
			get { return this.table.Values; }
		}

				#endregion //Values

				#region Table

		internal Dictionary<string, TerminalSymbol> Table
		{
			get { return this.table; }
		}
				#endregion //Table

				#region GetEnumerator

		IEnumerator<TerminalSymbol> IEnumerable<TerminalSymbol>.GetEnumerator()
		{
			var values = this.Values;
			// Iterates the live table values, so changing the table mid-enumeration makes
			// Dictionary throw InvalidOperationException.
			foreach(TerminalSymbol ts in values)
				yield return ts;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (this as IEnumerable<TerminalSymbol>).GetEnumerator();
		}
				#endregion //GetEnumerator

				#region ToString

		public override string ToString()
		{
			return string.Format("Count = {0}", this.table != null ? this.table.Count : 0);
		}

				#endregion //ToString

				#region InitializeFrom

		internal static void InitializeFrom(TerminalSymbolsCollection source, Grammar destinationGrammar)
		{
			if (source == null || destinationGrammar == null)
				return;

			// Clear also resets the destination's start symbol and throws if the destination
			// grammar is compiled.
			TerminalSymbolsCollection col = destinationGrammar.TerminalSymbols;
			col.Clear();

			foreach (TerminalSymbol sourceSymbol in source)
			{
				// Each symbol is recreated by name, value and comparison in the destination
				// grammar before its remaining settings are copied.
				TerminalSymbol newSymbol = TerminalSymbol.Create(destinationGrammar, sourceSymbol.Name, sourceSymbol.Value, sourceSymbol.Comparison);
				newSymbol.InitializeFrom(sourceSymbol);
			}
		}
				#endregion //InitializeFrom

		// EBNF importing
		internal void InitializeFrom( Ebnf.EbnfParser importer, Ebnf.SpecialSequence specialSequence, List<Ebnf.StatementToken> tokens )
		{
			Ebnf.GrammarStatement grammarStatement = specialSequence.Statement;

			this.Clear();

			for ( int i = tokens.Count; i >= 0; --i )
				TerminalSymbol.CreateTerminalSymbol( importer, specialSequence, tokens );

			// Any XML tag other than terminalsymbol or terminalsymbols, in any case, is logged as
			// an unrecognized tag error against the statement.
			for ( int i = 0, count = tokens.Count; i < count; ++i )
			{
				Ebnf.XmlTagToken xml = tokens[i] as Ebnf.XmlTagToken;
				if ( xml != null )
				{
					string s = xml.ElementName;
					if ( !Utilities.EqualsIgnoreCase( s, "terminalsymbol" ) && !Utilities.EqualsIgnoreCase( s, "terminalsymbols" ) )
						importer.LogError( grammarStatement, xml.CharacterPosition, Ebnf.EbnfParseErrorReason.UnrecognizedXmlTag, xml.Text );
				}
			}
		}

		/// <summary>
		/// Runs before the table is changed, so a compiled grammar throws and stays as it was.
		/// </summary>
		private void OnCollectionChanged()
		{
			if (grammar.IsCompiled)
				throw new Exception(Utilities.GetString("Grammar_Exception_CannotModify"));
		}

		#endregion //Methods

		#region Internal Methods

		/// <summary>
		/// Assigns identifiers to the <see cref="TerminalSymbol"/> instances in the collection.
		/// </summary>
		internal ushort Compile()
		{
			// An empty table returns 0 rather than the starting identifier.
			if (this.table == null || this.table.Count == 0)
				return 0;

			// terminal symbols start at 4
			ushort identifier = 4;
			// Identifiers follow the table's enumeration order; for three symbols they are 4, 5
			// and 6, and 7 is returned as the next free identifier.
			var symbols = this.table.Values;
			foreach (TerminalSymbol symbol in symbols)
			{
				symbol.SetId(identifier);
				identifier++;
			}

			return identifier;
		}

		#endregion // Internal Methods

	}
}
