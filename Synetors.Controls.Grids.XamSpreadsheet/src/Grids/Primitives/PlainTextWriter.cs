/*
 * Writes delimited text to a TextWriter supplied by the caller. It counts the items on the current
 * line so that every item after the first is preceded by a delimiter, and a line break is written
 * only if the line holds at least one item. Callers write values, or runs of empty values, and
 * then call EndLine to finish each line.
 */
using System;
using System.IO;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Writes delimited text one line at a time. A value is wrapped in the text qualifier only when
    /// it contains a line break, the delimiter or the qualifier, and qualifiers inside it are doubled.
    /// </summary>
    internal class PlainTextWriter
    {
        private readonly bool _hasTextQualifier;
        private readonly char _textQualifierValue;
        private readonly string _textQualifierString;
        private readonly string _textQualifierReplacementString;
        private readonly char _delimiter;
        private readonly TextWriter _writer;
        /// <summary>
        /// A value containing any of these is wrapped in qualifiers. With no qualifier this array
        /// holds '\0', but _hasTextQualifier then stops any wrapping.
        /// </summary>
        private readonly char[] _charactersForTextDelimiter;
        /// <summary>
        /// Includes the empty values written by WriteEmptyValues. Only EndLine sets it back to
        /// zero.
        /// </summary>
        private int _itemsInLine;

        internal PlainTextWriter(TextWriter writer, char? textQualifier, char delimiter)
        {
            CoreUtilities.ValidateNotNull(writer);

            _hasTextQualifier = textQualifier != null;
            _textQualifierValue = _hasTextQualifier ? textQualifier.Value : '\0';
            _delimiter = delimiter;
            _writer = writer;
            _charactersForTextDelimiter = new char[] { '\r', '\n', delimiter, _textQualifierValue };
            _textQualifierString = new string(_textQualifierValue, 1);
            _textQualifierReplacementString = new string(_textQualifierValue, 2);
        }

        /// <summary>
        /// Example mid-line: after "a" the count is 1. WriteEmptyValues(2) writes ",," and the
        /// count becomes 4. The next WriteValue("b") adds ",", giving "a,,,b", which is a, two
        /// empty values, then b.
        /// </summary>
        public void WriteEmptyValues(int count)
        {
            for (int i = 0; i < count; i++)
                _writer.Write(_delimiter);

            _itemsInLine += count + 1;  // + 1 for the last delimiter after the previous item
        }

        public void WriteValue(string value)
        {
            if (++_itemsInLine > 1)
                _writer.Write(_delimiter);

            int firstDelimiterIndex = -1;
            // The assignment runs only when a qualifier exists and the value is non-empty. It
            // leaves the index of the first special character for the doubling loop below.
            bool needsTextDelimiter =
                _hasTextQualifier &&
                string.IsNullOrEmpty(value) == false &&
                (firstDelimiterIndex = value.IndexOfAny(_charactersForTextDelimiter)) >= 0;

            if (needsTextDelimiter)
                _writer.Write(_textQualifierValue);

            // If the first special character is not the qualifier, the index moves to the first
            // qualifier. If there is none, the value is written unchanged between the qualifiers.
            // Example with qualifier '"': for a"b the loop writes a" plus an extra ", then b, so
            // the result is "a""b".
            if (needsTextDelimiter && firstDelimiterIndex >= 0 &&
                (value[firstDelimiterIndex] == _textQualifierValue || (firstDelimiterIndex = value.IndexOf(_textQualifierValue)) >= 0))
            {
                int previousTextQualifierIndex = 0;
                do
                {
                    for (int i = previousTextQualifierIndex; i <= firstDelimiterIndex; i++)
                        _writer.Write(value[i]);

                    _writer.Write(_textQualifierValue);
                    firstDelimiterIndex++;
                    previousTextQualifierIndex = firstDelimiterIndex;
                }
                while ((firstDelimiterIndex = value.IndexOf(_textQualifierValue, firstDelimiterIndex)) >= 0);

                // Writes the text after the last doubled qualifier.
                for (int i = previousTextQualifierIndex; i < value.Length; i++)
                    _writer.Write(value[i]);
            }
            else
                _writer.Write(value);

            if (needsTextDelimiter)
                _writer.Write(_textQualifierValue);
        }

        public void EndLine()
        {
            // A line with no items writes nothing, so calling EndLine twice writes no blank line.
            if (_itemsInLine > 0)
            {
                _writer.Write(Environment.NewLine);
                _itemsInLine = 0;
            }
        }
    }
}
