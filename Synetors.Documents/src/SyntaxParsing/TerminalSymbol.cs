using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Synetors.SyntaxParsing.Ebnf;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Represents a terminal symbol in a grammar, which is a symbol that cannot be broken down any further into other constituent parts of a grammar.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// When defining a language grammar, keywords, identifiers, literals, operators, etc all represent terminal symbols.
    /// </para>
    /// </remarks>
    public class TerminalSymbol : Symbol
    {
        #region Constants

        /// <summary>Default boundary pattern when <see cref="LanguageElement"/> is <b>Identifier</b>.</summary>
        /// <value>The value is <b>\W</b>.</value>
        /// <remarks>
        /// <para class="body">
        /// To change the boundary pattern for a given <see cref="TerminalSymbol"/>, set
        /// the <see cref="TerminalSymbol.BoundaryPattern"/> property.
        /// </para>
        /// </remarks>
        public const string DefaultBoundaryPattern = @"\W";

        /// <summary>
        /// Identifiers 1 to 3 belong to the grammar's own whitespace, newline and end-of-stream
        /// symbols. IdAsShort reports them by instance identity and TerminalSymbolFromToken maps
        /// them back, so these values must stay in step with both.
        /// </summary>
        internal const ushort EpsilonSymbolIdentifier = 0;
        internal const ushort WhitespaceSymbolIdentifier = 1;
        internal const ushort NewlineSymbolIdentifier = 2;
        internal const ushort EndOfStreamSymbolIdentifier = 3;
        internal const ushort FirstSymbolIdentifier = 4;

        /// <summary>
        /// Single-character name given to the epsilon symbol. IsEpsilon compares names against it.
        /// </summary>
        internal static string EPSILON = 'ε'.ToString();
        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// The grammar is reached only through this collection. When the collection has no grammar,
        /// the modification checks are skipped and IdAsShort reports the epsilon identifier.
        /// </summary>
        private TerminalSymbolsCollection owningCollection;
        /// <summary>
        /// The value is kept as UTF-8 bytes. The string form is decoded on first read in Value and
        /// cached in the value field until the value changes.
        /// </summary>
        private byte[] valueAsBytes;
        private string value;
        private Regex regex;
        private TerminalSymbolComparison comparison;
        private TerminalRule priorityRule;
        private bool isExplicitlyNamed;
        private string boundaryPattern;
        private string lookahead;
        private LanguageElement languageElement;
        private bool consumesText = true;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Regex values are checked through VerifyRegex before anything is stored. The instance is
        /// not added to the collection here; Create does that.
        /// </summary>
        internal TerminalSymbol(Grammar grammar, string name, string value, TerminalSymbolComparison comparison)
            : base(name)
        {
            if (grammar == null)
                throw new ArgumentNullException("grammar");

            this.owningCollection = grammar.TerminalSymbols;

            if (comparison == TerminalSymbolComparison.RegularExpression)
            {
                TerminalSymbol.VerifyRegex(value, comparison);
            }

            this.valueAsBytes = Encoding.UTF8.GetBytes(value);
            this.comparison = comparison;
        }
        #endregion //Constructor

        #region Internal/Static Methods

        /// <summary>
        /// An unnamed symbol takes its value as its name and as its collection key, e.g. value "+"
        /// gives name "+", and IsExplicitlyNamed stays false.
        /// </summary>
        internal static TerminalSymbol Create(Grammar grammar, string name, string value, TerminalSymbolComparison comparison)
        {
            if (grammar == null)
                throw new ArgumentNullException("grammar");

            bool explicitlyNamed = !string.IsNullOrEmpty(name);
            if (!explicitlyNamed)
                name = value;

            TerminalSymbol terminalSymbol = new TerminalSymbol(grammar, name, value, comparison);
            grammar.TerminalSymbols.AddHelper(name, terminalSymbol);
            terminalSymbol.isExplicitlyNamed = explicitlyNamed;
            return terminalSymbol;
        }

        /// <summary>
        /// A null or empty whitespace pattern makes the symbol a literal. Any other pattern is
        /// treated as a regular expression. The language element is written to the field directly
        /// rather than through the setter.
        /// </summary>
        internal static TerminalSymbol CreateWhitespaceSymbol(Grammar grammar)
        {
            string whitespacePattern = grammar.WhitespacePattern;
            bool isRegex = !string.IsNullOrEmpty(whitespacePattern);
            TerminalSymbolComparison comparison = isRegex ? TerminalSymbolComparison.RegularExpression : TerminalSymbolComparison.Literal;
            TerminalSymbol whitespaceSymbol = new TerminalSymbol(grammar, null, whitespacePattern ?? string.Empty, comparison);
            whitespaceSymbol.languageElement = LanguageElement.Whitespace;
            return whitespaceSymbol;
        }

        internal static TerminalSymbol CreateNewLineSymbol(Grammar grammar)
        {
            // Matches LF, CRLF or CR. At a carriage return, \r\n is tried before \r, so a CRLF
            // ending is consumed as one newline rather than two.
            TerminalSymbol terminalSymbol = new TerminalSymbol(grammar, null, @"\n|\r\n|\r", TerminalSymbolComparison.RegularExpression);
            // NewLine and EndOfStream can only be assigned through these factories, because the
            // LanguageElement setter throws for both.
            terminalSymbol.languageElement = LanguageElement.NewLine;
            return terminalSymbol;
        }

        internal static TerminalSymbol CreateEndOfStreamSymbol(Grammar grammar)
        {
            // Named "$" with an empty literal value, so it covers no text.
            TerminalSymbol terminalSymbol = new TerminalSymbol(grammar, "$", string.Empty, TerminalSymbolComparison.Literal);
            terminalSymbol.languageElement = LanguageElement.EndOfStream;
            return terminalSymbol;
        }

        internal static TerminalSymbol CreateEpsilonSymbol(Grammar grammar)
        {
            // Id 0 together with the ε name is what IsEpsilon tests for.
            TerminalSymbol terminalSymbol = new TerminalSymbol(grammar, EPSILON, string.Empty, TerminalSymbolComparison.Literal);
            terminalSymbol.SetId(0);
            return terminalSymbol;
        }
        #endregion //Internal/Static Methods

        #region Properties

        #region Public Properties

        #region IsEpsilon

        internal bool IsEpsilon
        {
            get
            {
                // A symbol with a positive Id is never epsilon, even if renamed to ε. Only Id 0
                // with exactly that one-character name qualifies.
                if (this.Id > 0)
                    return false;

                string name = this.Name;
                if (name != null && name.Length == 1 && name.Equals(EPSILON))
                    return true;

                return false;
            }
        }
        #endregion //IsEpsilon	
        
        #region IsExplicitlyNamed

        /// <summary>
        /// Gets whether the name of the <see cref="TerminalSymbol"/> was explicitly set.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If a <see cref="TerminalSymbol"/> was not explicitly named, its name is synonymous with its varlue.
        /// </para>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsExplicitlyNamed
        {
            get
            {
                return this.isExplicitlyNamed;
            }
            internal set
            {
                this.isExplicitlyNamed = value;
            }
        }
        #endregion //IsExplicitlyNamed	
    
        #region BoundaryPattern	

        /// <summary>
        /// Gets/sets the Regex pattern used to verify the boundaries of the terminal symbol when its length is greater than one character e.g. a simple primitive data type like an Int32.
        /// </summary>
        /// <value>Returns/accepts a regex pattern. The default value is <b>\W</b>.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>BoundaryPattern</b> is used to validate symbols that adhere to the following declaration syntax: <i>&lt;TerminalSymbol name="Int32" value="-?[0-9]+" comparison="RegularExpression" boundaryPattern="\W" /&gt;</i>. 
        /// Given that example declaration, a parser would interpret the input string <i>int32X</i> as an identifier and not an <i>Int32</i> followed by an identifier.  
        /// To resolve this potential ambiguity, a parser has the state &lt;startOfSymbol, <i>&quot;\W</i>&quot; as a potential tranition to a terminal symbol, which halts recognition of the current input string and starts recognition of the original input string. 
        /// </para>
        /// <para class="body">
        /// <b>BoundaryPattern</b> indirectly results in the insertion of a fail state transition or an epsilon (ε) state transition into the parser state machine.  
        /// When the <see cref="Comparison"/> is set to <b>TerminalSymbolComparison.Literal</b>, an ε state transition will be inserted; otherwise, a fail state transition is inserted.
        /// Fail states are, by default, defined with a case sensitive literal comparison.  
        /// </para>
        /// <para class="body">
        /// By default, <see cref="TerminalSymbol"/> whose <see cref="LanguageElement"/> is one of the following will have a boundary pattern spedified:
        /// </para>
        /// <list type="table">
        ///     <listheader>
        ///         <term>LanguageElement</term>
        ///         <description>Default BoundaryPattern</description>
        ///     </listheader>
        ///     <item>
        ///         <term><b>LanguageElement.Identifier</b></term>
        ///         <description><see cref="TerminalSymbol.DefaultBoundaryPattern"/></description>
        ///     </item>
        ///     <item>
        ///         <term><b>LanguageElement.ReservedKeyword</b></term>
        ///         <description><see cref="TerminalSymbol.DefaultBoundaryPattern"/></description>
        ///     </item>
        ///     <item>
        ///         <term><b>LanguageElement.ContextSensitiveKeyword</b></term>
        ///         <description><see cref="TerminalSymbol.DefaultBoundaryPattern"/></description>
        ///     </item>
        /// </list>
        /// </remarks>
        /// <seealso cref="DefaultBoundaryPattern"/>
        /// <seealso cref="TerminalSymbol.BoundaryPatternResolved"/>
        public string BoundaryPattern
        {
            get
            {
                // If not set, simply return an empty string.
                // The BoundaryPatternResolved property will
                // be used when the Grammar Compiler needs
                // to add a boundar pattern validation state
                // transition.
                // 
                if (string.IsNullOrEmpty(this.boundaryPattern))
                {
                    return string.Empty;
                }
                return this.boundaryPattern;
            }
            set
            {
                this.boundaryPattern = value;
            }
        }
        #endregion //BoundaryPattern

        #region BoundaryPatternResolved

        /// <summary>
        /// Gets the Regex pattern used to verify the boundaries of the terminal symbol when its length is greater than one character (ex. a single character matching the symbol value).
        /// </summary>
        /// <value>Returns the resolved regex pattern for the terminal symbol. The default value is <b>\W</b> when the symbols language element is <b>LanguageElement.Identifier</b> or <b>LanguageElement.Keyword</b>; otherwise, an empty string.</value>
        public string BoundaryPatternResolved
        {
            get
            {
                // Null means unset and falls back to a default chosen by language element. An
                // explicitly empty string is returned as is, which turns off the default \W for
                // identifiers and keywords.
                if (this.boundaryPattern != null)
                    return this.boundaryPattern;

                switch (this.LanguageElement)
                {
                    case LanguageElement.ReservedKeyword:
                    case LanguageElement.ContextSensitiveKeyword:
                    case LanguageElement.Identifier:
                        return DefaultBoundaryPattern;

                }

                return string.Empty;
            }
        }
        #endregion //BoundaryPatternResolved	
        
        #region HasBoundaryPattern

        /// <summary>
        /// True only for an explicitly set, non-empty pattern. Defaults supplied by
        /// BoundaryPatternResolved are not counted.
        /// </summary>
        internal bool HasBoundaryPattern
        {
            get
            {
                return !string.IsNullOrEmpty(this.boundaryPattern);
            }
        }
        #endregion //HasBoundaryPattern	
        
        #region Grammar

        /// <summary>
        /// Gets the <see cref="Grammar"/> instance to which the current instance belongs.
        /// </summary>
        public Grammar Grammar
        {
            get
            {
                return this.owningCollection.Grammar;
            }
        }
        #endregion //Grammar	
        
        #region Value

        /// <summary>
        /// Gets the value of the terminal symbol.
        /// </summary>
        /// <value>Literal value or regular expression, depending on the value of the <see cref="Comparison"/> property.</value>
        public string Value
        {
            get 
            {
                // Covers both stored forms of an empty value: a zero-length array from the
                // constructor and null from the setter.
                if (this.valueAsBytes == null || this.valueAsBytes.Length == 0)
                    return string.Empty;

                if (this.value == null)
                {
                    this.value = Encoding.UTF8.GetString(this.valueAsBytes, 0, this.valueAsBytes.Length);
                }

                return this.value;
            }
            internal set
            {
                // If either check throws, the old value, cached string and compiled expression are
                // kept. Clearing regex and value afterwards forces Expression and Value to rebuild
                // from the new bytes.
                this.VerifyPropertySet("Value");
                TerminalSymbol.VerifyRegex(value, this.comparison);
                this.regex = null;
                this.value = null;
                this.valueAsBytes = string.IsNullOrEmpty(value) ? null : Encoding.UTF8.GetBytes(value);
            }
        }


        internal byte[] ValueAsBytes
        {
            get
            {
                return this.valueAsBytes;
            }
        }
        #endregion //Value

        #region Comparison

        /// <summary>
        /// Gets/sets enumeration value indicating how the symbol value is used in the input stream search operation.
        /// </summary>
        /// <value>Gets/sets a <see cref="TerminalSymbolComparison"/> enumeration value. The default value is <b>TerminalSymbolComparison.Literal</b>.</value>
        public TerminalSymbolComparison Comparison
        {
            get 
            {
                // The newline symbol always reports RegularExpression, whatever the field holds.
                // IsRegex and Expression read the field instead.
                if (this.languageElement == LanguageElement.NewLine)
                {
                    return TerminalSymbolComparison.RegularExpression;
                }

                return this.comparison; 
            }
            internal set
            {
                // The current value is re-validated against the new mode before the field changes.
                this.VerifyPropertySet("Comparison");
                TerminalSymbol.VerifyRegex(this.Value, value);
                this.regex = null;

                this.comparison = value;
            }
        }
        #endregion //Comparison	

        #region Expression

        internal Regex Expression
        {
            get
            {
                // Built on first use and cached until Value or Comparison changes. For non-regex
                // comparisons this stays null, and IsMatch reads it only in the regex case.
                if (this.regex == null)
                {
                    VerifyRegex(this.Value, this.comparison, ref this.regex);
                }

                return this.regex;
            }
        }
        #endregion //Expression	
        
        #region Lookahead

        /// <summary>
        /// Gets/sets the Regex pattern used to verify the next character(s) are incompatible with the terminal symbol.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When the <see cref="Comparison"/> value is set to <b>RegularExpression</b>, the parser must have a criteria to identify early and definitive failures&#8212;that is, when the input stream does not satisfy the symbol's regular expression.  
        /// To help identify such 'dead ends' early, a terminal symbol can specify a look-ahead regular expression to test the next character or characters succeeding the last character that satisfied the symbol's regular expression.
        /// </para>
        /// </remarks>
        public string Lookahead
        {
            get
            {
                if (string.IsNullOrEmpty(this.lookahead))
                    return string.Empty;

                return this.lookahead;
            }
            set
            {
                this.VerifyPropertySet("Lookahead");
                this.lookahead = value;
            }
        }

        /// <summary>
        /// Regex symbols return their Lookahead. Literal symbols return an empty string when
        /// observeComparison is true, and their own value otherwise, e.g. "while" for a literal
        /// keyword.
        /// </summary>
        internal string GetLookahead(bool observeComparison)
        {
            string lookahead = string.Empty;
            if (this.comparison != TerminalSymbolComparison.RegularExpression)
            {
                // If the terminal symbol is not a regex value, there is NO need for a look-ahead since the expression can be tested with the inextpensive 'starts with' comparison.
                // 
                if ( !observeComparison )
                {
                    lookahead = this.Value;
                }
            }
            else
                lookahead = this.Lookahead;

            return lookahead;
        }

        internal bool HasLookahead
        {
            get
            {
                return !string.IsNullOrEmpty(this.lookahead);
            }
        }
        #endregion //Lookahead	

        #region LanguageElement

        /// <summary>
        /// Gets/sets a value indicating how the terminal symbol should be represented semantically.
        /// </summary>
        /// <value>Gets/sets a <see cref="LanguageElement"/> enumeration value.  The default value is <b>LanguageElement.Undefined</b>.</value>
        public LanguageElement LanguageElement
        {
            get
            {
                return this.languageElement;
            }
            set
            {
                this.VerifyPropertySet("LanguageElement");

                // These two elements belong to the symbols created by CreateNewLineSymbol and
                // CreateEndOfStreamSymbol. The message names the matching property, e.g.
                // "NewLineSymbol".
                if (   value == LanguageElement.EndOfStream
                    || value == LanguageElement.NewLine)
                {
                    string symbolName = string.Format("{0}Symbol", value.ToString());
                    throw new Exception(Utilities.GetString("TerminalSymbol_Exception_LanguageElement", value, symbolName));
                }

                this.languageElement = value;
            }
        }
        #endregion //LanguageElement	
        
        #region IsRegex

        internal bool IsRegex
        {
            get
            {
                return this.comparison == TerminalSymbolComparison.RegularExpression;
            }
        }
        #endregion //IsRegex	

        #region IdAsShort

        internal override ushort IdAsShort
        {
            get 
            {
                // Reserved ids are assigned by reference to the grammar's special instances, not
                // by language element. Another symbol marked Whitespace therefore still reports
                // its own id.
                Grammar grammar = this.Grammar;
                
                if (grammar == null)
                    return TerminalSymbol.EpsilonSymbolIdentifier;

                if ( this == grammar.WhitespaceSymbol )
                    return TerminalSymbol.WhitespaceSymbolIdentifier;

                if ( this == grammar.NewLineSymbol )
                return TerminalSymbol.NewlineSymbolIdentifier;
                if ( this == grammar.EndOfStreamSymbol )
                    return TerminalSymbol.EndOfStreamSymbolIdentifier;

                return base.IdAsShort;
            }
        }

        #endregion //IdAsShort	
    
        #region IsSignificant

        /// <summary>
        /// Gets whether the terminal symbol is significant, i.e. its language element is not a comment, newline, whitespace, line continuation, preprocessor or doc comment element.
        /// </summary>
        public bool IsSignificant
        {
            get
            {
                return TerminalSymbol._IsSignificant(this.LanguageElement);
            }
        }

        /// <summary>
        /// The trivia elements listed here return false. Every other element, including Undefined,
        /// counts as significant.
        /// </summary>
        private static bool _IsSignificant(LanguageElement languageElement)
        {
            switch (languageElement)
            {
                case LanguageElement.Comment:
                case LanguageElement.NewLine:
                case LanguageElement.Whitespace:
                case LanguageElement.PreprocessorDirective:
                case LanguageElement.PreprocessorDirectiveText:
                case LanguageElement.LineContinuation:
                case LanguageElement.DocCommentStart:
                case LanguageElement.DocCommentText:
                case LanguageElement.DocCommentTag:
                    return false;
            }

            return true;
        }
        #endregion //IsSignificant	
        
        #region IsNewLine

        /// <summary>
        ///  Gets whether the terminal symbol represents a newline string.
        /// </summary>
        public bool IsNewLine
        {
            get
            {
                return this.LanguageElement == LanguageElement.NewLine;
            }
        }
        #endregion //IsNewLine	

        #region IsWhitespace

        /// <summary>
        /// Gets whether the terminal symbol represents a contiguous block of whitespace.
        /// </summary>
        public bool IsWhitespace
        {
            get
            {
                return this.LanguageElement == LanguageElement.Whitespace;
            }
        }
        #endregion //IsWhitespace	

        #region IsEndOfStream

        /// <summary>
        /// Gets whether the terminal symbol represents the end of the stream of input characters.
        /// </summary>
        public bool IsEndOfStream
        {
            get
            {
                // True only for the grammar's own EndOfStreamSymbol instance, because the reserved
                // id is assigned by identity.
                return this.IdAsShort == TerminalSymbol.EndOfStreamSymbolIdentifier;
            }
        }
        #endregion //IsEndOfStream	
    
        #region ConsumesText

        /// <summary>
        /// Specifies whether or not lexical tokens represented by the <see cref="TerminalSymbol"/> should be included the <see cref="SyntaxNode.ChildNodes"/> collection of a syntax tree, where feasible and influenced by the <see cref="ParserOptions"/> applied to the <see cref="Lexer"/> the <see cref="SyntaxNode"/> corresponding to matching <see cref="SyntaxRule"/> instance.
        /// </summary>
        public bool ConsumesText
        {
            get
            {
                return this.consumesText;
            }
            set
            {
                this.VerifyPropertySet("ConsumesText");
                this.consumesText = value;
            }
        }
        #endregion //ConsumesText	
        #endregion //Public Properties

        #endregion //Properties

        #region Internal/Static Methods

        internal override void SetName(string value)
        {
            var grammar = this.Grammar;
            // A symbol with no grammar is treated like the whitespace symbol for the duplicate
            // check.
            var isWhitespaceSymbol = grammar == null || grammar.WhitespaceSymbol == this;
            this.SetName(value, isWhitespaceSymbol);
        }

        internal void SetName(string value, bool isWhitespaceSymbol)
        {
            Grammar grammar = this.Grammar;
            TerminalSymbolsCollection terminalSymbols = grammar != null ? grammar.TerminalSymbols : null;

            // Verify that a symbol with the specified name doesn't already exist.
            if (terminalSymbols != null)
            {
                TerminalSymbol symbol = null;
                // The duplicate check runs before the rename, so a clash throws and leaves the
                // current name in place.
                if (terminalSymbols.Exists(value, !isWhitespaceSymbol, out symbol))
				{
					throw new Exception(Utilities.GetString("TerminalSymbolsCollection_Exception_DuplicateKey", value));
				}
            }

            base.SetName(value);
            // Every successful rename marks the symbol as explicitly named.
            this.isExplicitlyNamed = true;
        }
        /// <summary>
        /// Guards the property setters. The grammar's whitespace symbol can never be changed
        /// through them, and no symbol can be changed once the grammar is compiled. The factories
        /// and CreateTerminalSymbol write fields directly and do not pass through here.
        /// </summary>
        private void VerifyPropertySet(string propertyName)
        {
            Grammar grammar = this.Grammar;
            if (grammar != null)
            {
                if (this == grammar.WhitespaceSymbol)
                {
                    throw new Exception(Utilities.GetString("TerminalSymbol_Exception_CannotModifyWhitespaceSymbol"));
                }

                if (grammar.IsCompiled)
                {
                    throw new Exception(Utilities.GetString("Grammar_Exception_CannotModify_Property", propertyName));
                }
            }
        }

        /// <summary>
        /// Validation only; the compiled expression is discarded.
        /// </summary>
        internal static void VerifyRegex(string value, TerminalSymbolComparison comparison)
        {
            Regex expr = null;
            TerminalSymbol.VerifyRegex(value, comparison, ref expr);
        }

        /// <summary>
        /// Always resets regex first, so a non-regex comparison yields null. Only the
        /// RegularExpression mode compiles the value.
        /// </summary>
        internal static void VerifyRegex(string value, TerminalSymbolComparison comparison, ref Regex regex)
        {
            regex = null;

            if(comparison != TerminalSymbolComparison.RegularExpression)
                return;

            regex = Grammar.VerifyRegex(value);
        }
        #endregion //Internal/Static Methods

        #region Base Class Overrides

        /// <summary>
        /// Returns the text representation of the terminal symbol.
        /// </summary>
        /// <returns>Text representation of the instance.</returns>
        public override string ToString()
        {
            // Shows the quoted value when no language element is set, e.g. a symbol named Plus
            // with value "+" gives "Plus ('+')". Otherwise it shows the element name, e.g. "Int32
            // (Identifier)".
            LanguageElement lang = this.LanguageElement;
            string languageElement = lang == LanguageElement.Undefined ? string.Format("'{0}'", this.Value) : lang.ToString();
            return string.Format("{0} ({1})", this.Name, languageElement);
        }

        #endregion //Base Class Overrides

        #region Inherited Methods

        internal override SyntaxRuleBase GetRule(SyntaxRulesCollection collection)
        {
            // One TerminalRule is created per symbol and then reused. Later calls only move it to
            // the requested collection, so every collection shares that single instance.
            if (this.priorityRule == null)
            {
                this.priorityRule = new TerminalRule(collection, this);
            }
            else
            {
                this.priorityRule.InitParentCollection(collection);
            }

            return this.priorityRule;
        }
        #endregion //Inherited Methods

        #region Internal Methods

        /// <summary>
        /// Copies naming and lexing metadata only. Name, value and comparison are not copied and
        /// must already have been set when the target was constructed.
        /// </summary>
        internal void InitializeFrom(TerminalSymbol source)
        {
            this.isExplicitlyNamed = source.isExplicitlyNamed;
            this.lookahead = source.lookahead;
            this.boundaryPattern = source.boundaryPattern;
            this.languageElement = source.languageElement;
            this.consumesText = source.consumesText;
        }
        #endregion //Internal Methods

        #region EBNF

        /// <summary>
        /// Turns one XML-styled TerminalSymbol element inside an EBNF special sequence into a
        /// symbol, then replaces its tokens in place with a single TerminalSymbolDeclaration.
        /// Returns null, without removing any tokens, when no complete element, no name, a
        /// duplicate name or no value is found.
        /// </summary>
        internal static TerminalSymbol CreateTerminalSymbol(EbnfParser importer, SpecialSequence specialSequence, List<StatementToken> tokens)
        {
            Grammar grammar = importer.Grammar;
            TerminalSymbolsCollection terminalSymbols = grammar.TerminalSymbols;
            GrammarStatement statement = specialSequence.Statement;
            TerminalSymbol terminalSymbol = null;


            // START - TO PARSE TERMINALSYMBOL (STYLED AS XML) WE MUST PASS LEXER THE TOKENS.  THIS CODE FROM GetToken() DOES THAT.
            
            int? offsetOpening = null;
            int? offsetClosing = null;

            // Collects tokens from the first opening TerminalSymbol tag through the next
            // TerminalSymbol tag, both inclusive. Any later TerminalSymbol tag ends the scan, so
            // the element cannot nest.
            List<StatementToken> terminalSymbolTokens= new List<StatementToken>();
            
            for (int index = 0, count = tokens.Count; index < count; index++)
            {
                StatementToken token = tokens[index];
                XmlTagToken tag = token as XmlTagToken;
                if (tag != null              &&
                    Utilities.EqualsIgnoreCase(tag.ElementName, "terminalsymbol"))
                {
                    // Every matching tag seen is renamed, even if the element later turns out to
                    // be incomplete.
                    tag.ElementName = "TerminalSymbol"; // Casing needs to be that of the class name for class EBNF lexer to work properly.

                    if (!offsetOpening.HasValue && tag.IsOpening)
                    {
                        offsetOpening = index;
                        terminalSymbolTokens.Add(token);
                        continue;
                    }

                    if (offsetOpening.HasValue)
                    {
                        offsetClosing = index;
                        terminalSymbolTokens.Add(token);
                        break;
                    }
                }

                // Capture all terminal symbol sub-tags.
                if (offsetOpening.HasValue)
                    terminalSymbolTokens.Add(token);
            }
            
            // Without a closing tag nothing is parsed, logged or removed, and null is returned.
            if (offsetOpening.HasValue && offsetClosing.HasValue)
            {
                #region TerminalSymbol Sequence

                StatementToken terminalSymbolFirstToken = terminalSymbolTokens[0];
                // Position of the opening tag. It is used below to make the declaration's token
                // positions relative to that tag.
                int offsetCorrection = terminalSymbolFirstToken.RelativeCharacterPosition;
                // Keys are compared ignoring case, so a lookup such as "boundaryPattern" finds the
                // lower-cased key stored below.
                Dictionary<string, XmlValueToken> attributes = new Dictionary<string, XmlValueToken>(StringComparer.InvariantCultureIgnoreCase);

                #region Parse XML Tags; Remove Invalid Attributes

                for (int index = 0, count = terminalSymbolTokens.Count; index < count; index++)
                {
                    StatementToken token = terminalSymbolTokens[index];
                    XmlTagToken tag = token as XmlTagToken;
                    XmlValueToken tagValue = token as XmlValueToken;
                    if (tag != null || tagValue != null)
                    {
                        // Lower-cases the name and strips the element prefix, e.g.
                        // "TerminalSymbol.Value" becomes "value". Attributes and child elements
                        // therefore map to the same keys.
                        string elementOrAttributeName = tagValue != null ? tagValue.FullyQualifiedElementName.ToLower() : tag.FullyQualifiedElementName.ToLower();
                        elementOrAttributeName = elementOrAttributeName.Replace("terminalsymbols.", string.Empty);
                        elementOrAttributeName = elementOrAttributeName.Replace("terminalsymbol.", string.Empty);

                         switch (elementOrAttributeName)
                        {
                            case "name":
                            case "value":
                            case "comparison":
                            case "boundarypattern":
                            case "languageelement":
                            case "lookahead":
                            case "consumestext":
                                {
                                    // The first occurrence of each property wins. Later duplicates
                                    // are ignored without an error.
                                    if (tagValue != null && !attributes.ContainsKey(elementOrAttributeName))
                                        attributes.Add(elementOrAttributeName, tagValue);

                                    break;
                                }

                            default:
                                {
                                    // Unknown tags are logged, except the TerminalSymbol and
                                    // TerminalSymbols elements themselves. Unknown attribute
                                    // values are dropped without logging.
                                    if (tag != null && 
                                        !Utilities.EqualsIgnoreCase(elementOrAttributeName, "terminalsymbol") && 
                                        !Utilities.EqualsIgnoreCase(elementOrAttributeName, "terminalsymbols"))
                                    {
                                        importer.LogError(statement, tag.CharacterPosition, EbnfParseErrorReason.UnrecognizedXmlTag, tag.Text);
                                    }
                                    break;
                                }
                        }
                    }
                }
                #endregion //Parse XML Tags; Remove Invalid Attributes

                #region Process Terminal Symbol

                // Without a name attribute nothing is created and the tokens stay in place.
                if (attributes.ContainsKey("name"))
                {
                    object objComparison = null;
                    string terminalSymbolName = null;
                    string terminalSymbolValue = null;
                    TerminalSymbolComparison terminalSymbolComparison = TerminalSymbolComparison.Literal;
                    LanguageElement terminalLanguageElement = LanguageElement.Undefined;
                    string terminalBoundaryPattern = null;
                    string terminalLookahead = null;
                    string terminalConsumesText = null;


                    #region GetValues

                    XmlValueToken valueToken = null;

                    if (attributes.TryGetValue("name", out valueToken))
                    {
                        // A name that already exists is logged and left null, which makes the
                        // method return null below.
                        if (terminalSymbols.Exists(valueToken.UnescapedText))
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.DuplicateIdentifier, valueToken.Text);
                        }
                        else
                        {
                            terminalSymbolName = valueToken.UnescapedText;
                        }
                    }
                    

                    // Comparison is read before value because the regex check on the value depends
                    // on it.
                    if (attributes.TryGetValue("comparison", out valueToken))
                    {
                        objComparison = Utilities.ParseEnumIgnoreCase(typeof(TerminalSymbolComparison), valueToken.UnescapedText);
                        if (objComparison != null)
                        {
                            terminalSymbolComparison = (TerminalSymbolComparison)objComparison;
                            // Rewrites the token text to the enum's own spelling, e.g.
                            // "regularexpression" becomes "RegularExpression".
                            valueToken.Text = terminalSymbolComparison.ToString();
                        }
                        else
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.InvalidPropertyValue, valueToken.Text);
                        }
                    }

                    if (attributes.TryGetValue("value", out valueToken))
                    {
                        terminalSymbolValue = valueToken.UnescapedText;
                        if (terminalSymbolComparison == TerminalSymbolComparison.RegularExpression)
                        {
                            Regex expr = Utilities.VerifyRegex(terminalSymbolValue, null);
                            if (expr == null)
                            {
                                // An invalid pattern is logged and the symbol falls back to a
                                // literal. It is still created, with the raw text as its value.
                                terminalSymbolComparison = TerminalSymbolComparison.Literal;
                                importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.InvalidRegularExpression, valueToken.Text);

                            }
                        }
                    }

                    if (attributes.TryGetValue("languageelement", out valueToken))
                    {
                        bool validTerminalLanguageElement = true;

                        // A name that does not parse leaves Undefined without logging. Only
                        // EndOfStream and NewLine are reported.
                        objComparison = Utilities.ParseEnumIgnoreCase(typeof(LanguageElement), valueToken.UnescapedText);
                        if (objComparison != null)
                        {
                            terminalLanguageElement = (LanguageElement)objComparison;

                            if (terminalLanguageElement == LanguageElement.EndOfStream ||
                                terminalLanguageElement == LanguageElement.NewLine)
                            {
                                validTerminalLanguageElement = false;
                            }
                            valueToken.Text = terminalLanguageElement.ToString();
                        }

                        if (!validTerminalLanguageElement)
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.InvalidPropertyValue, valueToken.Text);
                        }
                    }
                    

                    // An invalid pattern is logged and not stored, so BoundaryPatternResolved
                    // falls back to the default for the language element.
                    if (attributes.TryGetValue("boundaryPattern", out valueToken))
                    {
                        Regex expr = Utilities.VerifyRegex(valueToken.UnescapedText, null);
                        if (expr == null)
                        {
                            importer.LogError(statement, valueToken.CharacterPosition, EbnfParseErrorReason.InvalidRegularExpression, valueToken.Text);
                        }
                        else
                        {
                            terminalBoundaryPattern = valueToken.UnescapedText;
                        }
                    }

                    if (attributes.TryGetValue("lookahead", out valueToken))
                    {
                        // The lookahead is stored without regex validation.
                        terminalLookahead = valueToken.UnescapedText;
                    }
                    
                    // Parsed below with Boolean.TryParse, so only "true" or "false", in any case,
                    // changes the default of true.
                    if (attributes.TryGetValue("consumestext", out valueToken))
                    {
                        terminalConsumesText = valueToken.UnescapedText;
                    }
                    #endregion //GetValues

                    #region Finish construction
                    // A missing name or value returns null before any token is removed. Otherwise
                    // the collected tokens form one contiguous run starting at offsetOpening, so
                    // they are removed as a block.
                    if (string.IsNullOrEmpty(terminalSymbolName) || string.IsNullOrEmpty(terminalSymbolValue))
                        return null;

                    // Remove OpeningXmlTag thru ClosingXmlTag
                    tokens.RemoveRange(
                        offsetOpening.Value,
                        terminalSymbolTokens.Count);

                    // Correct character offsets
                    for (int index = 0, count = terminalSymbolTokens.Count; index < count; index++)
                    {
                        // Makes positions relative to the opening tag, e.g. with the tag at 12, a
                        // token at 20 becomes 8.
                        StatementToken token = terminalSymbolTokens[index];
                        token.OffsetCharacterPosition(offsetCorrection * -1);
                    }

                    // The remaining properties are written to the fields directly rather than
                    // through the setters.
                    terminalSymbol = Create(grammar, terminalSymbolName, terminalSymbolValue, terminalSymbolComparison);
                    terminalSymbol.boundaryPattern = terminalBoundaryPattern;
                    terminalSymbol.languageElement = terminalLanguageElement;
                    terminalSymbol.lookahead = terminalLookahead;

                    Boolean boolValue = false;
                    if (Boolean.TryParse(terminalConsumesText, out boolValue))
                    {
                        terminalSymbol.consumesText = boolValue;
                    }
                    
                    // The declaration takes the place of the removed run. It is inserted at the
                    // same index, or appended if the run ended the list.
                    TerminalSymbolDeclaration declaration = new TerminalSymbolDeclaration(specialSequence, terminalSymbolName, terminalSymbolTokens, offsetCorrection);
                    importer.SymbolDeclarationTable.Add(terminalSymbolName, declaration);
                    SpecialSequence.Reparent(declaration.TokenList, declaration);
                    if (offsetOpening.Value >= tokens.Count)
                        tokens.Add(declaration);
                    else
                        tokens.Insert(offsetOpening.Value, declaration);
                    #endregion //Finish construction
                }
                #endregion //Process Terminal Symbol
                #endregion //TerminalSymbol Sequence
            }
            // END - TO PARSE TERMINALSYMBOL (STYLED AS XML) WE MUST PASS LEXER THE TOKENS.  THIS CODE FROM GetToken() DOES THAT.

            return terminalSymbol;
        }
        #endregion //EBNF

        #region Input Stream Methods

        internal static TerminalSymbol TerminalSymbolFromToken(Grammar grammar, Token token)
        {
            return TerminalSymbol.TerminalSymbolFromToken(grammar, token.LexerToken);
        }
        internal static TerminalSymbol TerminalSymbolFromToken(Grammar grammar, LexerToken? token)
        {
            if (token.HasValue)
                return TerminalSymbol.TerminalSymbolFromToken(grammar, token.Value);

            return null;
        }
        /// <summary>
        /// Returns null when there is no grammar. The reserved ids map to the grammar's special
        /// symbols; any other id, including epsilon's 0, is looked up in the terminal symbol
        /// collection.
        /// </summary>
        internal static TerminalSymbol TerminalSymbolFromToken(Grammar grammar, LexerToken token)
        {
            if (grammar == null)
            {
                return null;
            }

            // Seems that this method is duplicated but it really is necessary since the parameter type is
            // different and cannot argue to type relaxation given the nullable nature of LexerToken.

            switch ( token.TerminalSymbolId )
            {
                case TerminalSymbol.NewlineSymbolIdentifier: return grammar.NewLineSymbol;
                case TerminalSymbol.WhitespaceSymbolIdentifier: return grammar.WhitespaceSymbol;
                case TerminalSymbol.EndOfStreamSymbolIdentifier: return grammar.EndOfStreamSymbol;
                default: return grammar.TerminalSymbols[token.TerminalSymbolId];
            }
        }

        internal bool IsMatch(string text, int charPos)
        {
            int length = 0;
            return this.IsMatch(text, charPos, out length);
        }

        /// <summary>
        /// Reports whether the symbol matches starting exactly at charPos and, if so, how many
        /// characters it covers. Length is 0 when there is no match.
        /// </summary>
        internal bool IsMatch(string text, int charPos, out int length)
        {
            length = 0;

            bool isMatch = false;

            TerminalSymbolComparison comparison = this.Comparison;

            switch (comparison)
            {
                
                case TerminalSymbolComparison.Literal:
                case TerminalSymbolComparison.LiteralIgnoreCase:
                    {

                        // Literal uses an ordinal comparison and LiteralIgnoreCase an ordinal
                        // case-insensitive one.
                        StringComparison stringComparisonOption = comparison == TerminalSymbolComparison.Literal ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                        isMatch = Lexer.StartsWith(this.Value, text, stringComparisonOption, charPos);
                        // The match length is the value's length, e.g. "while" gives 5.
                        length = isMatch ? this.Value.Length : 0;
                        break;
                    }
                
                case TerminalSymbolComparison.RegularExpression:
                    {
                        // Regex.Match searches forward from charPos, so a match found further
                        // along the text is rejected by the index check.
                        Match match = this.Expression.Match(text, charPos);
                        isMatch = match.Success && match.Index == charPos;
                        length = isMatch ? match.Length : 0;
                        break;
                    }
            }

            return isMatch;
        }


        #endregion //Input Stream Methods

        #region TerminalSymbolMatchComparison private class

        /// <summary>
        /// Helper class used to sort matching terminal symbols.
        /// </summary>
        internal class MatchComparison
        {
            #region Constructor
            internal MatchComparison(TerminalSymbol terminalSymbol, int matchLength, TerminalSymbolParseResult result)
            {
                this.TerminalSymbol = terminalSymbol;
                this.MatchLength = matchLength;
                this.Result = result;
            }
            #endregion //Constructor

            #region Properties

            public int MatchLength { get; private set; }

            public TerminalSymbolParseResult Result { get; private set; }

            public TerminalSymbol TerminalSymbol { get; private set; }

            #endregion //Properties
        } 
        #endregion //TerminalSymbolMatchComparison private class

        #region TerminalSymbolMatchComparer private class

        /// <summary>
        /// Helper class used to sort matching terminal symbols.
        /// </summary>
        internal class MatchComparer : IComparer<MatchComparison>
        {
            #region IComparer<MatchComparison> Members

            /// <summary>
            /// Sorts the best candidates first. Result kind decides first, in the order ExactMatch,
            /// CaseInsensitiveMatch, PatternMatch, then the longer match wins. E.g. an exact match
            /// of 3 characters sorts before a pattern match of 10. A null on either side compares
            /// equal.
            /// </summary>
            int IComparer<MatchComparison>.Compare(TerminalSymbol.MatchComparison x, TerminalSymbol.MatchComparison y)
            {
                if (x == null || y == null)
                    return 0;

                List<TerminalSymbolParseResult> stateList = new List<TerminalSymbolParseResult>();
                stateList.Add(TerminalSymbolParseResult.ExactMatch);
                stateList.Add(TerminalSymbolParseResult.CaseInsensitiveMatch);
                stateList.Add(TerminalSymbolParseResult.PatternMatch);

                // The first kind held by exactly one side decides. When both share a kind, or
                // neither holds a listed kind, length decides.
                foreach (TerminalSymbolParseResult state in stateList)
                {
                    if (x.Result == state && y.Result != state)
                        return -1;
                    else if (y.Result == state && x.Result != state)
                        return 1;
                }

                // < 0	this is less than value.
                // 0	this is equal to value.
                // > 0	this is greater than value.

                if (x.MatchLength > y.MatchLength)
                    return -1;

                // Longer matches sort earlier, e.g. length 7 before length 4. Equal lengths
                // compare equal.
                if (x.MatchLength < y.MatchLength)
                    return 1;

                return 0;
            }

            #endregion IComparer<Pair<TerminalSymbol, int>> Members
        }
        #endregion //TerminalSymbolMatchComparer private class
    }

    // TerminalSymbol.Lookahead
    //
    // Regular expression pattern used to identify subsequent characters not applicable to a given Terminal Symbol.
    // In other words, the lookahead represents a regex criteria of what does NOT match the Terminal Symbol so that
    // the Lexer can fail early on.
}
