/*
 * Holds a grammar's lexer states in a name-keyed table that ignores case, and keeps the grammar's
 * start-symbol table in step as states are added. Every add, remove and clear first checks that
 * the grammar is not compiled. Each added state is bound to this collection so that it can resolve
 * its names lazily. Compile numbers the states, and lookups by number go through the grammar's id
 * table rather than this one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;




using System;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// Contains the list of LexerStates for a grammar.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Design", "CA1039:ListsAreStrongTyped")]
	[SuppressMessage("Microsoft.Design", "CA1010:GenericICollectionImplementationsShouldBeTypeSafe")]
	[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
	public class LexerStatesCollection : IEnumerable<LexerState>
	{
        #region Member Variables

        private Dictionary<string, LexerState> table = null;
        private Grammar grammar;

        #endregion // Member Variables

        #region Constructors

        internal LexerStatesCollection(Grammar grammar)
		{
			table = new Dictionary<string, LexerState>(StringComparer.InvariantCultureIgnoreCase);
			this.grammar = grammar;
		}

        #endregion // Constructors

        #region Internal Properties

        internal Grammar Grammar
        {
            get { return this.grammar; }
        }

        #endregion // Internal Properties

		#region Indexer

		public LexerState this[string name]
		{
			get { return this.table[name]; }
		}
        
        /// <summary>
        /// Id 0 means no state and gives null, and negative ids throw. Other ids are looked up in
        /// the grammar's id table, so an id unknown there also gives null.
        /// </summary>
        public LexerState this[int id]
        {
            get
            {
                if (id < 0)
                    throw new ArgumentOutOfRangeException("id");
                if (id == 0)
                    return null;
                ushort i = (ushort)id;

                LexerState st = null;
                if (this.grammar.LexerStateIdTable.TryGetValue(i, out st))
                    return st;

                return null;
            }            
        }
		#endregion // Indexer

		#region Methods

        /// <summary>
        /// Used by Add, CreateLexerState and Copy. For a state with no parent, both the name and
        /// the enter symbol must be unused, or it throws before anything changes. States with a
        /// parent skip both checks and are not recorded in the start-symbol table, which maps the
        /// enter symbol to the state name. A duplicate name on a state with a parent still fails at
        /// Dictionary.Add, which throws ArgumentException.
        /// </summary>
        internal void AddHelper(string name, LexerState lexerState)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException();

            string parent = lexerState.ParentName;

            if (string.IsNullOrEmpty(parent))
            { 
                LexerState st = null;
                if (this.Exists(name, out st))
                    throw new Exception(Utilities.GetString("LexerStatesCollection_Exception_DuplicateKey", name));
            }


            Grammar grammar = this.Grammar;

            string enterSymbol = lexerState.EnterSymbolName;
            
            if (string.IsNullOrEmpty(parent) && !string.IsNullOrEmpty(enterSymbol))
            {
                string exists = null;
                if (grammar.LexerStateStartSymbolTable.TryGetValue(enterSymbol, out exists))
                    throw new Exception(Utilities.GetString("EbnfParseError_Description_LexerStateAlreadySet", enterSymbol, name));
            }

            OnCollectionChanged();

            // Bound before insertion, so the state can reach the grammar through this collection.
            lexerState.InitCollection(this);

            table.Add(name, lexerState);

            // If the lexerstate isn't a child of another lexer state, then add it to the start symbol table
            if (string.IsNullOrEmpty(parent) && !string.IsNullOrEmpty(enterSymbol))
                grammar.LexerStateStartSymbolTable.Add(enterSymbol, lexerState.Name);
        }

		public LexerState Add(string name)
		{
            LexerState retVal = new LexerState(name);
            AddHelper(name, retVal);
            return retVal;
		}

		/// <summary>
		/// Removing an unknown name does nothing.
		/// </summary>
		public void Remove(string name)
		{
			if (this.Exists(name))
			{
				RemoveHelper(name);
			}
		}

		public void Clear()
		{
			this.ClearHelper();
		}

        public bool Exists(LexerState lexerState)
        {
            return this.Exists(lexerState.Name);
        }

		public bool Exists(string name)
		{
            LexerState lexerState;
            return this.Exists(name, out lexerState);
		}

		/// <summary>
		/// Null or empty names return false rather than reaching the dictionary, which throws on a
		/// null key.
		/// </summary>
		public bool Exists(string name, out LexerState lexerState)
		{
            lexerState = null;
			if (string.IsNullOrEmpty(name))
				return false;

			return this.table.TryGetValue(name, out lexerState);

		}

		public int Count
		{
			get { return this.table.Count; }
		}

		#endregion // Methods

		#region Internal Methods

		internal void ClearHelper()
		{
			OnCollectionChanged();
			table.Clear();
		}
		internal void RemoveHelper(string value)
		{
			OnCollectionChanged();
            table.Remove(value);
		}

        internal Dictionary<string, LexerState>.ValueCollection Values
        {
            get { return this.table.Values; }
        }

        internal Dictionary<string, LexerState> Table
        {
            get { return this.table; }
        }

		#endregion // Internal Methods

		#region IEnumerable<LexerState> Members

		IEnumerator<LexerState> IEnumerable<LexerState>.GetEnumerator()
		{
			foreach (var lexerState in this.Values)
			{
				yield return lexerState;
			}
			yield break;
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<LexerState>)this).GetEnumerator();
		}

		#endregion

		#region Object Overrides

		public override string ToString()
		{
			return string.Format("Count = {0}", this.table != null ? this.table.Count : 0);
		}

		#endregion // Object Overrides

		#region Private Methods

		/// <summary>
		/// Guards every change to the collection and throws once the grammar is compiled.
		/// </summary>
		private void OnCollectionChanged()
		{
			if (this.grammar.IsCompiled)
				throw new Exception(Utilities.GetString("Grammar_Exception_CannotModify"));
		}		

        #endregion // Private Methods

        #region Internal Methods

        /// <summary>
        /// Gives each state a consecutive id in the table's enumeration order and returns the next
        /// free id, or 0 when there are no states. Example: a start of 1 with three states gives
        /// ids 1, 2 and 3 and returns 4.
        /// </summary>
        internal ushort Compile(ushort start)
        {
            if (this.table == null || this.table.Count == 0)
                return 0;

            ushort i = start;

            IEnumerable<LexerState> lexerStates = this.table.Values;
            foreach (LexerState lexerState in lexerStates)
            {
                lexerState.SetId(i);
                i++;
            }
            return i;
        }

        #endregion // Internal Methods
    }
}
