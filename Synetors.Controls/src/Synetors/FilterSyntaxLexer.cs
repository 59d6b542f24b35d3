/*
 * Turns an OData-style filter string into a flat list of FilterSyntaxToken objects, each holding a
 * token kind and, for literals and words, a typed value. Lex calls LexHelper over and over,
 * sharing one list and one index. Each call skips whitespace, reads one token at the current
 * index, appends it and returns the index just past it. LexHelper tries, in order, single-char
 * punctuation, quoted strings, true/false/null, date, time and number literals through the
 * LookAhead helpers, then words, which AddIdentifierToken maps to keyword kinds or a plain
 * identifier. Malformed input ends the run with an exception, and the list built so far is never
 * handed back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Globalization;
using System.Linq;

namespace Synetors
{
    /// <summary>
    /// Lexer for filters as per the OData query conventions.
    /// </summary>
    class FilterSyntaxLexer
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FilterSyntaxLexer()
        {

        }


        /// <summary>
        /// Lexes the specified OData filter and returns the tokens corresponding to the filter.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public List<FilterSyntaxToken> Lex(string input )
        {
            // Positions are zero-based indexes into input. An empty string skips the loop and
            // yields an empty list, while a null input fails on the Length read.
            int startPosition = 0;
            int fullLen = input.Length;
            // The list is created here and passed into every LexHelper call, so tokens come out in
            // input order, with no end marker appended after the last one.
            List<FilterSyntaxToken> retVal = new List<FilterSyntaxToken>();
            while (startPosition < fullLen)
            {
                // The loop ends only because each LexHelper call either throws or returns an index
                // past the one it was given, either by skipping whitespace or by consuming a
                // token. A helper change that hands back the same index would make this loop spin
                // forever.
                startPosition = this.LexHelper(retVal, startPosition, fullLen, input);
            }
            return retVal;
        }



        /// <summary>
        /// Actual lexing happens here. Method expects and returns 
        /// the position in the given input string. This method will consume chars of the input and
        /// generate a token and return.
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="currPosition"></param>
        /// <param name="fullLen"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        private int LexHelper(List<FilterSyntaxToken> tokens, int currPosition, int fullLen, string input)
        {
            // Only space, tab, CR and LF are skipped. Any other blank char, such as a non-breaking
            // space, is not a letter or digit either, so it reaches the final throw as an
            // unexpected character.
            while (currPosition < fullLen && this.IsWhitespace(input[currPosition]))
            {
                ++currPosition;
            }
            // Reached when the input ends in whitespace. Returning fullLen here lets Lex's loop
            // stop without adding a token.
            if (currPosition > fullLen - 1)
            {
                return currPosition;
            }
            char curr = input[currPosition];
            // Each single-char punctuation mark yields a token whose Value stays null and moves
            // the index forward by exactly one.
            if (curr == '{')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.OpenCurlyBrace });
                return currPosition + 1;
            }
            else if (curr == '}')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.CloseCurlyBrace });
                return currPosition + 1;
            }
            else if (curr == '(')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.OpenParen });
                return currPosition + 1;
            }
            else if ( curr == ')')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.CloseParen });
                return currPosition + 1;
            }
            else if (curr == '[')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.OpenBracket });
                return currPosition + 1;
            }
            else if ( curr == ']')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.CloseBracket });
                return currPosition + 1;
            }
            else if (curr == ':')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Colon });
                return currPosition + 1;
            }
            else if (curr == ',')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Comma });
                return currPosition + 1;
            }
            else if (curr == '.')
            {
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Dot});
                return currPosition + 1;
            }
            else if ( curr == '\'')
            {
                // We are going to look forward in the string to find the end of the string. 
                // We need to take escape characters into account.
                string s = "";
                int newPos = currPosition;
                bool foundEnd = false;
                // Scanning starts just after the opening quote. When a closing quote is found the
                // loop breaks with newPos resting on it, which the Substring call below relies on.
                newPos = currPosition + 1;
                for (; newPos < fullLen; ++newPos)
                {
                    // A backslash directly before a quote hides that quote, so \' never ends the
                    // string. A backslash before any other char is kept, and the char after it is
                    // examined normally on the next pass.
                    if (input[newPos] == '\\')
                    {
                        if (newPos + 1 < fullLen)
                        {
                            if (input[newPos + 1] == '\'')
                            {
                                ++newPos;
                            }
                        }
                        
                        continue;
                    }

                    // Two quotes in a row stand for one quote inside the text and are skipped as a
                    // pair. A lone quote, or one at the very end of the input, closes the string.
                    if (input[newPos] == '\'')
                    {
                        // check for '' - escaping single quote in the string
                        if ((newPos + 1 < fullLen) && (input[newPos + 1] == '\''))
                        {
                            ++newPos;
                            continue;
                        }

                        foundEnd = true;
                        break;
                    }
                }
                // Running off the end without an unhidden closing quote is an error. The message
                // carries the index of the opening quote, not of the end.
                if (!foundEnd)
                {
                    throw new InvalidOperationException("missing end quote for string starting at position: " + currPosition);
                }
                // The value is the raw text between the quotes, with escapes left as written. For
                // 'it''s' at index 0, the close is found at 6, the length is (6-1)-0 = 5, the
                // value is it''s, and the next token starts at 7. For '' the length is 0 and the
                // value is empty.
                s = input.Substring(currPosition + 1, (newPos - 1) - currPosition);
                currPosition = newPos + 1;
                tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.StringLiteral, Value = s });
                return currPosition;
            }
            else if (curr == 't' || curr == 'T')
            {
                // Check for bool type: true or false. case insensitive.
                if ((currPosition + "true".Length <= fullLen))
                {
                    // The comparison ignores case, so TRUE and True match too. The word must also
                    // be followed by the end of the input or a char that cannot continue a word,
                    // so trueValue is not split. When either test fails, control falls through the
                    // later checks to the word branch.
                    if (input.Substring(currPosition, "true".Length).ToLower() == "true" && this.IsKeywordEnd(currPosition + "true".Length, fullLen, input))
                    {
                        currPosition += "true".Length;
                        tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TrueToken, Value = true });
                        return currPosition;
                    }
                }

            }
            // This test is a separate if, not part of the chain above. A 't' word that is not true
            // also passes through here and through the null and number tests before reaching the
            // word branch.
            if (curr == 'f' || curr == 'F')
            {
                // Check for bool type: true or false. case insensitive.
                if ((currPosition + "false".Length <= fullLen))
                {
                    // Same case-insensitive, whole-word rule as for true, so FALSE matches and
                    // falsehood becomes an identifier.
                    if (input.Substring(currPosition, "false".Length).ToLower() == "false" && this.IsKeywordEnd(currPosition + "false".Length, fullLen, input))
                    {
                        currPosition += "false".Length;
                        tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.FalseToken, Value = false });
                        return currPosition;
                    }
                }
            }
            if (curr == 'n' || curr == 'N')
            {
                // Check for null. case insensitive.
                if ((currPosition + "null".Length <= fullLen))
                {
                    // NullToken carries no Value. NULL and Null match, but nullable does not,
                    // because IsKeywordEnd sees the 'a'.
                    if (input.Substring(currPosition, "null".Length).ToLower() == "null" && this.IsKeywordEnd(currPosition + "null".Length, fullLen, input))
                    {
                        currPosition += "null".Length;
                        tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NullToken });
                        return currPosition;
                    }
                }
            }
            // A '-' starts a number only when a digit follows at once. A lone '-', or one before a
            // space, falls to the final throw. Because the sign joins the number, 5-3 lexes as the
            // integers 5 and -3.
            if ((curr == '-' && currPosition + 1 < fullLen && this.IsDigit(input[currPosition + 1])) || this.IsDigit(curr))
            {
                // First try and find datetimeOffset. 
                int posForDateTimeOffset = this.LookAheadDateTime(curr, currPosition, fullLen, input);
                // All three look-aheads run before any parsing. Each returns the index of the last
                // char of its match, or -1. The order of the ifs below gives date-time priority
                // over date and date over time. A '-' never starts a date or time, since each
                // look-ahead demands a digit as its first char.
                int posForDateOffset = this.LookAheadDate(curr, currPosition, fullLen, input);
                int posForTimeOffset = this.LookAheadTime(curr, currPosition, fullLen, input);
                
                // For example, with 2020-01-05T10:30:00Z at index 0, the date ends at 9, 'T' is at
                // 10, the time 10:30:00 ends at 18 and 'Z' is at 19. Twenty chars are parsed and
                // lexing resumes at 20. When no zone is written, DateTimeOffset.Parse applies the
                // local offset.
                if (posForDateTimeOffset >= 0)
                {
                    DateTimeOffset d = DateTimeOffset.Parse(input.Substring(currPosition, posForDateTimeOffset - currPosition + 1), CultureInfo.InvariantCulture);
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.DateTimeOffsetLiteral, Value = d });
                    return posForDateTimeOffset + 1;
                }
                else if (posForDateOffset >= 0)
                {
                    // Only the yyyy-mm-dd shape was checked, not the digit ranges, so 2020-13-45
                    // reaches DateTime.Parse, which throws FormatException. No format provider is
                    // passed to this call, so it parses with the current culture.
                    DateTime d = DateTime.Parse(input.Substring(currPosition, posForDateOffset - currPosition + 1));
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.DateTimeLiteral, Value = d });
                    return posForDateOffset + 1;
                }
                else if(posForTimeOffset >= 0)
                {
                    // A bare time such as 14:30 becomes a DateTime on the current date, because
                    // DateTime.Parse fills in today's date when the text holds only a time. An
                    // out-of-range value such as 25:70 passes the look-ahead and then throws
                    // FormatException here.
                    DateTime d = DateTime.Parse(input.Substring(currPosition, posForTimeOffset - currPosition + 1), CultureInfo.InvariantCulture);
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TimeLiteral, Value = d });
                    return posForTimeOffset + 1;
                }

                // Parse decimal point or exp.
                int newPos = currPosition;
                // Runs a small state machine. Before a dot or exponent mark, it accepts digits,
                // one '.' and one 'e' or 'E'. After a dot, it accepts digits or an exponent mark.
                // After the mark, it accepts digits with an optional sign. The first char that
                // fits none of these ends the number without being consumed, and s collects
                // exactly the consumed text.
                bool seenDot = false;
                bool seenE = false;
                string s = "";
                // Here isDecimal means the end of the number has been found, not that the number
                // has a fraction part.
                bool isDecimal = false;
                // A leading minus is copied into s and skipped so the loop starts on the first
                // digit. That digit is sure to exist because of the test that entered this branch.
                if (curr == '-')
                {
                    s += curr.ToString();
                    newPos++;
                }
                while (newPos < fullLen)
                {
                    char c = input[newPos];
                    // In exponent state each pass takes at most one sign. After a '-', the
                    // variable c still holds '-', so the '+' test cannot also match. c is then
                    // re-read at the new index. If the sign was the last char, c keeps the sign,
                    // which is not a digit, so the loop stops.
                    if (seenE)
                    {
                        // Optional sign of the exponent.
                        if (c == '-')
                        {
                            s += c.ToString();
                            ++newPos;
                        }
                        if (c == '+')
                        {
                            s += c.ToString();
                            ++newPos;
                        }
                        if (newPos < fullLen)
                        {
                            c = input[newPos];
                        }
                        // For example, with 1e-5, 'e' sets seenE, '-' is taken above, '5' is
                        // re-read and appended here, and the next check stops at the end of the
                        // input, giving s = 1e-5.
                        if (!this.IsDigit(c))
                        {
                            isDecimal = true;
                            break;
                        }
                        s += c.ToString();
                        newPos++;
                    }
                    else if (seenDot)
                    {
                        // A second '.' is neither a digit nor an exponent mark, so it ends the
                        // number. Thus 1.2.3 lexes as the double 1.2, then a Dot token, then the
                        // integer 3.
                        if (c == 'e' || c == 'E')
                        {
                            s += c.ToString();
                            ++newPos;
                            seenE = true;
                        }
                        else if (!this.IsDigit(c))
                        {
                            isDecimal = true;
                            break;
                        }
                        else
                        {
                            s += c.ToString();
                            newPos++;
                        }
                    }
                    else 
                    {
                        // The first '.' or exponent mark switches state. After an exponent mark,
                        // the dot state is never entered, so a '.' after it ends the number.
                        if (c == '.')
                        {
                            s += c.ToString();
                            ++newPos;
                            seenDot = true;
                        }
                        else if (c == 'e' || c == 'E')
                        {
                            s += c.ToString();
                            ++newPos;
                            seenE = true;
                        }
                        else
                        {
                            // A letter other than e or E, or any other char, ends the number. For
                            // example, 12abc gives the integer 12 followed by the identifier abc.
                            if (!this.IsDigit(c))
                            {
                                isDecimal = true;
                                break;
                            }
                            else
                            {
                                s += c.ToString();
                                newPos++;
                            }
                        }
                    }
                }
                // The loop can also end by running past the input, which leaves isDecimal false.
                // This test sets it, so a number at the very end of the input still becomes a
                // token.
                if (newPos >= fullLen - 1)
                {
                    isDecimal = true;
                }
                if (!isDecimal)
                {
                    if (s[s.Length - 1] == 'E' || s[s.Length - 1] == 'e' || s[s.Length - 1] == '.')
                    {
                        throw new InvalidOperationException("expected end of number starting at: " + currPosition);
                    }
                }
                else
                {
                    // currPosition moves to the first unconsumed char, where the next LexHelper
                    // call will start.
                    currPosition = newPos;
                    // Any dot or exponent mark makes the token a double. It is parsed with the
                    // invariant culture, so '.' is always the decimal point: 3.14 gives 3.14 and
                    // 1e3 gives 1000.
                    if (s.Contains(".") || s.Contains("E") || s.Contains("e"))
                    {
                        tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.FloatingPointLiteral, Value = double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture) });
                    }
                    else
                    {
                        // The token value is an int, or a long when the text is outside the int
                        // range.
                        long l = long.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
                        // For example, 42 and -01 give the ints 42 and -1, while 3000000000 is
                        // above int.MaxValue (2147483647) and stays a long. Text outside the long
                        // range makes long.Parse throw OverflowException.
                        tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.IntegerLiteral, Value = (l >= int.MinValue && l <= int.MaxValue) ? (object)(int)l : l });
                    }
                }
                // Returns the index set above, so Lex resumes at the char that ended the number.
                return currPosition;

            }
            // Alphanumeric, '_' - identifiers. Normally identifiers should start with alpha or _,
            // but since the grammar is not specifying it lets accept alphanums there too.
            //
            if (this.IsAlpha(curr) || curr == '_' )
            {
                // A word must start with a letter or '_', since digits were taken by the number
                // branch. It then runs over letters, digits and '_'. These are tested with
                // char.IsLetterOrDigit, so letters and digits from any script are accepted.
                string s = "";
                int newPos = currPosition;
                // seenError becomes true once scanning stops, either at a char that cannot
                // continue the word or at the end of the input. s holds the word read up to that
                // point.
                bool seenError = false;
                for (newPos = currPosition; newPos < fullLen; ++newPos)
                {
                    // CR, LF, other whitespace and ':' end the word just as any other non-word
                    // char does below. For example, Name:'x' gives Identifier, Colon,
                    // StringLiteral, and a.b gives Identifier, Dot, Identifier.
                    if (input[newPos] == '\r' || input[newPos] == '\n')
                    {
                        seenError = true;
                        break;
                    }
                    if (IsWhitespace(input[newPos]))
                    {
                        seenError = true;
                        break;
                    }
                    if (input[newPos] == ':')
                    {
                        seenError = true;
                        break;
                    }
                    if (!this.IsAlphaNumeric(input[newPos]) && input[newPos] != '_')
                    {
                        seenError = true;
                        break;
                    }
                    s += input[newPos].ToString();
                }
                // Reaching the end of the input also counts as a finished word, so a word that
                // closes the filter is kept.
                if (newPos >= fullLen - 1)
                {
                    seenError = true;
                }
                if (!seenError)
                {
                    throw new InvalidOperationException("invalidly formed identifier starting at position: " + currPosition) ;
                }
                // currPosition now points at the char that stopped the word, or at fullLen.
                currPosition = newPos;
                // AddIdentifierToken decides whether the word is a keyword or a plain name. Either
                // way, one token is added.
                this.AddIdentifierToken(tokens, s);
                return currPosition;
            }


            // Any char not handled above ends lexing, with the char and its index in the message.
            // Examples are '/', '=', '+', '*' or a '-' with no digit right after it.
            throw new InvalidOperationException("unexpected character: " + curr.ToString() + " at position: " + currPosition);
        }

        /// <summary>
        /// Checks to see if the position points to a Time start. If it does then returns the
        /// end of the time string otherwise returns -1.
        /// </summary>
        /// <param name="curr"></param>
        /// <param name="currPosition"></param>
        /// <param name="fullLen"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        private int LookAheadTime(char curr, int currPosition, int fullLen, string input)
        {
            // Matches hh:mm, hh:mm:ss, or hh:mm:ss followed by '.' and 1 to 12 digits, checking
            // only that each char is a digit or a separator. Each bounds test guards the index
            // read beside it, so a short input simply fails to match.
            if (this.IsDigit(curr))
            {
                // Try matching: 12:35:59.9990000
                if (
                    (currPosition + 1 < fullLen && IsDigit(input[currPosition + 1]))
                    && (currPosition + 2 < fullLen && input[currPosition + 2] == ':')
                    && (currPosition + 3 < fullLen && IsDigit(input[currPosition + 3]))
                    && (currPosition + 4 < fullLen && IsDigit(input[currPosition + 4]))
                    )
                {
                    
                    // When the char after the minutes is not ':', or the input ends, only hh:mm is
                    // taken. For example, 14:30 at index 0 returns 4.
                    if (currPosition + 5 < fullLen && input[currPosition + 5] == ':')
                    {
                        // Try matching: 12:35:59.9990000
                        if ((currPosition + 6 < fullLen && IsDigit(input[currPosition + 6]))
                            && (currPosition + 7 < fullLen && IsDigit(input[currPosition + 7])))
                        {
                            // When hh:mm:ss is followed by '.' with no digit after it, the method
                            // returns -1, so hh:mm is not used as a fallback either.
                            if (currPosition + 8 < fullLen && input[currPosition + 8] == '.')
                            {
                                // Try matching: 12:35:59.9990000
                                if ((currPosition + 9 < fullLen && IsDigit(input[currPosition + 9])))
                                {
                                    // The decimal digits can be max 12.
                                    int a = 0;
                                    // a counts fraction digits starting at index +9 and stops at
                                    // 12. Longer fractions match only their first twelve digits,
                                    // and the rest are left for the next token.
                                    for (; a < 12; ++a)
                                    {
                                        int pos = currPosition + 9 + a;
                                        if (pos >= fullLen || !IsDigit(input[pos]))
                                        {
                                            break;
                                        }
                                    }
                                    if (a > 12)
                                    {
                                        return -1;
                                    }
                                    // For example, with 12:35:59.999 at index 0, a becomes 3 and
                                    // the result is 0 + 9 + 2 = 11, the index of the last fraction
                                    // digit.
                                    return currPosition + 9 + (a - 1);
                                }
                            }
                            else
                            {
                                // Matching: 12:35:59
                                return currPosition + 7;
                            }
                        }
                    }
                    else
                    {
                        // Matching: 14:30
                        return currPosition + 4;
                    }
                }
            }
            // Also reached when the seconds are incomplete, as in 12:35:5, because a ':' after the
            // minutes demands two more digits.
            return -1;
        }

        /// <summary>
        /// Looks at the given position in the string to see if the string matches datetime.
        /// </summary>
        /// <param name="curr"></param>
        /// <param name="currPosition"></param>
        /// <param name="fullLen"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        private int LookAheadDateTime( char curr, int currPosition, int fullLen, string input)
        {
            // Match with a date first. And then concat T and time to complete the datetime.
            if ( this.LookAheadDate(curr, currPosition, fullLen, input) >= 0)
            {
                // A date-time needs a 'T' right after the ten date chars, with a time starting
                // right after the 'T'. A space or a lowercase 't' there gives no match.
                if ((currPosition + 10 < fullLen) && input[currPosition+10] == 'T')
                {
                    if (currPosition + 11 < fullLen)
                    {
                        // Passes the char at index +11 as curr, because LookAheadTime tests its
                        // first char through that parameter rather than reading input itself.
                        int endPosForTime = this.LookAheadTime(input[currPosition + 11], currPosition + 11, fullLen, input);
                        if (endPosForTime >= 0)
                        {
                            // A zone is optional. If a 'Z', '+' or '-' follows the time,
                            // LookAheadTimeZone must match it in full, or its -1 makes the whole
                            // date-time fail and the caller falls back to the date alone. For
                            // example, 2020-01-05T10:30+05 yields a DateTimeLiteral for the date,
                            // and lexing resumes at the 'T'.
                            if (endPosForTime + 1 < fullLen && (input[endPosForTime + 1] == 'Z' || input[endPosForTime + 1] == '+' || input[endPosForTime +1] == '-'))
                            {
                                endPosForTime = this.LookAheadTimeZone(input[endPosForTime + 1], endPosForTime + 1, fullLen, input);
                            }
                            // Returns the end of the zone when one was matched, otherwise the end
                            // of the time.
                            return endPosForTime;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Helper to look ahead in the timezone string.
        /// </summary>
        /// <param name="curr"></param>
        /// <param name="currPosition"></param>
        /// <param name="fullLen"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        private int LookAheadTimeZone(char curr, int currPosition, int fullLen, string input)
        {
            // 'Z' is a one-char zone, so its own index is the end of the match.
            if (curr == 'Z')
            {
                return currPosition;
            }
            else if (curr == '+' || curr == '-')
            {
                // +05:30 or -10:00
                if ((currPosition + 1 < fullLen && this.IsDigit(input[currPosition + 1])) &&
                    (currPosition + 2 < fullLen && this.IsDigit(input[currPosition + 2])) &&
                    (currPosition + 3 < fullLen && input[currPosition + 3] == ':') &&
                    (currPosition + 4 < fullLen && this.IsDigit(input[currPosition + 4])) &&
                    (currPosition + 5 < fullLen && this.IsDigit(input[currPosition + 5]))
                    )
                {
                    // An offset must be a sign followed by exactly hh:mm. For example, +05:30
                    // starting at index 19 ends at 24. The digit values are not range-checked
                    // here.
                    return currPosition + 5;
                }
            }
            // Also returned for any other first char, and for short forms such as +0530 or +05.
            return -1;
        }

        /// <summary>
        /// Looks ahead in the input string to see if the string matches a date. It returns the
        /// the end position if match is found otherwise -1.
        /// </summary>
        /// <param name="curr"></param>
        /// <param name="currPosition"></param>
        /// <param name="fullLen"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        private int LookAheadDate(char curr, int currPosition, int fullLen, string input)
        {
            if (this.IsDigit(curr)
                && (currPosition + 1 < fullLen && this.IsDigit(input[currPosition + 1]))
                && (currPosition + 2 < fullLen && this.IsDigit(input[currPosition + 2]))
                && (currPosition + 3 < fullLen && this.IsDigit(input[currPosition + 3]))
                && (currPosition + 4 < fullLen && input[currPosition + 4] == '-')
                && (currPosition + 5 < fullLen && this.IsDigit(input[currPosition + 5]))
                && (currPosition + 6 < fullLen && this.IsDigit(input[currPosition + 6]))
                && (currPosition + 7 < fullLen && input[currPosition + 7] == '-')
                && (currPosition + 8 < fullLen && this.IsDigit(input[currPosition + 8]))
                && (currPosition + 9 < fullLen && this.IsDigit(input[currPosition + 9]))
                )
            {
                // Only the exact yyyy-mm-dd shape matches, so 2020-1-5 does not. For 2020-01-05 at
                // index 0, the result is 9, the index of the last day digit.
                return currPosition + 9;
            }
            // With no match, text such as 2020-01 falls through to the number code and lexes as
            // the integer 2020 followed by the negative integer -1.
            return -1;
        }


        /// <summary>
        /// Adds the appropriate identifier token to the list as we lex over incoming filter string..
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="str"></param>
        private void AddIdentifierToken( List<FilterSyntaxToken> tokens, string str )
        {
            // Matching is exact and case-sensitive, so And or EQ become plain identifiers, and NaN
            // is recognized only in that mixed case. Each keyword token keeps the word itself as
            // its Value.
            switch(str)
            {
                case "substringof":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.SubStringOfToken, Value = str });
                    return;
                case "startswith":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.StartsWithToken, Value = str });
                    return;
                case "endswith":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.EndsWithToken, Value = str });
                    return;
                case "length":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.LengthToken, Value = str });
                    return;
                case "replace":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ReplaceToken, Value = str });
                    return;
                case "indexof":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.IndexOfToken, Value = str });
                    return;
                case "substring":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.SubstringToken, Value = str });
                    return;
                case "contains":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ContainsToken, Value = str });
                    return;
                case "tolower":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ToLowerToken, Value = str });
                    return;
                case "toupper":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ToUpperToken, Value = str });
                    return;
                case "trim":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TrimToken, Value = str });
                    return;
                case "concat":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ConcatToken, Value = str });
                    return;
                // Singular and plural forms are separate cases with separate kinds. For example,
                // hour gives HourToken and hours gives HoursToken.
                case "year":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.YearToken, Value = str });
                    return;
                case "month":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.MonthToken, Value = str });
                    return;
                case "day":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.DayToken, Value = str });
                    return;
                case "days":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.DaysToken, Value = str });
                    return;
                case "hour":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.HourToken, Value = str });
                    return;
                case "hours":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.HoursToken, Value = str });
                    return;
                case "minute":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.MinuteToken, Value = str });
                    return;
                case "minutes":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.MinutesToken, Value = str });
                    return;
                case "second":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.SecondToken, Value = str });
                    return;
                case "seconds":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.SecondsToken, Value = str });
                    return;
                case "date":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.DateToken, Value = str });
                    return;
                case "time":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TimeToken, Value = str });
                    return;
                case "round":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.RoundToken, Value = str });
                    return;
                case "floor":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.FloorToken, Value = str });
                    return;
                case "ceiling":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.CeilingToken, Value = str });
                    return;
                case "fractionalseconds":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.FractionalSecondsToken, Value = str });
                    return;
                case "totaloffsetminutes":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TotalOffsetMinutesToken, Value = str });
                    return;
                case "mindatetime":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.MinDateTimeToken, Value = str });
                    return;
                case "maxdatetime":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.MaxDateTimeToken, Value = str });
                    return;
                case "now":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NowToken, Value = str });
                    return;
                // Logical and comparison operators arrive as words, so they must be set apart from
                // names by a non-word char. For example, x eq 1 gives three tokens, while xeq1 is
                // one identifier.
                case "and":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.AndToken, Value = str });
                    return;
                case "or":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.OrToken, Value = str });
                    return;
                case "eq":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.EqToken, Value = str });
                    return;
                case "ne":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NeToken, Value = str });
                    return;
                case "lt":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.LtToken, Value = str });
                    return;
                case "le":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.LeToken, Value = str });
                    return;
                case "gt":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.GtToken, Value = str });
                    return;
                case "ge":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.GeToken, Value = str });
                    return;
                case "has":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.HasToken, Value = str });
                    return;
                // Arithmetic operators are words as well. A bare '+' or '*' char is never turned
                // into a token and reaches the unexpected-character throw.
                case "add":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.AddToken, Value = str });
                    return;
                case "sub":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.SubToken, Value = str });
                    return;
                case "mul":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.MulToken, Value = str });
                    return;
                case "div":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.DivToken, Value = str });
                    return;
                case "mod":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ModToken, Value = str });
                    return;
                case "not":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NotToken, Value = str });
                    return;
                case "isof":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.IsOfToken, Value = str });
                    return;
                case "cast":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.CastToken, Value = str });
                    return;
                case "NaN":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NotANumber, Value = str });
                    return;
                case "infinity":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Infinity, Value = str });
                    return;
                case "env":
                    // env()
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.EnvToken, Value = str });
                    return;
                case "today":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TodayToken, Value = str });
                    return;
                case "tomorrow":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TomorrowToken, Value = str });
                    return;
                case "yesterday":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.YesterdayToken, Value = str });
                    return;
                case "thisweek":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ThisWeekToken, Value = str });
                    return;
                case "nextweek":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NextWeekToken, Value = str });
                    return;
                case "lastweek":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.LastWeekToken, Value = str });
                    return;
                case "thismonth":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ThisMonthToken, Value = str });
                    return;
                case "nextmonth":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NextMonthToken, Value = str });
                    return;
                case "lastmonth":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.LastMonthToken, Value = str });
                    return;
                case "thisyear":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ThisYearToken, Value = str });
                    return;
                case "nextyear":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NextYearToken, Value = str });
                    return;
                case "lastyear":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.LastYearToken, Value = str });
                    return;
                case "thisquarter":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.ThisQuarterToken, Value = str });
                    return;
                case "nextquarter":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.NextQuarterToken, Value = str });
                    return;
                case "lastquarter":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.LastQuarterToken, Value = str });
                    return;
                // q1 to q4 contain a digit, which the word branch accepts after the first letter,
                // so each arrives here as a whole word.
                case "q1":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Q1Token, Value = str });
                    return;
                case "q2":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Q2Token, Value = str });
                    return;
                case "q3":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Q3Token, Value = str });
                    return;
                case "q4":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Q4Token, Value = str });
                    return;
                case "quartertodate":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.QuarterToDateToken, Value = str });
                    return;
                case "yeartodate":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.YearToDateToken, Value = str });
                    return;
                case "trailingtwelvemonths":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.TrailingTwelveMonthsToken, Value = str });
                    return;
                case "monthtodate":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.MonthToDateToken, Value = str });
                    return;
                // last7, last30 and last365 likewise reach this switch as single words, because
                // digits may continue a word.
                case "last7":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Last7Token, Value = str });
                    return;
                case "last30":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Last30Token, Value = str });
                    return;
                case "last365":
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Last365Token, Value = str });
                    return;
                // Any other word, including a misspelled keyword, becomes an Identifier holding
                // the word as read.
                default:
                    tokens.Add(new FilterSyntaxToken { Type = FilterSyntaxTokenType.Identifier, Value = str });
                    return;

            }
        }

        /// <summary>
        /// Returns true if char is a letter or a digit otherwise false.
        /// </summary>
        /// <param name="curr"></param>
        /// <returns></returns>
        private bool IsAlphaNumeric(char curr)
        {
            // Uses Unicode categories, so letters and digits from any script count, unlike
            // IsDigit, which accepts ASCII 0-9 only.
            if (char.IsLetterOrDigit(curr))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns true if the position is past the end or holds a char that cannot continue an identifier.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="fullLen"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        private bool IsKeywordEnd(int pos, int fullLen, string input)
        {
            // The bounds test comes first, so input[pos] is never read past the end. For true) the
            // position is 4, and ')' is not a word char, so true stands as a keyword.
            return pos >= fullLen || !(this.IsAlphaNumeric(input[pos]) || input[pos] == '_');
        }

        /// <summary>
        /// Returns true if char is a letter otherwise false.
        /// </summary>
        /// <param name="curr"></param>
        /// <returns></returns>
        private bool IsAlpha(char curr)
        {
            // Unicode letters also count, so a word may start with é or ж as well as with an ASCII
            // letter.
            return char.IsLetter(curr);
        }

        /// <summary>
        /// Returns true if char is a digit 0-9 otherwise false.
        /// </summary>
        /// <param name="curr"></param>
        /// <returns></returns>
        private bool IsDigit(char curr)
        {
            // Only ASCII digits count. A digit from another script cannot start a number, and
            // since it is not a letter either, it reaches the unexpected-character throw when it
            // begins a token.
            if (curr == '0' || curr == '1' || curr == '2' || curr == '3' || curr == '4' ||
                curr == '5' || curr == '6' || curr == '7' || curr == '8' || curr == '9')
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns true if the character is whitespace otherwise false.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private bool IsWhitespace(char v)
        {
            // Only these four chars are treated as separators between tokens. Inside a word, every
            // one of them ends the word.
            if (v == '\r' || v == '\n' || v == ' ' || v == '\t')
            {
                return true; 
            }
            return false;
        }
    }


    /// <summary>
    /// Helper type for producing a list of SyntaxTokens for a given an odata filter string.
    /// </summary>
    class FilterSyntaxToken
    {
        /// <summary>
        /// Filter syntax token type which represents a given token produced by the FilterSyntaxLexer.Lex() method.
        /// </summary> 
        public FilterSyntaxTokenType Type { get; set; }

        /// <summary>
        /// Value for the given token.
        /// </summary>
        public object Value { get; set; }
    }
}
