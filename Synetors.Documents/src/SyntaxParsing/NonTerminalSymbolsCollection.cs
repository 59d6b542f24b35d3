using System;
using System.Collections.Generic;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// A collection of <see cref="NonTerminalSymbol"/> objects.
    /// </summary>
    /// <example>The example does the following:
    /// 1. Adds ID#ENTITY grammar rule.
    /// 2. Adds SCOPE-SCOPE grammar rule.
    /// 3. Deletes ID#ENTITY rule.
    /// 4. Tests if ID#GRAMMER_1003 symbol exists.
    /// 5. Changes Delimited Comment Operator to /.*\* and Line Comment Operator to //[^\n]*\n
    /// <code>
    /// Language language = (Language)Activator.CreateInstance(languageType);
	/// 
    /// // 1. Adds ID-ENTITY grammar rule.
    /// SyntaxRule rule1 = language.Grammar.SyntaxRules.Add("ID-ENTITY");
	/// 
    /// // 2. Adds SCOPE-SCOPE grammar rule.
    /// SyntaxRule rule2 = language.Grammar.SyntaxRules.Add("SCOPE-SCOPE");
	/// 
    /// // 3. Deletes "ID-ENTITY" rule.
    /// language.Grammar.SyntaxRules.Remove("ID-ENTITY");
	/// 
    /// // 4. Tests if "ID-GRAMMER_1003" symbol exists.
    /// NonTerminalSymbol symbol;
	/// 
    /// bool exists = language.Grammar.NonTerminalSymbols.Exists("ID-GRAMMER_1003", out symbol);
	/// 
    /// // 5. Changes Delimited Comment Operator to /.*\* and Line Comment Operator to //[^\n]*\n
    /// language.Grammar.TerminalSymbols.CommentsOperator.Text = "/.*\\*";
    /// language.Grammar.TerminalSymbols.LineCommentOperator.Text = "//[^\n]*\n";
    /// </code>
    /// </example>
    public class NonTerminalSymbolsCollection : IEnumerable<NonTerminalSymbol>
    {
        private Dictionary<string, NonTerminalSymbol> table;
        private Grammar grammar;
        /// <summary>
        /// Range of ids handed out by the last Compile; both stay 0 until a non-empty collection is
        /// compiled.
        /// </summary>
        private ushort firstId, actualLastId;

        internal NonTerminalSymbolsCollection(Grammar grammar)
        {
			// Names are matched case-insensitively under the invariant culture, so names differing
			// only by case collide.
			table = new Dictionary<string, NonTerminalSymbol>(StringComparer.InvariantCultureIgnoreCase);
            this.grammar = grammar;
        }

        internal Grammar Grammar
        {
            get { return grammar; }
        }

        /// <summary>
        /// Returns the <see cref="NonTerminalSymbol"/> that corresponds to the <paramref name="name"/>.
        /// </summary>
        public NonTerminalSymbol this[string name]
        {
            get { return table[name]; }
        }

        /// <summary>
        /// Returns the <see cref="NonTerminalSymbol"/> that corresponds to the <paramref name="id"/>.
        /// </summary>
        public NonTerminalSymbol this[int id]
        {
            get
            {
                // Ids start above zero, so 0 and negatives are rejected; larger values are
                // truncated to ushort by the cast below.
                if (id <= 0)
                    throw new ArgumentOutOfRangeException("id");

                ushort realId = (ushort)id;
                Symbol symbol = null;
                if (grammar.SymbolIdTable.TryGetValue(realId, out symbol))
                {
                    NonTerminalSymbol nonTerminal = symbol as NonTerminalSymbol;

                    // An id belonging to a terminal symbol is reported in debug builds and then
                    // yields null, as does an unknown id.
                    if (nonTerminal == null)
                        Utilities.DebugFail(string.Format("The identifier {0} is not associated with a NonTerminalSymbol.", id));
                    else
                        return nonTerminal;
                }

                return null;
            }
        }

        /// <summary>
        /// Duplicate names throw, and a compiled grammar is refused before the symbol is added.
        /// </summary>
        internal void AddHelper(string name, NonTerminalSymbol symbol)
        {
            if (table.ContainsKey(name))
                throw new Exception(Utilities.GetString("NonTerminalSymbolsCollection_Exception_DuplicateKey", name));

            this.OnCollectionChanged();

            table.Add(name, symbol);
        }

        /// <summary>
        /// Creates a new <see cref="NonTerminalSymbol"/> in the grammar.
        /// </summary>
        public NonTerminalSymbol Add(string name)
        {
            // Add does not touch the table directly; the symbol is expected to register itself
            // through AddHelper.
            return NonTerminalSymbol.Create(grammar, name);
        }

        /// <summary>
        /// Removes the <see cref="NonTerminalSymbol"/> that corresponds to the <paramref name="name"/>.
        /// </summary>
        public void Remove(string name)
        {
            // Removing an unknown name is silently ignored.
            if (this.Exists(name))
				this.RemoveHelper(name);
        }

        /// <summary>
        /// Removes all the <see cref="NonTerminalSymbol"/> object from the collection.
        /// </summary>
        public void Clear()
        {
            // Unlike ClearHelper, this clears without the compiled-grammar check and also resets
            // the start symbol.
            table.Clear();
            grammar.StartSymbol = null;
        }

        /// <summary>
        /// Determines whether the <see cref="NonTerminalSymbol"/> exists in the collection.
        /// </summary>
        public bool Exists(NonTerminalSymbol symbol)
        {
            return this.Exists(symbol.Name);
        }

        /// <summary>
        /// Determines whether the <see cref="NonTerminalSymbol"/> that corresponds to the <paramref name="name"/> exists in the collection.
        /// </summary>
        public bool Exists(string name)
        {
            NonTerminalSymbol symbol = null;
            return this.Exists(name, out symbol);
        }

        /// <summary>
        /// Determines whether the <see cref="NonTerminalSymbol"/> that corresponds to the <paramref name="name"/> exists in the collection and returns it.
        /// </summary>
        public bool Exists(string name, out NonTerminalSymbol symbol)
        {
            return this.table.TryGetValue(name, out symbol);
        }

        /// <summary>
        /// Gets the number of <see cref="NonTerminalSymbol"/> objects.
        /// </summary>
        public int Count
        {
            get { return table.Count; }
        }

		internal void ClearHelper()
		{
			this.OnCollectionChanged();
			table.Clear();
		}

		internal void RemoveHelper(string name)
		{
			this.OnCollectionChanged();
			table.Remove(name);
		}

		internal Dictionary<string, NonTerminalSymbol>.ValueCollection Values
		{
			get { return table.Values; }
		}

		internal Dictionary<string, NonTerminalSymbol> Table
		{
			get { return this.table; }
		}

		internal ushort FirstId
		{
			get { return firstId; }
		}

		internal ushort ActualLastId
		{
			get { return actualLastId; }
		}

		#region IEnumerable<NonTerminalSymbol> Members

		IEnumerator<NonTerminalSymbol> IEnumerable<NonTerminalSymbol>.GetEnumerator()
		{
			Dictionary<string, NonTerminalSymbol>.ValueCollection symbols = this.Values;
			foreach (NonTerminalSymbol symbol in symbols)
				yield return symbol;
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<NonTerminalSymbol>)this).GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Returns a string with information about this collection.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Count = {0}", table != null ? table.Count : 0);
		}

		/// <summary>
		/// Two passes: every symbol is created in the destination first so that copying each
		/// symbol's contents in the second pass can find any other symbol by name.
		/// </summary>
		internal static void InitializeFrom(NonTerminalSymbolsCollection source, Grammar destinationGrammar)
		{
			if (source == null || destinationGrammar == null)
				return;

			NonTerminalSymbolsCollection symbols = destinationGrammar.NonTerminalSymbols;
			foreach (NonTerminalSymbol symbol in source)
				symbols.Add(symbol.Name);

			foreach (NonTerminalSymbol symbol in source)
			{
				NonTerminalSymbol destinationSymbol = destinationGrammar.NonTerminalSymbols[symbol.Name];
				NonTerminalSymbol.InitializeFrom(symbol, destinationSymbol);
			}
		}

		private void OnCollectionChanged()
		{
			// Any change after compilation throws, since compiled ids would no longer match the
			// symbols.
			if (this.grammar.IsCompiled)
				throw new Exception(Utilities.GetString("Grammar_Exception_CannotModify"));
		}

		/// <summary>
		/// Numbers the symbols consecutively from firstId and returns the next free id; with 3
		/// symbols and firstId 10 they get 10, 11, 12 and 13 is returned. An empty collection
		/// returns firstId and leaves FirstId and ActualLastId unchanged.
		/// </summary>
		internal ushort Compile(ushort firstId)
		{
			if (this.table == null || this.table.Count == 0)
				return firstId;

			this.firstId = firstId;
			ushort currentId = this.firstId;
			// The order of ids follows the dictionary's enumeration order, not name order.
			foreach (NonTerminalSymbol symbol in table.Values)
			{
				symbol.SetId(currentId);
				this.actualLastId = currentId;
				// currentId is a ushort, so past 65535 it wraps to 0.
				currentId++;
			}

			return currentId;
		}
    }
}
