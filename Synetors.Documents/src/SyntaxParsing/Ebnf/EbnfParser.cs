/*
 * Turns EBNF grammar text into a Grammar of terminal and non-terminal symbols with syntax rules,
 * and records errors keyed by character position. A parse first resets per-parse state, detects
 * the newline style and indexes every comment by its offset. It then splits the text into
 * statements at end-of-statement symbols that lie outside comments, and tokenizes each one through
 * GrammarStatement.ParseLine. ParseStatements registers symbols, applies the XML special sequences
 * named grammar, terminalsymbols and lexerstates, resolves literal strings and identifiers into
 * symbol tokens, and validates and reduces each declaration. LoadHelper then fills the statement
 * table, builds each non-terminal's rules and sets the start symbol. Regexes derived from the
 * Notation are built lazily and cached, and OnNotationChanged drops the cached ones it lists.
 */
using System.Collections.Generic;
using Synetors.Documents;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Synetors.SyntaxParsing.Ebnf
{
    /// <summary>
    /// Implements an importer that translates an EBNF grammar document into <see cref="Synetors.SyntaxParsing.Ebnf.Grammar"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParser"/> is a tool that parses a text document that conforms to EBNF standards
    /// and generates a <see cref="Synetors.SyntaxParsing.Ebnf.Grammar"/> document. The importer accepts valid EBNF syntax which is commonly in the
    /// form of «identifier list = syntactic terms, terminator character;».  For example:
    /// JScript = "{" { JScriptToken } "}";
    /// Within that statement the syntactic terms are composed of symbols and other EBNF syntax elements that define
    /// a rule of syntax within a defined grammar.
    /// </para>
    /// <para>
    /// The <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParser"/> has built-in syntax and semantic validation functionality. The <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParseResult"/> 
    /// provides feedback on any errors encountered while validating an EBNF grammar document.
    /// </para>
    /// </remarks>
    /// <example>
    /// The following example illustrates how to create and use an EbnfParser object.
    /// <code>
    /// EbnfParser importer = new EbnfParser();
    /// EbnfParseResult result = importer.Parse( fileName, Encoding.Unicode );
    /// if(!result.Success)
    /// {
    ///     foreach( EbnfParseError error in result.Errors )
    ///     {
    ///         Trace.WriteLine( error.Text + " - at line " + error.Line.ToString());
    ///     }
    /// }
    /// 
    /// </code>
    /// </example>
    
    /// <exclude/>
    public class EbnfParser
    {
        #region constants and statics

        /// <summary>
        /// The default regular expression pattern that matches whitespace.
        /// </summary>
        public const string DefaultWhitespacePattern = @"[\s\n\t]+";

        private const string pattern_NotInQuotes = @"(?<!{0}){1}(?<!{0})";


        /// <summary>
        /// Greedy match from the opening symbol to the last closing symbol on the same line,
        /// because no Singleline option is used here; for "( a ) | ( b )" it takes the whole text,
        /// not just "( a )".
        /// </summary>
        private const string pattern_Grouping = @"{0}.*{1}";
        /// <summary>
        /// Lazy match from an opening special-sequence symbol to the next copy of it whose
        /// preceding character is not a backslash, so an escaped symbol such as \? inside the
        /// sequence does not end it.
        /// </summary>
        private const string pattern_SpecialSequence = @"{0}.*?[^\\]{0}";
        /// <summary>
        /// Lazy match up to the end-of-statement symbol plus trailing blanks, and only where a CR
        /// or LF follows. The lookahead leaves that newline unconsumed, so a terminator counts only
        /// when it ends a line. With ";" and "a = 'x;y';\n", the first ";" is followed by "y" and
        /// is skipped, and the match is "a = 'x;y';".
        /// </summary>
        private const string pattern_EOS = @".*?{0}[\s" + "\n" + "\t" + @"]*(?=[\r" + "\n" + "]" + @")";
        /// <summary>
        /// Lazy match between the block-comment delimiters with the body in group 1; used with
        /// Singleline, so a block comment can span lines.
        /// </summary>
        private const string pattern_CommentBlock = @"{0}(.*?){1}";
        /// <summary>
        /// From the line-comment symbol through the first CR or LF, including it; a line comment on
        /// the last line with no newline after it does not match.
        /// </summary>
        private const string pattern_CommentLine = @"{0}.*?[\r" + "\n" + "]";
        /// <summary>
        /// Optional repeat count, optional blanks, then the repetition operator, so "3 *" and "*"
        /// both match.
        /// </summary>
        private const string pattern_RepetitionOperator = @"[0-9]*[\s" + "\n" + "\t" + @"]*{0}";
        private const string pattern_Integer = @"\d+";

        /// <summary>
        /// The string representation of the regular expression pattern that matches C# valid identifiers. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// Example: @"^[a-zA-Z_@][a-zA-Z0-9_@]*": This regular expression specifies valid identifiers as follows
        /// 1. Must begin with a Latin lower or upper case alphameric or underscore.
        /// 2. Must be followed by zero or more Latin lower or upper case alphameric, or underscores.
        /// 
        /// To handle Unicode characters, this pattern does not use the shorthand notation (ex. \w instead of a-zA-Z0-9_).  In addition, returns /@?[a-zA-Z_]
        /// [a-zA-Z0-9_]*\b/ which will match @symbolname and symbolname.
        /// 
        /// </para>
        /// <para>
        /// Character classes: 
        /// http://msdn.microsoft.com/en-us/library/20bw873z.aspx#cclasses 
        /// </para>
        /// <para>
        /// Unicode CharacterRange:
        /// http://unicode.org/cldr/utility/character.jsp?a=0021
        /// </para>
        /// </remarks>
        private const string pattern_Identifier = @"^[a-zA-Z_@\p{L}][a-zA-Z0-9_@\p{L}]*";

        /// <summary>
        /// Matches an opening or closing tag without attributes, such as "&lt;grammar&gt;" or
        /// "&lt;/grammar&gt;"; group 1 captures "/" only for the closing form.
        /// </summary>
        private const string pattern_XmlTag = @"<(/{0,1})[a-zA-Z_@]+[a-zA-Z0-9_@]*>";
        /// <summary>
        /// A run of characters other than '&lt;' and LF, optionally followed by the start of a
        /// closing tag "&lt;/".
        /// </summary>
        private const string pattern_XmlValue = @"[^<" + "\n" + @"]+(</)?";
        /// <summary>
        /// Greedy, so it runs to the last non-word character or to the end of the text.
        /// </summary>
        private const string pattern_AnythingUpToWordBreak = @".*(\W|\Z)";

        /// <summary>
        /// Matches a named entity such as &amp;amp;, a decimal reference such as &amp;#60;, or a
        /// hexadecimal reference such as &amp;#x3C;.
        /// </summary>
        internal const string pattern_XmlEscapeCode = @"\&([a-z]+);|(\&[#])[0-9]+;|(\&#x[0-9a-fA-F]+);";

        /// <summary>
        /// The string representation of the regular expression pattern that matches C# valid identifiers. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// Example: @"^[a-zA-Z_@][a-zA-Z0-9_@]*": This regular expression specifies valid identifiers as follows
        /// 1. Must begin with a Latin lower or upper case alphameric or underscore.
        /// 2. Must be followed by zero or more Latin lower or upper case alphameric, or underscores.
        /// 
        /// To handle Unicode characters, this pattern does not use the shorthand notation (ex. \w instead of a-zA-Z0-9_).  In addition, returns /@?[a-zA-Z_]
        /// [a-zA-Z0-9_]*\b/ which will match @symbolname and symbolname.
        /// 
        /// </para>
        /// <para>
        /// Character classes: 
        /// http://msdn.microsoft.com/en-us/library/20bw873z.aspx#cclasses 
        /// </para>
        /// <para>
        /// Unicode CharacterRange:
        /// http://unicode.org/cldr/utility/character.jsp?a=0021
        /// </para>
        /// </remarks>
        public const string IdentifierRegexPattern = @"^[a-zA-Z_@\p{L}][a-zA-Z0-9_@\p{L}]*";

        /// <summary>
        /// The implementation of EbnfParser requires this escape sequence in many of its methods.
        /// </summary>
        internal const char Backslash = '\\';

        #endregion constants and statics

        #region fields

        /// <summary>
        /// Created once in the constructor with a back reference to this parser; every
        /// notation-based regex, Blocks and Operators read their symbols from it.
        /// </summary>
        private EbnfParserNotation notationDefinition = null;


        /// <summary>
        /// Full text of the current parse; GetLineNumber and RegexNewline work against it, so
        /// positions stored in errors and tokens are offsets into this string.
        /// </summary>
        string input;
        /// <summary>
        /// Explicit newline set through NewLine; when empty, the getter falls back to
        /// autoDetectedNewLine and then Environment.NewLine.
        /// </summary>
        string newLine;
        /// <summary>
        /// Set by VerifyNewLine from the text of a parse; it is only overwritten when the new text
        /// contains a newline.
        /// </summary>
        private string autoDetectedNewLine;
        Grammar grammar;

        /// <summary>
        /// Lazily built caches: each property below builds its regex on first use when the field is
        /// null, so setting a field to null forces a rebuild from the current notation.
        /// </summary>
        Regex regexEOS = null;
        Regex regexSpecialSequence = null;
        /// <summary>
        /// Built eagerly from DefaultWhitespacePattern; it does not depend on the notation and
        /// OnNotationChanged leaves it alone.
        /// </summary>
        Regex regexWhitespace = Utilities.CreateRegexCompiled(DefaultWhitespacePattern);
        Regex regexQuote = null;
        Regex regexGrouping = null;
        Regex regexOptionalGrouping = null;
        Regex regexRepetitionGrouping = null;
        Regex regexCommentBlock = null;
        Regex regexCommentLine = null;
        Regex regexRepetitionOperator = null;
        Regex regexInteger = null;
        Regex regexAssignmentOperator = null;
        Regex regexIdentifier = null;
        Regex regexNewline = null;

        Regex regexXmlTag = null;
        Regex regexXmlValue = null;
        Regex regexAnything = null;
        /// <summary>
        /// Static, so every parser instance shares one compiled XML escape regex.
        /// </summary>
        static Regex regexXmlEscapeCode = null;

        /// <summary>
        /// Keyed by character position, so at most one error is kept per offset; LogError creates
        /// the dictionary on first use.
        /// </summary>
        internal Dictionary<int, EbnfParseError> errors;
        /// <summary>
        /// Case-insensitive lookup by statement key. Initialize sets it to null, and StatementTable
        /// then recreates it with the default comparer.
        /// </summary>
        Dictionary<string, GrammarStatement> statements = new Dictionary<string, GrammarStatement>( StringComparer.InvariantCultureIgnoreCase );
        Dictionary<string, Symbol> symbolNameTable;
        /// <summary>
        /// Maps a declared non-terminal name to the NonTerminalSymbolDeclaration token that
        /// declared it; FindSymbolToken reads it, and it ignores case.
        /// </summary>
        Dictionary<string, StatementToken> symbolDeclarationTable = new Dictionary<string, StatementToken>( StringComparer.InvariantCultureIgnoreCase );
        /// <summary>
        /// Name of the start symbol; LoadHelper resolves it against the grammar's non-terminals
        /// after the rule trees are built.
        /// </summary>
        string startSymbolName;
        EbnfParseResult lastResult;
        /// <summary>
        /// Maps each operator or block-opening symbol to its token type; see the Operators
        /// property.
        /// </summary>
        Dictionary<string, StatementTokenType> operators;
        /// <summary>
        /// Cached offsets of every newline in input, used by GetLineNumber; null means it has to be
        /// recomputed.
        /// </summary>
        List<int> newLines;
        /// <summary>
        /// Maps each of the six block delimiter symbols to its BlockSymbolType; rebuilt lazily
        /// after OnNotationChanged clears it.
        /// </summary>
        Dictionary<string, BlockSymbolType> blocks;
        /// <summary>
        /// Every block and line comment found in input, keyed by its starting offset; ParseLine,
        /// ParseComment and IsInCommentBlock all read it.
        /// </summary>
        Dictionary<int, Comment> commentTable;

        /// <summary>
        /// Reset to zero at the start of each ParseStatements run.
        /// </summary>
        internal int recycledCount;

        /// <summary>
        /// Copied into Grammar.WhitespacePattern by LoadHelper when it is non-empty; Initialize
        /// clears it before each parse.
        /// </summary>
        string whitespacePattern;
        /// <summary>
        /// Name of the whitespace symbol; LoadHelper copies it to the grammar, and identifier
        /// resolution uses it as a fallback match.
        /// </summary>
        string whitespaceSymbolName;
        /// <summary>
        /// Special sequences from statements that are XML special sequences, in document order;
        /// ProcessXmlSpecialSequences picks the grammar, terminalsymbols and lexerstates ones out
        /// of it.
        /// </summary>
        List<SpecialSequence> specialSequences;

        #endregion fields

        #region constructor

        /// <summary>
        /// Initializes a new instance of an <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParser"/>
        /// </summary>
        public EbnfParser()
        {
            // The notation gets this parser so it can reach it; any call to OnNotationChanged
            // clears the caches it lists.
            notationDefinition = new EbnfParserNotation( this );
        }

        #endregion constructors

        #region methods

        #region internal

        /// <summary>
        /// Returns the raw name set during parsing; it may be null before a start symbol is
        /// declared.
        /// </summary>
        internal string StartSymbolName
        {
            get
            {
                return startSymbolName;
            }
        }

        /// <summary>
        /// Built on first access from the six delimiter symbols of the notation. Dictionary.Add
        /// throws if two of those symbols are equal, for example when the optional and repetition
        /// blocks share an opening symbol.
        /// </summary>
        internal Dictionary<string, BlockSymbolType> Blocks
        {
            get
            {
                EbnfParserNotation d = Notation;
                if (blocks == null)
                {
                    blocks = new Dictionary<string, BlockSymbolType>( 6 );
                    blocks.Add( d.GroupingBlockOpeningSymbol, BlockSymbolType.GroupOpening );
                    blocks.Add( d.GroupingBlockClosingSymbol, BlockSymbolType.GroupClosing );
                    blocks.Add( d.RepetitionBlockOpeningSymbol, BlockSymbolType.RepetitionOpening );
                    blocks.Add( d.RepetitionBlockClosingSymbol, BlockSymbolType.RepetitionClosing );
                    blocks.Add( d.OptionalBlockOpeningSymbol, BlockSymbolType.OptionalOpening );
                    blocks.Add( d.OptionalBlockClosingSymbol, BlockSymbolType.OptionalClosing );
                }
                return blocks;
            }
        }

        /// <summary>
        /// Recreates the table when Initialize has set it to null, so callers never see null.
        /// </summary>
        internal Dictionary<string, GrammarStatement> StatementTable
        {
            get
            {
                if (statements == null)
                {
                    statements = new Dictionary<string, GrammarStatement>();
                }

                return statements;
            }
        }

        #endregion internal

        #region public

        #region Notation

        /// <summary>
        /// Gets a reference to the <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParserNotation"/> 
        /// that configures the content of this EbnfParser.
        /// </summary>
        public EbnfParserNotation Notation
        {
            // Same instance for the parser's lifetime; changing its properties changes how the
            // next parse reads text.
            get
            {
                return this.notationDefinition;
            }
        }

        /// <summary>
        /// The propertyName argument is ignored: every regex in the list and the Blocks map are
        /// cleared together, and each is rebuilt from the current notation on next access.
        /// </summary>
        internal void OnNotationChanged( string propertyName )
        {
            regexEOS =
            regexSpecialSequence =
            regexQuote =
            regexGrouping =
            regexOptionalGrouping =
            regexRepetitionGrouping =
            regexCommentBlock =
            regexRepetitionOperator =
            regexInteger =
            regexAssignmentOperator =
            regexIdentifier =
                null;

            // Cleared so the next Blocks access picks up new delimiter symbols.
            this.blocks = null;
        }

        #endregion Notation

        internal Regex RegexWhitespace
        {
            get
            {
                return regexWhitespace;
            }
        }

        /// <summary>
        /// The quote symbol is escaped so it matches literally, even when it is a regex
        /// metacharacter.
        /// </summary>
        internal Regex RegexQuote
        {
            get
            {
                if (regexQuote == null)
                {
                    string s = notationDefinition.QuoteSymbol;
                    s = Regex.Escape( s );

                    regexQuote = Utilities.CreateRegexCompiled( s );
                }

                return regexQuote;
            }
        }

        /// <summary>
        /// Built from NewLine at first access, so it reflects whichever newline style was in effect
        /// then; only the NewLine setter clears it.
        /// </summary>
        internal Regex RegexNewline
        {
            get
            {
                if (regexNewline == null)
                {
                    string s = NewLine;
                    s = Regex.Escape( s );
                    regexNewline = Utilities.CreateRegexCompiled( s );
                }
                return regexNewline;
            }
        }

        /// <summary>
        /// Escaping both delimiters lets a notation use "(" and ")", which would otherwise be regex
        /// syntax.
        /// </summary>
        internal Regex RegexGrouping
        {
            get
            {
                if (regexGrouping == null)
                {
                    string so, sc;
                    so = notationDefinition.GroupingBlockOpeningSymbol;
                    sc = notationDefinition.GroupingBlockClosingSymbol;

                    so = Regex.Escape( so );
                    sc = Regex.Escape( sc );

                    regexGrouping = Utilities.CreateRegexCompiled(string.Format( pattern_Grouping, so, sc) );
                }

                return regexGrouping;
            }
        }

        /// <summary>
        /// Same shape as RegexGrouping, using the optional block delimiters.
        /// </summary>
        internal Regex RegexOptionalGrouping
        {
            get
            {
                if (regexOptionalGrouping == null)
                {
                    string so, sc;                    
                    so = notationDefinition.OptionalBlockOpeningSymbol;
                    sc = notationDefinition.OptionalBlockClosingSymbol;

                    so = Regex.Escape( so );
                    sc = Regex.Escape( sc );

                    regexOptionalGrouping = Utilities.CreateRegexCompiled( string.Format(pattern_Grouping, so, sc) );
                }

                return regexOptionalGrouping;
            }
        }

        /// <summary>
        /// Same shape as RegexGrouping, using the repetition block delimiters.
        /// </summary>
        internal Regex RegexRepetitionGrouping
        {
            get
            {
                if (regexRepetitionGrouping == null)
                {
                    string so, sc;

                    so = notationDefinition.RepetitionBlockOpeningSymbol;
                    sc = notationDefinition.RepetitionBlockClosingSymbol;

                    so = Regex.Escape( so );
                    sc = Regex.Escape( sc );

                    regexRepetitionGrouping = Utilities.CreateRegexCompiled(string.Format(pattern_Grouping, so, sc));
                }

                return regexRepetitionGrouping;
            }
        }

        /// <summary>
        /// Matches an optional count and the repetition operator, built from
        /// pattern_RepetitionOperator.
        /// </summary>
        internal Regex RegexRepetitionOperator
        {
            get
            {
                if (regexRepetitionOperator == null)
                {
                    string s = notationDefinition.RepetitionOperatorSymbol;
                    s = Regex.Escape( s );

                    regexRepetitionOperator = Utilities.CreateRegexCompiled(string.Format(pattern_RepetitionOperator, s));
                }

                return regexRepetitionOperator;

            }
        }

        /// <summary>
        /// Singleline lets the lazy part cross newlines, so one statement may span several lines
        /// until a terminator ends a line.
        /// </summary>
        internal Regex RegexEOS
        {
            get
            {
                if (regexEOS == null)
                {
                    string s = notationDefinition.EndOfStatementSymbol;
                    s = Regex.Escape( s );
                    string rs = string.Format( pattern_EOS, s );

                    // ParseLine walks this regex's matches in order to find statement boundaries.
                    regexEOS = Utilities.CreateRegexCompiled(rs,RegexOptions.Singleline );
                }
                return regexEOS;
            }
        }

        /// <summary>
        /// The escaped special-sequence symbol fills both ends of pattern_SpecialSequence;
        /// Singleline lets a sequence such as an XML block span lines.
        /// </summary>
        internal Regex RegexSpecialSequence
        {
            get
            {
                string s = notationDefinition.SpecialSequenceSymbol;
                if (regexSpecialSequence == null)
                {
                    s = Regex.Escape( s );

                    //We need to take care of escaping the escape characters appropriately.
                    string rs = string.Format( pattern_SpecialSequence, s );

                    regexSpecialSequence = Utilities.CreateRegexCompiled(rs, RegexOptions.Singleline);
                }
                return regexSpecialSequence;
            }
        }

        /// <summary>
        /// Singleline lets "." match newlines, so a block comment can cover several lines.
        /// </summary>
        internal Regex RegexCommentBlock
        {
            get
            {
                if (regexCommentBlock == null)
                {
                    string so, sc;
                    so = notationDefinition.CommentBlockOpeningSymbol;
                    sc = notationDefinition.CommentBlockClosingSymbol;

                    so = Regex.Escape( so );
                    sc = Regex.Escape( sc );

                    string p = string.Format( pattern_CommentBlock, so, sc );
                    regexCommentBlock = Utilities.CreateRegexCompiled(p, RegexOptions.Singleline);
                }

                return regexCommentBlock;
            }

        }

        /// <summary>
        /// No Singleline is needed here, because the pattern stops at the first CR or LF.
        /// </summary>
        internal Regex RegexCommentLine
        {
            get
            {
                if (regexCommentLine == null)
                {
                    string so = notationDefinition.CommentLineSymbol;
                    so = Regex.Escape( so );

                    string p = string.Format( pattern_CommentLine, so );
                    regexCommentLine = Utilities.CreateRegexCompiled(p);
                }

                return regexCommentLine;

            }
        }

        /// <summary>
        /// Does not depend on the notation; it matches a run of decimal digits anywhere in the
        /// text.
        /// </summary>
        internal Regex RegexInteger
        {
            get
            {
                if (regexInteger == null)
                {
                    regexInteger = Utilities.CreateRegexCompiled(pattern_Integer);
                }

                return regexInteger;

            }

        }

        /// <summary>
        /// Escaped so an assignment symbol such as "=" or "::=" matches literally.
        /// </summary>
        internal Regex RegexAssignmentOperator
        {
            get
            {
                if (regexAssignmentOperator == null)
                {
                    string p = notationDefinition.AssignmentSymbol;
                    p = Regex.Escape( p );
                    regexAssignmentOperator = Utilities.CreateRegexCompiled(p);
                }
                return regexAssignmentOperator;
            }
        }

        /// <summary>
        /// Anchored with ^, so it only matches an identifier at the very start of the string passed
        /// in; \p{L} also admits any Unicode letter.
        /// </summary>
        internal Regex RegexIdentifier
        {
            get
            {
                //Chars accepted here are only valid for symbols only. Kleene + and - characters are handled later.
                if (regexIdentifier == null)
                {
                    regexIdentifier = Utilities.CreateRegexCompiled(pattern_Identifier);
                }
                return regexIdentifier;
            }
        }

        /// <summary>
        /// Not notation-dependent; built once from pattern_XmlTag.
        /// </summary>
        internal Regex RegexXmlTag
        {
            get
            {
                if (regexXmlTag == null)
                {
                    regexXmlTag = Utilities.CreateRegexCompiled( pattern_XmlTag );
                }
                return regexXmlTag;
            }
        }

        /// <summary>
        /// Not notation-dependent; built once from pattern_XmlValue.
        /// </summary>
        internal Regex RegexXmlValue
        {
            get
            {
                if (regexXmlValue == null)
                {
                    regexXmlValue = Utilities.CreateRegexCompiled(pattern_XmlValue);
                }

                return regexXmlValue;
            }
        }

        /// <summary>
        /// Not notation-dependent; built once from pattern_AnythingUpToWordBreak.
        /// </summary>
        internal Regex RegexAnything
        {
            get
            {
                if (regexAnything == null)
                {
                    regexAnything = Utilities.CreateRegexCompiled(pattern_AnythingUpToWordBreak);
                }
                return regexAnything;
            }
        }

        /// <summary>
        /// Static lazy initialization with no lock; two threads racing may each build the regex,
        /// and the last assignment wins.
        /// </summary>
        internal static Regex RegexXmlEscapeCode
        {
            get
            {
                if (regexXmlEscapeCode == null)
                {
                    regexXmlEscapeCode = Utilities.CreateRegexCompiled( pattern_XmlEscapeCode );
                }
                return regexXmlEscapeCode;
            }
        }

        /// <summary>
        /// Gets the <see cref="Synetors.SyntaxParsing.Ebnf.Grammar"/> that was generated by the EbnfParser.
        /// </summary>
        public Grammar Grammar
        {
            // Created on demand. Parse(string) sets the field to null after a failed parse, so a
            // later read yields a fresh empty Grammar instead of a partial one.
            get
            {
                if (grammar == null)
                {
                    grammar = new Grammar();
                }

                return grammar;
            }
        }

        /// <summary>
        /// Text of the most recent parse as read from the caller or file.
        /// </summary>
        internal string Input
        {
            get
            {
                return input;
            }
        }

        /// <summary>
        /// Gets or sets the new line symbol used when parsing the EBNF statement.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If this property is null or empty, the <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParser"/> uses the new line detected
        /// in the grammar document, or <see cref="System.Environment.NewLine"/> if none was detected.
        /// </para>
        /// </remarks>
        public string NewLine
        {
            // Precedence: an explicitly set value, then the style detected from the parsed text,
            // then Environment.NewLine.
            get
            {
                if (string.IsNullOrEmpty( newLine ))
                {
                    if (string.IsNullOrEmpty( autoDetectedNewLine ))
                    {
                        return Environment.NewLine;
                    }
                    return autoDetectedNewLine;
                }
                return newLine;
            }
            // Only a real change clears the cached newline regex and offset list, so GetLineNumber
            // recomputes lines with the new style.
            set
            {
                if (value != newLine)
                {
                    regexNewline =
                    null;
                    newLines = null;
                    newLine = value;
                }

            }
        }

        /// <summary>
        /// Records the newline style of the text without changing it, so character offsets in
        /// errors still match the caller's text. Environment.NewLine wins whenever it appears
        /// anywhere; otherwise a bare "\n" is taken. On Windows, "a;\r\nb;" gives "\r\n" and
        /// "a;\nb;" gives "\n". Text with neither leaves the previous detection in place.
        /// </summary>
        private void VerifyNewLine( ref string s )
        {
            if (string.IsNullOrEmpty( s ))
            {
                return;
            }
            /*
             Consequent type of newline should be made explicit, so we do NOT want to replace one kind
             with another kind. if we did we would throw off reported character position indexes when validating.
             */
            if (s.Contains( Environment.NewLine ))
            {
                autoDetectedNewLine = Environment.NewLine;
                return;
            }
            if (s.Contains( "\n" ))
            {
                autoDetectedNewLine = "\n";
            }
            return;
        }

        /// <summary>
        /// Lazily recreated with a case-insensitive comparer if it is ever null.
        /// </summary>
        internal Dictionary<string, StatementToken> SymbolDeclarationTable
        {
            get
            {
                if (symbolDeclarationTable == null)
                {
                    symbolDeclarationTable = new Dictionary<string, StatementToken>( StringComparer.InvariantCultureIgnoreCase );
                }
                return symbolDeclarationTable;
            }
        }

        /// <summary>
        /// Built once from the notation. The repetition operator maps to SyntacticFactor, and only
        /// the opening block symbols appear, mapped to their group types. Dictionary.Add throws if
        /// two of these symbols coincide.
        /// </summary>
        internal Dictionary<string, StatementTokenType> Operators
        {
            get
            {
                if (operators == null)
                {
                    operators = new Dictionary<string, StatementTokenType>();
                    operators.Add( notationDefinition.AlternationOperatorSymbol, StatementTokenType.AlternationOperator );
                    operators.Add( notationDefinition.ConcatenationOperatorSymbol, StatementTokenType.ConcatenationOperator );
                    operators.Add( notationDefinition.NegationOperatorSymbol, StatementTokenType.NegationOperator );
                    operators.Add( notationDefinition.ConjunctionOperatorSymbol, StatementTokenType.ConjunctionOperator );
                    operators.Add( notationDefinition.RepetitionOperatorSymbol, StatementTokenType.SyntacticFactor );
                    operators.Add( notationDefinition.GroupingBlockOpeningSymbol, StatementTokenType.Group );
                    operators.Add( notationDefinition.OptionalBlockOpeningSymbol, StatementTokenType.OptionalGroup );
                    operators.Add( notationDefinition.RepetitionBlockOpeningSymbol, StatementTokenType.RepetitionGroup );
                }
                return operators;
            }
        }

        /// <summary>
        /// Deferred iterator over every statement's FlatList; changing StatementTable while a
        /// caller is still enumerating makes the dictionary enumerator throw.
        /// </summary>
        internal IEnumerable<StatementToken> Tokens
        {
            get
            {
                Dictionary<string, GrammarStatement>.ValueCollection statements = this.StatementTable.Values;
                foreach (GrammarStatement statement in statements)
                {
                    List<StatementToken> tokens = statement.FlatList;
                    foreach (StatementToken token in tokens)
                    {
                        yield return token;
                    }
                }
            }
        }

        /// <summary>
        /// Created on demand so callers can always add to it; Initialize clears it rather than
        /// replacing it.
        /// </summary>
        internal List<SpecialSequence> SpecialSequences
        {
            get
            {
                if (specialSequences == null)
                {
                    specialSequences = new List<SpecialSequence>();
                }
                return specialSequences;
            }
        }

        /// <summary>
        /// Clears per-parse state. statements and the comment table become null, while errors,
        /// symbol tables and special sequences are cleared in place, so references held elsewhere
        /// stay valid but empty. grammar.Reset empties the existing Grammar instead of replacing
        /// it.
        /// </summary>
        internal void Initialize()
        {
            this.startSymbolName = null;
            this.whitespacePattern = null;
            this.whitespaceSymbolName = null;
            this.statements= null;
            this.newLines = null;

            if (this.commentTable != null)
            {
                this.commentTable = null;
            }
            if (errors != null)
            {
                errors.Clear();
            }
            if (symbolNameTable != null)
            {
                symbolNameTable.Clear();
            }
            if (specialSequences != null)
            {
                specialSequences.Clear();
            }
            if (symbolDeclarationTable != null)
            {
                symbolDeclarationTable.Clear();
            }
            if (grammar!= null)
            {
                grammar.Reset();
            }

        }

        /// <summary>
        /// Parses an EBNF document. If it was successfully parsed, the <see cref="Synetors.SyntaxParsing.Ebnf.Grammar"/> document can 
        /// be accessed through the <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParser.Grammar"/> property.
        /// </summary>
        /// <param name="input">The string document to parse.</param>
        /// <returns>An <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParseResult"/> instance. If there were errors parsing the string document, this object will contain the errors when parsing encountered an error.</returns>
        public EbnfParseResult Parse( string input )
        {
            // Only this overload discards the grammar on failure; the file overload returns
            // LoadHelper's result without doing so.
            EbnfParseResult result = LoadHelper(input);
            if (!result.Success)
            {
                grammar = null;
            }
            return result;
        }

        /// <summary>
        /// Runs the whole pipeline in a fixed order. The steps are reset, newline detection,
        /// comment indexing, statement parsing, statement table, whitespace settings, rule trees
        /// and start symbol. Each step depends on state left by the one before.
        /// </summary>
        private EbnfParseResult LoadHelper(string input)
        {
            // Taken before Initialize sets the field to null, so statements from the previous
            // parse can be passed to ParseStatements as the recycled set.
            Dictionary<string, GrammarStatement> reusedStatements = this.statements;


            Initialize(); 

            //the variable input is a stack. Various methods keep pulling stuff
            //off the stack until it's parsed. It gets used to pass state too.
            this.input = input;
            // Must run before anything computes positions or lines, because NewLine and
            // GetLineNumber depend on the detected style.
            VerifyNewLine( ref this.input );

            // Comments are indexed before statements are split, because ParseLine skips
            // terminators inside comments and ParseComment looks comments up by offset.
            this.ParseComments( this.input );

            //we create a list of statements first.
            List<GrammarStatement> statementList = this.ParseStatements(reusedStatements);

            string statementText;

            // A statement with an empty key is skipped, and when two statements share a key the
            // first one added stays in the table.
            foreach(GrammarStatement statement in statementList)
            {
                statementText = statement.Key;
                if(!string.IsNullOrEmpty(statementText))
                    if (!this.StatementTable.ContainsKey(statement.Key))
                    {
                        this.StatementTable.Add(statement.Key, statement);
                    }   
            }

            // These two values are only copied when something during the parse set them; otherwise
            // the grammar keeps its own values.
            if (!string.IsNullOrEmpty(this.whitespacePattern))
            {
                this.grammar.WhitespacePattern = this.whitespacePattern;
            }
            if (!string.IsNullOrEmpty(this.whitespaceSymbolName))
            {
                this.grammar.WhitespaceSymbolName = this.whitespaceSymbolName;
            }

            #region BuildRuleTree
            // Must follow filling StatementTable, because BuildRuleTree iterates it to find each
            // non-terminal's defining statement.
            this.BuildRuleTree();
            #endregion //BuildRuleTree

            #region Set StartSymbol
            // The start symbol is resolved only now, after every non-terminal has been registered
            // by ParseStatements.
            if (!string.IsNullOrEmpty(this.startSymbolName))
            {
                grammar.StartSymbol = grammar.NonTerminalSymbols[this.startSymbolName];
            }
            #endregion //Set StartSymbol

            // The result wraps the error values, or null when no error was ever logged; it is also
            // kept in lastResult.
            this.lastResult=
            new EbnfParseResult(this.errors != null ? this.errors.Values : null);

            return lastResult;

        }


        /// <summary>
        /// Parses an EBNF document read from a file. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// When using the EbnfParser in this way, please 
        /// note that the actual length of the file may contain the BOM or the parser may populate errors in the 
        /// <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParseError"/> object that contain information about BOM characters potentially causing the parsing error.
        /// </para>
        /// </remarks>
        /// <param name="filename">The file name that contains the grammar to parse.</param>
        /// <param name="encoding">An <see cref="System.Text.Encoding"/> describing the encoding of the file.</param>
        /// <returns>An <see cref="Synetors.SyntaxParsing.Ebnf.EbnfParseResult"/> instance. If there were errors parsing the string document, this object will contain the errors when parsing encountered an error.</returns>
        public EbnfParseResult Parse( string filename, System.Text.Encoding encoding )
        {
            // Throws FileNotFoundException with no message or file name when the path does not
            // exist.
            if (!System.IO.File.Exists( filename ))
            {
                throw new System.IO.FileNotFoundException();
            }

            // Reads the whole file with the given encoding; any BOM handling is left to
            // File.ReadAllText.
            string input = System.IO.File.ReadAllText( filename, encoding );
            return LoadHelper(input);

        }

        /// <summary>
        /// Ignores a null declaration or one without a symbol. A second start symbol logs
        /// DuplicateStartSymbol at the declaration's position, and the first name is kept.
        /// </summary>
        private void SetStartSymbolName( NonTerminalSymbolDeclaration ntsDec )
        {
            if (ntsDec == null || ntsDec.NonTerminalSymbol == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty( this.startSymbolName ))
            {
                LogError( ntsDec.Statement, ntsDec.CharacterPosition, EbnfParseErrorReason.DuplicateStartSymbol, ntsDec.Text );
                return;
            }
            this.startSymbolName = ntsDec.NonTerminalSymbol.Name;
        }

        /// <summary>
        /// Overwrites the start symbol name without any duplicate check.
        /// </summary>
        internal void SetStartSymbolName( string value )
        {
            this.startSymbolName = value;
        }

        #endregion public


        #region private

        /// <summary>
        /// Finds the length of the next statement in input, which starts at document offset
        /// charPos. Matches of the end-of-statement regex are contiguous, so charCount is the
        /// offset just past the current match. A match ending inside a comment is skipped and the
        /// next is added on. Returns 0 when every terminator lies inside a comment or none exists.
        /// </summary>
        private int ParseLine( Regex regexEOS, int charPos, string input, out string line )
        {
            line = string.Empty;
            int charCount = 0;

            Match matchEOS = regexEOS.Match( input );
            while (matchEOS.Success)
            {
                charCount += matchEOS.Length;
                int actualCharacterPosition = charPos + charCount;

                // For "a (* x;\n *) b;\n", the first match ends after "x;" inside the comment, so
                // the loop continues and the line becomes "a (* x;\n *) b;".
                if (IsInCommentBlock( actualCharacterPosition ))
                {
                    matchEOS = matchEOS.NextMatch();
                }
                else
                {
                    line = input.Substring( 0, charCount );
                    break;
                }
            }

            return line.Length;
        }

        /// <summary>
        /// Splits the text into statements, then resolves symbols in several passes over the whole
        /// list. The passes are: special sequences, declarations, the grammar sequence again,
        /// literal and identifier resolution, then validation and reduction. Later passes rely on
        /// symbols registered by earlier ones, so forward references resolve.
        /// </summary>
        internal List<GrammarStatement> ParseStatements(Dictionary<string, GrammarStatement> recycled)
        {
            this.recycledCount = 0;

            // Reading the property creates the Grammar if needed; the local then refers to the
            // same instance as the field.
            Grammar grammar = this.Grammar;

            string input = this.input;
            List<GrammarStatement> statementList = new List<GrammarStatement>();

            #region Statement Initialization

            var s = this.notationDefinition.EndOfStatementSymbol;
            var q = this.notationDefinition.QuoteSymbol;

            // Absolute offset in the document of the start of the remaining input; it is passed by
            // ref to GrammarStatement.ParseLine and by value to ParseLine.
            int charPos = 0;


            Regex regexEOS = this.RegexEOS;
            Dictionary<string, object> attributes = new Dictionary<string, object>();


            #endregion Statement Initialization

            #region Statement iteration

            // input here is a local working copy that shrinks as statements are removed from its
            // front; this.input keeps the full text.
            while (input.Length > 0)
            {
                #region Normal Statement child

                //This pulls off "statements" of EBNF
                string line = string.Empty;
                int lineLength = ParseLine( regexEOS, charPos, input, out line );
                // A positive length means a terminator was found outside comments; input is
                // shortened by that many characters before the statement is tokenized.
                if (lineLength > 0)
                {
                    StatementToken.Consume( ref input, lineLength );
                    GrammarStatement statement = GrammarStatement.ParseLine(this, recycled, line, ref charPos);

                    statementList.Add(statement);

                    // Special sequences are collected here in document order, before any symbol is
                    // registered.
                    if (statement.IsXmlSpecialSequence)
                    {
                        SpecialSequences.Add( statement.SpecialSequence );
                    }
                    
                }
                    #endregion Normal Statement child

                else
                {
                    #region Last statement child
                    // No terminator remains outside comments, so the rest of the text is one final
                    // statement, such as a last rule with no newline after it, and the loop ends.
                    GrammarStatement statement = GrammarStatement.ParseLine(this, recycled, input, ref charPos);
                    statementList.Add(statement);
                    if (statement.IsXmlSpecialSequence)
                    {
                        SpecialSequences.Add( statement.SpecialSequence );
                    }
                    break;

                    #endregion Last statement child

                }

            }


            #endregion Statement iteration


            // Both symbol collections are emptied, so symbols come only from this parse's special
            // sequences and statements.
            NonTerminalSymbolsCollection intSyms = grammar.NonTerminalSymbols;
            TerminalSymbolsCollection termSyms = grammar.TerminalSymbols;
            termSyms.Clear();
            intSyms.Clear();

            NonTerminalSymbol nts = null;
            TerminalSymbol ts = null;

            #region SpecialSequence processing

            // Terminal symbols from a terminalsymbols sequence are registered first, so a later
            // declaration that reuses one of their names is reported as a duplicate. The grammar
            // sequence follows, and lexer states come last.
            this.ProcessXmlSpecialSequences(false, true, false);
            this.ProcessXmlSpecialSequences( true, false, false );

            // Holds the run of consecutive XML special-sequence statements just before a
            // declaration; that declaration takes them as attributes, and any other statement
            // empties the list.
            List<GrammarStatement> candidateSpecialSequences = new List<GrammarStatement>();
            this.ProcessXmlSpecialSequences(false, false, true);
            #endregion SpecialSequence processing

            #region Statement processing

            foreach (GrammarStatement statement in statementList)
            {
                if (!statement.IsNonTerminalSymbolDeclaration)
                {
                    #region Is not a Non-Terminal Symbol Declaration

                    // An XML special sequence extends the current run of candidates; any other
                    // non-declaration statement breaks the run.
                    if (statement.IsXmlSpecialSequence)
                    {
                        candidateSpecialSequences.Add( statement );
                    }
                    else
                    {
                        candidateSpecialSequences.Clear();
                    }

                    continue;

                    #endregion Is not a Non-Terminal Symbol Declaration

                }
                else if (statement.WasRecycled)
                {
                    #region Statement was recycled
                    
                    // A recycled statement keeps the symbol from the previous parse; it is added
                    // back only if no symbol of that kind and name exists yet.
                    object symbol = statement.LastSymbol;

                    nts = symbol as NonTerminalSymbol;
                    ts = nts == null ? symbol as TerminalSymbol : null;


                    if (nts != null)
                    {
                        if (intSyms.Exists( nts ) == false)
                        {
                            InitializeForReuse(nts);

                            intSyms.AddHelper(nts.Name, nts);
                        }
                    }

                    // Check for term symbol
                    else if (ts != null)
                    {
                        if (termSyms.Exists( ts ) == false)
                        {
                            InitializeForReuse(ts);
                            termSyms.AddHelper( ts.Name, ts );
                        }
                    }

                    // Recycled declarations still get terminal symbols created for their literal
                    // strings.
                    if (ts != null || nts != null)
                    {
                        CreateTerminalSymbolsFromLiteralStringTokens( statement );
                    }

                    candidateSpecialSequences.Clear();

                    continue;
                    #endregion Statement was recycled
                }
                else
                {
                    #region Statement child

                    // New declaration: a name already used by a terminal or non-terminal logs
                    // DuplicateIdentifier and no symbol is created.
                    bool hasError = false;
                    bool hasDeclaration = statement.declarationToken != null;
                    SymbolToken sid = null;
                    string resultSymId = hasDeclaration ? statement.declarationToken.Text : string.Empty;

                    #region Statement Declaration

                    if (statement.declarationToken != null)
                    {
                        if (!string.IsNullOrEmpty(resultSymId))
                        {
                            // For example, a name defined in a terminalsymbols sequence and also
                            // declared as "name = ...;" is a duplicate.
                            if (termSyms.Exists(resultSymId) || intSyms.Exists(resultSymId))
                            {
                                hasError = true;

                                LogError(statement, statement.declarationToken.CharacterPosition,
                                                    EbnfParseErrorReason.DuplicateIdentifier,
                                                    resultSymId);
                            }
                        }
                    }


                    // The non-terminal is created only when the name is free, and it gets a
                    // declaration token at the original token's position.
                    if (hasDeclaration && !hasError && !intSyms.Exists(resultSymId))
                    {
                        nts = intSyms.Add(resultSymId);
                        NonTerminalSymbolDeclaration ntsDec = new NonTerminalSymbolDeclaration(statement, nts.Name, statement.declarationToken.CharacterPosition);
                        sid = ntsDec;

                        // The run of special sequences just before this declaration supplies its
                        // attributes.
                        if (candidateSpecialSequences != null && candidateSpecialSequences.Count > 0)
                        {
                            nts.ParseAttributes(candidateSpecialSequences);
                        }
                    }
                    #endregion Statement Declaration

                    // Statements with errors skip terminal creation for their literal strings.
                    if (!hasError && statement.HasUnnamedTerminals)
                    {
                        CreateTerminalSymbolsFromLiteralStringTokens( statement );
                    }

                    if (sid != null)
                    {
                        if (statement.declarationTokenIndex >= 0)
                        {
                            // Inserting at the index pushes the original declaration token one
                            // place right, and RemoveAt(index + 1) removes it, so the list keeps
                            // its length and order.
                            statement.FlatList.Insert(statement.declarationTokenIndex, sid);
                            statement.FlatList.RemoveAt(statement.declarationTokenIndex + 1);
                        }
                        // The statement's key becomes the declared name, which is how LoadHelper
                        // and BuildRuleTree find it.
                        statement.Key = resultSymId;
                        this.SymbolDeclarationTable.Add(resultSymId, sid);
                    }

                    candidateSpecialSequences.Clear();
                    #endregion Statement child
                }

            }

            #endregion Statement processing

            #region Special Sequences

            // Second pass over the grammar sequence, now that non-terminals exist. The attribute
            // names passed to InitializeFrom depend on which collections are empty at call time,
            // so the startsymbol entry goes only to the earlier call.
            this.ProcessXmlSpecialSequences( true, false, false ); //grammar

            #endregion Special Sequences

            #region LiteralString and Identifier processing

            // Runs after every declaration is registered, so an identifier may refer to a rule
            // declared further down the document.
            foreach (GrammarStatement statement in statementList)
            {
                ConvertLiteralStringAndIdentifierTokens( statement );
            }


            #endregion LiteralString and Identifier processing

            #region Statement Simplify/Cleanup
            
            // Final cleanup: recycled statements drop their recycled state, keyless statements get
            // a unique GUID key, and declarations are validated and reduced.
            foreach (GrammarStatement statement in statementList)
            {
                if (statement.WasRecycled)
                {
                    statement.ClearRecycledState();
                    continue;
                }

                if (string.IsNullOrEmpty(statement.Key))
                {
                    // A GUID key stops LoadHelper from skipping the statement and keeps it from
                    // colliding with other keyless statements.
                    statement.Key = System.Guid.NewGuid().ToString();
                    continue;
                }

                if (statement.IsNonTerminalSymbolDeclaration == false)
                {
                    continue;
                }
                else
                {
                    #region Non-Terminal Symbol Declaration

                    // Validation and reduction work on the significant tokens after the assignment
                    // symbol, while TransformGroups runs on the reduced result, so this order has
                    // to be kept.
                    List<StatementToken> simplifiedTokens = RemoveNonOperatorTokens(statement.FlatList);
                    List<StatementToken> tokens = statement.TokenList;

                    statement.Validate(simplifiedTokens);
                    statement.Reduce(simplifiedTokens, tokens);
                    statement.TransformGroups();

                    #endregion Non-Terminal Symbol Declaration
                }
            }

            #endregion Statement Simplify/Cleanup

            return statementList;
        }

        /// <summary>
        /// The three flags choose which of the grammar, terminalsymbols and lexerstates sequences
        /// are applied in this call. Custom special sequences are ignored, root names are compared
        /// in lower case, and when a root name appears more than once the last one wins.
        /// </summary>
        private void ProcessXmlSpecialSequences( bool grammar, bool terminalSymbols, bool lexerStates )
        {
            #region Special Sequences

            // Nothing happens when the document contains no special sequences.
            if (this.specialSequences == null
                || this.specialSequences.Count == 0)
            {
                return;
            }


            SpecialSequence grammarSequence = null;
            SpecialSequence terminalSymbolSequence = null;
            SpecialSequence lexerStatesSequence = null;

            foreach (SpecialSequence ss in this.specialSequences)
            {
                if (ss.SpecialSequenceType == SpecialSequenceType.CustomSpecialSequence)
                {
                    continue;
                }

                string rpn = ss.RootElementName.ToLower();
                switch (rpn)
                {
                    case "grammar":
                        grammarSequence = ss;
                        break;
                    case "terminalsymbols":
                        terminalSymbolSequence = ss;
                        break;
                    case "lexerstates":
                        lexerStatesSequence = ss;
                        break;

                }
            } 

            #endregion Special Sequences

            #region TerminalSymbol processing

            #region Default Xml Special Sequence processing

            if (grammar && grammarSequence != null)
            {
                Grammar targetGrammar = this.Grammar;

                Dictionary<string, object> globalAttributes = new Dictionary<string,object>( StringComparer.InvariantCultureIgnoreCase );
                // These entries depend on whether the collections are empty when the call is made,
                // so they differ between the early call and the later call.
                if (targetGrammar.NonTerminalSymbols.Count == 0)
                {
                    globalAttributes.Add("startsymbol", null);
                }
                if (targetGrammar.TerminalSymbols.Count == 0)
                {
                    globalAttributes.Add("whitespacesymbolname", null);
                    globalAttributes.Add("newlinesymbolname", null);
                }


                this.grammar.InitializeFrom( this, grammarSequence.XmlValueTokens, globalAttributes );
            }

            if (terminalSymbols && terminalSymbolSequence != null)
            {
                this.grammar.InitializeTerminalSymbols( this, terminalSymbolSequence, terminalSymbolSequence.TokenList );
            }

            if (lexerStates && lexerStatesSequence != null)
            {
                this.grammar.InitializeLexerStates( this, lexerStatesSequence, lexerStatesSequence.TokenList );
            }

            #endregion Default Xml Special Sequence processing

            #endregion TerminalSymbol processing

        }

        /// <summary>
        /// Resolves the tokens of a declaration into symbol tokens. For a recycled statement,
        /// symbol tokens whose symbols are gone are turned back into literal string or identifier
        /// tokens. Otherwise every token after the first assignment is resolved. Extra identifiers
        /// before the assignment and extra assignment symbols are reported.
        /// </summary>
        private void ConvertLiteralStringAndIdentifierTokens(GrammarStatement statement)
        {
            if (!statement.IsNonTerminalSymbolDeclaration)
            {
                return;
            }
            Grammar grammar = this.Grammar;

            List<StatementToken> tokenList = statement.FlatList;

            if (statement.WasRecycled)
            {
                // Recycled path: each symbol token is checked against the current grammar.
                List<SymbolToken> syms = SymbolToken.GetSymbolTokens(statement);

                foreach (SymbolToken st in syms)
                {
                    TerminalSymbolToken tst = st as TerminalSymbolToken;
                    NonTerminalSymbolToken nsym = tst == null ? st as NonTerminalSymbolToken : null;


                    if (tst != null)
                    {
                        TerminalSymbol ts = null;


                        if (!tst.FromReference)
                        {
                            string symName = null;
                            TerminalSymbolComparison symType = TerminalSymbolComparison.Literal;

                            if (tst.GetValue(out symName, out symType))
                            {
                                grammar.TerminalSymbols.Exists(symName, out ts);
                            }
                        }
                        else
                        {
                            // Named syms are already handled by this point
                            string name = tst.Text;
                            grammar.TerminalSymbols.Exists(name, out ts);

                        }

                        if (ts == null)
                        {
                            // FlatListIndex gives the token's slot, so the replacement keeps its
                            // position in the statement.
                            int index = tst.FlatListIndex;
                            statement.FlatList[index] = LiteralStringToken.FromTerminalSymbolToken(tst);
                        }
                    }
                    else if (nsym != null)
                    {
                       NonTerminalSymbol nts =null;
                       string name = nsym.Text;
                       if(!grammar.NonTerminalSymbols.Exists(name, out nts))
                       {
                           int index = nsym.FlatListIndex;
                           statement.FlatList[index] = SymbolToken.ToIdentifierToken(nsym);
                       }
                    }
                }


                return;
            }
            
            // Holds every assignment token seen; once it is non-empty, the tokens that follow are
            // resolved rather than just collected.
            List<AssignmentToken> excludedReferenceTokens = new List<AssignmentToken>();
            List<IdentifierToken> namedSymbols = new List<IdentifierToken>();

            for (int itemIndex = 0, count = tokenList.Count; itemIndex < count; itemIndex++)
            {
                StatementToken token = tokenList[itemIndex];

                // The assignment token is added before the identifier check, so identifiers from
                // this point on are no longer counted as declared names.
                if (token is AssignmentToken)
                {
                    excludedReferenceTokens.Add((token as AssignmentToken)); 
                }

                IdentifierToken iid = token as IdentifierToken;
                // Identifiers before the first assignment are the declared names; in "a b = c;",
                // both a and b are collected here.
                if (iid != null && excludedReferenceTokens.Count == 0)
                {
                    namedSymbols.Add(iid);
                }

                if (excludedReferenceTokens.Count == 0)
                {
                    continue;
                }

                #region Symbol Creation

                LiteralStringToken lsd = token as LiteralStringToken;
                if (lsd != null)
                {
                    // Every literal string on the right-hand side becomes a terminal symbol token
                    // in the same slot.
                    TerminalSymbolToken tokenToAdd = TerminalSymbolToken.FromLiteralStringToken(grammar, this, lsd);


                    tokenList[itemIndex] = tokenToAdd;
                }

                IdentifierToken ilid = token as IdentifierToken;
                if (ilid != null)
                {
                    string name = ilid.Text;
                    TerminalSymbol ts = null;
                    NonTerminalSymbol nts = null;
                    // Terminal symbols are looked up first, so a name shared by a terminal and a
                    // non-terminal resolves to the terminal.
                    if (grammar.TerminalSymbols.Exists(name, true, out ts) == false)
                    {
                        grammar.NonTerminalSymbols.Exists(name, out nts);
                    }
                    // As a last resort, an identifier that equals the whitespace symbol name,
                    // ignoring case, refers to the grammar's whitespace symbol.
                    if(nts == null
                        && ts == null
                        && string.IsNullOrEmpty(whitespaceSymbolName) == false
                        && string.IsNullOrEmpty(whitespaceSymbolName) == false
                        && Utilities.EqualsIgnoreCase(ilid.Text, whitespaceSymbolName))
                    {
                        ts = this.Grammar.WhitespaceSymbol;
                    }

                    if (nts != null)
                    {
                        var ntsTok = NonTerminalSymbolToken.FromIdentifierToken( grammar, ilid );
                        tokenList[itemIndex] = ntsTok;
                    }
                    else if (ts != null)
                    {
                        var tsTok = TerminalSymbolToken.FromIdentifierToken( statement, ts, ilid );
                        tokenList[itemIndex] = tsTok;
                    }
                    else
                    {
                        // An identifier that matches no symbol stays an identifier token and is
                        // reported as UndeclaredReference.
                        LogError( statement, ilid.CharacterPosition, EbnfParseErrorReason.UndeclaredReference, ilid.Text );
                    }
                }

                #endregion Symbol Creation

            }

            //make sure there is only one of each (for instance AssignmentToken
            //The count is allowable to be > 1 for Identifiers in defining named terminal symbols
            
            if (namedSymbols.Count > 1 )
            {
                // Starts at 1 so the first declared name is accepted; in "a b = c;", b is reported
                // as InvalidDeclaration.
                for (int i = 1; i < namedSymbols.Count; i++)
                {
                    IdentifierToken dupeIdToken = namedSymbols[i];
                    LogError( statement, dupeIdToken.CharacterPosition, EbnfParseErrorReason.InvalidDeclaration, dupeIdToken.Text );
                }
            }

            // Only the first assignment symbol is allowed; each later one is reported as
            // DuplicateAssignmentSymbol at its own position.
            if(excludedReferenceTokens.Count > 1)
            {
                for (int i = 1; i < excludedReferenceTokens.Count; i++)
                {
                    AssignmentToken dupeAssignToken = excludedReferenceTokens[i];
                    LogError( statement, dupeAssignToken.CharacterPosition, EbnfParseErrorReason.DuplicateAssignmentSymbol, dupeAssignToken.Text );
                } 
            }
        }



        /// <summary>
        /// For a declaration with unnamed terminals, turns each literal string after the first
        /// assignment into a terminal symbol token. For terminal tokens that are not references and
        /// have no symbol yet, it looks the name up or calls TerminalSymbol.Create.
        /// </summary>
        private void CreateTerminalSymbolsFromLiteralStringTokens( GrammarStatement statement )
        {
            if (!statement.IsNonTerminalSymbolDeclaration)
            {
                return;
            }

            if (!statement.HasUnnamedTerminals)
            {
                return;
            }

            Grammar grammar = this.Grammar;
            TerminalSymbolsCollection termSym = grammar.TerminalSymbols;
            SpecialSequence sequence = null;
            List<StatementToken> tokenList = statement.FlatList;
            bool referenceRead = false;
            for (int itemIndex = 0, count = tokenList.Count; itemIndex < count; itemIndex++)
            {
                StatementToken token = tokenList[itemIndex];


                // Tokens before the first assignment belong to the declaration side and are
                // skipped.
                if (token is AssignmentToken)
                {
                    referenceRead = true;
                }

                if (!referenceRead)
                {
                    continue;
                }

                #region Symbol Creation

                if (token is SpecialSequence)
                {
                    sequence = token as SpecialSequence;
                }

                LiteralStringToken lsd = token as LiteralStringToken;
                TerminalSymbolToken tok = null;

                if (lsd != null)
                {
                    tok = TerminalSymbolToken.FromLiteralStringToken( grammar, this, lsd );


                    tokenList[itemIndex] = tok;
                }
                else
                {
                    tok = token as TerminalSymbolToken;
                    if (tok != null && tok.FromReference == false && tok.TerminalSymbol == null)
                    {
                        TerminalSymbol ts = null;
                        if (sequence != null)
                        {
                            SpecialSequenceType sequenceType = sequence.SpecialSequenceType;
                        }
                        
                        // The existing terminal with this name is used when present, so the same
                        // literal in many rules does not create a second symbol.
                        if (!termSym.Exists(tok.SymbolName, out ts))
                        {
                            ts = TerminalSymbol.Create(grammar, null, tok.SymbolName, TerminalSymbolComparison.Literal);
                        }
                    }
                }

                #endregion Symbol Creation

            }

        }

        /// <summary>
        /// Returns the significant tokens that follow the AssignmentToken, excluding the EndOfStatementToken.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static List<StatementToken> RemoveNonOperatorTokens(List<StatementToken> list)
        {
            // Returns null for a null list. Insignificant tokens are dropped first, then
            // everything up to and including the first assignment, any later assignment, and every
            // end-of-statement token. What remains is the right-hand side: for "a = 'x' | 'y';"
            // the significant tokens 'x', '|', 'y' are kept.
            if (list == null)
            {
                return null;
            }

            List<StatementToken> _simplifiedTokens = new List<StatementToken>();

            bool referenceRead = false;
            for (int itemIndex = 0, count = list.Count; itemIndex < count; itemIndex++)
            {
                StatementToken token = list[itemIndex];


                if (token.IsSignificant == false)
                {
                    continue;
                }

                if (token is AssignmentToken)
                {
                    referenceRead = true;
                }
                else if (referenceRead && ((token is EndOfStatementToken) == false))
                {
                    _simplifiedTokens.Add(token);
                }


            }

            return _simplifiedTokens;
        }

        /// <summary>
        /// Rebuilds rules only for declaration statements whose key names a registered
        /// non-terminal; a declaration rejected as a duplicate gets no rules here.
        /// </summary>
        private void BuildRuleTree()
        {
            Grammar grammar = this.Grammar;
            NonTerminalSymbolsCollection intSyms = grammar.NonTerminalSymbols;


            Dictionary<string, GrammarStatement>.ValueCollection values = this.StatementTable.Values;
            NonTerminalSymbol nts;
            foreach (GrammarStatement value in values)
            {
                if (value.IsNonTerminalSymbolDeclaration)
                {
                    nts = null;
                    if (intSyms.Exists( value.Key, out nts ))
                    {
                        EbnfParser.BuildRuleTree(this, nts, value );
                    }
                }
            }
        }


        /// <summary>
        /// The old rules collection is cleared before being replaced, so anything still holding the
        /// old collection sees it empty.
        /// </summary>
        private static void BuildRuleTree( EbnfParser importer, NonTerminalSymbol nts, GrammarStatement statement )
        {
            nts.Rules.Clear();
            nts.Rules = StatementToken.ToSyntaxRulesCollection( importer, nts, statement.TokenList );
        }

        /// <summary>
        /// Returns null for a null symbol or an unknown name; the lookup ignores case, and an entry
        /// that is not a SymbolToken also gives null.
        /// </summary>
        private static SymbolToken FindSymbolToken( Symbol symbol, EbnfParser importer )
        {
            if (symbol == null)
            {
                return null;
            }
            StatementToken result = null;
            importer.SymbolDeclarationTable.TryGetValue(symbol.Name, out result);
            return result as SymbolToken;
        }

        internal EbnfParseError LogError(GrammarStatement statement, int charPos, EbnfParseErrorReason reason, string text)
        {
            return LogError( statement, charPos, reason, text, null );
        }

        /// <summary>
        /// All instance overloads store into this parser's errors dictionary through the static
        /// helper.
        /// </summary>
        internal EbnfParseError LogError(GrammarStatement statement, int charPos, EbnfParseErrorReason reason, string text, Exception exception)
        {
            return LogError( this, statement, charPos, reason, text, exception, ref this.errors );
        }

        /// <summary>
        /// Creates the dictionary on first use through the ref parameter. When an error already
        /// exists at the same position, it is returned and the new one is dropped without marking
        /// the statement. Otherwise the error is stored and the statement gets the HasErrors flag.
        /// </summary>
        internal static EbnfParseError LogError(EbnfParser importer, GrammarStatement statement, int charPos, EbnfParseErrorReason reason, string text, Exception exception, ref Dictionary<int, EbnfParseError> errors )
        {
            EbnfParseError parseError = null;
            if (errors == null)
            {
                errors = new Dictionary<int, EbnfParseError>();
            }
            else
            {
                if (errors.TryGetValue(charPos, out parseError))
                {
                    return parseError;
                }
            }
            parseError = new EbnfParseError( importer, charPos, reason, text, exception );
            errors.Add( charPos, parseError );
            if (statement != null)
            {
                statement.attributes |= GrammarStatementAttributes.HasErrors;
            }

            return parseError;

        }

        /// <summary>
        /// Finds the longest terminal or non-terminal name that starts input, ignoring case. With
        /// names "digit" and "digits" and input "digits2", "digits" wins. Equal lengths keep the
        /// first match, and terminals are checked first. Returns false and an empty name when
        /// nothing matches.
        /// </summary>
        internal bool StartsWithSymbolReference( string input, out string name, out Symbol symbol, out StatementTokenType tokenType )
        {
            Dictionary<string, NonTerminalSymbol> intSyms = this.grammar.NonTerminalSymbols.Table;
            Dictionary<string, TerminalSymbol> termSyms = this.grammar.TerminalSymbols.Table;
            symbol = null;
            name = string.Empty;
            tokenType = StatementTokenType.None;

            Dictionary<string, Symbol> matches = null;
            foreach (KeyValuePair<string, TerminalSymbol> kvp in termSyms)
            {
                if (Utilities.StartsWithIgnoreCase( input, kvp.Key ))
                {
                    if (matches == null)
                    {
                        matches = new Dictionary<string, Symbol>();
                    }
                    matches.Add( kvp.Key, kvp.Value );
                }

            }
            foreach (KeyValuePair<string, NonTerminalSymbol> kvp in intSyms)
            {
                if (Utilities.StartsWithIgnoreCase( input, kvp.Key ))
                {
                    if (matches == null)
                    {
                        matches = new Dictionary<string, Symbol>();
                    }
                    matches.Add( kvp.Key, kvp.Value );
                }
            } 
            if (matches == null)
            {
                return false;
            }

            foreach (KeyValuePair<string, Symbol> kvp in matches)
            {
                if (kvp.Key.Length > name.Length)
                {
                    name = kvp.Key;
                    symbol = kvp.Value;
                    // The token type follows the kind of the symbol that gave the longest match.
                    tokenType = symbol is TerminalSymbol ? StatementTokenType.TerminalSymbol : StatementTokenType.NonTerminalSymbol;
                }
            }
            return name.Length > 0;
        }

        internal int GetLineNumber(int charPos, out int column)
        {
            column = 1;
            if (string.IsNullOrEmpty( input ))
            {
                return 1;
            }
            // Newline offsets are worked out once per input and cached. Setting NewLine or
            // starting a new parse clears this cache.
            if (newLines == null)
            {
                newLines = new List<int>();
                Utilities.GetNewLines( input, NewLine, this.RegexNewline, ref newLines );
            }
            // Lines start at 1 and columns are measured from the first character after the last
            // newline passed.
            int line = 1;
            int lastNewlinePos = 0;
            foreach (int pos in newLines)
            {
                // A position that lies on a newline offset counts as part of the line that newline
                // ends. The column is measured from the end of the last newline before it. For
                // example, with "\n" at offsets 5 and 12, position 8 gives line 2 and column 8 - 6 + 1 = 3.
                if (pos >= charPos)
                {
                    break; //we've got our line! 
                }
                line++;
                lastNewlinePos = pos + NewLine.Length;
            }
            column = charPos - lastNewlinePos + 1;
            return line;
        }

        /// <summary>
        /// Declarations are found by the symbol's name in SymbolDeclarationTable.
        /// </summary>
        internal SymbolToken FindSymbolDeclaration(Symbol symbol)
        {
            return FindSymbolToken(symbol, this);
        }

        /// <summary>
        /// Convenience overloads that drop the context and statement outputs.
        /// </summary>
        internal StatementToken FindToken(int characterPosition)
        {
            object context = null;
            return FindToken( characterPosition, out context );
        }

        internal StatementToken FindToken( int characterPosition, out object context )
        {
            GrammarStatement statement = null;
            return FindToken( characterPosition, out context, out statement );
        }

        /// <summary>
        /// Searches statements in table order and checks the first one whose end is at or past the
        /// position. When it has no token there, the search moves on to later statements. A hit on
        /// a special sequence is refined to its inner token, and the token's Context is returned as
        /// context.
        /// </summary>
        internal StatementToken FindToken(int characterPosition, out object context, out GrammarStatement statement)
        {
            context = null;
            statement = null;
            Dictionary<string, GrammarStatement>.ValueCollection values = this.StatementTable.Values;

            foreach (GrammarStatement gs in values)
            {
                int statementStart = gs.CharacterPosition;
                int statementEnd = statementStart + gs.Text.Length;

                if (statementEnd >= characterPosition)
                {

                    statement = gs;
                    List<StatementToken> tokens = statement.FlatList;
                    StatementToken result = FindTokenHelper(tokens, characterPosition);
                    if (result != null)
                    {
                        SpecialSequence ss = result as SpecialSequence;
                        if (ss != null && ss.HasTokens)
                        {
                            StatementToken ssToken = FindTokenHelper( ss.Tokens, characterPosition );
                            if (ssToken != null)
                            {
                                result = ssToken;
                            }
                        }
                        if (result != null)
                        {
                            context = result.Context;
                        }
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search. A token with children is searched through its children; if none of
        /// them covers the position, the search moves on. A leaf covers start to start + length -
        /// 1, so a token at 10 of length 3 covers 10 to 12. A zero-length leaf matches any position
        /// at or after its start.
        /// </summary>
        private static StatementToken FindTokenHelper( IEnumerable<StatementToken> tokens, int characterPosition )
        {
                    foreach (StatementToken gtok in tokens)
                    {
                        int tokenStart = gtok.CharacterPosition;
                        int len = gtok.Length;
                        int tokenEnd = tokenStart + len;

                        if (characterPosition >= tokenStart)
                        {
                            if (gtok.HasTokens)
                            {
                                var nind = gtok.TokenList;
                                StatementToken subTok = FindTokenHelper(nind, characterPosition);
                                if (subTok == null)
                                {
                                    continue;
                                }

                                return subTok;
                            }

                            if (characterPosition < tokenEnd || len == 0)
                            {

                                return gtok;
                            }
                        }
                        
                    }
                return null;
        }

        #region Parsing

        /// <summary>
        /// Records every block and line comment by its starting offset. Regex.Replace is used only
        /// to visit each match: the evaluator returns the match unchanged and the result is
        /// discarded. Block comments are recorded first, so when a line comment starts at the same
        /// offset the block comment is kept.
        /// </summary>
        private void ParseComments(string input)
        {
            Regex rblock = this.RegexCommentBlock;

            if (this.commentTable == null)
            {
                this.commentTable = new Dictionary<int, Comment>();
            }

            MatchEvaluator blockCommentMatchEvaluator = delegate( Match m )
            {
                if (commentTable.ContainsKey( m.Index ) == false)
                {
                    GrammarStatement parentStatement = null;
                    commentTable.Add( m.Index, new CommentBlock( parentStatement, m.Value, m.Index ) );
                }
                return m.Value;
            };
            rblock.Replace( input, blockCommentMatchEvaluator );


            // Skipped when the notation has no line-comment symbol, since an empty escaped pattern
            // would match at every position.
            if (this.Notation.CommentLineSymbol.Length > 0)
            {
                Regex rline = this.RegexCommentLine;

                if (this.commentTable == null)
                {
                    this.commentTable = new Dictionary<int, Comment>();
                }

                MatchEvaluator lineCommentMatchEvaluator = null;
                if (lineCommentMatchEvaluator == null)
                {
                    lineCommentMatchEvaluator = new MatchEvaluator( delegate( Match m )
                    {
                        // Even though this is a line comment, it may appear before the start of the statement, so 
                        // no parent statement is assigned here.
                        if (commentTable.ContainsKey( m.Index ) == false)
                        {
                            GrammarStatement parentStatement = null;
                            // Like block comments, line comments get their statement later through
                            // ParseComment.
                            commentTable.Add( m.Index, new CommentLine( parentStatement, m.Value, m.Index ) );
                        }
                        return m.Value;

                    } );
                }
                MatchEvaluator evaluator = lineCommentMatchEvaluator;
                rline.Replace( input, evaluator );
            }
        }

        /// <summary>
        /// When a comment starts exactly at charPos, it is attached to the statement, removed from
        /// the front of input, and charPos moves forward by the consumed length. Otherwise it
        /// returns null and changes nothing.
        /// </summary>
        internal Comment ParseComment( GrammarStatement statement, ref string input, ref int charPos )
        {
            if (this.commentTable == null)
            {
                return null;
            }
            Comment comment = null;
            if (this.commentTable.TryGetValue(charPos, out comment))
            {
                comment.InitializeStatement(statement);
                charPos += StatementToken.Consume(ref input, comment.Length);
            }
            return comment;
        }

        /// <summary>
        /// Scans every recorded comment, both block and line comments, in turn. A comment at 10
        /// with length 5 reports positions 10 through 15 as inside it.
        /// </summary>
        internal bool IsInCommentBlock( int charPos )
        {
            if (this.commentTable == null)
            {
                return false;
            }

            foreach (KeyValuePair<int, Comment> kvp in this.commentTable)
            {
                Comment comment = kvp.Value;
                int pos = comment.CharacterPosition;
                int len = pos + comment.Length;
                // The end bound is inclusive, so the character right after a comment also counts
                // as inside it. Every comment is checked, because the table does not enumerate
                // comments in position order.
                if (charPos >= pos && charPos <= len)
                {
                    return true;
                }
                else if (pos > charPos)
                {
                    continue;
                }
                
            }
            return false;
        }

        private void InitializeForReuse( NonTerminalSymbol nts )
        {
        }

        private void InitializeForReuse( TerminalSymbol ts )
        {
            
        }

        #endregion //Parsing

        #endregion private

        #endregion methods

    }
}
