using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Parses delimited text into rows of strings, honouring an optional text qualifier in which
    /// doubled qualifiers stand for a literal one.
    /// </summary>
    internal class PlainTextReader
    {
        public static List<string[]> Read(
            TextReader reader, 
            bool treatConsecutiveDelimitersAsOne,
            char? textQualifier,
            char[] delimiters,
            int maxItemLength = 0)
        {
            CoreUtilities.ValidateNotNull(reader);
            CoreUtilities.ValidateNotNull(delimiters);

            int iRead = 0;
            // A qualifier that is also one of the delimiters is ignored, so that character acts
            // only as a delimiter.
            bool textQualifierIsValid = textQualifier != null && Array.IndexOf(delimiters, textQualifier.Value) < 0;
            char textQualifierValue = (textQualifierIsValid) ? textQualifier.Value : '\0';

            ParseHelper helper = new ParseHelper(textQualifierValue, treatConsecutiveDelimitersAsOne);

            while ((iRead = reader.Read()) >= 0)
            {
                char ch = (char)iRead;

                bool isTextQualifier = textQualifierIsValid && ch == textQualifierValue;

                // Qualifier runs are only counted here; their meaning depends on the run length
                // and state, so they are resolved at the next other character.
                if (isTextQualifier)
                    helper.TextQualifierCount++;
                else
                {
                    if (helper.TextQualifierCount > 0)
                        helper.ProcessTextQualifiers();

                    if (helper.CurrentState == ParseState.TextWithQualifier)
                    {
                        // Inside text with text qualifiers, the only thing
                        // we care about is escape sequences, and since the 
                        // last character wasn't a text qualifier, it's not 
                        // an escape sequence
                        helper.Append(ch);
                    }
                    else  // NotStarted or TextWithoutQualifier
                    {
                        bool isLineDelimiter = ch == '\r';
                        if (isLineDelimiter || ch == '\n')
                        {
                            // A \r\n pair ends only one line, and a lone \r or \n also ends a
                            // line.
                            if (isLineDelimiter && reader.Peek() == '\n')
                            {
                                // If \n follows \r, ignore the \n since we 
                                // already handled the end of line on \r
                                reader.Read();
                            }

                            helper.EndItem();
                            helper.EndLine();
                        }
                        else if (Array.IndexOf(delimiters, ch) >= 0)
                        {
                            helper.EndItem();
                        }
                        else
                        {
                            helper.Append(ch);
                        }
                    }
                }

                // When an item reaches maxItemLength, both the item and the line are ended, so
                // overlong content continues on a new row. Zero turns this limit off.
                if(0 < maxItemLength && maxItemLength <= helper.CurrentItemLength)
                {
                    helper.EndItem();
                    helper.EndLine();
                }
            }

            helper.EndFile();

            return helper.Rows;
        }

        private enum ParseState
        {
            NotStarted = 0,
            TextWithQualifier = 1,
            TextWithoutQualifier = 2,
        }

        private class ParseHelper
        {
            /// <summary>
            /// A single shared array is used for every blank line; it must not be modified.
            /// </summary>
            private static readonly string[] EmptyLine = new string[] { string.Empty };

            internal readonly List<string[]> Rows;
            internal int TextQualifierCount;
            internal readonly char TextQualifierValue;
            private readonly List<string> _currentLine;
            private readonly StringBuilder _sb;
            private readonly bool _treatConsecutiveDelimitersAsOne;
            private int _endItemCount;
            private ParseState _currentState;

            internal ParseHelper(char textQualifierValue, bool treatConsecutiveDelimitersAsOne)
            {
                TextQualifierValue = textQualifierValue;
                _treatConsecutiveDelimitersAsOne = treatConsecutiveDelimitersAsOne;
                _sb = new StringBuilder();
                _currentLine = new List<string>();
                Rows = new List<string[]>();
                _currentState = ParseState.NotStarted;
            }

            internal ParseState CurrentState
            {
                get
                {
                    return _currentState;
                }
            }

            internal int CurrentItemLength
            {
                get { return _sb.Length; }
            }

            internal void Append(char ch)
            {
                if (_currentState == ParseState.NotStarted)
                    _currentState = ParseState.TextWithoutQualifier;

                _endItemCount = 0;
                _sb.Append(ch);
            }

            /// <summary>
            /// At end of file an item is not added for trailing nothing. When consecutive
            /// delimiters are merged, an empty item is also skipped unless text has started.
            /// </summary>
            internal void EndItem(bool isEndOfFile = false)
            {
                if (_currentState != ParseState.NotStarted || (!isEndOfFile && !_treatConsecutiveDelimitersAsOne))
                {
                    if (_sb.Length == 0)
                        _currentLine.Add(string.Empty);
                    else
                        _currentLine.Add(_sb.ToString());
                }

                // Tracks delimiters with no text so a line made only of delimiters still yields a
                // row.
                if (!isEndOfFile && _sb.Length == 0)
                    _endItemCount++;

                _sb.Clear();
                _currentState = ParseState.NotStarted;
            }

            /// <summary>
            /// A line with no items and no pending text or delimiters adds no row, so an empty
            /// final line adds nothing.
            /// </summary>
            internal void EndLine()
            {
                if (_currentLine.Count > 0)
                {
                    Rows.Add(_currentLine.ToArray());
                    _currentLine.Clear();
                }
                else if (_currentState != ParseState.NotStarted || _endItemCount > 0)
                    Rows.Add(EmptyLine);

                _endItemCount = 0;
            }

            internal void EndFile()
            {
                // Qualifiers still pending at the end of input must be resolved before the last
                // item is closed.
                ProcessTextQualifiers();
                EndItem(true);
                EndLine();
            }

            internal void ProcessTextQualifiers()
            {
                if (TextQualifierCount > 0)
                {
                    switch (_currentState)
                    {
                        case ParseState.NotStarted:
                            // An odd run at the start opens a qualified item. Each remaining pair
                            // adds one literal qualifier, so """a gives the value "a inside
                            // quotes.
                            if (TextQualifierCount % 2 == 1)
                            {
                                // If odd number, we begin our item with a text 
                                // qualifier, so we are in TextWithQualifier state
                                _currentState = ParseState.TextWithQualifier;
                            }
                            else
                            {
                                // If even number, we begin our item without a 
                                // text qualifier, so we are in TextWithoutQualifier
                                // state, and we subtract 2 from textQualifierCount
                                // because whatever extra text qualifier there was
                                // wasn't an escape sequence
                                TextQualifierCount -= 2;
                                _currentState = ParseState.TextWithoutQualifier;
                            }
                            // Now we need to add our fixed number of text qualifiers
                            if (TextQualifierCount > 1)
                            {
                                _sb.Append(TextQualifierValue, TextQualifierCount / 2);
                            }
                            break;
                        case ParseState.TextWithQualifier:
                            // An odd run inside qualified text closes it, and the leftover pairs
                            // become literal qualifiers. For example, """ gives one literal
                            // qualifier and then closes the text.
                            if (TextQualifierCount % 2 == 1)
                            {
                                // If odd number, we aren't in an escape sequence 
                                // (because we entered the state literally, so at 
                                // minimum, we will exit with one extra text qualifier)
                                // and we need to exit the state
                                _currentState = ParseState.TextWithoutQualifier;
                            }
                            // Now we need to add our fixed number of text qualifiers
                            if (TextQualifierCount > 1)
                            {
                                _sb.Append(TextQualifierValue, TextQualifierCount / 2);
                            }
                            break;
                        case ParseState.TextWithoutQualifier:
                            // We can simply append text qualifiers basically verbatim
                            _sb.Append(TextQualifierValue, TextQualifierCount);
                            break;
                    }

                    TextQualifierCount = 0;
                }
            }
        }
    }
}
