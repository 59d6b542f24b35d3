/*
 * Turns the instruction text of a document field, such as HYPERLINK "target" \l "mark", into a
 * Field object, or into null when the field type is unknown or yields no field. A character-level
 * lexer walks _fieldText through _currentPosition, and the LexerState passed for each next token
 * decides which characters it skips and which tokens it can produce. The parser keeps one token of
 * lookahead in _currentToken: the constructor lexes the first token, and each successful
 * TryConsumeCurrentToken lexes the next one. Parse reads the field type and its argument first,
 * then applies field-specific switches and at most one formatting switch.
 */
using System;
using System.Linq;
using System.Text;
using Synetors.Documents.Core;

namespace Synetors.Documents.OfficeOpenXml.Word
{
    /// <summary>
    /// The constructor is private, so the static Parse is the only way in. Each instance holds the
    /// position and the lookahead for one field string and is dropped once that parse ends.
    /// </summary>
    internal sealed class FieldParser
    {
        #region Member Variables
        /// <summary>
        /// Index into _fieldText of the next character the lexer will read. It ranges from 0 to
        /// _fieldText.Length, and reaching Length means the text is exhausted; from then on
        /// ReadNextChar keeps returning '\0' without moving.
        /// </summary>
        private int _currentPosition;
        /// <summary>
        /// The one-token lookahead that every parser method inspects. It was lexed in whatever
        /// LexerState the previous consume chose, so its type already reflects that context: PAGE
        /// lexes as a keyword in Default state but as TextOrIdentifier right after a HYPERLINK
        /// token.
        /// </summary>
        private Token _currentToken;

        /// <summary>
        /// The raw field instruction, which is never modified. Token text outside quoted strings is
        /// cut from it by GetCurrentTextStartingAt. It must not be null, because the constructor
        /// lexes at once and reads its Length.
        /// </summary>
        private readonly string _fieldText;
        #endregion

        #region Private Static Functions
        /// <summary>
        /// Only ASCII '0' to '9' count. Unlike Char.IsDigit, digits from other scripts are
        /// rejected, so they end up inside TextOrIdentifier tokens rather than Number tokens.
        /// </summary>
        private static bool IsDecimalDigit(char c)
        {
            switch (c)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Decides what MovePastInsignificantContent may skip before a token. Whitespace is skipped
        /// only in Default and ArgumentOrSwitchExpectedNext. In IsInQuotedString nothing is
        /// insignificant, which keeps the leading and inner spaces of a quoted argument such as " a
        /// b" in the returned text.
        /// </summary>
        private static bool IsInsignificant(char c, LexerState currentState)
        {
            switch (currentState)
            {
                case LexerState.Default:
                case LexerState.ArgumentOrSwitchExpectedNext:
                    return IsWhitespace(c);
            }
            return false;
        }

        /// <summary>
        /// Accepts tab, line feed, carriage return and the ranges U+0020 to U+D7FF and U+E000 to
        /// U+FFFD. This is the XML 1.0 Char production applied to one UTF-16 code unit at a time.
        /// Surrogate code units, U+FFFE, U+FFFF and other control characters fail, including '\0'.
        /// A character outside the Basic Multilingual Plane therefore stops a text or switch token,
        /// and the '\0' that ReadNextChar returns at end of text leads to a Null token.
        /// </summary>
        private static bool IsCharacter(char c)
        {
            switch (c)
            {
                case '\u0009':
                case '\u000A':
                case '\u000D':
                    return true;

                default:
                {
                    if ('\u0020' <= c && c <= '\uD7FF')
                        return true;

                    if ('\uE000' <= c && c <= '\uFFFD')
                        return true;

                    return false;
                }
            }
        }

        /// <summary>
        /// Tab, line feed, vertical tab, form feed, carriage return and space count as whitespace.
        /// Other Unicode spaces such as U+00A0 do not, so they stay inside text tokens.
        /// </summary>
        private static bool IsWhitespace(char c)
        {
            switch (c)
            {
                case '\u0009':
                case '\u000A':
                case '\u000B':
                case '\u000C':
                case '\u000D':
                case '\u0020':
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Primes the lookahead by lexing the first token in Default state. Leading whitespace is
        /// skipped, field-type keywords such as HYPERLINK are recognized, and every parser method
        /// can assume _currentToken is already set.
        /// </summary>
        private FieldParser(string fieldText)
        {
            _fieldText = fieldText;

            // we cannot elegantly initialize _currentToken outside of a constructor, so just set it.
            _currentToken = this.GetNextToken(LexerState.Default);
        }

        /// <summary>
        /// Returns the slice from startPosition up to, but not including, _currentPosition. With
        /// startPosition 4 and _currentPosition 7 it returns the characters at indexes 4, 5 and 6.
        /// Callers record startPosition before reading, so the text covers everything consumed,
        /// including a leading backslash.
        /// </summary>
        private string GetCurrentTextStartingAt(int startPosition)
        {
            return _fieldText.Substring(startPosition, _currentPosition - startPosition);
        }

        /// <summary>
        /// Skips whatever whitespace the state allows, then hands off to the lexer for that state.
        /// The state comes from the caller of TryConsumeCurrentToken and is not stored, so the same
        /// characters can lex differently depending on what the parser expects next. At end of
        /// text, Default and ArgumentOrSwitchExpectedNext yield a Null token and IsInQuotedString
        /// yields an empty TextOrIdentifier.
        /// </summary>
        private Token GetNextToken(LexerState currentState)
        {
            // This must run before the per-state lexers record startPosition; otherwise the
            // skipped whitespace would become part of the token text.
            this.MovePastInsignificantContent(currentState);

            switch (currentState)
            {
                case LexerState.Default:
                    return this.GetNextTokenDefault();

                case LexerState.ArgumentOrSwitchExpectedNext:
                    return this.GetNextTokenArgumentOrSwitchExpectedNext();

                case LexerState.IsInQuotedString:
                    return this.GetNextTokenIsInQuotedString();

                // Reached only for a value outside the three declared states. It yields Null,
                // which no parser method consumes.
                default:
                    return new Token(TokenType.Null);
            }
        }

        /// <summary>
        /// Lexes the token that follows a field type or a switch, where an argument or another
        /// switch is expected. It recognizes only three shapes: an opening quote, a backslash
        /// switch, or a run of non-whitespace characters returned as TextOrIdentifier. Keywords and
        /// operators are not recognized here, so an unquoted argument such as PAGE or a=b comes
        /// back as one text token instead of a keyword or an EqualsSign.
        /// </summary>
        private Token GetNextTokenArgumentOrSwitchExpectedNext()
        {
            int startPosition = _currentPosition;

            // When the text is exhausted, ReadNextChar returns '\0' without advancing. '\0' fails
            // IsCharacter, so it ends in the Null token at the bottom.
            char c = this.ReadNextChar();

            switch (c)
            {
                case '"':
                    return new Token(TokenType.DoubleQuote, this.GetCurrentTextStartingAt(startPosition));

                case '\\':
                {
                    // Formatting switches are identified by their second character alone. \#, \*
                    // and \@ return a two-character token even when letters follow directly:
                    // "\*MERGEFORMAT" yields "\*", and MERGEFORMAT is lexed separately as the next
                    // token.
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case '#':
                            return new Token(TokenType.NumericFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '*':
                            return new Token(TokenType.GeneralFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '@':
                            return new Token(TokenType.DateAndTimeFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }

                    // Any other visible character after the backslash starts a field-specific
                    // switch. The loop takes characters up to the next whitespace or non-XML
                    // character, so "\l" or "\h" becomes one FieldSpecificSwitchStart token that
                    // includes the backslash.
                    if (!IsWhitespace(c) && IsCharacter(c))
                    {
                        while (_currentPosition < _fieldText.Length)
                        {
                            if (IsWhitespace(_fieldText[_currentPosition]) || !IsCharacter(_fieldText[_currentPosition]))
                                break;

                            _currentPosition++;
                        }

                        return new Token(TokenType.FieldSpecificSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }
                    // A backslash followed by whitespace or by end of text leaves c set to that
                    // character. The check below then fails as well, and the result is Null.
                    break;
                }
            }

            // Fallback for anything that is not a quote or a switch. The token starts at
            // startPosition and runs to the next whitespace, so a quote or backslash in the middle
            // stays inside the text: ab"c is one token.
            if (!IsWhitespace(c) && IsCharacter(c))
            {
                while (_currentPosition < _fieldText.Length)
                {
                    if (IsWhitespace(_fieldText[_currentPosition]) || !IsCharacter(_fieldText[_currentPosition]))
                        break;

                    _currentPosition++;
                }
                return new Token(TokenType.TextOrIdentifier, this.GetCurrentTextStartingAt(startPosition));
            }

            return new Token(TokenType.Null);
        }

        /// <summary>
        /// Lexes in Default state, where field-type keywords, function names, operators, numbers,
        /// quotes and switches are recognized. Keywords are matched through a hand-built prefix
        /// tree: each level reads one character with ReadNextChar, and the leaves call
        /// MovePastRemainingText for the rest of the word. Matching is case-sensitive, so only
        /// upper-case keywords are found and "hyperlink" becomes TextOrIdentifier. A word that
        /// enters the tree but matches no keyword leaves the switch and is picked up by the text
        /// fallback at the end.
        /// </summary>
        private Token GetNextTokenDefault()
        {
            // Recorded after MovePastInsignificantContent has run, so the token text never starts
            // with whitespace.
            int startPosition = _currentPosition;

            char c = this.ReadNextChar();
            switch (c)
            {
                // Each nested case consumes one more character of a keyword. On a mismatch the
                // characters read so far stay consumed, but the fallback text token still starts
                // at startPosition, so they remain part of its text.
                case 'A':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        // Function names are matched together with their opening parenthesis, with
                        // allowTextAfter true. "ABS(" yields ABSFunc with the text "ABS(", and the
                        // argument lexes as the next token. "ABS" without "(" does not match: the
                        // mismatch resets the position to just after "AB", and the fallback makes
                        // "ABS" a text token.
                        case 'B':
                        {
                            // ABS
                            if (this.MovePastRemainingText("S(", true))
                                return new Token(TokenType.ABSFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }

                        case 'D':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                // Keywords use allowTextAfter false, so the match fails when a
                                // letter follows. "ADDRESSBLOCKS" is not ADDRESSBLOCK: it falls
                                // through to the fallback and becomes TextOrIdentifier
                                // "ADDRESSBLOCKS". A backslash or digit may follow, so
                                // "ADDRESSBLOCK\e" still yields ADDRESSBLOCK.
                                case 'D':
                                {
                                    // ADDRESSBLOCK
                                    if (this.MovePastRemainingText("RESSBLOCK", false))
                                        return new Token(TokenType.ADDRESSBLOCK, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'V':
                                {
                                    // ADVANCE
                                    if (this.MovePastRemainingText("ANCE", false))
                                        return new Token(TokenType.ADVANCE, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }

                        case 'N':
                        {
                            // AND
                            if (this.MovePastRemainingText("D(", true))
                                return new Token(TokenType.ANDFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }

                        case 'S':
                        {
                            // ASK
                            if (this.MovePastRemainingText("K", false))
                                return new Token(TokenType.ASK, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }

                        // AUTHOR and AUTOTEXT share "AUT". The T is read here, and the fifth
                        // character picks the branch.
                        case 'U':
                        {
                            c = this.ReadNextChar();
                            if (c == 'T')
                            {
                                c = this.ReadNextChar();
                                switch (c)
                                {
                                    case 'H':
                                    {
                                        // AUTHOR
                                        if (this.MovePastRemainingText("OR", false))
                                            return new Token(TokenType.AUTHOR, this.GetCurrentTextStartingAt(startPosition));

                                        break;
                                    }
                                    // MovePastText consumes the shared stem "TEXT" without any
                                    // end-of-word check. MovePastRemainingText with an empty
                                    // string then compares nothing and only tests that no letter
                                    // follows, so AUTOTEXT matches only when the word stops right
                                    // after TEXT.
                                    case 'O':
                                    {
                                        // AUTOTEXT[LIST]
                                        if (this.MovePastText("TEXT"))
                                        {
                                            // AUTOTEXTLIST
                                            if (this.MovePastRemainingText("LIST", false))
                                                return new Token(TokenType.AUTOTEXTLIST, this.GetCurrentTextStartingAt(startPosition));

                                            // AUTOTEXT
                                            if (this.MovePastRemainingText("", false))
                                                return new Token(TokenType.AUTOTEXT, this.GetCurrentTextStartingAt(startPosition));
                                        }

                                        break;
                                    }
                                }
                            }
                            break;
                        }

                        case 'V':
                        {
                            // AVERAGE
                            if (this.MovePastRemainingText("ERAGE(", true))
                                return new Token(TokenType.AVERAGEFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }
                    break;
                }

                case 'B':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        // BIBLIOGRAPHY and BYTES are decided by their second character. A B
                        // followed by anything else leaves the switch for the text fallback.
                        case 'I':
                        {
                            // BIBLIOGRAPHY
                            if (this.MovePastRemainingText("BLIOGRAPHY", false))
                                return new Token(TokenType.BIBLIOGRAPHY, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'Y':
                        {
                            // BYTES
                            if (this.MovePastRemainingText("TES", false))
                                return new Token(TokenType.BYTES, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }
                    break;
                }

                case 'C':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'A':
                        {
                            // CATEGORY
                            if (this.MovePastRemainingText("TEGORY", false))
                                return new Token(TokenType.CATEGORY, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'H':
                        {
                            // CHARACTERS[WITHSPACES]
                            if (this.MovePastText("ARACTERS"))
                            {
                                // CHARACTERSWITHSPACES
                                if (this.MovePastRemainingText("WITHSPACES", false))
                                    return new Token(TokenType.CHARACTERSWITHSPACES, this.GetCurrentTextStartingAt(startPosition));

                                // CHARACTERS
                                if (this.MovePastRemainingText("", false))
                                    return new Token(TokenType.CHARACTERS, this.GetCurrentTextStartingAt(startPosition));
                            }

                            break;
                        }
                        case 'I':
                        {
                            // CITATION
                            if (this.MovePastRemainingText("TATION", false))
                                return new Token(TokenType.CITATION, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        // COMMENTS, COMPANY, COMPARE and COUNT share "CO". COMPANY and COMPARE
                        // also share "COMPA", which MovePastText("A") consumes before "NY" and
                        // "RE" are tried in turn.
                        case 'O':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'M':
                                {
                                    c = this.ReadNextChar();
                                    switch (c)
                                    {
                                        case 'M':
                                        {
                                            // COMMENTS
                                            if (this.MovePastRemainingText("ENTS", false))
                                                return new Token(TokenType.COMMENTS, this.GetCurrentTextStartingAt(startPosition));

                                            break;
                                        }
                                        case 'P':
                                        {
                                            if (this.MovePastText("A"))
                                            {
                                                // COMPANY
                                                if (this.MovePastRemainingText("NY", false))
                                                    return new Token(TokenType.COMPANY, this.GetCurrentTextStartingAt(startPosition));

                                                // COMPARE
                                                if (this.MovePastRemainingText("RE", false))
                                                    return new Token(TokenType.COMPARE, this.GetCurrentTextStartingAt(startPosition));
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                }
                                case 'U':
                                {
                                    // COUNT
                                    if (this.MovePastRemainingText("NT(", true))
                                        return new Token(TokenType.COUNTFunc, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        // After the shared stem CREATE, the suffixes DATE and TIME are tried in
                        // turn. A bare CREATE matches neither: both suffixes fail on the first
                        // character, and the fallback returns the text "CREATE".
                        case 'R':
                        {
                            // CREATE[DATE]
                            if (this.MovePastText("EATE"))
                            {
                                if (this.MovePastRemainingText("DATE", false))
                                    return new Token(TokenType.CREATEDATE, this.GetCurrentTextStartingAt(startPosition));

                                if (this.MovePastRemainingText("TIME", false))
                                    return new Token(TokenType.CREATETIME, this.GetCurrentTextStartingAt(startPosition));
                            }

                            break;
                        }
                    }
                    break;
                }

                case 'D':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        // DATABASE is tried before DATE after the shared "DAT". For "DATE", the
                        // "ABASE" test fails on its first character and resets to just after
                        // "DAT", so the suffix "E" can then match.
                        case 'A':
                        {
                            if (this.MovePastText("T"))
                            {
                                // DATABASE
                                if (this.MovePastRemainingText("ABASE", false))
                                    return new Token(TokenType.DATABASE, this.GetCurrentTextStartingAt(startPosition));

                                // DATE
                                if (this.MovePastRemainingText("E", false))
                                    return new Token(TokenType.DATE, this.GetCurrentTextStartingAt(startPosition));
                            }

                            break;
                        }
                        case 'E':
                        {
                            // DEFINED
                            if (this.MovePastRemainingText("FINED(", true))
                                return new Token(TokenType.DEFINEDFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'O':
                        {
                            if (this.MovePastText("C"))
                            {
                                // DOCPROPERTY
                                if (this.MovePastRemainingText("PROPERTY", false))
                                    return new Token(TokenType.DOCPROPERTY, this.GetCurrentTextStartingAt(startPosition));

                                //DOCVARIABLE
                                if (this.MovePastRemainingText("VARIABLE", false))
                                    return new Token(TokenType.DOCVARIABLE, this.GetCurrentTextStartingAt(startPosition));
                            }

                            break;
                        }
                    }
                    break;
                }

                case 'E':
                {
                    // EDITTIME
                    if (this.MovePastRemainingText("DITTIME", false))
                        return new Token(TokenType.EDITTIME, this.GetCurrentTextStartingAt(startPosition));

                    break;
                }

                case 'F':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'A':
                        {
                            // FALSE
                            if (this.MovePastRemainingText("LSE", false))
                                return new Token(TokenType.FALSE, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        // FILENAME and FILESIZE share "FILE". When the fourth character is not E,
                        // MovePastText has reset to just after "FIL", and FILLIN is tried from
                        // there.
                        case 'I':
                        {
                            if (this.MovePastText("L"))
                            {
                                if (this.MovePastText("E"))
                                {
                                    // FILENAME
                                    if (this.MovePastRemainingText("NAME", false))
                                        return new Token(TokenType.FILENAME, this.GetCurrentTextStartingAt(startPosition));

                                    // FILESIZE
                                    if (this.MovePastRemainingText("SIZE", false))
                                        return new Token(TokenType.FILESIZE, this.GetCurrentTextStartingAt(startPosition));
                                }
                                else
                                {
                                    // FILLIN
                                    if (this.MovePastRemainingText("LIN", false))
                                        return new Token(TokenType.FILLIN, this.GetCurrentTextStartingAt(startPosition));
                                }

                            }

                            break;
                        }
                        case 'O':
                        {
                            // FORMCHECKBOX, FORMDROPDOWN and FORMTEXT share "FORM". Each suffix is
                            // tried from the position just after it.
                            if (this.MovePastText("RM"))
                            {
                                // FORMCHECKBOX
                                if (this.MovePastRemainingText("CHECKBOX", false))
                                    return new Token(TokenType.FORMCHECKBOX, this.GetCurrentTextStartingAt(startPosition));

                                // FORMDROPDOWN
                                if (this.MovePastRemainingText("DROPDOWN", false))
                                    return new Token(TokenType.FORMDROPDOWN, this.GetCurrentTextStartingAt(startPosition));

                                // FORMTEXT
                                if (this.MovePastRemainingText("TEXT", false))
                                    return new Token(TokenType.FORMTEXT, this.GetCurrentTextStartingAt(startPosition));
                            }

                            break;
                        }
                    }
                    break;
                }

                case 'G':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'O':
                        {
                            // GOTOBUTTON
                            if (this.MovePastRemainingText("TOBUTTON", false))
                                return new Token(TokenType.GOTOBUTTON, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'R':
                        {
                            // GREETINGLINE
                            if (this.MovePastRemainingText("EETINGLINE", false))
                                return new Token(TokenType.GREETINGLINE, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }

                    break;
                }

                // HYPERLINK and HYPERLINKBASE are the only keywords starting with H, so the H
                // branch reads no further character before MovePastText consumes "YPERLINK".
                case 'H':
                {
                    if (this.MovePastText("YPERLINK"))
                    {
                        // HYPERLINKBASE
                        if (this.MovePastRemainingText("BASE", false))
                            return new Token(TokenType.HYPERLINKBASE, this.GetCurrentTextStartingAt(startPosition));

                        // HYPERLINK
                        if (this.MovePastRemainingText("", false))
                            return new Token(TokenType.HYPERLINK, this.GetCurrentTextStartingAt(startPosition));
                    }
                    break;
                }

                case 'I':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        // IF uses the empty-suffix test: "IF" followed by a space or a quote
                        // matches, while "IFX" does not. The IF token is then routed to
                        // TryParseDocumentAutomation.
                        case 'F':
                        {
                            // IF
                            if (this.MovePastRemainingText("", false))
                                return new Token(TokenType.IF, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'N':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'C':
                                {
                                    // INCLUDE[PICTURE|TEXT]
                                    if (this.MovePastText("LUDE"))
                                    {
                                        // INCLUDEPICTURE
                                        if (this.MovePastRemainingText("PICTURE", false))
                                            return new Token(TokenType.INCLUDEPICTURE, this.GetCurrentTextStartingAt(startPosition));

                                        // INCLUDETEXT
                                        if (this.MovePastRemainingText("TEXT", false))
                                            return new Token(TokenType.INCLUDETEXT, this.GetCurrentTextStartingAt(startPosition));
                                    }

                                    break;
                                }
                                case 'D':
                                {
                                    // INDEX
                                    if (this.MovePastRemainingText("EX", false))
                                        return new Token(TokenType.INDEX, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                // Only "INT(" matches here. The "(" is the whole required
                                // remainder, and allowTextAfter true lets the argument start
                                // directly after it.
                                case 'T':
                                {
                                    // INT
                                    if (this.MovePastRemainingText("(", true))
                                        return new Token(TokenType.INTFunc, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }

                case 'K':
                {
                    // KEYWORDS
                    if (this.MovePastRemainingText("EYWORDS", false))
                        return new Token(TokenType.KEYWORDS, this.GetCurrentTextStartingAt(startPosition));

                    break;
                }

                case 'L':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        // In the LAST branch, LASTSAVEDBY and LASTSAVEDTIME share "SAVED". When
                        // "SAVED" does not follow "LAST", MovePastText resets to just after
                        // "LAST", and LASTPRINTED is tried.
                        case 'A':
                        {
                            if (this.MovePastText("ST"))
                            {
                                if (this.MovePastText("SAVED"))
                                {
                                    // LASTSAVEDBY
                                    if (this.MovePastRemainingText("BY", false))
                                        return new Token(TokenType.LASTSAVEDBY, this.GetCurrentTextStartingAt(startPosition));

                                    // LASTSAVEDTIME
                                    if (this.MovePastRemainingText("TIME", false))
                                        return new Token(TokenType.LASTSAVEDTIME, this.GetCurrentTextStartingAt(startPosition));
                                }
                                // LASTPRINTED
                                else if (this.MovePastRemainingText("PRINTED", false))
                                    return new Token(TokenType.LASTPRINTED, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;
                        }
                        case 'I':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'N':
                                {
                                    c = this.ReadNextChar();
                                    switch (c)
                                    {
                                        case 'E':
                                        {
                                            // LINES
                                            if (this.MovePastRemainingText("S", false))
                                                return new Token(TokenType.LINES, this.GetCurrentTextStartingAt(startPosition));

                                            break;
                                        }
                                        // LINK is recognized once L, I, N and K have been read one
                                        // at a time. Only the end-of-word test remains after that.
                                        case 'K':
                                        {
                                            // LINK
                                            if (this.MovePastRemainingText("", false))
                                                return new Token(TokenType.LINK, this.GetCurrentTextStartingAt(startPosition));

                                            break;
                                        }
                                    }
                                    break;
                                }
                                case 'S':
                                {
                                    // LISTNUM
                                    if (this.MovePastRemainingText("TNUM", false))
                                        return new Token(TokenType.LISTNUM, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }

                case 'M':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'A':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'C':
                                {
                                    // MACROBUTTON
                                    if (this.MovePastRemainingText("ROBUTTON", false))
                                        return new Token(TokenType.MACROBUTTON, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'N':
                                {
                                    // MANAGER
                                    if (this.MovePastRemainingText("AGER", false))
                                        return new Token(TokenType.MANAGER, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'X':
                                {
                                    // MAX
                                    if (this.MovePastRemainingText("(", true))
                                        return new Token(TokenType.MAXFunc, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        case 'E':
                        {
                            // MERGEFIELD, MERGEREC and MERGESEQ share "MERGE". Each suffix
                            // mismatch resets to the same spot, so the next suffix can be tried.
                            if (this.MovePastText("RGE"))
                            {
                                // MERGEFIELD
                                if (this.MovePastRemainingText("FIELD", false))
                                    return new Token(TokenType.MERGEFIELD, this.GetCurrentTextStartingAt(startPosition));

                                // MERGEREC
                                if (this.MovePastRemainingText("REC", false))
                                    return new Token(TokenType.MERGEREC, this.GetCurrentTextStartingAt(startPosition));

                                // MERGESEQ
                                if (this.MovePastRemainingText("SEQ", false))
                                    return new Token(TokenType.MERGESEQ, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;
                        }
                        case 'I':
                        {
                            // MIN
                            if (this.MovePastRemainingText("N(", true))
                                return new Token(TokenType.MINFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'O':
                        {
                            // MOD
                            if (this.MovePastRemainingText("D(", true))
                                return new Token(TokenType.MODFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }
                    break;
                }

                case 'N':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'A':
                        {
                            // NAMEOFAPPLICATION
                            if (this.MovePastRemainingText("MEOFAPPLICATION", false))
                                return new Token(TokenType.NAMEOFAPPLICATION, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'E':
                        {
                            if (this.MovePastText("XT"))
                            {
                                // NEXTIF
                                if (this.MovePastRemainingText("IF", false))
                                    return new Token(TokenType.NEXTIF, this.GetCurrentTextStartingAt(startPosition));

                                // NEXT
                                if (this.MovePastRemainingText("", false))
                                    return new Token(TokenType.NEXT, this.GetCurrentTextStartingAt(startPosition));
                            }

                            break;
                        }
                        // NOTEREF is a keyword and NOT( is a function, and the two share "NOT".
                        // NOTEREF is tried first. "NOT" followed by neither "EREF" nor "(" becomes
                        // text.
                        case 'O':
                        {
                            if (this.MovePastText("T"))
                            {
                                // NOTEREF
                                if (this.MovePastRemainingText("EREF", false))
                                    return new Token(TokenType.NOTEREF, this.GetCurrentTextStartingAt(startPosition));

                                // NOT
                                if (this.MovePastRemainingText("(", true))
                                    return new Token(TokenType.NOTFunc, this.GetCurrentTextStartingAt(startPosition));
                            }

                            break;
                        }
                        case 'U':
                        {
                            // NUMCHARS, NUMPAGES and NUMWORDS share "NUM", consumed by
                            // MovePastText("M") after N and U have been read.
                            if (this.MovePastText("M"))
                            {
                                // NUMCHARS
                                if (this.MovePastRemainingText("CHARS", false))
                                    return new Token(TokenType.NUMCHARS, this.GetCurrentTextStartingAt(startPosition));

                                // NUMPAGES
                                if (this.MovePastRemainingText("PAGES", false))
                                    return new Token(TokenType.NUMPAGES, this.GetCurrentTextStartingAt(startPosition));

                                // NUMWORDS
                                if (this.MovePastRemainingText("WORDS", false))
                                    return new Token(TokenType.NUMWORDS, this.GetCurrentTextStartingAt(startPosition));
                            }
                            break;
                        }
                    }
                    break;
                }

                case 'O':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'D':
                        {
                            // ODMADOCID
                            if (this.MovePastRemainingText("MADOCID", false))
                                return new Token(TokenType.ODMADOCID, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'R':
                        {
                            // OR
                            if (this.MovePastRemainingText("(", true))
                                return new Token(TokenType.ORFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }
                    break;
                }

                case 'P':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'A':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'G':
                                {
                                    // Trace for "PAGE 3": MovePastText("E") ends just after PAGE.
                                    // "REF" and "S" fail on the space and reset. The empty suffix
                                    // then succeeds because a space is not a letter, giving PAGE
                                    // with the text "PAGE", and "3" lexes next.
                                    if (this.MovePastText("E"))
                                    {
                                        // PAGEREF
                                        if (this.MovePastRemainingText("REF", false))
                                            return new Token(TokenType.PAGEREF, this.GetCurrentTextStartingAt(startPosition));

                                        // PAGES
                                        if (this.MovePastRemainingText("S", false))
                                            return new Token(TokenType.PAGES, this.GetCurrentTextStartingAt(startPosition));

                                        // PAGE
                                        if (this.MovePastRemainingText("", false))
                                            return new Token(TokenType.PAGE, this.GetCurrentTextStartingAt(startPosition));
                                    }
                                    break;
                                }
                                case 'R':
                                {
                                    // PARAGRAPHS
                                    if (this.MovePastRemainingText("AGRAPHS", false))
                                        return new Token(TokenType.PARAGRAPHS, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        case 'R':
                        {
                            c = this.ReadNextChar();

                            switch (c)
                            {
                                case 'I':
                                {
                                    c = this.ReadNextChar();
                                    switch (c)
                                    {
                                        case 'N':
                                        {
                                            // PRINTDATE is tried first, then the empty-suffix test
                                            // for PRINT. "PRINTX" fails both and becomes text.
                                            if (this.MovePastText("E"))
                                            {
                                                // PRINTDATE
                                                if (this.MovePastRemainingText("DATE", false))
                                                    return new Token(TokenType.PRINTDATE, this.GetCurrentTextStartingAt(startPosition));

                                                // PRINT
                                                if (this.MovePastRemainingText("", false))
                                                    return new Token(TokenType.PRINT, this.GetCurrentTextStartingAt(startPosition));
                                            }
                                            break;
                                        }
                                        case 'V':
                                        {
                                            // PRIVATE
                                            if (this.MovePastRemainingText("ATE", false))
                                                return new Token(TokenType.PRIVATE, this.GetCurrentTextStartingAt(startPosition));

                                            break;
                                        }
                                    }
                                    break;
                                }
                                case 'O':
                                {
                                    // PRODUCT
                                    if (this.MovePastRemainingText("DUCT(", true))
                                        return new Token(TokenType.PRODUCTFunc, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }

                case 'Q':
                {
                    // QUOTE
                    if (this.MovePastRemainingText("UOTE", false))
                        return new Token(TokenType.QUOTE, this.GetCurrentTextStartingAt(startPosition));

                    break;
                }

                case 'R':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'D':
                        {
                            // RD
                            if (this.MovePastRemainingText("", false))
                                return new Token(TokenType.RD, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'E':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'F':
                                {
                                    // REF
                                    if (this.MovePastRemainingText("", false))
                                        return new Token(TokenType.REF, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                // REVISIONNUMBER and REVNUM split right after "REV". The second
                                // attempt is made only after the first has failed.
                                case 'V':
                                {
                                    // REVISIONNUMBER
                                    if (this.MovePastRemainingText("ISIONNUMBER", false))
                                        return new Token(TokenType.REVISIONNUMBER, this.GetCurrentTextStartingAt(startPosition));

                                    // REVNUM
                                    if (this.MovePastRemainingText("NUM", false))
                                        return new Token(TokenType.REVNUM, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        case 'O':
                        {
                            // ROUND
                            if (this.MovePastRemainingText("UND(", true))
                                return new Token(TokenType.ROUNDFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }
                    break;
                }

                case 'S':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case 'A':
                        {
                            // SAVEDATE
                            if (this.MovePastRemainingText("VEDATE", false))
                                return new Token(TokenType.SAVEDATE, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'E':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'C':
                                {
                                    c = this.ReadNextChar();
                                    switch (c)
                                    {
                                        case 'T':
                                        {
                                            // SECTIONPAGES and SECTION share "SECTION". The empty
                                            // suffix requires the word to end there, so "SECTIONS"
                                            // becomes text.
                                            if (this.MovePastText("ION"))
                                            {
                                                // SECTIONPAGES
                                                if (this.MovePastRemainingText("PAGES", false))
                                                    return new Token(TokenType.SECTIONPAGES, this.GetCurrentTextStartingAt(startPosition));

                                                // SECTION
                                                if (this.MovePastRemainingText("", false))
                                                    return new Token(TokenType.SECTION, this.GetCurrentTextStartingAt(startPosition));
                                            }
                                            break;
                                        }
                                        case 'U':
                                        {
                                            // SECURITY
                                            if (this.MovePastRemainingText("RITY", false))
                                                return new Token(TokenType.SECURITY, this.GetCurrentTextStartingAt(startPosition));

                                            break;
                                        }
                                    }
                                    break;
                                }
                                // SEQ and SET are decided by their third character. The
                                // empty-suffix test then requires the word to end there.
                                case 'Q':
                                {
                                    // SEQ
                                    if (this.MovePastRemainingText("", false))
                                        return new Token(TokenType.SEQ, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'T':
                                {
                                    // SET
                                    if (this.MovePastRemainingText("", false))
                                        return new Token(TokenType.SET, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        case 'H':
                        {
                            // SHAPE
                            if (this.MovePastRemainingText("APE", false))
                                return new Token(TokenType.SHAPE, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'I':
                        {
                            // SIGN
                            if (this.MovePastRemainingText("GN(", true))
                                return new Token(TokenType.SIGNFunc, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'K':
                        {
                            // SKIPIF
                            if (this.MovePastRemainingText("IPIF", false))
                                return new Token(TokenType.SKIPIF, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'T':
                        {
                            // STYLEREF
                            if (this.MovePastRemainingText("YLEREF", false))
                                return new Token(TokenType.STYLEREF, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'U':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'B':
                                {
                                    // SUBJECT
                                    if (this.MovePastRemainingText("JECT", false))
                                        return new Token(TokenType.SUBJECT, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'M':
                                {
                                    // SUM
                                    if (this.MovePastRemainingText("(", true))
                                        return new Token(TokenType.SUMFunc, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        case 'Y':
                        {
                            // SYMBOL
                            if (this.MovePastRemainingText("MBOL", false))
                                return new Token(TokenType.SYMBOL, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }
                    break;
                }

                case 'T':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        // For the two-letter keyword TA, only the end-of-word test is left after
                        // the second character. "TAB" fails it and falls through to the text
                        // "TAB".
                        case 'A':
                        {
                            // TA
                            if (this.MovePastRemainingText("", false))
                                return new Token(TokenType.TA, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'C':
                        {
                            // TC
                            if (this.MovePastRemainingText("", false))
                                return new Token(TokenType.TC, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'E':
                        {
                            // TEMPLATE
                            if (this.MovePastRemainingText("MPLATE", false))
                                return new Token(TokenType.TEMPLATE, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                        case 'I':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                case 'M':
                                {
                                    // TIME
                                    if (this.MovePastRemainingText("E", false))
                                        return new Token(TokenType.TIME, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'T':
                                {
                                    // TITLE
                                    if (this.MovePastRemainingText("LE", false))
                                        return new Token(TokenType.TITLE, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        case 'O':
                        {
                            c = this.ReadNextChar();
                            switch (c)
                            {
                                // TOA and TOC are three-letter keywords decided by their last
                                // character. TOTALEDITINGTIME shares only "TOT" with them.
                                case 'A':
                                {
                                    // TOA
                                    if (this.MovePastRemainingText("", false))
                                        return new Token(TokenType.TOA, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'C':
                                {
                                    // TOC
                                    if (this.MovePastRemainingText("", false))
                                        return new Token(TokenType.TOC, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                                case 'T':
                                {
                                    // TOTALEDITINGTIME
                                    if (this.MovePastRemainingText("ALEDITINGTIME", false))
                                        return new Token(TokenType.TOTALEDITINGTIME, this.GetCurrentTextStartingAt(startPosition));

                                    break;
                                }
                            }
                            break;
                        }
                        case 'R':
                        {
                            // TRUE
                            if (this.MovePastRemainingText("UE", false))
                                return new Token(TokenType.TRUE, this.GetCurrentTextStartingAt(startPosition));

                            break;
                        }
                    }
                    break;
                }

                // USERADDRESS, USERINITIALS and USERNAME share "SER" after the U already read. A
                // plain USER matches none of them and becomes text.
                case 'U':
                {
                    // USER
                    if (this.MovePastText("SER"))
                    {
                        // USERADDRESS
                        if (this.MovePastRemainingText("ADDRESS", false))
                            return new Token(TokenType.USERADDRESS, this.GetCurrentTextStartingAt(startPosition));

                        // USERINITIALS
                        if (this.MovePastRemainingText("INITIALS", false))
                            return new Token(TokenType.USERINITIALS, this.GetCurrentTextStartingAt(startPosition));

                        // USERNAME
                        if (this.MovePastRemainingText("NAME", false))
                            return new Token(TokenType.USERNAME, this.GetCurrentTextStartingAt(startPosition));
                    }

                    break;
                }

                // WORDS is the only keyword handled under W, so its remainder is matched straight
                // after the first character.
                case 'W':
                {
                    // WORDS
                    if (this.MovePastRemainingText("ORDS", false))
                        return new Token(TokenType.WORDS, this.GetCurrentTextStartingAt(startPosition));

                    break;
                }

                case 'X':
                {
                    // XE
                    if (this.MovePastRemainingText("E", false))
                        return new Token(TokenType.XE, this.GetCurrentTextStartingAt(startPosition));

                    break;
                }

                // Single-character operators return at once with the one character read.
                // EqualsSign is also the token that TryParseFieldType treats as the start of a
                // formula field.
                case '=':
                    return new Token(TokenType.EqualsSign, this.GetCurrentTextStartingAt(startPosition));

                case ':':
                    return new Token(TokenType.Colon, this.GetCurrentTextStartingAt(startPosition));

                case ',':
                    return new Token(TokenType.Comma, this.GetCurrentTextStartingAt(startPosition));

                // This case needs one character of lookahead. "<=" and "<>" consume two
                // characters; otherwise the position is put back, so the following character
                // starts the next token. At end of text ReadNextChar does not move, so the restore
                // changes nothing and the result is LessThan.
                case '<':
                {
                    int oldPosition = _currentPosition;

                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case '=':
                            return new Token(TokenType.LessThanOrEqual, this.GetCurrentTextStartingAt(startPosition));
                        case '>':
                            return new Token(TokenType.NotEquals, this.GetCurrentTextStartingAt(startPosition));
                    }

                    _currentPosition = oldPosition;
                    return new Token(TokenType.LessThan, this.GetCurrentTextStartingAt(startPosition));
                }

                // ">=" becomes GreaterThanOrEqual. For any other following character the position
                // is restored, and ">" alone is returned.
                case '>':
                {
                    int oldPosition = _currentPosition;

                    c = this.ReadNextChar();
                    if (c == '=')
                        return new Token(TokenType.GreaterThanOrEqual, this.GetCurrentTextStartingAt(startPosition));

                    _currentPosition = oldPosition;
                    return new Token(TokenType.GreaterThan, this.GetCurrentTextStartingAt(startPosition));
                }

                // Only the opening quote is returned. Whoever consumes this token must pass
                // IsInQuotedString so that the contents are lexed verbatim.
                case '"':
                    return new Token(TokenType.DoubleQuote, this.GetCurrentTextStartingAt(startPosition));

                case '(':
                    return new Token(TokenType.OpenParen, this.GetCurrentTextStartingAt(startPosition));

                case ')':
                    return new Token(TokenType.CloseParen, this.GetCurrentTextStartingAt(startPosition));

                // Switches are recognized the same way as in
                // GetNextTokenArgumentOrSwitchExpectedNext. A switch can therefore follow an
                // argument whose next token was lexed in Default state, as in HYPERLINK "x" \l.
                case '\\':
                {
                    c = this.ReadNextChar();
                    switch (c)
                    {
                        case '#':
                            return new Token(TokenType.NumericFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '*':
                            return new Token(TokenType.GeneralFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));

                        case '@':
                            return new Token(TokenType.DateAndTimeFormattingSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }

                    if (!IsWhitespace(c) && IsCharacter(c))
                    {
                        while (_currentPosition < _fieldText.Length)
                        {
                            if (IsWhitespace(_fieldText[_currentPosition]) || !IsCharacter(_fieldText[_currentPosition]))
                                break;

                            _currentPosition++;
                        }

                        return new Token(TokenType.FieldSpecificSwitchStart, this.GetCurrentTextStartingAt(startPosition));
                    }
                    break;
                }

                // '-' is always Minus. A negative number such as -5 lexes as Minus followed by the
                // Number 5.
                case '-':
                    return new Token(TokenType.Minus, this.GetCurrentTextStartingAt(startPosition));

                case '^':
                    return new Token(TokenType.Caret, this.GetCurrentTextStartingAt(startPosition));

                case '*':
                    return new Token(TokenType.Asterisk, this.GetCurrentTextStartingAt(startPosition));

                case '/':
                    return new Token(TokenType.Slash, this.GetCurrentTextStartingAt(startPosition));

                case '%':
                    return new Token(TokenType.Percent, this.GetCurrentTextStartingAt(startPosition));

                case '+':
                    return new Token(TokenType.Plus, this.GetCurrentTextStartingAt(startPosition));

                case ';':
                    return new Token(TokenType.Semicolon, this.GetCurrentTextStartingAt(startPosition));

                // A leading period followed by digits is a Number, so ".5" yields Number ".5". A
                // period with no digit after it is Period.
                case '.':
                {
                    if (this.MovePastDecimalDigits())
                        return new Token(TokenType.Number, this.GetCurrentTextStartingAt(startPosition));

                    return new Token(TokenType.Period, this.GetCurrentTextStartingAt(startPosition));
                }
                // Reads the integer part and then at most one fractional part. "12.50" yields
                // Number "12.50". "12." yields "12." because the point is consumed even with no
                // digits after it. "12a" yields "12" and leaves 'a' for the next token. Signs and
                // exponents are never part of a number.
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                {
                    // The first digit was already read by ReadNextChar, so this call consumes the
                    // rest. Its result is ignored because at least one digit is known to exist.
                    this.MovePastDecimalDigits();

                    // Saved so that the character peeked at below can be given back when it is not
                    // a decimal point.
                    int oldPosition = _currentPosition;

                    if (this.ReadNextChar() == '.')
                    {
                        this.MovePastDecimalDigits();
                    }
                    // No decimal point was found, so put back the character just read.
                    else
                    {
                        _currentPosition = oldPosition;
                    }
                    return new Token(TokenType.Number, this.GetCurrentTextStartingAt(startPosition));
                }
            }

            // Reached for any other first character and for keyword paths that broke out of the
            // tree. The test uses c, the last character read, and the loop continues from wherever
            // matching stopped. "PAGEX" therefore becomes one TextOrIdentifier "PAGEX". When c is
            // whitespace or not an XML character, such as '\0' at end of text, the result is Null.
            if (!IsWhitespace(c) && IsCharacter(c))
            {
                while (_currentPosition < _fieldText.Length)
                {
                    if (IsWhitespace(_fieldText[_currentPosition]) || !IsCharacter(_fieldText[_currentPosition]))
                        break;

                    _currentPosition++;
                }
                return new Token(TokenType.TextOrIdentifier, this.GetCurrentTextStartingAt(startPosition));
            }

            // Null marks both end of text and input that no rule accepts. No parser method
            // consumes it, so parsing stops there.
            return new Token(TokenType.Null);
        }

        /// <summary>
        /// Used right after an opening quote and again after the quoted text. If the next character
        /// is a quote, it returns DoubleQuote and steps past it; that quote is the closing one, or
        /// the only remaining one for "". Otherwise it collects characters up to the next unescaped
        /// quote and leaves that quote for the following call. A backslash makes the next character
        /// literal, so a\"b yields a"b. The returned Text is this unescaped value, not a slice of
        /// the input.
        /// </summary>
        private Token GetNextTokenIsInQuotedString()
        {
            if (_currentPosition < _fieldText.Length && _fieldText[_currentPosition] == '"')
            {
                _currentPosition++;
                return new Token(TokenType.DoubleQuote, "\"");
            }

            StringBuilder sb = new StringBuilder();

            int startPosition = _currentPosition;
            for (; _currentPosition < _fieldText.Length; _currentPosition++)
            {
                char currentChar = _fieldText[_currentPosition];

                // Returns without moving past the quote. The next call, still in IsInQuotedString,
                // sees it and yields the closing DoubleQuote.
                if (currentChar == '"')
                    return new Token(TokenType.TextOrIdentifier, sb.ToString());

                if (currentChar != '\\')
                {
                    sb.Append(currentChar);
                    continue;
                }

                // A backslash that is the last character is dropped: the loop's increment moves
                // past it and the loop ends.
                if (_currentPosition + 1 >= _fieldText.Length)
                    continue;

                // A backslash takes the character that follows it literally.
                _currentPosition++;

                sb.Append(_fieldText[_currentPosition]);
            }

            // Reached when the text ends before a closing quote. The next call then returns an
            // empty TextOrIdentifier, so a parser that expects DoubleQuote fails.
            return new Token(TokenType.TextOrIdentifier, sb.ToString());
        }

        /// <summary>
        /// Advances over consecutive ASCII digits and reports whether at least one was consumed.
        /// The '.' case uses the result to choose between Number and Period.
        /// </summary>
        private bool MovePastDecimalDigits()
        {
            bool success = false;
            while (_currentPosition < _fieldText.Length && IsDecimalDigit(_fieldText[_currentPosition]))
            {
                success = true;
                _currentPosition++;
            }

            return success;
        }

        /// <summary>
        /// Leaves _currentPosition on the first significant character, or at the end of the text.
        /// </summary>
        private void MovePastInsignificantContent(LexerState currentState)
        {
            while (_currentPosition < _fieldText.Length && IsInsignificant(_fieldText[_currentPosition], currentState))
            {
                _currentPosition++;
            }
        }

        /// <summary>
        /// Matches remainingText character by character at the current position. On the first
        /// mismatch, or when the text runs out, the position goes back to where the call started
        /// and false is returned, so another suffix can be tried from the same place. With
        /// allowTextAfter false, a letter right after the match makes the result false; this
        /// end-of-word test separates PAGE from PAGES. Letters are judged by Char.IsLetter, so a
        /// following digit or symbol still counts as the end of the word.
        /// </summary>
        private bool MovePastRemainingText(string remainingText, bool allowTextAfter)
        {
            int currentPosition = _currentPosition;
            for (var i = 0; i < remainingText.Length; i++)
            {
                // Length is checked before indexing. _currentPosition advances inside the
                // comparison, so after a match it sits just past the compared character.
                if (_fieldText.Length <= _currentPosition || remainingText[i] != _fieldText[_currentPosition++])
                {
                    _currentPosition = currentPosition;
                    return false;
                }
            }

            // With an empty remainingText the loop does nothing and only this test runs. This is
            // how the keyword branches check that a word such as IF or PAGE ends where the keyword
            // ends.
            if (!allowTextAfter)
            {
                if ((_currentPosition < _fieldText.Length) && Char.IsLetter(_fieldText[_currentPosition]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Works like MovePastRemainingText without the end-of-word test. It consumes a shared stem
        /// such as "TEXT" in AUTOTEXT and AUTOTEXTLIST, restores the start position when the stem
        /// does not match, and leaves the final decision to the suffix checks that follow.
        /// </summary>
        private bool MovePastText(string text)
        {
            int currentPosition = _currentPosition;
            for (var i = 0; i < text.Length; i++)
            {
                if (_fieldText.Length <= _currentPosition || text[i] != _fieldText[_currentPosition++])
                {
                    _currentPosition = currentPosition;
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Returns the next character and advances, or returns '\0' at end of text without
        /// advancing. '\0' matches nothing: no case label uses it, and IsCharacter rejects it.
        /// </summary>
        private char ReadNextChar()
        {
            if(_currentPosition < _fieldText.Length)
                return _fieldText[_currentPosition++];

            return '\0';
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Returns the Field built from the type token and its argument, with switches applied, or
        /// null when the type is unknown or its category yields no field. A failure on the field
        /// type stops at once; switch parsing that stops early does not, so trailing text that is
        /// not a switch is ignored and the field is still returned. For HYPERLINK "target" \l
        /// "mark", the result is a HyperlinkField for target, with ApplyFieldSpecificSwitch called
        /// once with l and mark.
        /// </summary>
        public static Field Parse(string fieldText)
        {
            // The constructor has already lexed the first token, so TryParseFieldType can inspect
            // _currentToken right away.
            FieldParser parser = new FieldParser(fieldText);

            Field fld;
            if (!parser.TryParseFieldType(out fld))
                return null;

            // Runs only once a Field exists, because every switch is applied to fld. Its result is
            // not checked.
            parser.TryParseSwitches(fld);

            return fld;
        }
        #endregion

        #region Private Parser  Functions

        #region TryConsumeCurrentToken
        /// <summary>
        /// The only place where the lookahead advances. It succeeds only when the current token has
        /// the expected type; on a mismatch nothing moves, so callers can probe alternatives. The
        /// state passed describes what may come after this token. For example, HYPERLINK is
        /// consumed with ArgumentOrSwitchExpectedNext so that its target lexes as plain text or a
        /// quote.
        /// </summary>
        private bool TryConsumeCurrentToken(TokenType tokenType, LexerState nextTokenLexerState)
        {
            if (_currentToken.Type != tokenType)
                return false;

            // The new token is lexed from wherever the last one ended. A token already held in
            // _currentToken cannot be relexed in another state.
            _currentToken = this.GetNextToken(nextTokenLexerState);

            return true;
        }
        #endregion

        #region TryParseDateAndTime
        /// <summary>
        /// Reached for the CREATEDATE, DATE, EDITTIME, PRINTDATE, SAVEDATE and TIME tokens. It
        /// calls Utilities.LogDebuggerError and yields no field, so Parse returns null for them.
        /// </summary>
        private bool TryParseDateAndTime(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseDateAndTimeFormattingSwitch
        /// <summary>
        /// switchType is set before it is known whether the switch parses, so callers must ignore
        /// it when false is returned. The argument after the \@ token is read by
        /// TryParseSwitchArgument.
        /// </summary>
        private bool TryParseDateAndTimeFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switchType = FormattingCategory.DateAndTime;
            return this.TryParseFormattingSwitchHelper(TokenType.DateAndTimeFormattingSwitchStart, out argument);
        }
        #endregion

        #region TryParseDocumentAutomation
        /// <summary>
        /// Reached for the COMPARE, DOCVARIABLE, GOTOBUTTON, IF, MACROBUTTON, PRINT and PRIVATE
        /// tokens. It logs through Utilities.LogDebuggerError and yields no field.
        /// </summary>
        private bool TryParseDocumentAutomation(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseDocumentInformation
        /// <summary>
        /// Reached for FILENAME, FILESIZE, LASTSAVEDBY, NUMCHARS, NUMPAGES, NUMWORDS and TEMPLATE.
        /// It yields no field.
        /// </summary>
        private bool TryParseDocumentInformation(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseDocumentProperty
        /// <summary>
        /// Reached for AUTHOR, COMMENTS, DOCPROPERTY, KEYWORDS, SUBJECT and TITLE. It yields no
        /// field.
        /// </summary>
        private bool TryParseDocumentProperty(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseEquationsAndFormulas
        /// <summary>
        /// Reached for EqualsSign, ADVANCE and SYMBOL. It yields no field.
        /// </summary>
        private bool TryParseEquationsAndFormulas(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseFieldArgument
        /// <summary>
        /// Reads one argument in either form: an unquoted TextOrIdentifier, or a quoted string made
        /// of three tokens (opening quote, text, closing quote). The token after the argument is
        /// lexed in Default state. If the current token is neither text nor a quote, nothing is
        /// consumed and false is returned; TryParseFieldSpecificSwitch relies on this for switches
        /// that have no argument.
        /// </summary>
        private bool TryParseFieldArgument(out string argument)
        {
            if (_currentToken.Type == TokenType.TextOrIdentifier)
            {
                argument = _currentToken.Text;
                // argument is set before the consume, because consuming replaces _currentToken and
                // its Text.
                return this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.Default);
            }

            // The opening quote is consumed with IsInQuotedString so that the contents, including
            // spaces and backslash escapes, come back as one token.
            if (this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.IsInQuotedString))
            {
                // For an empty string (""), the lexer returns the closing quote first, so the
                // argument is empty and that quote ends it.
                if (_currentToken.Type == TokenType.DoubleQuote)
                {
                    argument = string.Empty;
                    return this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.Default);
                }

                argument = _currentToken.Text;

                // The text is consumed while still in IsInQuotedString, so the lexer returns the
                // closing quote as is; only after that quote does lexing return to Default. For "a
                // b" the tokens are DoubleQuote, TextOrIdentifier "a b" and DoubleQuote. A missing
                // closing quote makes the second consume fail, although argument already holds the
                // text.
                return
                    this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.IsInQuotedString) &&
                    this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.Default);
            }

            argument = null;
            return false;
        }
        #endregion

        #region TryParseFieldSpecificSwitch
        /// <summary>
        /// Parses one field-specific switch such as \l together with an optional argument. It
        /// returns false without consuming anything when the current token is not a switch start,
        /// and that is what ends the loops in TryParseSwitches. The switch name is the token text
        /// without its backslash, so "\l" gives "l".
        /// </summary>
        private bool TryParseFieldSpecificSwitch(out string switchType, out string argument)
        {
            if (_currentToken.Type != TokenType.FieldSpecificSwitchStart)
            {
                switchType = null;
                argument = null;
                return false;
            }

            // Strip the leading '\' off.
            switchType = _currentToken.Text.Substring(1);

            // Done with the switch itself, go to an argument.
            if (!this.TryConsumeCurrentToken(TokenType.FieldSpecificSwitchStart, LexerState.ArgumentOrSwitchExpectedNext))
            {
                argument = null;
                return false;
            }

            // Switch arguments are optional.
            this.TryParseFieldArgument(out argument);

            // Returns true whether or not an argument was found, since an argument is optional.
            // When no text or quote follows, argument is null, as in "\h \l", where \h gets null
            // and \l stays as the lookahead.
            return true;
        }
        #endregion

        #region TryParseFieldType
        /// <summary>
        /// Maps the first token to a field category and hands off to that category's parser, which
        /// must consume the type token itself. Only TryParseLinksAndReferences can produce a Field,
        /// and only for HYPERLINK, INCLUDEPICTURE and SHAPE tokens. Every other category calls
        /// Utilities.LogDebuggerError and returns false.
        /// </summary>
        private bool TryParseFieldType(out Field fld)
        {
            switch (_currentToken.Type)
            {
                case TokenType.CREATEDATE:
                case TokenType.DATE:
                case TokenType.EDITTIME:
                case TokenType.PRINTDATE:
                case TokenType.SAVEDATE:
                case TokenType.TIME:
                    return this.TryParseDateAndTime(out fld);

                case TokenType.COMPARE:
                case TokenType.DOCVARIABLE:
                case TokenType.GOTOBUTTON:
                case TokenType.IF:
                case TokenType.MACROBUTTON:
                case TokenType.PRINT:
                case TokenType.PRIVATE:
                    return this.TryParseDocumentAutomation(out fld);

                case TokenType.FILENAME:
                case TokenType.FILESIZE:
                case TokenType.LASTSAVEDBY:
                case TokenType.NUMCHARS:
                case TokenType.NUMPAGES:
                case TokenType.NUMWORDS:
                case TokenType.TEMPLATE:
                    return this.TryParseDocumentInformation(out fld);

                case TokenType.AUTHOR:
                case TokenType.COMMENTS:
                case TokenType.DOCPROPERTY:
                case TokenType.KEYWORDS:
                case TokenType.SUBJECT:
                case TokenType.TITLE:
                    return this.TryParseDocumentProperty(out fld);

                // EqualsSign starts a formula such as "= 2 + 3". It is grouped with ADVANCE and
                // SYMBOL.
                case TokenType.EqualsSign:
                case TokenType.ADVANCE:
                case TokenType.SYMBOL:
                    return this.TryParseEquationsAndFormulas(out fld);

                case TokenType.INDEX:
                case TokenType.RD:
                case TokenType.TA:
                case TokenType.TC:
                case TokenType.TOA:
                case TokenType.TOC:
                case TokenType.XE:
                    return this.TryParseIndexAndTables(out fld);

                case TokenType.AUTOTEXT:
                case TokenType.AUTOTEXTLIST:
                case TokenType.BIBLIOGRAPHY:
                case TokenType.CITATION:
                case TokenType.HYPERLINK:
                case TokenType.INCLUDEPICTURE:
                case TokenType.INCLUDETEXT:
                case TokenType.LINK:
                case TokenType.NOTEREF:
                case TokenType.PAGEREF:
                case TokenType.QUOTE:
                case TokenType.REF:
                case TokenType.SHAPE:
                case TokenType.STYLEREF:
                // A field whose text starts with a quote arrives here as DoubleQuote.
                // TryParseLinksAndReferences builds no field for it.
                case TokenType.DoubleQuote:
                    return this.TryParseLinksAndReferences(out fld);

                case TokenType.TextOrIdentifier:
                    // There is a special case where the string of text could be identified as a hyperlink.
                    // { "www.test.example/person.jsp?person_id=2" }
                    // In this case, the above string would parse as TextOrIdentifier instead of a DoubleQuote, so
                    // put in a special case for this.
                    if (this.TryParseLinksAndReferences(out fld))
                        return true;

                    return this.TryParseUserDefinedField(out fld);

                case TokenType.ADDRESSBLOCK:
                case TokenType.ASK:
                case TokenType.DATABASE:
                case TokenType.FILLIN:
                case TokenType.GREETINGLINE:
                case TokenType.MERGEFIELD:
                case TokenType.MERGEREC:
                case TokenType.MERGESEQ:
                case TokenType.NEXT:
                case TokenType.NEXTIF:
                case TokenType.SET:
                case TokenType.SKIPIF:
                    return this.TryParseMailMerge(out fld);

                case TokenType.LISTNUM:
                case TokenType.PAGE:
                case TokenType.REVNUM:
                case TokenType.SECTION:
                case TokenType.SECTIONPAGES:
                case TokenType.SEQ:
                    return this.TryParseNumbering(out fld);

                case TokenType.USERADDRESS:
                case TokenType.USERINITIALS:
                case TokenType.USERNAME:
                    return this.TryParseUserInformation(out fld);

                case TokenType.FORMCHECKBOX:
                case TokenType.FORMDROPDOWN:
                case TokenType.FORMTEXT:
                    return this.TryParseFormField(out fld);

                // Null from empty or whitespace-only text, numbers, operators, function tokens and
                // document property names such as BYTES all end here, without logging.
                default:
                    fld = null;
                    return false;
            }
        }
        #endregion

        #region TryParseFormattingSwitch
        /// <summary>
        /// Dispatches on the lookahead to one of the three formatting-switch parsers. Each one sets
        /// its FormattingCategory and then reads the argument that follows the switch token.
        /// </summary>
        private bool TryParseFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switch (_currentToken.Type)
            {
                case TokenType.DateAndTimeFormattingSwitchStart:
                    return this.TryParseDateAndTimeFormattingSwitch(out switchType, out argument);

                case TokenType.NumericFormattingSwitchStart:
                    return this.TryParseNumericFormattingSwitch(out switchType, out argument);

                case TokenType.GeneralFormattingSwitchStart:
                    return this.TryParseGeneralFormattingSwitch(out switchType, out argument);

                default:
                    // DateAndTime is only a placeholder that the out parameter requires. It means
                    // nothing when false is returned.
                    switchType = FormattingCategory.DateAndTime;
                    argument = null;
                    return false;
            }
        }
        #endregion

        #region TryParseFormattingSwitchHelper
        /// <summary>
        /// Consumes the switch token with ArgumentOrSwitchExpectedNext, so that an argument such as
        /// MERGEFORMAT in "\* MERGEFORMAT" lexes as text, and then requires an argument. Unlike a
        /// field-specific switch, a formatting switch with no argument makes this return false,
        /// even though the switch token itself has already been consumed.
        /// </summary>
        private bool TryParseFormattingSwitchHelper(TokenType startTokenType, out string argument)
        {
            if (_currentToken.Type != startTokenType)
            {
                argument = null;
                return false;
            }

            // The type check above has already matched, so this consume succeeds. Its job here is
            // to lex the next token in ArgumentOrSwitchExpectedNext.
            if (!this.TryConsumeCurrentToken(startTokenType, LexerState.ArgumentOrSwitchExpectedNext))
            {
                argument = null;
                return false;
            }


            return this.TryParseSwitchArgument(out argument);
        }
        #endregion

        #region TryParseFormField
        /// <summary>
        /// Reached for FORMCHECKBOX, FORMDROPDOWN and FORMTEXT. It yields no field.
        /// </summary>
        private bool TryParseFormField(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseGeneralFormattingSwitch
        /// <summary>
        /// Handles \* switches and reports FormattingCategory.General along with the argument found
        /// after the switch.
        /// </summary>
        private bool TryParseGeneralFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switchType = FormattingCategory.General;
            return this.TryParseFormattingSwitchHelper(TokenType.GeneralFormattingSwitchStart, out argument);
        }
        #endregion

        #region TryParseIndexAndTables
        /// <summary>
        /// Reached for INDEX, RD, TA, TC, TOA, TOC and XE. It yields no field.
        /// </summary>
        private bool TryParseIndexAndTables(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseLinksAndReferences
        /// <summary>
        /// Builds a Field for the three link tokens it handles, consuming the type token with
        /// ArgumentOrSwitchExpectedNext so that the target lexes as text or a quote. HYPERLINK and
        /// INCLUDEPICTURE need an argument and return false with no field when it is missing; SHAPE
        /// takes none. Any other token, including TextOrIdentifier and DoubleQuote, is left
        /// unconsumed and reported through Utilities.LogDebuggerError.
        /// </summary>
        private bool TryParseLinksAndReferences(out Field fld)
        {
            fld = null;

            TokenType currentTokenType = _currentToken.Type;

            switch (currentTokenType)
            {
                case TokenType.HYPERLINK:
                {
                    if (!this.TryConsumeCurrentToken(TokenType.HYPERLINK, LexerState.ArgumentOrSwitchExpectedNext))
                        return false;

                    string linkTarget;
                    // For HYPERLINK PAGE the target is "PAGE", because the
                    // ArgumentOrSwitchExpectedNext state does not recognize keywords.
                    if (!this.TryParseFieldArgument(out linkTarget))
                        return false;

                    // By now the token after the target has been lexed in Default state and is
                    // ready for TryParseSwitches.
                    fld = new HyperlinkField(linkTarget);
                    return true;
                }

                case TokenType.INCLUDEPICTURE:
                {
                    if (!this.TryConsumeCurrentToken(TokenType.INCLUDEPICTURE, LexerState.ArgumentOrSwitchExpectedNext))
                        return false;

                    string fileName;
                    // A quoted file name keeps its spaces and has its backslash escapes resolved,
                    // so "a\\b" becomes a\b.
                    if (!this.TryParseFieldArgument(out fileName))
                        return false;

                    fld = new IncludePictureField(fileName);
                    return true;
                }

                case TokenType.SHAPE:
                {
                    if (!this.TryConsumeCurrentToken(TokenType.SHAPE, LexerState.ArgumentOrSwitchExpectedNext))
                        return false;

                    // There are no switches/arguments that we know about for SHAPE fields, so just return.
                    fld = new ShapeField();
                    // Whatever follows SHAPE stays as the lookahead for TryParseSwitches. It was
                    // lexed in ArgumentOrSwitchExpectedNext, so a switch such as \* MERGEFORMAT
                    // can still be applied.
                    return true;
                }
            }

            // fld is still null here, from the assignment at the top.
            Utilities.LogDebuggerError("This field type is not supported.");
            return false;
        }
        #endregion

        #region TryParseMailMerge
        /// <summary>
        /// Reached for the mail-merge tokens from ADDRESSBLOCK to SKIPIF. It yields no field.
        /// </summary>
        private bool TryParseMailMerge(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseNumericFormattingSwitch
        /// <summary>
        /// Handles \# switches. A picture such as 0.00 in "\# 0.00" arrives as TextOrIdentifier,
        /// not Number, because it is lexed in ArgumentOrSwitchExpectedNext.
        /// </summary>
        private bool TryParseNumericFormattingSwitch(out FormattingCategory switchType, out string argument)
        {
            switchType = FormattingCategory.Numeric;
            return this.TryParseFormattingSwitchHelper(TokenType.NumericFormattingSwitchStart, out argument);
        }
        #endregion

        #region TryParseNumbering
        /// <summary>
        /// Reached for LISTNUM, PAGE, REVNUM, SECTION, SECTIONPAGES and SEQ. It yields no field.
        /// </summary>
        private bool TryParseNumbering(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseSwitchArgument
        /// <summary>
        /// Reads the argument that follows a formatting switch: either an unquoted TextOrIdentifier
        /// or a quoted string of three tokens. The token after it is lexed in Default state. With
        /// neither form present, nothing is consumed and false is returned.
        /// </summary>
        private bool TryParseSwitchArgument(out string argument)
        {
            if (_currentToken.Type == TokenType.TextOrIdentifier)
            {
                argument = _currentToken.Text;
                return this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.Default);
            }

            if (this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.IsInQuotedString))
            {
                argument = _currentToken.Text;

                return
                    this.TryConsumeCurrentToken(TokenType.TextOrIdentifier, LexerState.IsInQuotedString) &&
                    this.TryConsumeCurrentToken(TokenType.DoubleQuote, LexerState.Default);
            }

            argument = null;
            return false;
        }
        #endregion

        #region TryParseSwitches
        /// <summary>
        /// Applies switches in the order they appear: any number of field-specific switches, then
        /// at most one formatting switch, then any further field-specific switches. Any other token
        /// ends parsing silently. For \l "mark" \* MERGEFORMAT \h, ApplyFieldSpecificSwitch gets l
        /// and mark, ApplyFormattingSwitch gets General and MERGEFORMAT, and
        /// ApplyFieldSpecificSwitch then gets h with a null argument.
        /// </summary>
        private void TryParseSwitches(Field fld)
        {
            string fieldSpecificSwitchArgument;
            string fieldSpecificSwitchType;
            FormattingCategory formattingSwitchType;
            string formattingSwitchArgument;

            while (this.TryParseFieldSpecificSwitch(out fieldSpecificSwitchType, out fieldSpecificSwitchArgument))
                fld.ApplyFieldSpecificSwitch(fieldSpecificSwitchType, fieldSpecificSwitchArgument);

            // If the switch token is present but has no argument, this returns false after the
            // switch token was consumed. The second loop then continues from the token that
            // followed it.
            if (this.TryParseFormattingSwitch(out formattingSwitchType, out formattingSwitchArgument))
            {
                fld.ApplyFormattingSwitch(formattingSwitchType, formattingSwitchArgument);
            }

            while (this.TryParseFieldSpecificSwitch(out fieldSpecificSwitchType, out fieldSpecificSwitchArgument))
                fld.ApplyFieldSpecificSwitch(fieldSpecificSwitchType, fieldSpecificSwitchArgument);
        }
        #endregion

        #region TryParseUserDefinedField
        /// <summary>
        /// Reached for a first token that is plain text, after TryParseLinksAndReferences has
        /// declined it. It yields no field.
        /// </summary>
        private bool TryParseUserDefinedField(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #region TryParseUserInformation
        /// <summary>
        /// Reached for USERADDRESS, USERINITIALS and USERNAME. It yields no field.
        /// </summary>
        private bool TryParseUserInformation(out Field fld)
        {
            Utilities.LogDebuggerError("This field type is not supported.");
            fld = null;
            return false;
        }
        #endregion

        #endregion

        #region Token

        /// <summary>
        /// Small immutable value that pairs a TokenType with its text. Text is null only for tokens
        /// built without it, which in these lexers means Null tokens. For quoted content it holds
        /// the unescaped value.
        /// </summary>
        private struct Token
        {
            // Text is the exact text from the input, text is not always present
            public readonly TokenType Type;
            public readonly string Text;

            public Token(TokenType type, string text = null)
            {
                this.Type = type;
                this.Text = text;
            }
        }
        #endregion

        #region TokenType

        /// <summary>
        /// Stored as a byte. The field keyword members come first, grouped as TryParseFieldType
        /// groups them. Tokens are compared only for equality, so the order has no other effect
        /// here.
        /// </summary>
        private enum TokenType : byte
        {
            // Fields:
            Null,
            CREATEDATE, DATE, EDITTIME, PRINTDATE, SAVEDATE, TIME, 
            COMPARE, DOCVARIABLE, GOTOBUTTON, IF, MACROBUTTON, PRINT, PRIVATE,
            FILENAME, FILESIZE, LASTSAVEDBY, NUMCHARS, NUMPAGES, NUMWORDS, TEMPLATE,
            AUTHOR, COMMENTS, DOCPROPERTY, KEYWORDS, SUBJECT, TITLE,
            EqualsSign, ADVANCE, SYMBOL,
            INDEX, RD, TA, TC, TOA, TOC, XE, 
            AUTOTEXT, AUTOTEXTLIST, BIBLIOGRAPHY, CITATION, HYPERLINK, INCLUDEPICTURE, INCLUDETEXT, LINK, NOTEREF,
            PAGEREF, QUOTE, REF, SHAPE, STYLEREF, 
            ADDRESSBLOCK, ASK, DATABASE, FILLIN, GREETINGLINE, MERGEFIELD, MERGEREC, MERGESEQ,
            NEXT, NEXTIF, SET, SKIPIF,
            LISTNUM, PAGE, REVNUM, SECTION, SECTIONPAGES, SEQ,
            USERADDRESS, USERINITIALS, USERNAME,
            FORMCHECKBOX, FORMDROPDOWN, FORMTEXT,

            Colon,
            Comma,
            NotEquals,
            LessThan,
            LessThanOrEqual,
            GreaterThan,
            GreaterThanOrEqual,
            /// <summary>
            /// Document property names from BYTES onward are lexed but not listed in
            /// TryParseFieldType, so a field that starts with one of them makes Parse return null.
            /// </summary>
            BYTES, CATEGORY,
            CHARACTERS, CHARACTERSWITHSPACES, COMPANY,
            CREATETIME,
            HYPERLINKBASE,
            LASTPRINTED, LASTSAVEDTIME, LINES,
            MANAGER,
            NAMEOFAPPLICATION,
            ODMADOCID,
            PAGES, PARAGRAPHS,
            REVISIONNUMBER,
            SECURITY,
            TOTALEDITINGTIME,
            WORDS,
            DoubleQuote,
            OpenParen,
            CloseParen,
            DateAndTimeFormattingSwitchStart,
            NumericFormattingSwitchStart,
            GeneralFormattingSwitchStart,
            FieldSpecificSwitchStart,
            Period,

            /* Parenthese suffixed tokens (functions) */
            ABSFunc, ANDFunc, AVERAGEFunc, COUNTFunc, DEFINEDFunc, FALSE,
            /// <summary>
            /// Function tokens carry their "(" in Text. FALSE and TRUE sit in this group but are
            /// matched without a parenthesis.
            /// </summary>
            INTFunc, MAXFunc, MINFunc, MODFunc, NOTFunc, ORFunc, PRODUCTFunc,
            ROUNDFunc, SIGNFunc, SUMFunc, TRUE,

            // Generic Tokens:
            GeneralSwitch, Minus, Caret, Asterisk, Slash, Percent, Plus,
            Number, NumericSwitch, Semicolon,
            TextOrIdentifier
        }
        #endregion

        #region LexerState
        /// <summary>
        /// Chosen by the parser for each next token; the lexer keeps no state of its own.
        /// </summary>
        private enum LexerState : byte
        {
            /// <summary>
            /// Skips whitespace and recognizes keywords, operators, numbers, quotes and switches.
            /// </summary>
            Default,

            /// <summary>
            /// Skips whitespace and recognizes only a quote, a switch or a whitespace-delimited run
            /// of text.
            /// </summary>
            ArgumentOrSwitchExpectedNext,

            /// <summary>
            /// Skips nothing and yields either quoted content with backslash escapes resolved or
            /// the closing quote.
            /// </summary>
            IsInQuotedString
        }
        #endregion
    }
}
