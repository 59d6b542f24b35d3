#pragma warning disable IDE1006
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BRASATEC.Files.StructuredData.Abstractions;

namespace BRASATEC.Files.Readers.StructuredData
{
    /// <summary>
    /// Reads optional [Section] blocks of key=value lines up to a required [Data] line, then
    /// returns comma-separated records one at a time. Headers is filled during construction.
    /// </summary>
    public class StructuredDataReader : IDisposable
    {
        private StreamReader _reader = null;
        public StructuredDataSectionHeader[] Headers { get; private set; } = null;
        private int _linenumber = 1;
        private int _firstrecordline = 1;
        private readonly bool _closestream = true;

        private StructuredDataReader() { } //To prevent ability of constructing without specifying filename or stream. Otherwise the private variables will not be initialized.
        ~StructuredDataReader() { this.Dispose(); }

        public StructuredDataReader(string filename, bool allowemptydata = false)
        {
            _reader = new StreamReader(filename, Encoding.UTF8);
            ReadHeaders(allowemptydata);
        }

        public StructuredDataReader(Stream stream, bool closestream, bool allowemptydata = false)
        {
            _reader = new StreamReader(stream, Encoding.UTF8);
            _closestream = closestream;
            ReadHeaders(allowemptydata);
        }

        private void ReadHeaders(bool allowemptydata)
        {
            List<StructuredDataSectionHeader> sections = new List<StructuredDataSectionHeader>();
            StructuredDataSectionHeader sd = null;

            #region Read [sections]
            string s = _reader.ReadLine()?.Trim();
            // The [Data] marker is matched case-insensitively after trimming, so "  [data] " also
            // ends the header sections.
            while (s != null && string.Compare(s, "[Data]", true) != 0)
            {
                if (s.StartsWith("[") && s.EndsWith("]"))
                {
                    if (sd != null) sections.Add(sd);
                    sd = new StructuredDataSectionHeader() { Label = s.Trim('[', ']') };
                }
                else if (!string.IsNullOrWhiteSpace(s))
                {
                    int pos = s.IndexOf('=');
                    if (pos == -1)
                    {
                        throw new Exception($"There is an invalid key/value pair on or near line {_linenumber}.");
                    }
                    // Only the first '=' splits the line. For example, "a=b=c" gives the key "a"
                    // and the value "b=c".
                    string value = s.Substring(0, pos);
                    string newvalue = s.Substring(pos + 1);
                    sd[value] = newvalue;
                }
                else
                {
                    //do nothing empty line
                }
                s = _reader.ReadLine()?.Trim();
                _linenumber++;
            }

            if (sd != null) sections.Add(sd);
            if (string.Compare(s, "[Data]", true) == 0) //sections are optional, but not data
            {
                _firstrecordline = _linenumber + 1;
            }
            else if (string.IsNullOrWhiteSpace(s) && !allowemptydata)//reached the end without a [Data] header; the [Data] header is not optional unless empty data is allowed.
            {
                throw new Exception("The data section is missing.");
            }
            #endregion header sections

            Headers = sections.ToArray();
        }

        public void SeekToFirstRecord()
        {
            _reader.BaseStream.Seek(0, SeekOrigin.Begin);
            // The seek alone is not enough, since StreamReader would otherwise return characters
            // it had already buffered from the old position.
            _reader.DiscardBufferedData();
            // This counts physical lines, so it stays correct however many multi-line quoted
            // fields come after the header.
            for (int i = 0; i < (_firstrecordline - 1); i++)
            {
                _reader.ReadLine();
            }
        }

        public string[] ReadNextRecord()
        {
            // The counter is incremented before the read so that it names the line the record
            // starts on. The callback adds one for each continuation line of a quoted field.
            _linenumber++;
            return ParseFields(_reader.ReadLine(), _reader, ',', () =>
            {
                _linenumber++;
            });
        }

        public void Close()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // When the caller keeps ownership of the stream, the reader is left open as well,
            // because closing it would close the stream.
            if (!_closestream) return; //never closing it means caller is responsible for closing the stream.
            if (_reader != null)
            {
                _reader.Close();
                _reader = null;
            }
        }

        #region static helpers
        /// <summary>
        /// Read a delimited line (possibly containing a block of text) and parse needed fields
        /// </summary>
        /// <remarks>Handles a text block spanning multiple lines as well as fields properly quoted</remarks>
        private static string[] ParseFields(string text, StreamReader reader, char separator, Action lineincrementaction)
        {
            if (text == null) { return null; }
            // Lines without any quote take the simpler split path.
            if (text.IndexOf("\"", StringComparison.OrdinalIgnoreCase) > -1)
            {
                List<string> results = new List<string>();

                // Trailing whitespace is trimmed so that it cannot hide a closing quote at the end
                // of the line.
                text = text.Trim();

                int pos = 0;
                while (text.Length > 0)
                {
                    int delimpos = pos; //position of end of current field

                    //advance to the next field
                    while (delimpos < text.Length)
                    {
                        if (text[delimpos] == separator)
                        {
                            break; //ok, this is the end of the field
                        }
                        else if (text[delimpos] == '"') //special-case double-quotes
                        {
                            delimpos++; //move past the first quote, because a quote may be embedded within the field, so don't treat it as the end of the field
                            if (delimpos == text.Length) //the opening quote was the last character of the line
                            {
                                string addon = reader.ReadLine();
                                if (addon == null)
                                {
                                    throw new Exception("A quoted string did not have a closing quote.");
                                }
                                lineincrementaction.Invoke();
                                text += "\n"; //reading lines automatically strips out the newline
                                text += addon;
                            }

                            #region special-case sub-section
                            while (delimpos < text.Length)
                            {
                                // If a quoted field reaches the end of the line without a closing
                                // quote, the next line is appended and scanning continues into it.
                                // The end of the stream throws instead.
                                if (delimpos == (text.Length - 1)) //last character
                                {
                                    if (text[delimpos] != '"') //not a closing field quote
                                    {
                                        //keep reading until end of field
                                        string addon = reader.ReadLine();
                                        if (addon == null)
                                        {
                                            throw new Exception("A quoted string did not have a closing quote.");
                                        }
                                        lineincrementaction.Invoke();
                                        // ReadLine drops the line terminator, so line breaks
                                        // inside a field come back as "\n" whatever the file used.
                                        text += "\n"; //reading lines automatically strips out the newline
                                        text += addon;
                                    }
                                    delimpos++;//move past the last quote, to utilize the common code below to detect/move to the next field
                                }
                                else //not last character, need to look forward 1
                                {
                                    if (text[delimpos] == '"')
                                    {
                                        if (text[delimpos + 1] == '"') //good, found an escaped double double-quote, skip by it
                                        {
                                            delimpos += 2;
                                            continue;
                                        }
                                        else //looks like we found the closing double-quote, break to bubble on up.
                                        {
                                            delimpos++;
                                            break;
                                        }
                                    }
                                    else //another character, just skip ahead
                                    {
                                        delimpos++;
                                    }
                                }
                            }
                            #endregion
                        }
                        else //totally normal character, keep reading
                        {
                            delimpos++;
                        }
                    }

                    string r = text.Substring(pos, delimpos - pos).Trim();
                    //still gotta unescape quotes before adding
                    if (r.Length > 0 && r[0] == '"' && r[r.Length - 1] == '"')
                    {
                        r = r.Substring(1, r.Length - 2);
                        if (r.IndexOf("\"\"") >= 0)
                        {
                            r = FastReplace(r, "\"\"", "\"");
                        }
                    }
                    results.Add(r);

                    // A trailing separator sets pos to text.Length, so one more empty field is
                    // added before the loop breaks. This matches what FastSplit does.
                    if (delimpos >= text.Length)
                    {
                        break;
                    }
                    else //found delimiter, move forward starting character index by 1
                    {
                        pos = delimpos + 1;
                    }
                }
                return results.ToArray();
            }
            else
            {
                return FastSplit(text, separator);
            }
        }

        /// <summary>
        /// Every separator starts a new field, and each field is trimmed. For example, "a,,b" gives
        /// ["a","","b"], and an empty line gives one empty field.
        /// </summary>
        private static string[] FastSplit(string src, char delim)
        {
            List<string> l = new List<string>();
            int n = 0;
            int n2;
            while ((n2 = src.IndexOf(delim, n)) != -1)
            {
                l.Add(src.Substring(n, n2 - n).Trim());
                n = n2 + 1;
            }
            l.Add(src.Substring(n).Trim());
            return l.ToArray();
        }

        /// <summary>
        /// Fast replacement of every occurrence of a pattern within a string.
        /// </summary>
        private static string FastReplace(string original, string pattern, string replacement)
        {
            int dst = 0;
            int src = 0;
            int n;
            // When the replacement is shorter than the pattern, dstGrow is negative and the buffer
            // stays at the original length, which is always enough. Pattern must be non-empty, or
            // the division throws.
            int dstGrow = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
            char[] result = new char[original.Length + Math.Max(0, dstGrow)];
            while ((n = original.IndexOf(pattern, src)) != -1)
            {
                //copy non-matching characters
                for (int i = src; i < n; ++i)
                {
                    result[dst++] = original[i];
                }
                //copy replacement characters insteadof matching pattern
                for (int i = 0; i < replacement.Length; ++i)
                {
                    result[dst++] = replacement[i];
                }
                //continue after the match
                src = n + pattern.Length;
            }

            // src stays 0 only when no match was found.
            if (src == 0) return original; //fast path when there are no matches.

            //copy any remaining unmatached characters to finish out the original string
            for (int i = src; i < original.Length; ++i)
            {
                result[dst++] = original[i];
            }

            return new string(result, 0, dst);
        }
        #endregion
    }
}
