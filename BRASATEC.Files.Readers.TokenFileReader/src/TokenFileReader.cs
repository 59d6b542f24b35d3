/*
 * Reads a text file one space- or tab-separated token at a time, tracking the current line and the
 * token's position within it for error messages. GetNextToken refills a queue from the next
 * non-blank line. GetNextLine returns a whole raw line only when that queue is empty, so token and
 * line reads can be mixed only at line boundaries. SeekToBegin rewinds the stream and clears all
 * state, and Close or Dispose releases the reader.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BRASATEC.Files.Readers.TokenFileReader
{
    public class TokenFileReader : IDisposable
    {
        private StreamReader _reader;
        /// <summary>
        /// Remaining tokens of the current line; when empty, the next read starts a new line.
        /// </summary>
        private readonly Queue<string> _que = new Queue<string>();

        public String FileName { get; private set; }
        /// <summary>
        /// Count of lines consumed, including skipped blank lines; 0 before any read or after
        /// SeekToBegin.
        /// </summary>
        public Int32 Line { get; private set; }
        /// <summary>
        /// One-based position of the last returned token within its line.
        /// </summary>
        public Int32 Token { get; private set; }

        private TokenFileReader() { }

        public static TokenFileReader Open(String strFile)
        {
            if (!File.Exists(strFile))
                throw new FileNotFoundException(String.Format("The file '{0}' could not be located.", strFile));

            return new TokenFileReader
            {
                FileName = strFile,
                _reader = new StreamReader(strFile),
            };
        }

        /// <summary>
        /// Skips blank or whitespace-only lines, then splits the next line on spaces and tabs.
        /// Returns null at end of file, and Token keeps its last value.
        /// </summary>
        public String GetNextToken()
        {
            if (_que.Count == 0)
            {
                String str = _reader.ReadLine();
                // Blank lines still count toward Line so reported positions match the file; two
                // blank lines then "a b" leaves Line at 3.
                while (str != null && str.Trim().Length == 0)
                {
                    Line++;
                    str = _reader.ReadLine();
                }

                if (str == null)
                    return null;

                Line++;
                Token = 0;

                foreach (String s in str.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    _que.Enqueue(s);
                }
            }

            Token++;
            // A kept line has a non-whitespace character, so the split yields at least one token
            // and Dequeue has an item.
            return _que.Dequeue();
        }

        public String GetNextLine()
        {
            if (_que.Count == 0)
            {
                // Line advances even when ReadLine returns null at end of file.
                Line++;
                return _reader.ReadLine();
            }

            throw new Exception("The token queue is not empty.  You cannot read part of a line.");
        }

        public void SeekToBegin()
        {
            _reader.BaseStream.Seek(0, SeekOrigin.Begin);
            // Without discarding, the StreamReader would keep returning text buffered from the old
            // position.
            _reader.DiscardBufferedData();
            Line = 0;
            Token = 0;
            _que.Clear();
        }

        public void Close()
        {
            if (_reader != null)
            {
                _reader.Close();
                _reader = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
