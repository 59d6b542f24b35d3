/*
 * Holds one EBNF statement or production rule: its raw text, its absolute start position in the
 * grammar text, the tokens found in it in source order (flat list), and, after reduction, a nested
 * tree of operation groups (token list). ParseLine is the entry point. It consumes the text from
 * the front, trying each token kind in a fixed order, and appends each token to the flat list.
 * Then it sets attribute flags and logs errors through the owning EbnfParser. When a dictionary of
 * earlier statements is supplied, it can return an older statement instead, shifted to the new
 * position. Validate, Reduce and TransformGroups work on token lists after parsing; Reduce first
 * nests block symbols into groups and then groups operators by a fixed precedence order. GetLine
 * uses whitespace tokens that contain the parser's newline text to cut a single line out of the
 * statement text.
 */
namespace Synetors.SyntaxParsing.Ebnf
{
    using System;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A parsing model of an EBNF grammar statement or production rule.
    /// </summary>
    public class GrammarStatement
    {
        #region Member Variables

        /// <summary>
        /// The owning parser supplies the regular expressions, the notation symbols, the block
        /// symbol table, the newline text and the error log that every parse helper here depends
        /// on.
        /// </summary>
        private EbnfParser importer;

        /// <summary>
        /// Raw statement text; Recycle compares it against a newly read line to decide whether this
        /// statement can be reused.
        /// </summary>
        private string text;
        /// <summary>
        /// Stored and returned by the Key property only; nothing in this class reads it.
        /// </summary>
        private string key;

        /// <summary>
        /// Tree form of the statement, filled when Reduce appends the reduced list; Recurse and
        /// OffsetCharacterPosition walk it depth first.
        /// </summary>
        internal List<StatementToken> _tokens = new List<StatementToken>();

        /// <summary>
        /// Tokens in source order as ParseLine produced them; AddToList keeps each token's
        /// FlatListIndex equal to its slot here, and GetLine depends on that.
        /// </summary>
        internal List<StatementToken> flatList = new List<StatementToken>();

        /// <summary>
        /// Bit flags combined with |=; each Is/Has property below tests a single bit, and ParseLine
        /// replaces all of them with IsInsignificant for an empty statement.
        /// </summary>
        internal GrammarStatementAttributes attributes;

        /// <summary>
        /// First identifier seen before any assignment operator; declarationTokenIndex is its flat
        /// list slot, and -1 means no declaration identifier was found.
        /// </summary>
        internal StatementToken declarationToken;
        internal int declarationTokenIndex = -1;

        /// <summary>
        /// Set to each literal string that follows an assignment operator, so it ends up holding
        /// the last one; valueTokenIndex is its flat list slot, and -1 means there was none.
        /// </summary>
        internal LiteralStringToken valueToken;
        internal int valueTokenIndex = -1;
        /// <summary>
        /// Read by the Symbol property; FixupRecycled needs it to yield a symbol before a
        /// declaration statement can be reused.
        /// </summary>
        private SymbolToken declaration;
        /// <summary>
        /// Absolute position of the statement's first character; FixupRecycled and
        /// OffsetCharacterPosition move it together with the tokens.
        /// </summary>
        private int charPos;
        /// <summary>
        /// Captured from Symbol when a recycled statement is fixed up, and reset to null by
        /// ClearRecycledState.
        /// </summary>
        private Symbol lastSymbol;
        /// <summary>
        /// Created lazily by SymbolReferences; ParseLine clears it when it meets a declaration
        /// identifier, but only if it already exists.
        /// </summary>
        private List<string> symbolReferences;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Both token lists start empty, and the attributes start with no flags set, until
        /// ParseLine sets them.
        /// </summary>
        internal GrammarStatement(EbnfParser importer, string text, int charPos)
        {
            this.importer = importer;
            this.text = text;
            this.charPos = charPos;
        }

        #endregion // Constructor

        #region Methods
        /// <summary>
        /// Set by ParseLine when a declaration statement holds more than one assignment operator.
        /// </summary>
        internal bool HasDuplicateAssignment
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.DuplicateAssignmentOperator) == GrammarStatementAttributes.DuplicateAssignmentOperator;
            }
        }

        /// <summary>
        /// Set by ParseLine when a declaration statement has no identifier, literal string or
        /// non-terminator operator, apart from end-of-statement, after its first token, and
        /// IncompleteStatement is logged with it.
        /// </summary>
        internal bool IsMissingRightHandSide
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.MissingRightHandSide) == GrammarStatementAttributes.MissingRightHandSide;
            }
        }

        /// <summary>
        /// Set by ParseLine when a declaration statement has no assignment operator;
        /// MissingAssignmentSymbol is logged at the declaration identifier if there is one.
        /// </summary>
        internal bool IsMissingAssignment
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.MissingAssignmentOperator) == GrammarStatementAttributes.MissingAssignmentOperator;
            }
        }

        /// <summary>
        /// Set when a declaration statement reached its end without an identifier before its first
        /// assignment operator and without an Xml special sequence.
        /// </summary>
        internal bool IsMissingDeclaration
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.MissingDeclaration) == GrammarStatementAttributes.MissingDeclaration;
            }
        }

        /// <summary>
        /// Set as soon as ParseLine reads a special sequence whose type is Xml, which also counts
        /// as the statement's logical declaration.
        /// </summary>
        internal bool IsXmlSpecialSequence
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.XmlSpecialSequence) == GrammarStatementAttributes.XmlSpecialSequence;
            }
        }

        /// <summary>
        /// Read while parsing as well as afterwards, so its answer can change during ParseLine: it
        /// becomes false once an Xml special sequence is seen, and IsInsignificant is only set
        /// after the loop ends.
        /// </summary>
        internal bool IsNonTerminalSymbolDeclaration
        {
            get
            {
                return !this.IsXmlSpecialSequence && !this.IsInsignificant;
            }
        }

        /// <summary>
        /// Set only for statements made of nothing but whitespace, comments, the "$" marker and
        /// special sequences of the default type; such statements skip every declaration and
        /// end-of-statement check.
        /// </summary>
        internal bool IsInsignificant
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.IsInsignificant) == GrammarStatementAttributes.IsInsignificant;
            }
        }

        /// <summary>
        /// Set by Recycle just before FixupRecycled runs, and removed again by ClearRecycledState.
        /// </summary>
        internal bool WasRecycled
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.WasRecycled) == GrammarStatementAttributes.WasRecycled;
            }
        }

        /// <summary>
        /// Recycle refuses to reuse a statement that carries this flag, so the statement is parsed
        /// afresh instead.
        /// </summary>
        internal bool HasErrors
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.HasErrors) == GrammarStatementAttributes.HasErrors;
            }
        }

        /// <summary>
        /// Set when a literal string appears after an assignment operator in a declaration
        /// statement.
        /// </summary>
        internal bool HasUnnamedTerminals
        {
            get
            {
                return (this.attributes & GrammarStatementAttributes.HasUnnamedTerminals) == GrammarStatementAttributes.HasUnnamedTerminals;
            }
        }

        #endregion // Methods

        #region Internal/Protected Properties

        /// <summary>
        /// The parser that created this statement; the token parse helpers and FixupRecycled read
        /// their regular expressions, notation and grammar through it.
        /// </summary>
        internal EbnfParser Importer
        {
            get
            {
                return this.importer;
            }
        }

        /// <summary>
        /// Plain storage for a key assigned from outside this class.
        /// </summary>
        internal string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        #endregion // Internal/Protected Properties

        #region Public Properties

        /// <summary>
        /// Returns the original text content of this statement or production rule.
        /// </summary>
        public string Text
        {
            // The raw statement text, including its whitespace, comments and terminator.
            get
            {
                return this.text;
            }
            // Changing the text does not re-parse it; the token lists and positions keep
            // describing the text that was parsed.
            internal set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Absolute position of the statement start; shifts whenever the statement is recycled at a
        /// new place or offset.
        /// </summary>
        public int CharacterPosition
        {
            get { return this.charPos; }
        }

        /// <summary>
        /// Tree form that Reduce appends to; external code may replace the list as a whole.
        /// </summary>
        internal List<StatementToken> TokenList
        {
            get { return this._tokens; }
            set { this._tokens = value; }
        }

        /// <summary>
        /// Source-order token list; replacing it does not renumber the FlatListIndex of the tokens
        /// in it.
        /// </summary>
        internal List<StatementToken> FlatList
        {
            get { return this.flatList; }
            set { this.flatList = value; }
        }

        /// <summary>
        /// Scans the flat list on every call and returns the Tokens of the first special sequence
        /// whose Tokens is not null; the result is null when no such sequence exists.
        /// </summary>
        internal ReadOnlyCollection<StatementToken> SpecialSequenceTokenList
        {
            get
            {
                foreach (StatementToken item in FlatList)
                {
                    SpecialSequence sp = item as SpecialSequence;
                    if (sp != null && sp.Tokens != null)
                        return sp.Tokens;
                }
                return null;
            }
        }

        /// <summary>
        /// Never returns null; the first read creates an empty list.
        /// </summary>
        internal List<string> SymbolReferences
        {
            get
            {
                if (this.symbolReferences == null)
                    this.symbolReferences = new List<string>();
                return this.symbolReferences;
            }
        }

        /// <summary>
        /// Exposes the flat, source-order tokens, not the reduced tree in TokenList.
        /// </summary>
        public ReadOnlyCollection<StatementToken> Tokens
        {
            get
            {
                return this.flatList.AsReadOnly();
            }
        }

        #endregion // Public Properties

        #region Object Override Methods

        /// <summary>
        /// Overrides <see cref="Object.ToString"/> and returns <see cref="P:Text"/>.
        /// </summary>
        public override string ToString()
        {
            // Returns the raw statement text, so two statements print the same when their text
            // matches.
            return Text;
        }

        #endregion // Object Overrides

        #region Internal/Protected Methods

        /// <summary>
        /// Callback used by Recurse for each token it visits.
        /// </summary>
        internal delegate void StatementTokenHandler(StatementToken token);

        /// <summary>
        /// Starts the walk at the reduced tree, so it sees nothing until Reduce has filled
        /// TokenList.
        /// </summary>
        internal void Recurse(StatementTokenHandler handler)
        {
            this.Recurse(this.TokenList, handler);
        }

        /// <summary>
        /// Pre-order walk: the handler sees each token before any of its children, and nested
        /// groups are visited at any depth.
        /// </summary>
        private void Recurse(List<StatementToken> list, StatementTokenHandler handler)
        {
            foreach (StatementToken item in list)
            {
                handler(item);

                if (item.HasTokens)
                    Recurse(item.TokenList, handler);
            }
        }

        /// <summary>
        /// Consumes text from the front and advances charPos by every character it uses, so on
        /// return charPos points just past the statement. A statement is returned even when errors
        /// were logged; only a recycled statement from the dictionary can replace it. The recycled
        /// dictionary may be null, which disables reuse.
        /// </summary>
        internal static GrammarStatement ParseLine(EbnfParser importer, Dictionary<string, GrammarStatement> recycled, string text, ref int charPos)
        {
            // Kept so that a recycled statement can be placed at the position where this line
            // started.
            int initialCharPos = charPos;
            // The full line is kept only when reuse is possible; Recycle asserts that the
            // dictionary and the line are null together.
            string originalText = recycled != null ? text : null;

            // A fresh statement is built up even when a recycled one may be returned instead; in
            // that case this one is thrown away.
            GrammarStatement grammarStatement = new GrammarStatement(importer, text, charPos);
            List<StatementToken> flatList = grammarStatement.FlatList;

            // Becomes true for an identifier before the first assignment operator or for an Xml
            // special sequence.
            bool hasLogicalDeclaration = false;
            // Counts assignment operators; zero or more than one is flagged after the loop.
            int assignmentCount = 0;
            // Stays true only while whitespace, comments, "$" and special sequences of the default
            // type are read.
            bool isEmptyStatement = true;
            // Becomes true for any identifier or literal string after an assignment operator, and
            // for a non-terminator operator read while no end-of-statement token has been seen.
            bool hasValueToken = false;
            // Holds the first end-of-statement token; later terminators do not replace it.
            EndOfStatementToken eos = null;
            // Filled by Recycle only when an earlier statement is reused.
            GrammarStatement recycledStatement = null;

            // Each pass either consumes a token and continues, or takes the whole remainder as
            // unrecognized content and leaves the loop.
            while (text.Length > 0)
            {
                // 1. Parse the whitespace or newlines at the head of the line.
                //
                WhitespaceToken wsp = grammarStatement.ParseWhitespace(ref text, ref charPos);
                // Whitespace is kept as a token so that GetLine can find the newlines later.
                if (wsp != null)
                {
                    AddToList(wsp, flatList);
                    continue;
                }

                // 2. Parse a comment, if any. This is not in the EBNF spec. 
                // Typically cooments terminate at the end of the line but
                // we support block comments that can start and end on any two
                // syntactic boundaries.
                //  
                Comment comment = grammarStatement.ParseComment(ref text, ref charPos);
                if (comment != null)
                {
                    AddToList(comment, flatList);
                    continue;
                }

                // 3. Parse a special sequence and get its type. In most cases, special sequences or "metaclasses"
                // actually mean that it can match any string of characters. This is why it can mean that things
                // that can be considered insignificant are significant content.
                //
                SpecialSequence specialSequence = grammarStatement.ParseSpecialSequence(ref text, ref charPos);
                // A special sequence is checked before identifiers and operators, so its text is
                // never split into other tokens.
                if (specialSequence != null)
                {
                    SpecialSequenceType specialSequenceType = specialSequence.SpecialSequenceType;


                    // Only the Xml type changes the statement; other types are just kept as
                    // tokens.
                    switch (specialSequenceType)
                    {
                        case SpecialSequenceType.Xml:
                            hasLogicalDeclaration = true;
                            grammarStatement.attributes |= GrammarStatementAttributes.XmlSpecialSequence;
                            break;
                    }

                    // A special sequence of the default type leaves the statement insignificant,
                    // just like a comment does.
                    if (specialSequenceType != default(SpecialSequenceType))
                        isEmptyStatement = false;

                    AddToList(specialSequence, flatList);
                    continue;
                }

                // 4. Check for end-of-stream || EOF. We make it terminal because the whole notion
                // of finite state automata is tied to that notion of language recognition.
                //
                TerminalSymbolToken eof = grammarStatement.ParseEndOfStream(ref text, ref charPos);
                // "$" is matched before identifiers, so it is never read as the start of a name.
                if (eof != null)
                {
                    AddToList(eof, flatList);
                    continue;
                }

                // 5.  This is a grammar symbol or rule that we've identified.
                IdentifierToken nonTerminal = grammarStatement.ParseIdentifier(ref text, ref charPos);
                // Identifiers are tried before literal strings and operators.
                if (nonTerminal != null)
                {
                    isEmptyStatement = false;
                    
                    // After an assignment operator an identifier is right-hand-side content, not a
                    // declaration.
                    if (assignmentCount > 0) // hasAssignmentOperator
                        hasValueToken = true;
                    else
                    {
                        // Reuse is tried on each identifier that comes before an assignment
                        // operator, using that identifier's text as the dictionary key.
                        if (Recycle(importer, recycled, initialCharPos, originalText, nonTerminal.Text, out recycledStatement))
                        {
                            // The parser's counter of reused statements.
                            importer.recycledCount++;
                            // Moves the position past the whole line as if it had been parsed,
                            // e.g. a line starting at 120 with 15 characters leaves charPos at
                            // 135.
                            charPos = initialCharPos + originalText.Length;
                            return recycledStatement;
                        }

                        // A new declaration starts with no collected references.
                        if (grammarStatement.symbolReferences != null)
                            grammarStatement.symbolReferences.Clear();

                        // Without this flag the first assignment operator logs MissingDeclaration.
                        hasLogicalDeclaration = true;

                        // Only the first identifier before the assignment becomes the declaration;
                        // its index is the count before it is added, which is the slot AddToList
                        // gives it.
                        if (grammarStatement.declarationToken == null)
                        {
                            grammarStatement.declarationToken = nonTerminal;
                            grammarStatement.declarationTokenIndex = flatList.Count;
                        }
                    }

                    AddToList(nonTerminal, flatList);
                    continue;
                }

                // 6. Find or expression, concatenation, exception or AND "reservedwords" or, 
                // the base case. Or the case the start is a terminal value.
                LiteralStringToken terminalSymbol = grammarStatement.ParseLiteralString(ref text, ref charPos);
                // Literal strings are tried after identifiers, so a quote must begin the remaining
                // text.
                if (terminalSymbol != null)
                {
                    isEmptyStatement = false;

                    // The index is taken before AddToList, so it equals the slot the literal gets.
                    if (assignmentCount > 0) // hasAssignmentOperator
                    {
                        hasValueToken = true;
                        grammarStatement.valueToken = terminalSymbol;
                        grammarStatement.valueTokenIndex = flatList.Count;
                    }
                    else
                    {
                        // The literal string on the first character of a statement or production rule
                        // is invalid because it cannot be the right hand side.
                        importer.LogError(grammarStatement, terminalSymbol.CharacterPosition, EbnfParseErrorReason.InvalidAssignment, terminalSymbol.Text);
                    }


                    // The literal is kept in the list even when it was logged as an invalid
                    // assignment.
                    AddToList(terminalSymbol, flatList);

                    // Only declaration statements record unnamed terminals, and only once
                    // right-hand content exists.
                    if (grammarStatement.IsNonTerminalSymbolDeclaration)
                    {
                        if (hasValueToken)
                        {
                            grammarStatement.attributes |= GrammarStatementAttributes.HasUnnamedTerminals;
                        }
                    }
                    // Go on with the rest of the text after the literal.
                    continue;
                }

                // 7.  Let's have a shot at the symbols next.
                StatementToken symbol = grammarStatement.ParseOperator(ref text, ref charPos);
                // ParseOperator covers repetition factors, the fixed notation symbols and block
                // symbols, in that order.
                if (symbol != null)
                {
                    isEmptyStatement = false;

                    // Assignment operators are counted; all other operators go through the
                    // end-of-statement and placement checks below.
                    AssignmentToken assignmentOperator = symbol as AssignmentToken;
                    // Every assignment operator is counted here, even ones that come after the
                    // first.
                    if (assignmentOperator != null)
                    {
                        // A second assignment operator is not rejected here; it is flagged as a
                        // duplicate after the loop.
                        assignmentCount++;

                        // EBNF Specification:
                        //
                        // Each grammar must define exactly one "logical declaration" and related "operation" for 
                        // each word in the Concrete Syntax Gammar Symbols set GSc.
                        //
                        // A legal "logical declaration" is any 'symbol' declared as a non-terminal and appearing
                        // on the left hand side of the '=' (or 'assignment') operator is a statement the conveys 
                        // "logical declaration". Of course there is a right hand side, left hand side and grammar 
                        // statement type called "comment." Comments are ignored under the EBNF spec and can "go ", 
                        // "you know" anywhere. Within reason, of course. So anyway, a "language grammar" is a 
                        // collection of EBNF "production rules" where each statement aligns itself with one of two 
                        // "logical mappings" either "Language Definition (LD)", or "Language Transform (LT)."
                        if (!hasLogicalDeclaration)
                        {
                            // There were no errors for any terminal and nonterminal literal strings with 'assignment 
                            // symbol' and the symbol to the left of the assignment symbol is missing.
                            importer.LogError(grammarStatement, assignmentOperator.CharacterPosition, EbnfParseErrorReason.MissingDeclaration, assignmentOperator.Text);
                        }
                    }
                    else
                    {
                        // Remembers only the first terminator; later ones do not replace it.
                        if (eos == null)
                            eos = symbol as EndOfStatementToken;

                        // A non-terminator operator counts as right-hand content only while no
                        // terminator has been seen, so operators after a ";" do not fill a missing
                        // right-hand side.
                        if (eos == null)
                        {
                            hasValueToken = true;
                        }

                        // Any operator other than an assignment that comes before the first
                        // assignment of a declaration statement, including a terminator, is logged
                        // as invalid.
                        if (assignmentCount == 0 && grammarStatement.IsNonTerminalSymbolDeclaration)
                        {
                            // error EOS is not valid operator here. Character 16 "= "Language" it is";"
                            importer.LogError(grammarStatement, symbol.CharacterPosition, EbnfParseErrorReason.InvalidOperator, symbol.Text);
                        }
                    }

                    // The operator is kept in the list after the checks, whatever they logged.
                    AddToList(symbol, flatList);
                    continue;
                }

                // 8.  Squirelly non-terminal unknows.
                UnrecognizedContentToken unrecognized = CreateUnrecognizedContentToken(grammarStatement, text, ref charPos);
                AddToList(unrecognized, flatList);

                // Logged once per statement, at the position where unrecognized text begins.
                importer.LogError(grammarStatement, unrecognized.CharacterPosition, EbnfParseErrorReason.UnrecognizedContent, unrecognized.Text);
                // Unrecognized text makes the statement significant, so it is still checked for a
                // declaration and terminator.
                isEmptyStatement = false;
                // Stops scanning; the helper has already moved charPos to the end of the text.
                break;
            }

            // Defaults used by the checks below when no better token position exists.
            int errorCharacterPosition = -1;
            string errorText = string.Empty;
            // Same list object as the flat list, used for the last-significant-token search.
            List<StatementToken> tokenList = grammarStatement.FlatList;

            // Plain assignment rather than |=, so an empty statement ends up with IsInsignificant
            // as its only flag.
            if (isEmptyStatement)
            {
                grammarStatement.attributes = GrammarStatementAttributes.IsInsignificant;
            }
            else if (grammarStatement.IsNonTerminalSymbolDeclaration)
            {
                // EBNF Specification:
                //
                // A grammar symbol once declared can not occur on the right hand side of the equal sign such 
                // that it repeats itself, and of course, a defined grammar symbol can never repeated on subsequent 
                // 'logical-declaration' statements as defections.
                //
                // The same symbol, S, can not occur to the left of an assignment symbol in an 'language definition 
                // statement' more than once (I think). Basically, you can't change the value of S in the same 
                // grammar, GS.
                //
                if (!hasLogicalDeclaration)
                {
                    // No identifier before the assignment and no Xml special sequence.
                    grammarStatement.attributes |= GrammarStatementAttributes.MissingDeclaration;
                }

                // General Production Rule checks the use of the 'assignment symbol'
                if (assignmentCount == 0)
                {
                    // A declaration statement with no '=' at all; the error is logged further
                    // down.
                    grammarStatement.attributes |= GrammarStatementAttributes.MissingAssignmentOperator;
                }
                else if (assignmentCount > 1)
                {
                    // Two or more assignment operators in one declaration statement.
                    grammarStatement.attributes |= GrammarStatementAttributes.DuplicateAssignmentOperator;
                }

                // We may not have an end of statement.

                if (!hasValueToken)
                {
                    // The error points at the first terminator when there is one, otherwise at the
                    // statement start with the whole text as the message.
                    grammarStatement.attributes |= GrammarStatementAttributes.MissingRightHandSide;

                    // then there's nothing else on the line.
                    errorCharacterPosition = eos != null ? eos.CharacterPosition : grammarStatement.CharacterPosition;
                    errorText = eos != null ? eos.Text : grammarStatement.Text;
                    // error incomplete statment character 8 at line 2;
                    importer.LogError(grammarStatement, errorCharacterPosition, EbnfParseErrorReason.IncompleteStatement, errorText);
                }
            }

            // This flag is set only in the declaration branch above, so non-declaration statements
            // never log a missing assignment.
            if (grammarStatement.IsMissingAssignment)
            {
                errorCharacterPosition = grammarStatement.declarationToken != null ? grammarStatement.declarationToken.CharacterPosition : grammarStatement.CharacterPosition;
                errorText = grammarStatement.declarationToken != null ? grammarStatement.declarationToken.Text : grammarStatement.Text;

                // Logged at the declaration identifier when there is one, otherwise at the
                // statement start with the whole text.
                importer.LogError(grammarStatement, errorCharacterPosition, EbnfParseErrorReason.MissingAssignmentSymbol, errorText);
            }

            // Insignificant statements, such as trailing blank lines or comments, are not required
            // to end with a terminator.
            if (!grammarStatement.IsInsignificant)
            {
                // Report unterminated lines (without posting additional errors) if there is still content on the last
                // line. We want to know that the last line was unterminated. But it isn't an error if there is nothing left
                // to parse.  At the end of every non-terminal 'logical declaration,' there is a terminating EBNF symbol ";."
                if (eos == null)
                {
                    // The error points at the last token whose IsSignificant is true, so trailing
                    // whitespace and comments do not move the reported position.
                    StatementToken last = tokenList.FindLast(t => t.IsSignificant);

                    // error unterminated line number 2 with expected ";"
                    errorCharacterPosition = last != null ? last.CharacterPosition : grammarStatement.CharacterPosition;
                    errorText = last != null ? last.Text : grammarStatement.Text;

                    // Logged once per significant statement that has no end-of-statement token at
                    // all.
                    importer.LogError(grammarStatement, errorCharacterPosition, EbnfParseErrorReason.MissingEndOfStatement, errorText);
                }
            }

            // The freshly parsed statement, with its flags set and any errors already logged.
            return grammarStatement;
        }

        /// <summary>
        /// Setting FlatListIndex before Add makes it equal to the token's slot, e.g. the first
        /// token gets 0 and the fourth gets 3.
        /// </summary>
        private static void AddToList(StatementToken token, List<StatementToken> list)
        {
            token.FlatListIndex = list.Count;
            list.Add(token);
        }

        /// <summary>
        /// Takes all remaining text as one token and advances charPos by its length; the caller's
        /// text is not shortened, so the caller must stop scanning.
        /// </summary>
        private static UnrecognizedContentToken CreateUnrecognizedContentToken(GrammarStatement statement, string text, ref int charPos)
        {
            UnrecognizedContentToken unrecognized;

            unrecognized = new UnrecognizedContentToken(statement, text, charPos);
            charPos += text.Length;
            return unrecognized;
        }

        /// <summary>
        /// Each lookup removes the entry, so a declaration can be reused at most once from a
        /// dictionary, even when reuse fails. Reuse needs three things: no errors on the old
        /// statement, an identical full text, and a successful FixupRecycled at the new position.
        /// </summary>
        private static bool Recycle(EbnfParser importer, Dictionary<string,GrammarStatement> recycled, int charPos, string line, string declaration, out GrammarStatement statement)
        {
            // Either both are supplied or neither is, as ParseLine's choice of originalText
            // guarantees.
            Debug.Assert((recycled == null) == (line == null));

            statement = null;
            // An empty declaration name cannot be used as a key.
            if (String.IsNullOrEmpty(declaration))
                return false;

            // No dictionary means reuse is turned off.
            if (recycled == null)
                return false;

            if (recycled.TryGetValue(declaration, out statement))
            {
                // Removed before the checks, so a rejected statement is dropped from the
                // dictionary as well.
                recycled.Remove(declaration);

                // A statement that had errors is parsed again so that its errors are logged again.
                if (statement.HasErrors)
                {
                    statement = null;
                    return false;
                }

                // the only this, the whole statement should match
                string text = statement.Text;
                // The length check rejects most candidates cheaply; string.Equals on strings is an
                // ordinal, case-sensitive comparison.
                if (text.Length == line.Length && text.Equals(line))
                {
                    // The flag marks the statement as reused; ClearRecycledState removes it later.
                    statement.attributes |= GrammarStatementAttributes.WasRecycled;
                    // Fixup can still refuse, for example when a declaration has no resolved
                    // symbol.
                    if (statement.FixupRecycled(charPos))
                        return true;

                    statement = null;
                }
                else
                    statement = null;
            }

            return false;
        }

        /// <summary>
        /// Drops the symbol captured by FixupRecycled and clears the reuse flag, without touching
        /// positions or tokens.
        /// </summary>
        internal void ClearRecycledState()
        {
            this.lastSymbol = null;
            this.attributes &= ~GrammarStatementAttributes.WasRecycled;
        }

        /// <summary>
        /// Moves the statement and its flat-list tokens to a new absolute start. For example, an
        /// old start of 200 and a new one of 230 give a delta of 30 added to each token. The result
        /// is whether lastSymbol is set afterwards; for a statement that is not a declaration, that
        /// depends on the value lastSymbol already held.
        /// </summary>
        private bool FixupRecycled(int charPos)
        {
            // A negative delta means the statement now starts earlier than before.
            int delta = charPos - this.charPos;
            this.charPos = charPos;

            // The grammar is read here but not used in the steps below.
            EbnfParser importer = this.Importer;
            Grammar grammar = importer.Grammar;

            if (IsNonTerminalSymbolDeclaration)
            {
                // Symbol comes from Declaration, so a statement whose Declaration was never set
                // yields null here.
                this.lastSymbol = this.Symbol;

                // Without a symbol the statement cannot be associated with its non-terminal
                // and needs to be completely re-evaluated.
                //
                if (this.lastSymbol == null)
                {
                    // Returning before the token offset leaves the token positions unchanged,
                    // while the statement's own charPos has already moved.
                    return false;
                }
            }

            // Tokens are left alone when the statement did not move.
            if (delta != 0)
            {
                List<StatementToken> flatList = FlatList;
                foreach (StatementToken item in flatList)
                    item.OffsetCharacterPosition(delta);
            }

            return this.lastSymbol != null;
        }

        /// <summary>
        /// The regular expression may match anywhere in the input; only a match at index 0 is
        /// accepted, so the operator must come first. The position advances by the amount Consume
        /// reports.
        /// </summary>
        internal AssignmentToken ParseAssignmentOperator(ref string input, ref int charPos)
        {
            AssignmentToken assignment = null;
            Match match = importer.RegexAssignmentOperator.Match(input);
            if (match.Success && match.Index == 0)
            {
                assignment = new AssignmentToken(this, match.Value, charPos);
                charPos += StatementToken.Consume(ref input, match.Length);
            }

            return assignment;
        }

        /// <summary>
        /// The "$" marker is fixed here and does not come from the notation settings.
        /// </summary>
        internal TerminalSymbolToken ParseEndOfStream(ref string input, ref int charPos)
        {
            string symbol = "$";
            TerminalSymbolToken eof = null;
            if (input.StartsWith(symbol))
            {
                eof = new TerminalSymbolToken(this, null, symbol, charPos, true);
                charPos += StatementToken.Consume(ref input, symbol.Length);
            }

            return eof;
        }

        /// <summary>
        /// Anchored at index 0 like the other regex-based helpers; returns null when the input does
        /// not start with whitespace.
        /// </summary>
        internal WhitespaceToken ParseWhitespace(ref string input, ref int charPos)
        {
            WhitespaceToken whitespace = null;
            Match match = importer.RegexWhitespace.Match(input);
            if (match.Success && match.Index == 0)
            {
                whitespace = new WhitespaceToken(this, match.Value, charPos);
                charPos += StatementToken.Consume(ref input, match.Length);
            }
            return whitespace;
        }

        /// <summary>
        /// Comment syntax is up to the parser; it also advances the input and position when it
        /// finds a comment.
        /// </summary>
        internal Comment ParseComment(ref string input, ref int charPos)
        {
            return importer.ParseComment(this, ref input, ref charPos);
        }

        /// <summary>
        /// The cheap prefix test avoids running the special-sequence regular expression on text
        /// that cannot start one.
        /// </summary>
        internal SpecialSequence ParseSpecialSequence(ref string input, ref int charPos)
        {
            SpecialSequence specialSequence = null;

            EbnfParser importer = this.Importer;
            if (!input.StartsWith(importer.Notation.SpecialSequenceSymbol))
                return null;

            Match match = importer.RegexSpecialSequence.Match(input);
            if (match.Success && match.Index == 0)
            {
                specialSequence = new SpecialSequence(this, match.Value, charPos);
                charPos += StatementToken.Consume(ref input, match.Length);
            }
            return specialSequence;
        }

        /// <summary>
        /// Returns null unless an identifier starts the input; the whole regex match is consumed.
        /// </summary>
        private IdentifierToken ParseIdentifier(ref string input, ref int charPos)
        {
            IdentifierToken identifier = null;
            Match match = importer.RegexIdentifier.Match(input);
            if (match.Success && match.Index == 0)
            {
                identifier = new IdentifierToken(this, match.Value, charPos);
                charPos += StatementToken.Consume(ref input, match.Length);
            }
            return identifier;
        }

        /// <summary>
        /// The quote regex lists quote positions. The first match is the opening quote, and each
        /// later match is a candidate closing quote. A candidate closes the literal only when the
        /// run of backslashes just before it has even length. So a quote after one backslash is
        /// escaped and the search goes on, while a quote after two backslashes (an escaped
        /// backslash) closes the literal.
        /// </summary>
        internal LiteralStringToken ParseLiteralString(ref string input, ref int charPos)
        {
            Regex regex = importer.RegexQuote;
            LiteralStringToken terminal = null;

            string quote = importer.Notation.QuoteSymbol;

            // Quote symbol comes from the notation, so the opening quote must be the first text.
            if (!input.StartsWith(quote))
                return null;

            char PrefixSymbol = '\\';

            Match match = regex.Match(input);
            if (match.Success && match.Index == 0)
            {
                // Loops over candidate closing quotes until one is accepted or the matches run
                // out.
                while (match.Success)
                {
                    // First match is the start quote. Second match should be latest ending quote.
                    //
                    match = match.NextMatch();
                    if (!match.Success)
                    {
                        // An unterminated literal logs OpenLiteralString and returns null without
                        // consuming anything, so ParseLine goes on to try operators and then
                        // unrecognized content on the same text.
                        importer.LogError(this, charPos, EbnfParseErrorReason.OpenLiteralString, input);
                        break;
                    }

                    // The candidate literal is the input up to one past the match index.
                    int ending = match.Index + 1; // match finds quote proceeded by any character x'22.

                    string terminalValue = input.Substring(0, ending);
                    int terminalCharLength = terminalValue.Length;
                    int prefixCount = 0;

                    // walk backwards
                    for (int i = terminalValue.Length - (quote.Length + 1); i >= 0; i--)
                    {
                        char ch = terminalValue[i];
                        if (ch != PrefixSymbol)
                            break;

                        prefixCount++;
                    }

                    // A zero or even count means the quote is not escaped and the literal ends
                    // here; an odd count sends the loop to the next candidate.
                    if (prefixCount == 0 || prefixCount % 2 == 0)
                    {
                        // Text keeps the quotes and escapes as written, while value has the quotes
                        // removed.
                        string value = LiteralStringToken.RemoveQuotes(terminalValue, quote);
                        terminal = new LiteralStringToken(this, terminalValue, value, charPos);
                        charPos += StatementToken.Consume(ref input, terminalValue.Length);
                        break;
                    }
                }
            }
            return terminal;
        }

        /// <summary>
        /// Order matters: the repetition regex is tried first, then assignment, terminator,
        /// alternation, concatenation, conjunction and negation. When one symbol is a prefix of
        /// another, the earlier check wins. Block symbols are tried last, in the dictionary's
        /// enumeration order. Returns null when nothing matches.
        /// </summary>
        private StatementToken ParseOperator(ref string input, ref int charPos)
        {
            StatementToken token = null;
            EbnfParserNotation notation = importer.Notation;

            token = ParseRepetitionOperator(ref input, ref charPos);
            if (token != null)
                return token;

            if (input.StartsWith(notation.AssignmentSymbol))
            {
                token = new AssignmentToken(this, notation.AssignmentSymbol, charPos);
                charPos += StatementToken.Consume(ref input, notation.AssignmentSymbol.Length);
            }
            else if (input.StartsWith(notation.EndOfStatementSymbol))
            {
                token = new EndOfStatementToken(this, notation.EndOfStatementSymbol, charPos);
                charPos += StatementToken.Consume(ref input, notation.EndOfStatementSymbol.Length);
            }
            else if (input.StartsWith(notation.AlternationOperatorSymbol))
            {
                token = new AlternationOperator(this, notation.AlternationOperatorSymbol, charPos);
                charPos += StatementToken.Consume(ref input, notation.AlternationOperatorSymbol.Length);
            }
            else if (input.StartsWith(notation.ConcatenationOperatorSymbol))
            {
                token = new ConcatenationOperator(this, notation.ConcatenationOperatorSymbol, charPos);
                charPos += StatementToken.Consume(ref input, notation.ConcatenationOperatorSymbol.Length);
            }
            else if (input.StartsWith(notation.ConjunctionOperatorSymbol))
            {
                token = new ConjunctionOperator(this, notation.ConjunctionOperatorSymbol, charPos);
                charPos += StatementToken.Consume(ref input, notation.ConjunctionOperatorSymbol.Length);
            }
            else if (input.StartsWith(notation.NegationOperatorSymbol))
            {
                token = new NegationOperator(this, notation.NegationOperatorSymbol, charPos);
                charPos += StatementToken.Consume(ref input, notation.NegationOperatorSymbol.Length);
            }
            else
            {
                // Block symbols are the opening and closing bracket forms, each mapped to its
                // BlockSymbolType.
                Dictionary<string, BlockSymbolType> dict = this.Importer.Blocks;
                foreach (var pair in dict)
                {
                    string key = pair.Key;
                    if (input.StartsWith(key))
                    {
                        token = new BlockSymbol(this, key, charPos, pair.Value);
                        charPos += StatementToken.Consume(ref input, key.Length);
                        break;
                    }
                }
            }

            return token;
        }

        /// <summary>
        /// Reads a repetition factor anchored at the start of the input. Factor is the integer
        /// RegexInteger finds inside the matched text. It stays null when there is none or when
        /// int.TryParse rejects it, for example for digits beyond the int range.
        /// </summary>
        internal SyntacticFactor ParseRepetitionOperator(ref string input, ref int charPos)
        {
            SyntacticFactor factor = null;

            Match match = importer.RegexRepetitionOperator.Match(input);
            if (match.Success && match.Index == 0)
            {
                int? factorValue = null;

                Match integer = importer.RegexInteger.Match(match.Value);
                if (integer.Success)
                {
                    int value = 0;
                    if (int.TryParse(integer.Value, out value))
                    {
                        factorValue = value;
                    }
                }

                factor = StatementToken.Create(this, importer, StatementTokenType.SyntacticFactor, match.Value, charPos) as SyntacticFactor;
                // A factor without a number keeps Factor null, and the reduction then passes no
                // argument to its group.
                factor.Factor = factorValue;

                charPos += StatementToken.Consume(ref input, match.Length);
            }

            return factor;
        }

        /// <summary>
        /// Skips leading whitespace without making a token and returns how many characters were
        /// skipped, or 0.
        /// </summary>
        internal int EatWhitespace(ref string input)
        {
            Match match = importer.RegexWhitespace.Match(input);
            if (match.Success && match.Index == 0)
            {
                StatementToken.Consume(ref input, match.Length);
                return match.Length;
            }

            return 0;
        }

        /// <summary>
        /// Returns the length of whichever closing symbol begins the input, checking grouping, then
        /// optional, then repetition. It returns 0 when none matches or when there is no notation.
        /// </summary>
        private static int LengthOfGroupClosingSymbol(EbnfParser importer, string input)
        {
            EbnfParserNotation notation = importer != null ? importer.Notation : null;
            if (notation == null)
                return 0;

            if (input.StartsWith(notation.GroupingBlockClosingSymbol))
            {
                return notation.GroupingBlockClosingSymbol.Length;
            }
            else if (input.StartsWith(notation.OptionalBlockClosingSymbol))
            {
                return notation.OptionalBlockClosingSymbol.Length;
            }
            else if (input.StartsWith(notation.RepetitionBlockClosingSymbol))
            {
                return notation.RepetitionBlockClosingSymbol.Length;
            }

            return 0;
        }
        #endregion // Internal/Protected Methods

        #region Public Properties
        /// <summary>
        /// Null until Declaration has been set; FixupRecycled relies on this to reject unresolved
        /// declarations.
        /// </summary>
        public Symbol Symbol
        {
            get
            {
                if (this.Declaration == null)
                    return null;
                return this.Declaration.Symbol;
            }
        }

        /// <summary>
        /// Set by FixupRecycled and cleared by ClearRecycledState, as well as assignable from
        /// outside this class.
        /// </summary>
        internal Symbol LastSymbol
        {
            get { return this.lastSymbol; }
            set { this.lastSymbol = value; }
        }

        /// <summary>
        /// Set from outside this class; Symbol reads through it.
        /// </summary>
        public SymbolToken Declaration
        {
            get
            {
                return this.declaration;
            }
            internal set
            {
                this.declaration = value;
            }
        }

        #endregion // Public Properties

        #region Internal/Protected Methods
        /// <summary>
        /// Checks the given list with this statement's parser as the error sink.
        /// </summary>
        internal void Validate(List<StatementToken> flatList)
        {
            Validate(this, this.Importer, flatList);
        }

        /// <summary>
        /// Gives each token its neighbours, with null before the first and after the last; an empty
        /// list gives last = -1 and no checks.
        /// </summary>
        internal static void Validate(GrammarStatement statement, EbnfParser importer, List<StatementToken> list)
        {
            int count = list.Count;

            for (int i = 0, last = count - 1; i <= last; i++)
            {
                StatementToken prev = i > 0 ? list[i - 1] : null;
                StatementToken next = i < last ? list[i + 1] : null;
                StatementToken current = list[i];

                Validate(statement, importer, count, current, prev, next);
            }
        }

        /// <summary>
        /// Checks are independent, so one token can log several errors. A unary token followed by
        /// anything returns at once and skips the other checks; a unary token at the end logs
        /// MissingOperand and then goes through the rest. Operators at either end lack an operand.
        /// Two operands in a row, an operand before an opening block, a closing block before an
        /// operand, and a closing block before an opening block each lack an operator. Two
        /// operators in a row lack an operand.
        /// </summary>
        private static void Validate(GrammarStatement statement, EbnfParser importer, int count, StatementToken token, StatementToken prev, StatementToken next)
        {
            Debug.Assert(token != null);
            // Arity comes from the token; arity 1 marks a prefix operator that needs a following
            // token.
            int arity = StatementToken.GetArity(token);

            if (arity == 1)
            {
                if (next == null)
                {
                    // error i = 1 present with no subject
                    importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.MissingOperand, token.Text);

                }
                else
                {
                    return;
                }
            }
            if (StatementToken.IsOperator(token))
            {
                // An operator has two syntactic possibilities:
                //   the characters preceding and following.
                //
                if (prev == null || next == null)
                {
                    // error i = missing content  with no subject    
                    importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.MissingOperand, token.Text);

                }
            }

            // Adjacent operands, as in "a b", need an operator between them.
            if (StatementToken.IsOperand(prev) && StatementToken.IsOperand(token))
            {
                // i = 1 | I ?-- ShowMessage("Should be either a Conjunction '&' or Concatenation ',' operator");
                // error Missing operator for left and right state
                importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.MissingOperator, token.Text);
            }

            if (StatementToken.IsOperand(prev) && BlockSymbol._IsOpeningSymbol(token))
            {
                // error Missing operator for left and right state
                importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.MissingOperator, token.Text);
            }

            if (BlockSymbol._IsClosingSymbol(prev) && StatementToken.IsOperand(token))
            {
                // error Missing operator for left and right state
                importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.MissingOperator, token.Text);
            }

            if (BlockSymbol._IsClosingSymbol(prev) && BlockSymbol._IsOpeningSymbol(token))
            {
                // error Missing operator for left and right state
                importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.MissingOperator, token.Text);
            }

            // Adjacent operators, as in "a | , b", need an operand between them.
            if (StatementToken.IsOperator(prev) && StatementToken.IsOperator(token))
            {
                // i = 1 | & I ?-- ShowMessage("Whoops, the previous state was operator"); 
                // error Missing operand for operator
                importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.MissingOperand, token.Text);
            }
        }

        /// <summary>
        /// Block symbols are nested first, so that each bracketed region becomes one group before
        /// the operator passes run. The reduced list is appended to TokenList rather than replacing
        /// it.
        /// </summary>
        internal void Reduce(List<StatementToken> flatList, List<StatementToken> tokenList)
        {
            ReduceBlockSymbols(this, flatList);

            Reduce(this, flatList);

            TokenList.AddRange(flatList);
        }

        /// <summary>
        /// Runs one pass per operator type, from SyntacticFactor to AlternationOperator. Types
        /// earlier in the list are grouped first and end up deeper in the tree. It then recurses
        /// into every group in the list, including those made from blocks, and swaps plain Group
        /// nodes for whatever OperationGroup.Transform produces.
        /// </summary>
        internal static void Reduce(GrammarStatement statement, List<StatementToken> tokenList)
        {
            // Note, the order of reductions does slightly impact the generated tree.
            // The order reflects that operator precedence in evalution even though 
            // in the token list it seems like order is backwards. Each reduction pass
            // esentially replaces node's children with the node itself.

            List<StatementTokenType> symbols = new List<StatementTokenType>(
                new StatementTokenType[]
                {
                      StatementTokenType.SyntacticFactor
                    , StatementTokenType.NegationOperator
                    , StatementTokenType.ConjunctionOperator
                    , StatementTokenType.ConcatenationOperator
                    , StatementTokenType.AlternationOperator
                 });


            foreach (StatementTokenType operatorType in symbols)
                Reduce(statement, tokenList, operatorType);

            // Works on the list after the passes, in place; a transformed group replaces its old
            // slot.
            for (int i = 0, count = tokenList.Count; i < count; i++)
            {
                StatementToken token = tokenList[i];
                OperationGroup group = token as OperationGroup;
                if (group != null)
                {
                    // Inner lists are reduced before their group is transformed.
                    Reduce(statement, group.TokenList);

                    if (group.TokenType == StatementTokenType.Group)
                    {
                        OperationGroup newGroup = null;
                        if (OperationGroup.Transform(group, out newGroup))
                        {
                            tokenList[i] = newGroup;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats until GetRange finds no range with a non-negative start, or CreateGroup returns
        /// null. Each round removes tokens start through end and inserts a single group at start,
        /// so the list shrinks as operators are folded in.
        /// </summary>
        private static void Reduce(GrammarStatement statement, List<StatementToken> tokenList, StatementTokenType operatorType)
        {
            bool needsReducing = true;
            while (needsReducing)
            {
                List<StatementToken> groupList = new List<StatementToken>();
                int start = -1, end = -1;

                // GetRange can return true with start -1 when the operator is the first token, so
                // start is checked separately.
                needsReducing = GetRange(operatorType, tokenList, out start, out end, groupList) && start >= 0;
                if (needsReducing && start >= 0)
                {
                    // Removes the full range, operators included; groupList holds only the tokens
                    // to keep.
                    tokenList.RemoveRange(start, end - start + 1);

                    object arg = null;

                    // A factor's number becomes the group argument, and the factor token itself is
                    // left out of the group.
                    if (operatorType == StatementTokenType.SyntacticFactor)
                    {
                        if (groupList.Count > 0 && groupList[0].TokenType == StatementTokenType.SyntacticFactor)
                        {
                            SyntacticFactor factor = groupList[0] as SyntacticFactor;
                            if (factor.Factor.HasValue)
                                arg = factor.Factor;

                            groupList.RemoveAt(0);
                        }
                    }
                    else if (operatorType == StatementTokenType.NegationOperator)
                    {
                        // The negation operator token is dropped; the group type carries the
                        // meaning.
                        if (groupList.Count > 0 && groupList[0].TokenType == StatementTokenType.NegationOperator)
                        {
                            groupList.RemoveAt(0);
                        }
                    }

                    // CreateGroup may return null for a malformed range, which ends this pass; the
                    // removed tokens are then not put back.
                    OperationGroup group = (OperationGroup)OperationGroup.CreateGroup(groupList, statement, operatorType, arg);
                    if (group != null)
                    {
                        group.TokenList.AddRange(groupList);
                        tokenList.Insert(start, group);
                    }
                    else
                    {
                        // Unfortunately, our method to get a token range above can get things wrong;
                        // i.e. if the string is malformed and we falsely create a range because of
                        // malformation. So if the operator range is removed or something funky happens,
                        // a null OperationGroup will be returned and we need to stop the while 
                        // reduction loop. 
                        //
                        // In that case a malformed story will be probably be logged.
                        needsReducing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Each pass finds the first opening block symbol and tracks nesting of that same type to
        /// find its matching closer. It moves the tokens between them into a new group, which
        /// replaces the whole bracketed range, and then reduces the group's contents. For example,
        /// in ( a ( b ) ) the inner opener raises the level to 2 and the first closer lowers it to
        /// 1. The last closer matches, so the group holds a ( b ), and the recursion then handles
        /// the inner pair. Passes repeat until no block symbol is found or an error is logged.
        /// </summary>
        private static void ReduceBlockSymbols(GrammarStatement statement, List<StatementToken> list)
        {
            EbnfParser importer = statement.Importer;
            bool needsReducing = true;

            while (needsReducing)
            {
                int level = 0;
                int opening = -1;
                int closing = -1;

                BlockSymbol found = null;
                BlockSymbol current = null;
                BlockSymbol opened = null;
                BlockSymbol closed = null;

                BlockSymbolType open = BlockSymbolType.None;

                for (int i = 0, count = list.Count; i < count; i++)
                {
                    current = list[i] as BlockSymbol;
                    if (current != null)
                    {
                        // found is the first block symbol of any kind, used to report a stray
                        // closer.
                        if (found == null)
                            found = current;

                        // Openers of other types inside the block do not change the level.
                        if (current.IsOpeningSymbol)
                        {
                            if (opened == null)
                            {
                                opening = i;
                                opened = current;
                                // The closer type expected for this opener; closers of other types
                                // are ignored.
                                open = BlockSymbol.GetClosingType(opened.BlockSymbolType);
                                level = 1;
                            }
                            else if (opened.BlockSymbolType == current.BlockSymbolType)
                            {
                                // Same-type nesting, so the next matching closer belongs to the
                                // inner block.
                                level++;
                            }
                        }
                        else if (current.BlockSymbolType == open)
                        {
                            // Level 1 means this closer matches the first opener.
                            if (level == 1)
                            {
                                closing = i;
                                closed = current;

                                break;
                            }
                            else
                            {
                                level--;
                            }
                        }
                    }
                }

                // No block symbols at this level, so reduction is finished.
                if (found == null)
                    return;

                // no closing/opening?
                if (opened == null && closed == null)
                {
                    // error No opening or closing symbols found:
                    importer.LogError(statement, found.CharacterPosition, EbnfParseErrorReason.GroupingSymbolMismatch, found.Text);
                    // Only closers were found; the first one is reported and reduction stops.
                    return;
                }

                // Where one or the other symbol is missing
                if ((opening >= 0 && closing < 0) || (closing >= 0 && opening < 0))
                {
                    // error grouping error
                    StatementToken token = list[opening];
                    // An opener without a closer is reported at the opener; reduction stops and
                    // the list keeps its unmatched symbols.
                    importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.GroupingSymbolMismatch, token.Text);
                    return;
                }

                // Guards that the pair found has its opener first and its closer second before it
                // is grouped.
                bool badOperator = false;
                // We have level imbalance, record both:
                if (opened != null && !opened.IsOpeningSymbol)
                {
                    badOperator = true;
                    importer.LogError(statement, opened.CharacterPosition, EbnfParseErrorReason.GroupingSymbolMismatch, opened.Text);
                }

                if (closed != null && closed.IsOpeningSymbol)
                {
                    badOperator = true;
                    importer.LogError(statement, closed.CharacterPosition, EbnfParseErrorReason.GroupingSymbolMismatch, closed.Text);
                }

                // Grouping stops after a mismatch, leaving the list as it is.
                if (badOperator)
                {
                    return;
                }


                // This block won't set the operator type but it will panarent the rest of the
                // stacked tokens. The reduce loop below will properly reduce and parent
                // this group.
                OperationGroup group = (OperationGroup)BlockSymbol.FromBlockSymbolType(opened.BlockSymbolType, statement, opened.CharacterPosition);
                // Only the tokens strictly between the two symbols go into the group; the symbols
                // themselves are dropped.
                for (int i = opening + 1; i < closing; i++)
                    group.TokenList.Add(list[i]);

                // Removes opener through closer, inclusive, e.g. opening 2 and closing 6 remove
                // five tokens, and the single group goes in at 2.
                list.RemoveRange(opening, closing - opening + 1);
                list.Insert(opening, group);

                // Nested blocks inside the new group are reduced before the next outer pass.
                ReduceBlockSymbols(statement, group.TokenList);
            }
        }

        /// <summary>
        /// The walk starts at the reduced tree with no parent group.
        /// </summary>
        internal void TransformGroups()
        {
            OperationGroup parent = null;
            TransformGroups(parent, this.TokenList);
        }

        /// <summary>
        /// negationPresent is set when any token of the list is a negation group. Negation
        /// parenting is skipped inside a conjunction group.
        /// </summary>
        internal void TransformGroups(OperationGroup parent, List<StatementToken> tokenList)
        {
            // Transforms each group in the list and recurses into the transformed group's tokens,
            // passing the original group as their parent. Negation groups found at this level are
            // then paired with the token before them, except under a conjunction parent.
            bool negationPresent = false;
            for (int i = 0; i < tokenList.Count; i++)
            {
                StatementToken token = tokenList[i];

                // Let's not transform the token, transform it's children.
                OperationGroup group = token as OperationGroup;
                // Checked on every token, whether or not it is a group.
                negationPresent |= token is NegationGroup;

                if (group != null)
                {
                    OperationGroup newGroup = null;

                    // may not transform
                    bool didTransform = OperationGroup.Transform(group, out newGroup);

                    // Groups that were not transformed, or that came out empty, are not walked
                    // further.
                    if (didTransform && newGroup.HasTokens)
                    {
                        TransformGroups(group, newGroup.TokenList);
                    }
                }
            }

            // if this is not an outer CONJUNCTION group, 
            // apply this rule.
            if (negationPresent)
            {
                // Under a conjunction parent the negation is already combined with its sibling.
                ConjunctionGroup conjunction = parent as ConjunctionGroup;
                if (conjunction == null)
                    ParentNegationRules(ref tokenList);
            }
        }

        /// <summary>
        /// Finds the first negation group that has a token before it and replaces that pair with a
        /// new conjunction group holding both, at the earlier slot. Then it starts again. For
        /// example, a, ¬b, c becomes conj(a, ¬b), c. A negation in the first slot has no
        /// predecessor and is left alone. Each replacement shortens the list by one, so the
        /// recursion ends.
        /// </summary>
        private void ParentNegationRules(ref List<StatementToken> tokenList)
        {
            bool replaced = false;
            for (int i = 0; i < tokenList.Count; i++)
            {
                int prevIndex = i - 1;
                StatementToken prevState = i > 0 ? tokenList[prevIndex] : null;
                NegationGroup negation = tokenList[i] as NegationGroup;

                if (negation != null && prevState != null)
                {
                    // Removes the predecessor and the negation together.
                    tokenList.RemoveRange(prevIndex, 2);
                    // The conjunction takes the predecessor's position and has no operator text.
                    ConjunctionGroup conjunction = new ConjunctionGroup(this, null, prevState.CharacterPosition);

                    conjunction.TokenList.Add(prevState);
                    conjunction.TokenList.Add(negation);

                    // When the pair was at the end, prevIndex equals the new count and the
                    // conjunction is appended; for two tokens a, ¬b the list is briefly empty.
                    if (prevIndex >= tokenList.Count)
                        tokenList.Add(conjunction);
                    else
                        tokenList.Insert(prevIndex, conjunction);
                    replaced = true;

                    // Restart after each change, because the indices past this point have shifted.
                    break;
                }
            }

            if (replaced)
            {
                // Keeps going until no negation group has a predecessor.
                ParentNegationRules(ref tokenList);
            }
        }
        #endregion // Internal/Protected Methods

        #region Static Methods
        /// <summary>
        /// Finds the next run of tokens for one operator type. start and end are the slots to
        /// replace, and tokenList receives the tokens the new group should hold. The finally blocks
        /// run on every return path, so start and end are always set from opStart and opEnd. The
        /// method returns false when no operator of this type is present.
        /// </summary>
        private static bool GetRange(StatementTokenType operatorType, List<StatementToken> flatList, out int start, out int end, List<StatementToken> tokenList)
        {
            start = end = -1;

            int? opStart, opEnd;

            opStart = null;
            opEnd = null;

            // Index of the last token, -1 for an empty list.
            int lessOne = flatList.Count - 1;

            StatementToken token = null;
            int arity = StatementToken.GetArity(operatorType);
            // Prefix operators: the range starts at the first operator of this type and ends at
            // the first token of another type after it.
            if (arity == 1)
            {
                try
                {
                    for (int i = 0; i <= lessOne; i++)
                    {
                        StatementToken nextToken = i < lessOne ? flatList[i + 1] : null;

                        token = flatList[i];


                        // Only the first of consecutive same-type operators is kept; the later
                        // ones fall inside the range and are dropped. For example, x, F, F, y
                        // gives the range 1 to 3 with the group list F, y.
                        if (token.TokenType == operatorType)
                        {
                            if (opStart == null)
                            {
                                opStart = i;

                                tokenList.Add(token);
                            }
                        }
                        else if (opStart != null)
                        {
                            tokenList.Add(token);
                            opEnd = i;
                            // The finally block runs before returning and turns opStart and opEnd
                            // into start and end.
                            return true;
                        }
                    }
                }
                finally
                {
                    // An operator run reaching the end of the list ends at the last index, with no
                    // operand collected.
                    if (opStart != null && opEnd == null)
                        opEnd = lessOne;

                    start = opStart == null ? -1 : opStart.Value;
                    end = opEnd == null ? -1 : opEnd.Value;
                }
            }
            else
            {
                // Binary operators: the range starts at the operand before the first operator. It
                // collects groups and SymbolTokens until a token of another kind that is not this
                // operator appears. Operator tokens are covered by the range but not added to the
                // group list.
                try
                {
                    for (int i = 0; i <= lessOne; i++)
                    {
                        StatementToken prevToken = i > 0 ? flatList[i - 1] : null;
                        StatementToken nextToken = i < lessOne ? flatList[i + 1] : null;

                        token = flatList[i];

                        // Operands are collected only once the range has started; before that they
                        // are skipped.
                        if (token is OperationGroup || token is SymbolToken)
                        {
                            //  skip non-operator
                            //
                            if (opStart != null)
                                tokenList.Add(token);
                        }
                        else
                        {
                            if (token.TokenType == operatorType)
                            {
                                if (opStart == null)
                                {
                                    // The range starts at the operand before the operator; an
                                    // operator in slot 0 gives -1, which the caller rejects.
                                    opStart = i - 1;

                                    StatementToken prev = i > 0 ? flatList[i - 1] : null;
                                    // A negation group belongs with the operand before it.
                                    if (prev is NegationGroup && i > 1 && StatementToken.IsOperand(flatList[i - 2]))
                                    {
                                        // For a, ¬b, ",", c, the range starts at a, so the
                                        // negation stays next to the operand before it.
                                        opStart = i - 2;
                                        tokenList.Add(flatList[i - 2]);
                                    }
                                    if (prev != null)
                                        tokenList.Add(prev);
                                }
                            }
                            else
                            {
                                // Tokens before the first operator of this type are skipped.
                                if (opStart == null)
                                    continue;
                                else
                                {
                                    // A different operator ends the range just before itself,
                                    // leaving that operator for a later pass or type.
                                    opEnd = i - 1;
                                    return true;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // A range that runs to the end of the list ends at the last token.
                    if (opStart != null && opEnd == null)
                        opEnd = flatList.Count - 1;

                    start = opStart == null ? -1 : opStart.Value;
                    end = opEnd == null ? -1 : opEnd.Value;
                }
            }

            // Reached only when the loop ran to the end without returning early.
            if (start >= 0 && end >= 0)
                return true;

            return false;
        }
        #endregion // Static Methods

        #region StatementToken Helper
        /// <summary>
        /// Shifts the statement start, then each token in the flat list, then each token found by
        /// walking the reduced tree.
        /// </summary>
        internal void OffsetCharacterPosition(int offset)
        {
            this.charPos += offset;

            List<StatementToken> flatList = this.FlatList;
            for (int i = 0, count = flatList.Count; i < count; i++)
            {
                StatementToken token = flatList[i];
                token.OffsetCharacterPosition(offset);
            }

            StatementTokenHandler handler = token => token.OffsetCharacterPosition(offset);
            this.Recurse(this.TokenList, handler);
        }
        #endregion

        #region Line Handling
        ///<summary>
        /// Get a specific line's worth of text on which the given token appears and its
        /// position within that line.
        /// 
        /// NOTE: You must header your newlines (line endings) with some whitespace. We are not using a 
        /// regular expression where we can pattern match, nor a state machine where we can parse 
        /// carriage returns. The reason for this is component people manually entering 
        /// text via a string and making "eol, \n, \r\n or \r" an operator would be problematic.
        /// </summary>
        /// <param name="token">The token for which to extract it's line.</param>
        public string GetLine(StatementToken token)
        {
            // Same as the overload below, discarding the line position.
            int pos = 0;
            return this.GetLine(token, out pos);
        }

        /// <summary>
        /// Get a specific line's worth of text for a given token in this <see cref="GrammarStatement"/> and its
        /// position within the line.
        /// </summary>
        /// <param name="token">The token for which to extract it's line.</param> 
        /// <param name="characterPosition">An out parameter for the given tokens relative position in the given line.</param>  
        /// <remarks>The token must be a member of this grammar's token list(Tokens).</remarks>
        public string GetLine(StatementToken token, out int characterPosition)
        {
            // Finds the line around the token. Going backwards, it looks for a whitespace token
            // containing the parser's newline, and the line starts just after that newline. Going
            // forwards, it looks for the next such token, and the line ends at its newline. The
            // statement start and end are the defaults when no newline is found. characterPosition
            // ends up as the absolute position where the returned line starts. Example: statement
            // at 100 with text "a =\n  b ;", newline "\n", and a whitespace token at 103 holding
            // "\n  " before b. For b, the line starts at 104 and ends at 109, giving "  b ;" with
            // characterPosition 104.
            if (token == null)
                throw new ArgumentNullException("token");

            // The token must come from this statement's flat list, because its FlatListIndex is
            // used as a slot in it.
            if (token.Statement != this)
                throw new ArgumentException();

            characterPosition = this.CharacterPosition;

            string newLine = importer.NewLine;
            List<StatementToken> list = this.FlatList;

            // The upper bound for the forward scan is the token count.
            int lessOne = list.Count;

            int eol = this.CharacterPosition;
            int eop = eol + this.Text.Length;

            for (int i = token.FlatListIndex - 1; i >= 0; i--)
            {
                WhitespaceToken wp = list[i] as WhitespaceToken;
                if (wp != null)
                {
                    // Only the first newline within a whitespace token is used.
                    int offs = wp.Text.IndexOf(newLine);
                    if (offs >= 0)
                    {
                        // The line starts right after the newline characters.
                        eol = wp.CharacterPosition + offs + newLine.Length;
                        break;
                    }
                }
            }

            for (int i = token.FlatListIndex + 1; i < lessOne; i++)
            {
                WhitespaceToken wp = list[i] as WhitespaceToken;
                if (wp != null)
                {
                    int offs = wp.Text.IndexOf(newLine);
                    if (offs >= 0)
                    {
                        // The line ends where the newline characters begin, so they are not part
                        // of the returned text.
                        eop = wp.CharacterPosition + offs;
                        break;
                    }
                }
            }

            // Converts the absolute line start into an offset within Text for Substring.
            int delta = eol - this.CharacterPosition;
            characterPosition += delta;
            int length = eop - eol;
            string line = this.Text.Substring(delta, length);

            return line;
        }

        #endregion

        #region Special Sequence Helpers
        /// <summary>
        /// Returns the first special sequence in the flat list, whether or not it has inner tokens,
        /// or null when there is none.
        /// </summary>
        internal SpecialSequence SpecialSequence
        {
            get
            {
                foreach (StatementToken item in FlatList)
                {
                    SpecialSequence sp = item as SpecialSequence;
                    if (sp != null)
                        return sp;
                }
                return null;
            }
        }
        #endregion

        #region Null
        /// <summary>
        /// Always returns null, for callers that need a typed null statement.
        /// </summary>
        internal static GrammarStatement Null
        {
            get
            {
                return null;
            }
        }
        #endregion  //Null
    }
}
