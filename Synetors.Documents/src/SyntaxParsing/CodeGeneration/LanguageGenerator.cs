/*
 * Builds the C# source text of a class derived from LanguageBase out of a Grammar and a set of
 * generation parameters, and can also write that text to a file. Both GenerateClass overloads and
 * GenerateClassAsync end up in GenerateClassHelper. The helper locks the parameters and builds an
 * LALR parse table when parsing is requested. It then emits the using directives, the namespace,
 * the class and a constructor, and the Write methods emit the methods that constructor calls.
 * Every writer appends to one StringBuilder and receives the current indentLevel by value. Escape
 * turns grammar strings into the bodies of C# string literals, and Indent adds one tab per nesting
 * level.
 */
using System;
using System.Text;
using System.Collections.Generic;

using Synetors.SyntaxParsing;
using Synetors.SyntaxParsing.Parser.LALRParser;
using System.IO;

namespace Synetors.SyntaxParsing.CodeGeneration 
{
	/// <summary>
	/// Generates the code necessary for creating a <see cref="LanguageBase"/> derived class.
	/// </summary>
	public static class LanguageGenerator
    {
        #region Private

        /// <summary>
        /// Wraps the output of Escape so that grammar text becomes a quoted C# string literal, for
        /// example {0}{1}{0} with quote and "a\"b".
        /// </summary>
        private const string quote = "\"";
        /// <summary>
        /// Indent repeats this character indentLevel times, so each nesting level in the generated
        /// code is one tab.
        /// </summary>
        private const char tab = '\t';
        private const char backslash = '\\';

        #endregion Private

        #region Methods

        #region GenerateClass

        /// <summary>
		/// Returns code relating to a class derived from <see cref="LanguageBase"/> based on the the contents of the specified Grammar.
		/// </summary>
		/// <param name="grammar"></param>
		/// <param name="className">The name of the class to generate.</param>
		/// <param name="supportsParsing">Determines whether the generated class will support parsing.</param>
        public static string GenerateClass(Grammar grammar, string className, bool supportsParsing)
        {
            // Packs the arguments into a parameters object and takes the same path as the
            // parameters overload, so the lock check and file writing behave identically.
            LanguageGenerationParams parameters = new LanguageGenerationParams(grammar, className, null, supportsParsing);
            return LanguageGenerator.GenerateClass(parameters);
        }

        /// <summary>
        /// Returns code relating to a class derived from <see cref="LanguageBase"/> based on the the contents of the specified parameters.
        /// </summary>
        /// <param name="parameters"></param>
		public static string GenerateClass(LanguageGenerationParams parameters)
        {
            // No progress handler is passed, so nothing is reported during generation. With no
            // handler, the cancel flag checked near the end stays false and any conflicts are
            // always stored.
            return LanguageGenerator.GenerateClassHelper(parameters, null);
        }

        /// <summary>
        /// Asychronously generates the code necessary for creating a <see cref="LanguageBase"/> derived class.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="progressDelegate"></param>
        public static void GenerateClassAsync(LanguageGenerationParams parameters, LanguageGenerationProgressDelegate progressDelegate)
        {
            // The null check runs before the agent is created, so a missing delegate fails at once
            // in the caller instead of later inside the agent.
            if (progressDelegate == null)
                throw new ArgumentNullException("progressDelegate");

            // The agent receives the same parameters object. While its generation runs, that
            // object is locked, so a synchronous GenerateClass call on it meanwhile throws.
            AsyncLanguageGenerator agent = new AsyncLanguageGenerator(parameters, progressDelegate);
            agent.Start();
        }

        /// <summary>
        /// Returns code relating to a class derived from <see cref="LanguageBase"/> based on the the contents of the specified parameters.
        /// </summary>
        /// <param name="parameters"></param>
        internal static string GenerateClassHelper(LanguageGenerationParams parameters, LALRParserGenerator.percentCompleteHandler pc)
        {
            // Stays null unless a parse table is built. The conflict-storing step at the end is
            // therefore skipped for grammars that are not parsed.
            HashSet<Conflict> conflicts = null;

            if (parameters == null)
                throw new ArgumentNullException( "parameters" );

            // The check sits outside the try block. When it throws, the finally never runs, so a
            // lock held by another generation on the same parameters is not released by this call.
            if ( parameters.IsLocked )
                throw new Exception( Utilities.GetString( "LanguageGenerationParams_Exception_IsLocked_Generate" ) );

            try
            {
                // The flag is set inside the try block, so the finally clears it on every exit:
                // normal return, the early empty return, or an exception from table building or
                // file writing.
                parameters.IsLocked = true;

                // Get state.
                Grammar grammar = parameters.Grammar;
                string className = parameters.ClassName;
                bool supportsParsing = parameters.SupportsParsing;
                // An empty Summary falls back to the class name plus the current local time. The
                // generated XML comment therefore changes on every run unless a summary is given.
                string summary = parameters.Summary.Length > 0 ? parameters.Summary : string.Format( "{0} class (auto-generated {1})", className, DateTime.Now );
                // A new Guid is made for every generation. It goes both to the parse table builder
                // and to the emitted Guid property, so regenerating the same grammar produces a
                // different identifier.
                Guid guid = Guid.NewGuid();

                // Remains null when parsing is off. Only WriteGetLALRParseTable reads it, and that
                // method is called only under the same supportsParsing condition.
                LALRParseTable parseTable = null;

                // If the language supports parsing...
                if ( parameters.SupportsParsing )
                {
                    // Create the LALR parse table.
                    parseTable = Grammar.CreateLALRParseTable( parameters, guid, pc, out conflicts);
                    // A failed table build returns an empty string before any code is emitted. No
                    // file is written and no conflicts are stored, and the finally still unlocks
                    // the parameters.
                    if ( parseTable == null )
                        return string.Empty;
                }

                // Starts at zero and is raised after each opening brace and lowered before its
                // closing brace. The pairs must stay balanced, or later lines and the closing
                // braces come out misaligned.
                int indentLevel = 0;
                StringBuilder sb = new StringBuilder();

                // Add using directives.
                AppendLine( sb, indentLevel, "using System;" );
                AppendLine( sb, indentLevel, "using System.Collections.Generic;" );
                AppendLine( sb, indentLevel, "using Synetors.SyntaxParsing;"  );
                AppendLine( sb, indentLevel, "using Synetors.SyntaxParsing.Internal;"  );
                AppendLine( sb, indentLevel, "using Synetors.SyntaxParsing.Parser.LALRParser;" );
                AppendLine( sb, indentLevel, "using Synetors.Documents.Tagging;");
                // A level of zero skips Indent entirely and writes just a line break, which gives
                // a blank separator line with no trailing tabs.
                AppendLine( sb, 0 );

                // Namespace.
                AppendLine( sb, indentLevel, "namespace Synetors.Documents" );
                AppendLine( sb, indentLevel, "{" );
                indentLevel++;

                // Comments.
                AppendLineFormat( sb, indentLevel, "#region {0} class", className );
                AppendLine( sb, indentLevel, "/// <summary>" );
                AppendLineFormat( sb, indentLevel, "/// {0}", summary );
                AppendLine( sb, indentLevel, "/// </summary>" );

                // Class definition.
                string partialAndSealed = (parameters.IsSealed && parameters.IsPartial) ? "sealed partial " : (parameters.IsPartial ? "partial " : (parameters.IsSealed ? "sealed " : string.Empty));

                // The generated class always derives from LanguageBase. Its constructor passes a
                // new Grammar to the base and then fills in that grammar through the generated
                // methods.
                AppendLineFormat(sb, indentLevel, "public {0}class {1} : LanguageBase", partialAndSealed, className );
                AppendLine( sb, indentLevel, "{" );
                indentLevel++;

                // Constructor.
                AppendLine( sb, indentLevel, "#region Constructor" );
                AppendLine( sb, indentLevel, "/// <summary>" );
                AppendLineFormat( sb, indentLevel, "/// Creates a new instance of the {0} class.", className );
                AppendLine( sb, indentLevel, "/// </summary>" );
                AppendLineFormat( sb, indentLevel, "public {0}() : base(new Grammar())", className );
                AppendLine( sb, indentLevel, "{" );
                indentLevel++;
                // The emitted constructor reads the base class's Grammar into a local once and
                // passes it to every initialization method it calls next.
                AppendLine( sb, indentLevel, "Grammar grammar = this.Grammar;" );
                AppendLine( sb, indentLevel );

                // The call order in the emitted constructor matters. Terminals must exist before
                // lexer states and syntax rules look them up by name. Non-terminals must exist
                // before rules reference them and before the start symbol is looked up.
                AppendLine( sb, indentLevel, "this.InitializeGrammarProperties(grammar);" );
                AppendLine( sb, indentLevel, "this.CreateTerminalSymbols(grammar);" );

                if ( grammar.LexerStates.Count > 0 )
                    AppendLine( sb, indentLevel, "this.CreateLexerStates(grammar);" );

                // CreateSyntaxRules is emitted inside WriteNonTerminalSymbols. Both this call and
                // the preceding one always appear, even for a grammar with no non-terminals.
                AppendLine( sb, indentLevel, "this.CreateNonTerminalSymbols(grammar);" );
                AppendLine( sb, indentLevel, "this.CreateSyntaxRules(grammar);" );
                // WriteSetStartSymbol emits the method only when the grammar has a start symbol,
                // so the call is emitted under the same condition.
                if ( grammar.StartSymbol != null )
                    AppendLine( sb, indentLevel, "this.SetStartSymbol(grammar);" );
      
                // Lowers the level back to class-member depth before closing the constructor body.
                // All the Write methods below are called at this level.
                indentLevel--;
                AppendLine( sb, indentLevel, "}" );
                AppendLine( sb, indentLevel, "#endregion Constructor" );
                AppendLine( sb, 0 );

                // Static Instance property.
                LanguageGenerator.WriteStaticInstanceProperty( sb, grammar, className, indentLevel );

                // Grammar properties.
                LanguageGenerator.WriteGrammarProperties( sb, grammar, indentLevel );

                // Terminal symbols.
                LanguageGenerator.WriteTerminalSymbols( sb, grammar, indentLevel );

                if ( grammar.LexerStates.Count > 0 )
                    LanguageGenerator.WriteLexerStates( sb, grammar, indentLevel );

                // Non-terminal symbols and rules.
                LanguageGenerator.WriteNonTerminalSymbols( sb, grammar, indentLevel );

                // StartSymbol.
                LanguageGenerator.WriteSetStartSymbol( sb, grammar, indentLevel );

                // SupportsParsing.
                
                if (supportsParsing)
                    WriteGetLALRParseTable(sb, grammar, parseTable, indentLevel, parameters);
                else
                    WriteSupportsParsingProperty(sb, grammar, supportsParsing, indentLevel, parameters);

                // SyntaxTreePruningMode.
                if (parameters.SyntaxTreePruningMode != null)
                    WriteSyntaxTreePruningModeProperty(sb, grammar, parameters.SyntaxTreePruningMode.Value, indentLevel, parameters);

                // Guid.
                WriteGuidProperty( sb, indentLevel, guid, parameters );

                // Close object definition.
                indentLevel--;
                AppendLine( sb, indentLevel, "}" );
                AppendLineFormat( sb, indentLevel, "#endregion {0} class", className );

                // Close namespace.
                indentLevel--;
                AppendLine( sb, indentLevel, "}" );

                // Return code.
                string code = sb.ToString();

                // If the Filename property was specified...
                string filename = parameters.Filename;
                // An empty Filename skips the write. Otherwise the file is written with the
                // parameters' encoding before the progress handler runs, so the file exists even
                // if the handler then signals cancellation.
                if ( filename.Length > 0 )
                {
                    // Write the code to file.
                    File.WriteAllText( filename, code, parameters.Encoding );
                }

                //engage the progress thingy...
                bool bOutCancel = false;

                // The handler is told the work is complete (100) and may set the cancel flag
                // through its out parameter.
                if (pc != null)
                    pc(100, out bOutCancel);

                // A cancellation reported at this point only prevents the conflicts from being
                // stored. The generated code is still returned.
                if (bOutCancel == false)
                {
                    // Conflicts exist only when a parse table was built. They are handed to the
                    // parameters object so the caller can read them after generation.
                    if (conflicts != null)
                    {
                        parameters.SetConflicts(conflicts);
                    }
                }

                return code;
            }
            finally
            {
                parameters.IsLocked = false;
            }
        } 
        #endregion //GenerateClassHelper

		#region Write_XXXX Methods 

		#region WriteStaticInstanceProperty

        /// <summary>
        /// Writes code for the static Instance property.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="className"></param>
        /// <param name="indentLevel"></param>
        private static void WriteStaticInstanceProperty( StringBuilder sb, Grammar grammar, string className, int indentLevel )
        {
            // Emits a lazily created singleton Instance property for the generated class. The
            // method receives indentLevel by value and balances its own increments, so the
            // caller's level does not change.
            AppendLine( sb, indentLevel, "#region Static Instance property" );
            AppendLine( sb, indentLevel );

            // The backing field starts null. The getter emitted below creates the single instance
            // on first access.
            AppendLineFormat( sb, indentLevel, "private static {0} _Instance;", className );
            AppendLine( sb, indentLevel );

            AppendLine( sb, indentLevel, "/// <summary>" );
            AppendLine( sb, indentLevel, "/// Returns a static instance of the language (read-only)" );
            AppendLine( sb, indentLevel, "/// </summary>" );
            AppendLineFormat( sb, indentLevel, "public static {0} Instance", className );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            AppendLine( sb, indentLevel, "get" );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            // The emitted getter uses double-checked locking. The outer test avoids taking the
            // lock once the instance exists, and the inner test stops a second thread that was
            // waiting on the lock from creating another instance.
            AppendLine( sb, indentLevel, "if (_Instance == null)" );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            // The lock is taken on the generated type's Type object, so every caller of Instance
            // contends on the same monitor.
            AppendLineFormat( sb, indentLevel, "lock (typeof({0}))", className );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            AppendLine( sb, indentLevel, "if (_Instance == null)" );
            // The assignment is indented one extra level because it is the unbraced body of the
            // inner if. The level drops right after.
            indentLevel++;
            AppendLineFormat( sb, indentLevel, "_Instance = new {0}();", className );
            indentLevel--;

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLine( sb, indentLevel );
           
            // Emitted outside the if block, so the getter returns the cached instance on every
            // call after the first.
            AppendLine( sb, indentLevel, "return _Instance;" );

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
      
            indentLevel--;
            AppendLine( sb, indentLevel, "}" );

            AppendLine( sb, indentLevel, "#endregion Static Instance property" );
            AppendLine( sb, indentLevel );
        } 

		#endregion //WriteStaticInstanceProperty
        #region WriteGuidProperty

        /// <summary>
        /// Writes code for the Guid override.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="indentLevel"></param>
        /// <param name="guid"></param>
        /// <param name="parameters"></param>
        private static void WriteGuidProperty( StringBuilder sb, int indentLevel, Guid guid, LanguageGenerationParams parameters )
        {
            // Emits an override of the base Guid property that returns the Guid made for this
            // generation, as a fixed string constant.
            AppendLine( sb, indentLevel, "#region Guid" );

            AppendLine( sb, indentLevel, "/// <summary>" );
            AppendLine( sb, indentLevel, "/// Returns a Guid which uniquely identifies this language." );
            AppendLine( sb, indentLevel, "/// </summary>" );

            // When Internal is set, the override becomes "internal protected override". The same
            // choice is made in the other override writers, so all overrides in one class agree.
            string overrideModifier = parameters.Internal ? "internal " : string.Empty;

            AppendLine( sb, indentLevel, string.Format( "{0}protected override System.Guid Guid", overrideModifier  ) );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;


            AppendLine(sb, indentLevel, "get");
            AppendLine(sb, indentLevel, "{");
            indentLevel++;

            // Guid.ToString gives the hyphenated 32-digit form, which the emitted System.Guid
            // string constructor parses back into the same value at run time.
            AppendLineFormat( sb, indentLevel, "return new System.Guid(\"{0}\");", guid.ToString());

            indentLevel--;
            AppendLine(sb, indentLevel, "}");

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );

            AppendLine( sb, indentLevel, "#endregion Guid" );
            AppendLine( sb, indentLevel );
        } 
        #endregion //WriteGuidProperty

		#region WriteSetStartSymbol

        /// <summary>
        /// Writes code to set the StartSymbol property for the grammar.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="indentLevel"></param>
        private static void WriteSetStartSymbol( StringBuilder sb, Grammar grammar, int indentLevel )
        {
            // No method is emitted when there is no start symbol, and the constructor then omits
            // the call.
            if ( grammar.StartSymbol == null )
                return;

            // Emits the SetStartSymbol method. The guard above matches the constructor's
            // condition, so the method exists exactly when it is called.
            AppendLine( sb, indentLevel, "#region SetStartSymbol" );
            AppendLine( sb, indentLevel, "/// <summary>" );
            AppendLine( sb, indentLevel, "/// Sets the StartSymbol for the associated Grammar." );
            AppendLine( sb, indentLevel, "/// </summary>" );
            AppendLine( sb, indentLevel, "private void SetStartSymbol( Grammar grammar )" );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            // The start symbol's name is escaped and quoted. The emitted lookup finds the
            // non-terminal that CreateNonTerminalSymbols added under the same name.
            string name = string.Format( "{0}{1}{0}", quote, Escape( grammar.StartSymbol.Name ) );
            AppendLineFormat( sb, indentLevel, "grammar.StartSymbol = grammar.NonTerminalSymbols[{0}];", name );

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLine( sb, indentLevel, "#endregion SetStartSymbol" );
            AppendLine( sb, indentLevel );
        } 
		#endregion //WriteSetStartSymbol

		#region WriteGrammarProperties

        /// <summary>
        /// Writes code to initialize the properties of the Grammar.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="indentLevel"></param>
        private static void WriteGrammarProperties(StringBuilder sb, Grammar grammar, int indentLevel)
        {
            // Emits InitializeGrammarProperties. Each property is written only when it differs
            // from the empty or None value, so omitted properties keep whatever the new Grammar
            // holds by default. A grammar with all defaults gives an empty method body.
            AppendLine(sb, indentLevel, "#region InitializeGrammarProperties");
            AppendLine(sb, indentLevel, "/// <summary>");
            AppendLine(sb, indentLevel, "/// Initializes the properties of the associated Grammar.");
            AppendLine(sb, indentLevel, "/// </summary>");
            AppendLine(sb, indentLevel, "private void InitializeGrammarProperties( Grammar grammar )");
            AppendLine(sb, indentLevel, "{");
            indentLevel++;

            // Grammar.Name
            if (!string.IsNullOrEmpty(grammar.Name))
            {
                // The name passes through Escape and is then wrapped in quotes. A name such as
                // Ab"c becomes the literal "Ab\"c" in the generated code.
                AppendLineFormat(sb, indentLevel, "grammar.Name = {0}{1}{0};", quote, Escape(grammar.Name));
            }

            // Grammar.NewLineSequence
            if (grammar.NewLineSequence != NewLineSequence.None)
            {
                // The enum value is written by name through its ToString, for example
                // NewLineSequence.X. The generated code therefore depends on the enum member
                // keeping that name.
                AppendLineFormat(sb, indentLevel, "grammar.NewLineSequence = NewLineSequence.{0};", grammar.NewLineSequence);
            }

            // Grammar.NewLineSymbolName
            if (!string.IsNullOrEmpty(grammar.NewLineSymbolName))
            {
                AppendLineFormat(sb, indentLevel, "grammar.NewLineSymbolName = {0}{1}{0};", quote, Escape(grammar.NewLineSymbolName));
            }

            // Grammar.WhitespaceSymbolName
            if (!string.IsNullOrEmpty(grammar.WhitespaceSymbolName))
            {
                AppendLineFormat(sb, indentLevel, "grammar.WhitespaceSymbolName = {0}{1}{0};", quote, Escape(grammar.WhitespaceSymbolName));
            }

            // Grammar.WhitespacePattern
            if (!string.IsNullOrEmpty(grammar.WhitespacePattern))
            {
                // Patterns can contain backslashes, which Escape doubles. A pattern such as \s+
                // becomes the literal "\\s+" and compiles back to the original text.
                AppendLineFormat(sb, indentLevel, "grammar.WhitespacePattern = {0}{1}{0};", quote, Escape(grammar.WhitespacePattern));
            }

            indentLevel--;
            AppendLine(sb, indentLevel, "}");
            AppendLine(sb, indentLevel, "#endregion InitializeGrammarProperties");
            AppendLine(sb, indentLevel);
        } 
		#endregion //WriteGrammarProperties

		#region WriteTerminalSymbols

        /// <summary>
        /// Writes code to create the terminal symbols of the specified Grammar.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="indentLevel"></param>
        private static void WriteTerminalSymbols(StringBuilder sb, Grammar grammar, int indentLevel)
        {
            // Emits CreateTerminalSymbols. It adds one terminal per grammar terminal, in
            // collection order, through a shared local, then sets only the optional properties
            // that differ from their defaults.
            AppendLine(sb, indentLevel, "#region CreateTerminalSymbols" );
            AppendLine(sb, indentLevel, "/// <summary>");
            AppendLine(sb, indentLevel, "/// Creates the TerminalSymbols for the associated Grammar.");
            AppendLine(sb, indentLevel, "/// </summary>");
            AppendLine(sb, indentLevel, "private void CreateTerminalSymbols( Grammar grammar )");
            AppendLine(sb, indentLevel, "{");
            indentLevel++;

            AppendLine(sb, indentLevel, "TerminalSymbol terminalSymbol = null;");
            AppendLine(sb, indentLevel, "TerminalSymbolsCollection terminals = grammar.TerminalSymbols;");
            AppendLine(sb, 0);

            // Iterates the grammar's terminals in collection order. Each one produces a comment
            // line, an Add call, optional property assignments and a blank line.
            TerminalSymbolsCollection terminalSymbols = grammar.TerminalSymbols;
            string name, value, comparison;
            foreach (TerminalSymbol ts in terminalSymbols)
            {
                // Write code to create terminal symbol.
                name = ts.IsExplicitlyNamed ? string.Format("{0}{1}{0}", quote, Escape(ts.Name)) : "null";
                // The value is always quoted and escaped. A value of a newline character becomes
                // "\n" in the generated code.
                value = string.Format("{0}{1}{0}", quote, Escape(ts.Value));
                // The comparison mode is written as an enum member name, for example
                // TerminalSymbolComparison.X, taken from its ToString.
                comparison = string.Format("TerminalSymbolComparison.{0}", ts.Comparison);

                AppendLineFormat(sb, indentLevel, "// {0}", ts.Name);
                AppendLineFormat(sb, indentLevel, "terminalSymbol = terminals.Add( {0}, {1}, {2} );", name, value, comparison);

                // Write code to set Terminal.BoundaryPattern.
                if (ts.HasBoundaryPattern)
                {
                    AppendLineFormat(sb, indentLevel, "terminalSymbol.BoundaryPattern = {0}{1}{0};", quote, Escape(ts.BoundaryPattern));
                }

                // Write code to set Terminal.LanguageElement.
                if (ts.LanguageElement != LanguageElement.None)
                {
                    AppendLineFormat(sb, indentLevel, "terminalSymbol.LanguageElement = LanguageElement.{0};", ts.LanguageElement);
                }

                // Write code to set Terminal.Lookahead.
                if (ts.HasLookahead)
                {
                    AppendLineFormat(sb, indentLevel, "terminalSymbol.Lookahead = {0}{1}{0};", quote, Escape(ts.Lookahead));
                }

                // Write code to set Terminal.ConsumesText.
                if (!ts.ConsumesText)
                {
                    AppendLine(sb, indentLevel, "terminalSymbol.ConsumesText = false;");
                }

                AppendLine(sb, 0);
            }

            indentLevel--;
            AppendLine(sb, indentLevel, "}");
            AppendLine(sb, indentLevel, "#endregion CreateTerminalSymbols" );
            AppendLine(sb, indentLevel);
        } 
		#endregion //WriteTerminalSymbols

		#region WriteLexerStates

        /// <summary>
        /// Writes code to create the lexer states of the specified Grammar.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="indentLevel"></param>
        private static void WriteLexerStates( StringBuilder sb, Grammar grammar, int indentLevel )
        {
            // Emits CreateLexerStates. It creates each state with its enter and exit terminals and
            // member terminals, looked up by name. Parent links are written in a separate pass
            // afterward.
            AppendLine( sb, indentLevel, "#region CreateLexerStates" );
			AppendLine( sb, indentLevel, "/// <summary>" );
			AppendLine( sb, indentLevel, "/// Creates the LexerStates for the associated Grammar." );
			AppendLine( sb, indentLevel, "/// </summary>" );
			AppendLine( sb, indentLevel, "private void CreateLexerStates( Grammar grammar )" );
			AppendLine( sb, indentLevel, "{" );
			indentLevel++;

            AppendLine( sb, indentLevel, "LexerState lexerState = null;" );
            AppendLine( sb, indentLevel, "LexerStatesCollection lexerStates = grammar.LexerStates;" );
            AppendLine( sb, indentLevel, "TerminalSymbolsCollection terminals = grammar.TerminalSymbols;" );
            AppendLine( sb, 0 );


            LexerStatesCollection lexerStates = grammar.LexerStates;
            // Set during the first pass if any state names a parent. The second pass and its
            // heading comment are emitted only when at least one link exists.
            bool hasParents = false;
            string temp, name;
            foreach ( LexerState ls in lexerStates )
            {
                if(!string.IsNullOrEmpty(ls.ParentName))
                    hasParents = true;

                // Create the state.
                temp = string.Format( "{0}{1}{0}", quote, Escape( ls.Name ) );
                AppendLineFormat( sb, indentLevel, "// {0}", ls.Name );
                // Each state is created first and then configured through the lexerState local.
                // The emitted lines for one state must stay together before the next Add call
                // reassigns that local.
                AppendLineFormat( sb, indentLevel, "lexerState = lexerStates.Add( {0} );", temp );

                // Enter symbol.
                temp = string.Format( "{0}{1}{0}", quote, Escape( ls.EnterSymbol.Name ) );
                AppendLineFormat( sb, indentLevel, "lexerState.EnterSymbol = terminals[{0}];", temp );

                // Exit symbol.
                temp = string.Format( "{0}{1}{0}", quote, Escape( ls.ExitSymbol.Name ) );
                AppendLineFormat( sb, indentLevel, "lexerState.ExitSymbol = terminals[{0}];", temp );

                // Only a value other than true is written. The value's text is lowercased so that
                // False becomes the C# literal false.
                if(ls.ExitOnNewLine != true)
                    AppendLine(sb, indentLevel, string.Format("lexerState.ExitOnNewLine = {0};", ls.ExitOnNewLine.ToString().ToLower()));

                // Terminal symbols.
                AppendLine( sb, 0 );
                // Each member terminal is looked up by its escaped, quoted name, which matches the
                // name used when CreateTerminalSymbols added it.
                foreach ( TerminalSymbol ts in ls.Symbols )
                {
                    name = string.Format( "{0}{1}{0}", quote, Escape( ts.Name ) );
                    AppendLineFormat( sb, indentLevel, "lexerState.AddSymbol( terminals[{0}] );", name );
                }
                AppendLine( sb, 0 );
            }

			// Parent links are written after every state has been added. A state can therefore
			// name a parent that appears later in the collection, and the lookup still finds it.
			if(hasParents)
			{
				AppendLine(sb, indentLevel, "// Assign parent references");
				foreach (LexerState ls in lexerStates)
				{
					if (!string.IsNullOrEmpty(ls.ParentName))
					{
						AppendLineFormat(sb, indentLevel, "lexerStates[\"{0}\"].Parent = lexerStates[\"{1}\"];", ls.Name, ls.ParentName);
					}
				}
			}

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLine( sb, indentLevel, "#endregion CreateLexerStates" );
            AppendLine( sb, indentLevel );
        } 
		#endregion //WriteLexerStates

        #region WriteNonTerminalSymbols

        /// <summary>
        /// Writes code to create the non-terminal symbols of the specified Grammar.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="indentLevel"></param>
        private static void WriteNonTerminalSymbols( StringBuilder sb, Grammar grammar, int indentLevel )
        {
            // Emits three groups in turn: CreateNonTerminalSymbols, which adds every non-terminal;
            // CreateSyntaxRules, which dispatches to one method per non-terminal; and those
            // per-symbol methods. All non-terminals exist before any rule refers to them.
            AppendLine( sb, indentLevel, "#region CreateNonTerminalSymbols" );
			AppendLine( sb, indentLevel, "/// <summary>" );
            AppendLine(sb, indentLevel, "/// Creates the CreateNonTerminalSymbols for the associated Grammar.");
            AppendLine( sb, indentLevel, "/// </summary>" );
            AppendLine( sb, indentLevel, "private void CreateNonTerminalSymbols( Grammar grammar )" );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            AppendLine( sb, indentLevel, "NonTerminalSymbolsCollection nonTerminals = grammar.NonTerminalSymbols;" );
            AppendLine( sb, indentLevel, "NonTerminalSymbol nonTerminal = null;" );
            AppendLine( sb, 0 );

            NonTerminalSymbolsCollection nonTerminalSymbols = grammar.NonTerminalSymbols;
            string name;
            foreach ( NonTerminalSymbol nts in nonTerminalSymbols )
            {
                name = string.Format( "{0}{1}{0}", quote, Escape( nts.Name ) );
                AppendLineFormat( sb, indentLevel, "nonTerminal = nonTerminals.Add( {0} );", name );
                // Only a prioritized non-terminal gets the extra assignment, so the generated code
                // keeps the default priority for the others.
                if ( nts.HasPriority )
                    AppendLineFormat( sb, indentLevel, "nonTerminal.HasPriority = true;", name );
            }

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLine( sb, indentLevel, "#endregion CreateNonTerminalSymbols" );
			AppendLine( sb, 0 );

            AppendLine( sb, indentLevel, "#region CreateSyntaxRules" );
			AppendLine( sb, indentLevel, "/// <summary>" );
            AppendLine(sb, indentLevel, "/// Creates the syntax rules for the associated Grammar.");
            AppendLine( sb, indentLevel, "/// </summary>" );
            AppendLine( sb, indentLevel, "private void CreateSyntaxRules( Grammar grammar )" );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            AppendLine( sb, indentLevel, "NonTerminalSymbol nts = null;" );
            AppendLine( sb, indentLevel, "TerminalSymbolsCollection terminals = grammar.TerminalSymbols;" );
            AppendLine( sb, indentLevel, "NonTerminalSymbolsCollection nonTerminals = grammar.NonTerminalSymbols;" );
            AppendLine( sb, 0 );

            string nts_Name;
            // Every non-terminal gets a lookup into nts followed by a call to its own
            // CreateSyntaxRules_ method. The method name is the non-terminal's name appended to
            // that prefix, so the name has to be usable inside a C# identifier.
            foreach ( NonTerminalSymbol nts in nonTerminalSymbols )
            {
                nts_Name = Escape( nts.Name );
            
                AppendLineFormat( sb, indentLevel, "// {0}", nts_Name );
                AppendLineFormat( sb, indentLevel, "nts = nonTerminals[{0}{1}{0}];", quote, nts_Name  );
                AppendLineFormat( sb, indentLevel, "this.CreateSyntaxRules_{0}( grammar, nts, nonTerminals, terminals );", nts_Name  );
                AppendLine( sb, 0 );
            }

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLine( sb, indentLevel, "#endregion CreateSyntaxRules" );
            AppendLine( sb, 0 );

    
            // Writes the per-symbol methods in the same collection order as the dispatcher, so
            // each dispatched call has a matching method.
            foreach ( NonTerminalSymbol nts in nonTerminalSymbols )
            {
                LanguageGenerator.WriteSyntaxRuleCreationMethod( sb, grammar, nts, indentLevel );
                AppendLine( sb, 0 );
            }
        }

        /// <summary>
        /// Writes code to create the syntax rules for the specified NonTerminalSymbol.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="nts"></param>
        /// <param name="indentLevel"></param>
        private static void WriteSyntaxRuleCreationMethod( StringBuilder sb, Grammar grammar, NonTerminalSymbol nts, int indentLevel )
        {
            // The unescaped name forms both the region label and the method name. It has to
            // produce the same identifier as the dispatcher call emitted in CreateSyntaxRules.
            string name = nts.Name;

            AppendLineFormat( sb, indentLevel, "#region CreateSyntaxRules_{0}", name );
            AppendLineFormat( sb, indentLevel, "private void CreateSyntaxRules_{0}( Grammar grammar, NonTerminalSymbol nts, NonTerminalSymbolsCollection nonTerminals, TerminalSymbolsCollection terminals )", name );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;


            // The root rule's children are written with parent reference "nts" and isRoot true.
            // Top-level additions therefore go through nts.Rules, while deeper levels use GetRules
            // on indexed rules.
            LanguageGenerator.WriteRules( sb, indentLevel, nts.NonTerminalRule, "nts", true );


            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLineFormat( sb, indentLevel, "#endregion CreateSyntaxRules_{0}", name );
        }

        /// <summary>
        /// Writes code to create the child rules of the specified syntax rule.
        /// </summary>
        /// <param name="sb">The StringBuilder.</param>
        /// <param name="indentLevel"></param>
        /// <param name="sr"></param>
        /// <param name="parentName">The name of the reference to the syntax rule's parent.</param>
        /// <param name="isRoot">Whether the rule is the root (non-terminal) rule.</param>
        private static void WriteRules(StringBuilder sb, int indentLevel, SyntaxRule sr, string parentName, bool isRoot)
        {
            // Each child is written with its position. Nested rules are then addressed by that
            // index, so the order of emitted Add calls must match the order of sr.Rules.
            for ( int i = 0, count = sr.Rules.Count; i < count; i++ )
            {
                SyntaxRuleBase rule = sr.Rules[i];
                LanguageGenerator.WriteRule( sb, indentLevel, rule, parentName, i, isRoot );
            } 
        }

        /// <summary>
        /// Writes code to create the specified syntax rule.
        /// </summary>
        /// <param name="sb">The StringBuilder.</param>
        /// <param name="indentLevel"></param>
        /// <param name="rule"></param>
        /// <param name="parentName">The name of the reference to the syntax rule's parent.</param>
        /// <param name="index">The zero-based index of the rule within its parent.</param>
        /// <param name="isRoot">Whether the rule is the root (non-terminal) rule.</param>
        private static void WriteRule( StringBuilder sb, int indentLevel, SyntaxRuleBase rule, string parentName, int index, bool isRoot )
        {
            string temp = null;
            // The root uses the Rules property and deeper levels call GetRules on an indexed
            // element. For example, a concatenation at root index 0 is addressed as nts.Rules[0],
            // and its children are added through nts.Rules[0].GetRules().
            string parentRulesName = isRoot ? string.Format( "{0}.Rules", parentName ) : string.Format( "{0}.GetRules()", parentName );

            // TerminalRule.
            TerminalRule terminalRule = rule as TerminalRule;
            // Terminal rules are leaves. The Add call is written and the method returns without
            // recursing, because there are no child rules.
            if ( terminalRule != null )
            {
                // The terminal name goes through Escape, so the literal matches the one written
                // by CreateTerminalSymbols.
                temp = string.Format( "{0}{1}{0}", quote, Escape( terminalRule.TerminalSymbol.Name ) );
                AppendLineFormat( sb, indentLevel, "{0}.AddTerminalRule( terminals[{1}] );", parentRulesName, temp );
                return;
            }

            // NonTerminalRule
            NonTerminalRule nonTerminalRule = rule as NonTerminalRule;
            // A non-terminal reference is also a leaf. It points at a symbol that
            // CreateNonTerminalSymbols already added, so the order of symbol creation makes the
            // lookup succeed.
            if ( nonTerminalRule != null )
            {
                temp = string.Format( "{0}{1}{0}", quote, nonTerminalRule.NonTerminalSymbol.Name );
                AppendLineFormat( sb, indentLevel, "{0}.AddNonTerminalRule( nonTerminals[{1}] );", parentRulesName, temp );
                return;
            }

            // AlternationRule
            // ConcatenationRule
            // OptionalRule
            // RepetitionRule
            // ConjunctionRule
            // NegationRule
            AlternationRule alternationRule = rule as AlternationRule;
            ConcatenationRule concatenationRule = rule as ConcatenationRule;
            OptionalRule optionalRule = rule as OptionalRule;
            RepetitionRule repetitionRule = rule as RepetitionRule;
            ConjunctionRule conjunctionRule = rule as ConjunctionRule;
            NegationRule negationRule = rule as NegationRule;

            // Composite rules are matched in this fixed order and only the first match is written.
            // Each Add call takes no arguments except for repetition, whose occurrence bounds are
            // passed through.
            if ( alternationRule != null )
                AppendLineFormat( sb, indentLevel, "{0}.AddAlternationRule();", parentRulesName );
            else if ( concatenationRule != null )
                AppendLineFormat( sb, indentLevel, "{0}.AddConcatenationRule();", parentRulesName );
            else if ( optionalRule != null )
                AppendLineFormat( sb, indentLevel, "{0}.AddOptionalRule();", parentRulesName );
            else if ( repetitionRule != null )
            {
                int minimumOccurrences = repetitionRule.MinimumOccurrences;
                // A missing maximum is written as the literal null. Minimum 1 with no maximum
                // gives "AddRepetitionRule(1, null);", and minimum 0 with maximum 3 gives
                // "AddRepetitionRule(0, 3);".
                string maximumOccurrences = (repetitionRule.MaximumOccurrences == null) ? "null" : repetitionRule.MaximumOccurrences.Value.ToString();
                AppendLineFormat( sb, indentLevel, "{0}.AddRepetitionRule({1}, {2});", parentRulesName, minimumOccurrences, maximumOccurrences );
            }
            else if ( conjunctionRule != null )
                AppendLineFormat( sb, indentLevel, "{0}.AddConjunctionRule();", parentRulesName );
            else if ( negationRule != null )
                AppendLineFormat( sb, indentLevel, "{0}.AddNegationRule();", parentRulesName );

            SyntaxRule sr = rule as SyntaxRule;
            // The new composite is addressed by its index in the parent's list. A composite at
            // index 2 under the root becomes nts.Rules[2], and that expression is the parent of
            // its children.
            string ruleName = string.Format( "{0}[{1}]", parentRulesName, index );

            // The recursion runs depth-first, so a composite's own Add call always comes before
            // the calls that index into it to add its children.
            LanguageGenerator.WriteRules( sb, indentLevel, sr, ruleName, false );
            
        } 
        #endregion // WriteNonTerminalSymbols

		#region WriteGetLALRParseTable
        /// <summary>
        /// Writes code to serialize the LALR parse table of the grammar.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="indentLevel"></param>
        private static void WriteGetLALRParseTable( StringBuilder sb, Grammar grammar, LALRParseTable parseTable, int indentLevel, LanguageGenerationParams parameters )
        {
            // Emits the GetLALRParseTableData override, which fills its three out arrays from the
            // precomputed table and returns true.
            AppendLine( sb, indentLevel, "#region GetLALRParseTableData" );
            AppendLine( sb, indentLevel, "/// <summary>" );
            AppendLine( sb, indentLevel, "/// Creates a table containing the state transition data for an LALR parser." );
			AppendLine( sb, indentLevel, "/// </summary>" );
            string overrideModifier = parameters.Internal ? "internal " : string.Empty;
            // The emitted signature must match the base method exactly, or the generated class
            // fails to compile as an override. Its three out parameters correspond to the three
            // arrays read from parseTable.
            AppendLine( sb, indentLevel, string.Format( "{0}protected override bool GetLALRParseTableData( out ParseState[] states, out int[] productionLookup, out AmbiguousParseAction[] ambiguousActions )", overrideModifier ) );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            WriteLALRParseTableContent( sb, grammar, parseTable, indentLevel );

            AppendLine( sb, indentLevel, "return true;" );
            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLine( sb, indentLevel );
            AppendLine( sb, indentLevel, "#endregion GetLALRParseTableData" );
            AppendLine( sb, indentLevel );
        }

        /// <summary>
        /// Writes code to create the LALR parse table of the grammar.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="indentLevel"></param>
        private static void WriteLALRParseTableContent( StringBuilder sb, Grammar grammar, LALRParseTable parseTable, int indentLevel )
        {
            // Get parse table data.
            ParseState[] states = parseTable.States;
            // All three arrays come from the table built in GenerateClassHelper. Their values are
            // baked into the generated code as numeric literals.
            int[] productionLookup = parseTable.ProductionLookup;
            AmbiguousParseAction[] ambiguousActions = parseTable.AmbiguousActions;
            // An ambiguous-actions list is declared, filled and returned only when the table has
            // entries. Otherwise the generated method sets the out parameter to null.
            bool hasAmbiguousActions = ( ambiguousActions != null && ambiguousActions.Length > 0 );


            // symbol ids.
            AppendLine( sb, indentLevel, "// Create numeric identifiers for each symbol in the grammar." );
            // The generated method calls GenerateSymbolIds before any of the table lists are built
            // or assigned.
            AppendLineFormat( sb, indentLevel, "this.GenerateSymbolIds();",  states.Length );
            AppendLine( sb, indentLevel );


            // states.
            AppendLineFormat( sb, indentLevel, "List<ParseState> stateList = new List<ParseState>({0});",  states.Length );

            // Ambiguous actions.
            if ( hasAmbiguousActions )
            {
                AppendLineFormat( sb, indentLevel, "List<AmbiguousParseAction> ambiguousActionsList = new List<AmbiguousParseAction>({0});", ambiguousActions.Length );
            }
            // Production lookup.
            AppendLineFormat( sb, indentLevel, "List<int> productionLookupList = new List<int>({0});", productionLookup.Length );
            AppendLine( sb, indentLevel );


            // Write production lookup.
            AppendLine( sb, indentLevel, "// Production lookup" );
            // Writes one Add line per production entry, in array order. The generated list
            // therefore holds the same values at the same indices.
            for ( int i = 0, count = productionLookup.Length; i < count; i++ )
                AppendLineFormat( sb, indentLevel, "productionLookupList.Add({0});", productionLookup[i] );
            AppendLine( sb, indentLevel );


            // Write syntax rules.
            AppendLine( sb, indentLevel, "// States..." );
            AppendLine( sb, indentLevel, "short[] symbolIds = null;" );
            AppendLine( sb, indentLevel, "long[] actions = null;" );
            AppendLine( sb, indentLevel );

            for ( int i = 0, count = states.Length; i < count; i++ )
            {
                ParseState state = states[i];
                // Both loops below walk this same collection. The k-th symbol id in symbolIds
                // therefore pairs with the k-th packed action in actions.
                var parseActions = state.Actions.List;// collection[ushort, ParseAction]
                
                AppendLineFormat( sb, indentLevel, "// State {0}", i );

                // Append with a level indents only at the start of the line. The single-argument
                // Append continues the line, and each element is followed by ", ". For keys 3 and
                // 7 this gives "symbolIds = new short[]{ 3, 7,  };", which C# accepts with the
                // trailing comma.
                Append( sb, indentLevel, "symbolIds = new short[]{ " );
                foreach ( var parseAction in parseActions)
                {
                    ushort symId = parseAction.Key;
                    Append( sb, symId.ToString() );
                    Append( sb, ", " );
                }
                Append( sb, " };" );
                // Ends the built-up line. AppendLine with a level writes that many tabs before the
                // line break, so this line ends with trailing tabs.
                AppendLine( sb, indentLevel );

                Append( sb, indentLevel, "actions = new long[]{ " );
                foreach ( var parseAction in parseActions)
                {
                    // Each parse action is packed into one unsigned 64-bit number through ToULong.
                    // The number is written as decimal text into the long array initializer.
                    ulong action = ParseAction.ToULong(parseAction.Value);
                    Append( sb, action.ToString() );
                    Append( sb, ", " );
                }
                Append( sb, " };" );
                AppendLine( sb, indentLevel );

                // States are added in array order, so state i of the table is at index i in the
                // generated list.
                AppendLine( sb, indentLevel, "stateList.Add( new ParseState(symbolIds, actions) );" );
                AppendLine( sb, indentLevel );
            }

            // Ambiguous actions.
            if ( hasAmbiguousActions )
            {
                AppendLine( sb, indentLevel );
                AppendLine( sb, indentLevel, "// Ambiguous actions..." );
                // Each ambiguous action becomes one array of packed alternative actions. Entries
                // keep their indices, so the numbering in the generated comments matches the
                // positions in the list.
                for ( int i = 0, count = ambiguousActions.Length; i < count; i++ )
                {
                    AmbiguousParseAction action = ambiguousActions[i];
                    AppendLineFormat( sb, indentLevel, "// Action {0}", i );

                    Append( sb, indentLevel, "actions = new long[]{ " );
                    foreach ( ParseAction pa in action.Actions )
                    {
                        ulong actionValue = ParseAction.ToULong(pa);
                        Append( sb, actionValue.ToString() );
                        Append( sb, ", " );
                    }
                    Append( sb, " };" );
                    AppendLine( sb, indentLevel );

                    AppendLine( sb, indentLevel, "ambiguousActionsList.Add( new AmbiguousParseAction(actions) );" );
                    AppendLine( sb, indentLevel );
                }
            }

            // OUTPUT.
            AppendLine( sb, indentLevel, "states = stateList.ToArray();" );
            AppendLine( sb, indentLevel, "productionLookup = productionLookupList.ToArray();" );
            if ( hasAmbiguousActions )
                AppendLine( sb, indentLevel, "ambiguousActions = ambiguousActionsList.ToArray();" );
            else
                AppendLine( sb, indentLevel, "ambiguousActions = null;" );

            AppendLine( sb, indentLevel );

        } 
        #endregion //WriteGetLALRParseTable
 
        #region WriteSupportsParsingProperty

        /// <summary>
        /// Writes code to override SupportsParsing property.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="value"></param>
        /// <param name="indentLevel"></param>
        private static void WriteSupportsParsingProperty( StringBuilder sb, Grammar grammar, bool value, int indentLevel, LanguageGenerationParams parameters )
        {
            // Emits a SupportsParsing override returning a constant. GenerateClassHelper calls
            // this only when parsing is off, so the emitted value is false in that path.
            AppendLine( sb, indentLevel, "#region SupportsParsing" );

            AppendLine( sb, indentLevel, "/// <summary>" );
            AppendLine( sb, indentLevel, "/// Returns a boolean value indicating whether this language supports parsing." );
            AppendLine( sb, indentLevel, "/// </summary>" );

            string overrideModifier = parameters.Internal ? "internal " : string.Empty;

            AppendLine( sb, indentLevel, string.Format( "{0}protected override bool SupportsParsing", overrideModifier  ) );
            AppendLine( sb, indentLevel, "{" );
            indentLevel++;

            // The bool is turned into a lowercase C# literal by hand, because bool.ToString would
            // give True or False.
            string text = value ? "true" : "false";

            // The getter is written on one line: the first Append indents it, the next two
            // continue it, and AppendLine ends it.
            Append( sb, indentLevel, "get { ");
            Append( sb, string.Format( "return {0};", text ) );
            Append( sb, " }" );
            AppendLine( sb, indentLevel );

            indentLevel--;
            AppendLine( sb, indentLevel, "}" );
            AppendLine( sb, indentLevel );

            AppendLine( sb, indentLevel, "#endregion SupportsParsing" );
            AppendLine( sb, indentLevel );
        } 
        #endregion //WriteSupportsParsingProperty

        #region WriteSyntaxTreePruningModeProperty

        /// <summary>
        /// Writes code to override SyntaxTreePruningMode property.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="grammar"></param>
        /// <param name="value"></param>
        /// <param name="indentLevel"></param>
        private static void WriteSyntaxTreePruningModeProperty(StringBuilder sb, Grammar grammar, SyntaxTreePruningMode value, int indentLevel, LanguageGenerationParams parameters)
        {
            // Emits a SyntaxTreePruningMode override only when the parameters supply a value.
            // Without one, the generated class inherits the base behavior.
            AppendLine(sb, indentLevel, "#region SyntaxTreePruningMode");

            AppendLine(sb, indentLevel, "/// <summary>");
            AppendLine(sb, indentLevel, "/// Returns a value which indicates whether a non-terminal appears in the syntax tree produced when a document is parsed.");
            AppendLine(sb, indentLevel, "/// </summary>");

            string overrideModifier = parameters.Internal ? "internal " : string.Empty;

            AppendLine(sb, indentLevel, string.Format("{0}protected override SyntaxTreePruningMode SyntaxTreePruningMode", overrideModifier));
            AppendLine(sb, indentLevel, "{");
            indentLevel++;

            AppendLine(sb, indentLevel, "get");
            AppendLine(sb, indentLevel, "{");
            indentLevel++;

            Append(sb, indentLevel, "return");

            // The value is treated as flags. None is written alone. Otherwise BasedOnChildren,
            // BasedOnName and Custom are appended in that fixed order, with count deciding where a
            // " |" separator goes.
            bool isNone = value == SyntaxTreePruningMode.None;
            bool isCustom = (value & SyntaxTreePruningMode.Custom) == SyntaxTreePruningMode.Custom;
            bool isBasedOnName = (value & SyntaxTreePruningMode.BasedOnName) == SyntaxTreePruningMode.BasedOnName;
            bool isBasedOnChildren = (value & SyntaxTreePruningMode.BasedOnChildren) == SyntaxTreePruningMode.BasedOnChildren;

            if (isNone)
            {
                Append(sb, " SyntaxTreePruningMode.None;");
            }
            else
            {
                int count = 0;

                if (isBasedOnChildren)
                {
                    Append(sb, " SyntaxTreePruningMode.BasedOnChildren");
                    count++;
                }

                // Example: BasedOnName combined with Custom skips the first branch, writes
                // BasedOnName with count 1, and then adds " |" and Custom. The result is "return
                // SyntaxTreePruningMode.BasedOnName | SyntaxTreePruningMode.Custom;".
                if (isBasedOnName)
                {
                    if (count > 0)
                        Append(sb, " |");

                    Append(sb, " SyntaxTreePruningMode.BasedOnName");
                    count++;
                }

                if (isCustom)
                {
                    if (count > 0)
                        Append(sb, " |");

                    Append(sb, " SyntaxTreePruningMode.Custom");
                }

                Append(sb, ";");
            }

            AppendLine(sb, indentLevel);

            indentLevel--;
            AppendLine(sb, indentLevel, "}");

            indentLevel--;
            AppendLine(sb, indentLevel, "}");
            AppendLine(sb, indentLevel);

            AppendLine(sb, indentLevel, "#endregion SyntaxTreePruningMode");
            AppendLine(sb, indentLevel);
        }
        #endregion //WriteSyntaxTreePruningModeProperty

        #endregion //Write_XXXX Methods

        #region Utility Methods

        /// <summary>
        /// Appends a line (and tabs) to the StringBuilder.
        /// </summary>
        /// <param name="sb">The StringBuilder.</param>
        /// <param name="indentLevel">The number of tabs to prepend.</param>
        /// <param name="format"></param>
        /// <param name="value">The line of text.</param>
        private static void AppendLineFormat( StringBuilder sb, int indentLevel, string format, params object[] value )
        {
            // The value arguments are put into format once. Braces inside substituted values are
            // copied literally, but literal braces in format itself would have to be doubled.
            Indent( sb, indentLevel );
            sb.AppendLine( string.Format( format, value ) );
        }

        /// <summary>
        /// Appends a line to the StringBuilder.
        /// </summary>
        /// <param name="sb">The StringBuilder.</param>
        /// <param name="indentLevel">The number of tabs to prepend.</param>
        private static void AppendLine( StringBuilder sb, int indentLevel )
        {
            // Used for blank lines. With a level above zero the line still receives that many tabs
            // before the line break.
            AppendLine( sb, indentLevel, string.Empty );
        }

        /// <summary>
        /// Appends a line (and tabs) to the StringBuilder.
        /// </summary>
        /// <param name="sb">The StringBuilder.</param>
        /// <param name="indentLevel">The number of tabs to prepend.</param>
        /// <param name="value">The line of text.</param>
        private static void AppendLine( StringBuilder sb, int indentLevel, string value )
        {
            // Indent does nothing at level zero and otherwise writes one tab per level. AppendLine
            // then adds the text and the environment's line break.
            Indent( sb, indentLevel );

            sb.AppendLine( value );
        }

        /// <summary>
        /// Appends text to the StringBuilder.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="value">The text to append.</param>
        private static void Append( StringBuilder sb, string value )
        {
            // Level zero means no indentation, so the text continues whatever line is already
            // being built.
            Append( sb, 0, value );
        }

        /// <summary>
        /// Appends text to the StringBuilder.
        /// </summary>
        /// <param name="sb">The string builder.</param>
        /// <param name="value">The text to append.</param>
        private static void Append( StringBuilder sb, int indentLevel, string value )
        {
            // Only positive levels indent here. A negative level is ignored on this path, unlike
            // AppendLine, which passes it straight to Indent.
            if ( indentLevel > 0 )
                Indent( sb, indentLevel );

            sb.Append( value );
        }

        /// <summary>
        /// Positions the StringBuilder at the specified indentation level.
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="indentLevel">The indentation level.</param>
        static void Indent( StringBuilder sb, int indentLevel )
        {
            // Level zero returns at once. A negative level reaches PadLeft, which throws
            // ArgumentOutOfRangeException, so callers must keep indentLevel at zero or above.
            if ( indentLevel == 0 )
                return;

            string indent = string.Empty;
            // Padding an empty string to width indentLevel with tab gives exactly indentLevel
            // tabs. Level 2 gives two tab characters.
            indent = indent.PadLeft( indentLevel, tab );
            sb.Append( indent );
        }

        /// <summary>
        /// Escapes illegal characters.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string Escape( string s )
        {
            // Builds the body of a C# string literal. Control characters become two-character
            // escape sequences, quotes and backslashes get a backslash in front, and every other
            // character is copied unchanged.
            StringBuilder sbOutput = new StringBuilder();

            foreach ( char c in s )
            {
                switch ( c )
                {
                    // Each control character is replaced by its escape sequence and continue skips
                    // the raw append below. A tab in the input becomes the two characters \t, and
                    // a CR LF pair becomes \r\n.
                    case '\a': sbOutput.Append( "\\a" ); continue;
                    case '\b': sbOutput.Append( "\\b" ); continue;
                    case '\t': sbOutput.Append( "\\t" ); continue;
                    case '\n': sbOutput.Append( "\\n" ); continue;
                    case '\v': sbOutput.Append( "\\v" ); continue;
                    case '\f': sbOutput.Append( "\\f" ); continue;
                    case '\r': sbOutput.Append( "\\r" ); continue;
                    case '\'':
                    case '\"':
                    case '\\':
                        sbOutput.Append( '\\' );
                        break;
                }

                // Reached by every character not handled by a continue, including the three that
                // were just given a backslash prefix.
                sbOutput.Append( c );
            }

            return sbOutput.ToString();
        }

        #endregion
        #endregion
    }
}
