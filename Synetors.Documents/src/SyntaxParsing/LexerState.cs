/*
 * Describes one lexer state of a grammar. A state is a region of input that its enter symbol opens
 * and that its exit symbol, or optionally a newline, closes; inside it, only its own terminal
 * symbols are tried. A state is first built from names, either parsed from a LexerState
 * declaration by CreateLexerState or copied by Copy. Those names are resolved against the
 * grammar's terminal symbols and states lazily, the first time a symbol property or Match needs
 * them. The lexer uses Match and CanMatch to enter, scan and leave a state, and tokens refer back
 * to a state through the numeric id that the owning collection's Compile assigns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;




using System;
using Synetors.SyntaxParsing.Ebnf;



namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// Lexer state that contains a collection of valid TerminalSymbols for parsing.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1010:GenericICollectionImplementationsShouldBeTypeSafe")]
	[SuppressMessage("Microsoft.Design", "CA1039:ListsAreStrongTyped")]
	[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
	[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
	public class LexerState 
	{
        #region Constants

        /// <summary>
        /// Ids start at 1 so that a token state id of 0 can mean the token lies in no state;
        /// LexerStateFromToken returns null for anything below this value.
        /// </summary>
        internal const ushort FirstLexerStateIdentifier = 1;

        #endregion // Constants

        #region Member Variables

        private string name;
		private List<TerminalSymbol> symbols;
		
		private TerminalSymbol		enterSymbol;
		private TerminalSymbol		exitSymbol;
		private LexerState			parent;

        /// <summary>
        /// These unresolved names are kept from the declaration until Initialize turns them into
        /// symbol and state references.
        /// </summary>
        private List<string> symbolNames;
        private string enterSymbolName;
        private string exitSymbolName;
        private string parentName;
        private ushort id;
        private List<LexerState> children;
        /// <summary>
        /// Defaults to true, the same default CreateLexerState uses when no exitonnewline value is
        /// declared.
        /// </summary>
        private bool exitOnNewLine = true;
        /// <summary>
        /// Set by InitCollection when the state is added. It gives access to the grammar, both for
        /// lazy resolution and for the compiled check.
        /// </summary>
        private LexerStatesCollection owningCollection;

        #endregion // Member Variables

        #region Constructors
        
        internal LexerState(string name)
		{
			this.name = name;
		}

        #endregion // Constructors

        #region Internal Methods

        /// <summary>
        /// Stores names only and looks nothing up until Initialize(Grammar) runs, so states and
        /// symbols may be declared in any order, for example a parent after its child.
        /// </summary>
        internal void InitializeFrom(List<string> symbolNames, string enterSymbolName, string exitSymbolName, bool exitOnNewLine, string parentName)
        {
            this.symbolNames = symbolNames;
            this.enterSymbolName = enterSymbolName;
            this.exitSymbolName = exitSymbolName;
            this.exitOnNewLine = exitOnNewLine;
            this.parentName = parentName;
        }

        internal void Initialize(Lexer lexer) 
        {
            Initialize(lexer.Grammar);
        }

        /// <summary>
        /// Does nothing until the state belongs to a collection, so property reads on a detached
        /// state return the unresolved nulls.
        /// </summary>
        internal void Initialize()
        {
            if (this.owningCollection != null)
                Initialize(this.owningCollection.Grammar);
        }

        internal void InitCollection(LexerStatesCollection collection)
        {
            this.owningCollection = collection;
        }

        /// <summary>
        /// Resolves the stored names once; a non-null enter symbol marks the work as done. If the
        /// enter name is missing or unknown, it returns before touching the exit, parent or symbol
        /// list, and leaves enterSymbol null so a later call tries again. An exit name that is
        /// missing or unknown falls back to the enter symbol, so the same delimiter both opens and
        /// closes the state. The symbol list keeps declaration order, which Match depends on, and
        /// drops the enter name and any names not found.
        /// </summary>
        internal void Initialize(Grammar grammar)
        {
            if (this.enterSymbol != null)
                return;

            if (grammar == null)
            {
                Utilities.DebugFail("Can't initialize, no grammar.");
                return;
            }
            TerminalSymbolsCollection symbols = grammar.TerminalSymbols;
            LexerStatesCollection lexerStates = grammar.LexerStates;

            TerminalSymbol symbol = null;

            if (!string.IsNullOrEmpty(this.enterSymbolName) && symbols.Exists(this.enterSymbolName, true, out symbol))
            {
                enterSymbol = symbol;
            }
            else
            {
                Utilities.DebugFail("Can't initialize, no start symbol.");
                return;
            }

            if (!string.IsNullOrEmpty(this.exitSymbolName) && symbols.Exists(this.exitSymbolName, true, out symbol))
            {
                exitSymbol = symbol;
            }
            else
            {
                exitSymbol = enterSymbol;
            }

            LexerState lexerState = null;
            // An unknown parent name leaves parent null here; the Parent getter and VerifyParent
            // retry the lookup later through the owning collection.
            if (!string.IsNullOrEmpty(this.parentName) && lexerStates.Exists(this.parentName, out lexerState))
            {
                parent = lexerState;
            }

            if (this.symbolNames != null)
            {
                this.symbols = new List<TerminalSymbol>(this.symbolNames.Count);
                foreach (string symbolName in this.symbolNames)
                {
                    if (!Utilities.EqualsIgnoreCase(symbolName, this.enterSymbolName) &&
                        symbols.Exists(symbolName, true, out symbol))
                    {
                        this.symbols.Add(symbol);
                    }
                }
            }
        }

        /// <summary>
        /// A quick test for whether the state can start at charPos: the first character of the
        /// enter symbol's lookahead must equal firstChar before the fuller StartsWith check runs.
        /// It returns false past the end of input, when the enter symbol can't be resolved, and
        /// when its lookahead is empty.
        /// </summary>
        internal bool CanMatch(Lexer lexer, char firstChar, string input, int charPos)
        {
            if (charPos >= input.Length)
                return false;

            this.Initialize(lexer);

	        var enter = this.EnterSymbol;
            if (enter == null)
                return false;

	        var sl = enter.GetLookahead(false);
	        var len = sl.Length;
            if (len == 0)
	            return false;

	        if (sl[0] != firstChar)
		        return false;

            if (lexer.StartsWith(sl, input, charPos))
                return true;

            return false;
        }

        internal bool Match(Lexer lexer, string input, int charPos, bool start, out TerminalSymbol terminalSymbol, out int length, out bool end)
        {
            LexerToken? missingToken = null;
            return this.Match(lexer, input, charPos, start, out terminalSymbol, out length, out end, out missingToken);
        }
        /// <summary>
        /// Tries one symbol at charPos and reports its length and whether it leaves the state. With
        /// start set, only the enter symbol is tried, and end is true when enter and exit are the
        /// same symbol. Otherwise the order is: a newline when ExitOnNewLine holds, then the listed
        /// symbols in list order with the first match winning, then the exit symbol if it is not in
        /// the list.
        /// </summary>
        internal bool Match(Lexer lexer, string input, int charPos, bool start, out TerminalSymbol terminalSymbol, out int length, out bool end,
		                    out LexerToken? missingToken)
        {
            missingToken = null;
            terminalSymbol = null;
            end = false;
            length = 0;
	        TerminalSymbol symbol = null;

			if (lexer == null)
				return false;

	        int count = this.symbols == null ? 0 : this.symbols.Count;
	        if (start)
	        {
		        symbol = this.EnterSymbol;
				if (lexer.Match(input, charPos, symbol, out length))
				{
					terminalSymbol = symbol;
					end = this.ExitSymbol == symbol;
					return true;
				}
	        }
	        else
	        {
		        if (this.ExitOnNewLine)
		        {
			        var exit = this.ExitSymbol;
					var nl = lexer.Grammar.NewLineSymbol;

					// A newline ends the state even when the exit symbol is something else. In
					// that case the newline is returned as the token, and a missing token is
					// created for the exit symbol that never appeared, so the lexer can report it.
					if (lexer.Match(input, charPos, nl, out length))
					{
						if (exit == null || exit.IsNewLine)
							terminalSymbol = exit ?? nl;
						else
						{
							terminalSymbol = nl;

							// The exit symbol was missing - must report this to the lexer so a 'missing' token can be generated.
							missingToken = lexer.CreateMissingToken(exit, this, lexer.Language);
						}

						end = true;
						return true;
					}
		        }

		        // Records whether the exit symbol is one of the listed symbols. If it is, it is
		        // matched at its place in the list and the check after the loop is skipped.
		        // Example: the list [A, Exit, B] tries A, Exit, B, while [A, B] tries A, B, then
		        // Exit.
		        var emptyExitFound = false;
		        for (var j = 0; j < count; j++)
		        {
			        symbol = this.symbols[j];

			        // Empty exit symbol support - do this so that even if the symbol can match empty matches,
			        // the exit symbol will get found.
			        var isExit = this.exitSymbol == symbol;
			        if (!emptyExitFound)
			        {
				        if (isExit)
					        emptyExitFound = true;
			        }
					
					if (lexer.Match(input, charPos, symbol, out length))
					{
						terminalSymbol = symbol;
						end = isExit;
						return true;
					}
		        }

		        // Reached only when the exit symbol is not listed; a match here also ends the
		        // state.
		        if (!emptyExitFound)
		        {
			        symbol = this.ExitSymbol;
					if (lexer.Match(input, charPos, symbol, out length))
					{
						terminalSymbol = symbol;
						end = true;
						return true;
					}
		        }
	        }

	        return false;
        }

        #endregion // Internal Methods
	
        #region Public Properties
        
        public string Name
		{
            get { return this.name; }
		}
        /// <summary>
        /// Reading SymbolList resolves the names first, so the new symbol is appended to the same
        /// list Initialize built. The enter symbol is kept out of the list, just as Initialize
        /// keeps it out.
        /// </summary>
        public void AddSymbol(TerminalSymbol symbol)
        {
            if (symbol == null)
                throw new ArgumentNullException("symbol");

            // Don't add the enter symbol.
            if (symbol == EnterSymbol)
                return;

            this.SymbolList.Add(symbol);
        }
        public IEnumerable<TerminalSymbol> Symbols
        {
            get { return this.SymbolList; }
        }
        /// <summary>
        /// Resolves the names before returning, then creates the list if none was declared, so
        /// added symbols go into the list that Match scans.
        /// </summary>
        internal List<TerminalSymbol> SymbolList
        {
            get
            {
                this.Initialize();

                if (this.symbols == null)
                    this.symbols = new List<TerminalSymbol>();
                return this.symbols;
            }
        }

        public TerminalSymbol EnterSymbol
        {
            get 
            {
                if (this.enterSymbol == null)
                {
                    this.Initialize();
                }
                return this.enterSymbol; 
            }
            // Throws on null or on a compiled grammar. The old enter name is dropped from the
            // grammar's start-symbol table first, so reassigning the same symbol doesn't fail the
            // duplicate check. A name already claimed by another root state throws.
            set 
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                var grammar = this.VerifyGrammar();

                if (this.enterSymbol != null && grammar != null)
                {
                    if (grammar.LexerStateStartSymbolTable.ContainsKey(enterSymbol.Name))
                        grammar.LexerStateStartSymbolTable.Remove(enterSymbol.Name);

                    this.enterSymbol = null;
                }

                string lexerState = null;
                if (grammar != null && grammar.LexerStateStartSymbolTable.TryGetValue(value.Name, out lexerState))
                    throw new Exception(Utilities.GetString("EbnfParseError_Description_LexerStateAlreadySet", value.Name, lexerState));

                this.enterSymbol = value; 
            }
        }
        /// <summary>
        /// Prefers the resolved symbol's name and falls back to the declared name, so it works
        /// before Initialize has run; AddHelper uses it for the start-symbol table.
        /// </summary>
        internal string EnterSymbolName
        {
            get 
            {
                if (this.enterSymbol != null)
                    return this.enterSymbol.Name;
                return this.enterSymbolName;
            }
        }

        public TerminalSymbol ExitSymbol
        {
            get 
            {
                if (this.exitSymbol == null)
                {
                    this.Initialize();
                }
                return this.exitSymbol; 
            }
            set 
            {
                VerifyGrammar();

                this.exitSymbol = value; 
            }
        }

        /// <summary>
        /// Reading this first resolves the names. If the parent is still unknown but a parent name
        /// and an owning collection exist, it looks the parent up again, which is how a parent
        /// declared after this state is found.
        /// </summary>
        public LexerState Parent
        {
            get
            {
                if (this.enterSymbol == null)
                    this.Initialize();

                if (!string.IsNullOrEmpty(this.parentName) && this.owningCollection != null && parent == null)
                {
                    // Fix the parent here since we have the owning collection
                    LexerState parent = null;
                    this.owningCollection.Exists(this.parentName, out parent);
                    this.parent = parent;
                }
                return this.parent;
            }
            set
            {
                this.VerifyGrammar();

                this.parent = value;
            }
        }
        /// <summary>
        /// Only VerifyParent fills the children, through AddChild; the out value is null when none
        /// were added.
        /// </summary>
        internal bool HasChildren(out IEnumerable<LexerState> children)
        {
            children = this.children;
            return this.children != null && this.children.Count > 0;
        }
        internal void AddChild(LexerState child)
        {
            if (children == null)
                children = new List<LexerState>();

            if (children.Contains(child))
                return;

            children.Add(child);
        }
        internal string ParentName
        {
            get { return this.parentName; }
        }
        /// <summary>
        /// True when the flag is set or when the exit symbol is itself a newline, so a state whose
        /// exit is a newline ends at one whatever the flag says.
        /// </summary>
        public bool ExitOnNewLine
        {
            get 
            {
                var exit = this.ExitSymbol;
                return 
                    (exit != null && exit.IsNewLine) ||
                    this.exitOnNewLine; 
            }
            set 
            { 
                this.VerifyGrammar();
                
                this.exitOnNewLine = value; 
            }
        }

        /// <summary>
        /// Stays 0 until the owning collection's Compile assigns an id.
        /// </summary>
        public int Id
        {
            get { return IdAsShort; }
        }
        internal void SetId(ushort value)
        {
            this.id = value;
        }
        internal ushort IdAsShort
        {
            get { return this.id; }
        }

        #endregion // Public Properties

        #region Object Overrides

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.GetType().Name, this.Name);
        }

        #endregion // Object Overrides
	
        #region Private Methods

        /// <summary>
        /// Returns the grammar, or null when the state is not yet in a collection, and throws once
        /// that grammar is compiled. Every public setter calls it before changing anything.
        /// </summary>
        private Grammar VerifyGrammar()
        {
            Grammar grammar = this.owningCollection != null ? this.owningCollection.Grammar : null;

            if (grammar != null && grammar.IsCompiled)
                throw new Exception(Utilities.GetString("Grammar_Exception_CannotModify"));

            return grammar;
        }

        #endregion // Private Methods

        #region LexerState creation

        /// <summary>
        /// Finds the first LexerState element in a special sequence's tokens, reads its child
        /// values and checks them against the grammar. On success it replaces those tokens with one
        /// LexerStateDeclaration token and registers a new state. It returns null when no complete
        /// element is found, when the name or enter symbol value is absent, or when the name, enter
        /// symbol or exit symbol fails to resolve; the problems it finds are logged through the
        /// importer.
        /// </summary>
        internal static LexerState CreateLexerState(EbnfParser importer, SpecialSequence specialSequence, List<StatementToken> tokens)
        {
            GrammarStatement statement = specialSequence.Statement;
            Grammar grammar = importer.Grammar;
            TerminalSymbolsCollection terminalSymbols = grammar.TerminalSymbols;
            LexerStatesCollection lexerStates = grammar.LexerStates;
            var lexerStateSymbolTable = grammar.LexerStateStartSymbolTable;

            // Gather up the special sequences that define a lexer state.

            LexerState retVal = null;
            int? lexerStateBeginIndex = null;
            int? lexerStateEndIndex = null;

            List<StatementToken> subset = new List<StatementToken>();
            // The subset runs from the first opening lexerstate tag through the next lexerstate
            // tag of any kind, both included; tokens before the opening tag are ignored. Matching
            // tags are renamed in place to canonical casing as they are met.
            for (int i = 0, count = tokens.Count; i < count; i++)
            {
                StatementToken token = tokens[i];
                XmlTagToken tagToken = token as XmlTagToken;
                if (tagToken != null && 
                    Utilities.EqualsIgnoreCase(tagToken.ElementName, "lexerstate"))
                {
                    tagToken.ElementName = "LexerState";

                    if (!lexerStateBeginIndex.HasValue && tagToken.IsOpening)
                    {
                        lexerStateBeginIndex = i;
                        subset.Add(token);
                        continue;
                    }
                    if (lexerStateBeginIndex.HasValue)
                    {
                        lexerStateEndIndex = i;
                        subset.Add(token);
                        break;
                    }
                }
                if (lexerStateBeginIndex.HasValue)
                {
                    subset.Add(token);
                }
            }
            // Unless both an opening tag and a later lexerstate tag were found, nothing is changed
            // and null is returned.
            if (lexerStateBeginIndex.HasValue && lexerStateEndIndex.HasValue)
            {
                StatementToken first = subset[0];
                // Character position of the first token; the subset is offset by it below before
                // it moves into the declaration.
                int tokenIndex = first.RelativeCharacterPosition;

                var dictionary = new Dictionary<string, List<XmlValueToken>>(StringComparer.InvariantCultureIgnoreCase);
                List<XmlValueToken> list = null;
                for (int i = 0, count = subset.Count; i < count; i++)
                {
                    StatementToken ppstateToken = subset[i];
                    XmlTagToken ppstateTagToken = ppstateToken as XmlTagToken;
                    XmlValueToken ppstateValueToken = ppstateToken as XmlValueToken;

                    if (ppstateTagToken != null || ppstateValueToken != null)
                    {
                        string name = ppstateValueToken != null ? 
                            ppstateValueToken.FullyQualifiedElementName.ToLower() : 
                            ppstateTagToken.FullyQualifiedElementName.ToLower();

                        // Strips the container prefixes so that nested paths come down to the
                        // property name. For example, "lexerstates.lexerstate.name" becomes
                        // "lexerstate.name" and then "name".
                        name = name.Replace("lexerstates.", string.Empty);
                        name = name.Replace("lexerstate.", string.Empty);

                        switch (name) 
                        {
                            case "name":
                            case "entersymbol":
                            case "exitsymbol":
                            case "exitonnewline":
                            case "parent":
                            {
                                // The only values we care about here are the values not the tags - but legacy grammars may not have certain
                                // required tags (e.g. name, entersymbol) the parser shouldn't have to check to make sure they are there
                                // just to see if they are legacy... since its not a part of the new grammar specification - just maintain
                                // backwards compatibility. (updated 12/23/2008)
                                if (ppstateValueToken == null || dictionary.ContainsKey(name))
                                    continue;

                                // First item of this type.
                                list = new List<XmlValueToken>();
                                list.Add(ppstateValueToken);
                                dictionary.Add(name, list);
                                break;
                            }
                            case "symbol":
                            {
                                // The only values we care about here are the values not the tags - but legacy grammars may not have certain
                                // required tags (e.g. name, entersymbol) the parser shouldn't have to check to make sure they are there
                                // just to see if they are legacy... since its not a part of the new grammar specification - just maintain
                                // backwards compatibility. (updated 12/23/2008)
                                if (ppstateValueToken == null)
                                    continue;

                                // The symbol value may repeat, so its values pile up in order,
                                // while each single-valued property above keeps only its first
                                // value.
                                if (dictionary.TryGetValue(name, out list))
                                {
                                    list.Add(ppstateValueToken);
                                    break;
                                }

                                // First one of this type.
                                list = new List<XmlValueToken>();
                                list.Add(ppstateValueToken);
                                dictionary.Add(name, list);
                                break;
                            }
                            default: // unrecognized
                            {
                                // Only tags are reported, and the lexerstate and lexerstates
                                // container tags are expected, so they are not errors.
                                if (ppstateTagToken != null && 
                                    !Utilities.EqualsIgnoreCase(name, "lexerstate") &&
                                    !Utilities.EqualsIgnoreCase(name, "lexerstates"))
                                {
                                    importer.LogError(statement, ppstateTagToken.CharacterPosition, EbnfParseErrorReason.UnrecognizedXmlTag, ppstateTagToken.Text);
                                }
                                break;
                            }
                        }
                    }
                }

                // Both a name value and an entersymbol value must be present; otherwise the
                // element is left as plain tokens and null is returned without logging anything
                // more.
                if (dictionary.ContainsKey("name") && dictionary.ContainsKey("entersymbol"))
                {
                    string name = null;
                    string enterSymbolName = null;
                    string exitSymbolName = null;
                    string parentName = null;
                    List<string> symbols = new List<string>();
                    bool exitOnNewLine = true;
                    XmlValueToken valueToken = null;

                    TerminalSymbol terminalSymbol = null;

                    if (dictionary.TryGetValue("name", out list))
                    {
                        valueToken = list[0];
                        // A name already in the grammar is logged as a duplicate and leaves name
                        // null, which stops creation below.
                        if (lexerStates.Exists(valueToken.UnescapedText))
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.DuplicateIdentifier, valueToken.Text);
                        }
                        else
                        {
                            name = valueToken.UnescapedText;
                        }
                    }

                    if (dictionary.TryGetValue("entersymbol", out list))
                    {
                        valueToken = list[0];
                        if (!terminalSymbols.Exists(valueToken.UnescapedText, true, out terminalSymbol))
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.UndeclaredReference, valueToken.Text);
                        }
                        else
                        {
                            enterSymbolName = terminalSymbol.Name;
                            // The token text is rewritten to the name the terminal collection
                            // returned, so the declaration shows the symbol under that name.
                            valueToken.Text = enterSymbolName;
                        }
                    }

                    if (dictionary.TryGetValue("exitsymbol", out list))
                    {
                        valueToken = list[0];
                        if (!terminalSymbols.Exists(valueToken.UnescapedText, true, out terminalSymbol))
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.UndeclaredReference, valueToken.Text);
                        }
                        else
                        {
                            exitSymbolName = terminalSymbol.Name;
                            valueToken.Text = exitSymbolName;
                        }
                    }

                    if (dictionary.TryGetValue("exitonnewline", out list))
                    {
                        valueToken = list[0];
                        // TryParse sets exitOnNewLine to false when it fails, so an invalid value
                        // both logs an error and turns the flag off.
                        if (!bool.TryParse(valueToken.UnescapedText, out exitOnNewLine))
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.InvalidPropertyValue, valueToken.Text);
                        }
                    }

                    if (dictionary.TryGetValue("parent", out list))
                    {
                        valueToken = list[0];
                        // This may not exist yet, so we'll store the name and find it later
                        parentName = valueToken.UnescapedText;
                        valueToken.Text = parentName;
                    }

                    if (dictionary.TryGetValue("symbol", out list))
                    {
                        foreach (XmlValueToken token in list)
                        {
                            valueToken = token;

                            if (!terminalSymbols.Exists(valueToken.UnescapedText, true, out terminalSymbol))
                            {
                                importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.UndeclaredReference, valueToken.Text);
                            }
                            else
                            {
                                symbols.Add(terminalSymbol.Name);
                                valueToken.Text = terminalSymbol.Name;
                            }
                        }
                    }

                    // Creation needs all three names. A missing or undeclared exitsymbol value
                    // means no state is created and null is returned.
                    if (!string.IsNullOrEmpty(name) &&
                        !string.IsNullOrEmpty(enterSymbolName) &&
                        !string.IsNullOrEmpty(exitSymbolName))
                    {
                        // Remove the lexer state tokens.

                        tokens.RemoveRange(lexerStateBeginIndex.Value, subset.Count);

                        // Create a new LexerState token.

                        for (int i = 0, count = subset.Count; i < count; i++)
                        {
                            StatementToken token = subset[i];
                            // Each token is offset by minus the first token's relative position,
                            // for example by -40 when the first token sits at 40.
                            token.OffsetCharacterPosition(tokenIndex * -1);
                        }

                        LexerStateDeclaration lexerStateDeclaration = new LexerStateDeclaration(specialSequence, name, subset, tokenIndex);
                        SpecialSequence.Reparent(lexerStateDeclaration.TokenList, lexerStateDeclaration);

                        // After the subset is removed, the begin index may sit at or past the end
                        // of the list, and then the declaration is appended instead. Example: with
                        // 4 tokens and the element at indexes 2 and 3, 2 tokens remain, so index 2
                        // equals the count and Add is used.
                        if (lexerStateBeginIndex.Value >= tokens.Count)
                        {
                            tokens.Add(lexerStateDeclaration);
                        }
                        else
                        {
                            tokens.Insert(lexerStateBeginIndex.Value, lexerStateDeclaration);
                        }

                        // Create a new, empty lexer state object
                        retVal = new LexerState(name);

                        // Stuff the declaration data into it
                        retVal.InitializeFrom(symbols, enterSymbolName, exitSymbolName, exitOnNewLine, parentName);

                        // Add it to the collection.
                        lexerStates.AddHelper(name, retVal);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reports names from resolved objects when they exist and from the stored declaration
        /// otherwise. A resolved symbol list is turned back into names, so it lacks the enter
        /// symbol and any names that failed to resolve.
        /// </summary>
        internal void GetNames(out string enterSymbolName, out string exitSymbolName, out List<string> symbolNames)
        {
            enterSymbolName = this.enterSymbol != null ? this.enterSymbol.Name : this.enterSymbolName;
            exitSymbolName = this.exitSymbol != null ? this.exitSymbol.Name : this.exitSymbolName;
            if (this.symbols != null)
            {
                symbolNames = new List<string>(this.symbols.Count);
                foreach (TerminalSymbol symbol in this.symbols)
                {
                    symbolNames.Add(symbol.Name);
                }
            }
            else
            {
                // Hands back the stored list itself rather than a copy.
                symbolNames = this.symbolNames;
            }
        }

        #endregion // LexerState creation

        #region Static - Internal Methods

        // used when cloning the grammar
        internal static void Copy(Dictionary<string, string> source, Grammar destinationGrammar)
        {
            // Clears the table first, so the destination ends up with exactly the source's pairs
            // of enter symbol and state name.
            var table = destinationGrammar.LexerStateStartSymbolTable;
            table.Clear();
            foreach (var item in source)
            {
                table.Add(item.Key, item.Value);
            }
        }

        // used when cloning the grammar
        internal static void Copy(Dictionary<string, LexerState> source, Grammar destinationGrammar)
        {
            // Builds fresh states from names only, so the copies resolve against the destination
            // grammar on first use; the raw exitOnNewLine field is copied, not the derived
            // property. Clearing throws if the destination is compiled. AddHelper throws when a
            // root state's enter symbol is already in the destination's start-symbol table, so
            // copying that table first would make this method throw, while copying it afterwards
            // clears and refills it.
            var lexerStates = destinationGrammar.LexerStates;

            lexerStates.Clear();
            foreach (var item in source.Values)
            {
                var lexerState = new LexerState(item.Name);
                string itemEnterSymbolName, itemExitSymbolName;
                List<string> itemSymbolNames;
                item.GetNames(out itemEnterSymbolName, out itemExitSymbolName, out itemSymbolNames);
                lexerState.InitializeFrom(itemSymbolNames, itemEnterSymbolName, itemExitSymbolName, item.exitOnNewLine, item.parentName);
                lexerStates.AddHelper(lexerState.Name, lexerState);
            }
        }

        internal static LexerState LexerStateFromToken(Grammar grammar, Token token)
        {
            return LexerStateFromToken(grammar, token.LexerToken);
        }
        internal static LexerState LexerStateFromToken(Grammar grammar, LexerToken? token)
        {
            if (token.HasValue)
                return LexerStateFromToken(grammar, token.Value);
            
            return null;
        }

        /// <summary>
        /// Maps a token to its state through the state id stored on the lexer token. An id below
        /// FirstLexerStateIdentifier or a missing grammar gives null; otherwise the collection's id
        /// indexer returns the state, or null for an unknown id.
        /// </summary>
        internal static LexerState LexerStateFromToken(Grammar grammar, LexerToken token)
        {
            if (token.LexerStateId < FirstLexerStateIdentifier)
                return null;

            if (grammar == null)
                return null;

            return grammar.LexerStates[token.LexerStateId];
        }

        /// <summary>
        /// A token counts as an exit only for the state it was lexed in, so an equal exit symbol
        /// from another state fails the id check.
        /// </summary>
        internal bool IsExitToken(Token token)
        {
            if (token.LexerToken.LexerStateId != this.Id)
                return false;

            return IsExitSymbol(token.TerminalSymbol);
        }

        internal bool IsExitToken(Grammar grammar, LexerToken token)
        {
            if (token.LexerStateId != this.Id)
                return false;

            TerminalSymbol tsymbol = grammar.TerminalSymbols[token.TerminalSymbolId];
            return IsExitSymbol(tsymbol);
        }

		/// <summary>
		/// True for the exit symbol itself, and for any newline symbol while ExitOnNewLine holds.
		/// </summary>
		private bool IsExitSymbol(TerminalSymbol terminalSymbol)
		{
			var exit = ExitSymbol;
			return terminalSymbol == exit ||
				terminalSymbol.IsNewLine && ExitOnNewLine;
		}

        /// <summary>
        /// Tests the text from offset 0 against the exit symbol, then against the grammar's newline
        /// symbol when the state exits on newline. If the exit symbol has no grammar, that second
        /// test is false.
        /// </summary>
        internal bool HasExitSymbol(string text)
        {
            var exit = this.ExitSymbol;

            var ok = exit.IsMatch(text, 0);
            if (!ok && this.ExitOnNewLine)
            {
                var g = exit.Grammar;
                ok = g != null ? g.NewLineSymbol.IsMatch(text, 0) : false;
            }

            return ok;
        }

        #endregion // Static - Internal Methods

        /// <summary>
        /// Resolves the parent by name if needed and registers this state as its child. States with
        /// neither a parent nor a parent name are skipped, and AddChild ignores a repeat, so
        /// calling this again adds nothing twice.
        /// </summary>
        internal void VerifyParent(LexerStatesCollection collection)
        {
            if (this.parent == null && string.IsNullOrEmpty(parentName))
                return;

            if (this.parent == null)
                collection.Exists(this.parentName, out this.parent);

            if (this.parent != null)
                this.parent.AddChild(this);
        }
	}
}
