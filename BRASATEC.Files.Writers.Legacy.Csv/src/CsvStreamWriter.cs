/*
 * Writes CSV rows through CsvHelper. The constructor fixes the culture and delimiter once, and
 * each WriteRecord call writes its fields and then ends the row. Close or Dispose releases the
 * CsvWriter.
 */
using System;
using System.IO;
using System.Collections.Generic;

using CsvHelper;
using CsvHelper.Configuration;

using BRASATEC.Extensions.Core;

namespace BRASATEC.Files.Writers.Legacy.Csv
{
    public class CsvStreamWriter : IDisposable
    {
        protected CsvWriter Writer;

        public CsvStreamWriter(TextWriter stream, System.Globalization.CultureInfo locale = null) : this(stream, System.Text.Encoding.UTF8, locale)
        {
        }

        public CsvStreamWriter(TextWriter stream, System.Text.Encoding encoding, System.Globalization.CultureInfo locale = null)
        {
            // A null locale falls back to the invariant culture, which then governs how numbers
            // are formatted.
            Writer = new CsvWriter(stream, new CsvConfiguration(locale ?? System.Globalization.CultureInfo.InvariantCulture) { Encoding = encoding });
            // The delimiter follows the locale's list separator, so a culture whose separator is
            // ";" produces semicolon-separated rows. Without a locale it is the invariant
            // culture's ",".
            Writer.Configuration.Delimiter = locale?.TextInfo.ListSeparator ?? System.Globalization.CultureInfo.InvariantCulture.TextInfo.ListSeparator;
        }

        public void WriteRecord(IEnumerable<object> fields)
        {
            // Converts the sequence so the params overload does all the writing.
            WriteRecord(fields.AsArray());
        }

        public void WriteRecord(params object[] fields)
        {
            foreach(var field in fields)
            {
                // Ints and doubles go through the typed WriteField so that CsvHelper formats them
                // with the configured culture.
                if (field is int)
                {
                    int i = (int)field;
                    Writer.WriteField<int>(i);
                }
                else if (field is double)
                {
                    var d = (double)field;
                    Writer.WriteField<double>(d);
                }
                else if (field is string)
                {
                    var str = (string)field;
                    Writer.WriteField(str);
                }
                else
                {
                    // Any other type is written as its ToString() text.
                    Writer.WriteField(field.ToString());
                }
            }

            // Ends the row after all fields, so an empty array still produces an empty record.
            Writer.NextRecord();
        }

        public void Close()
        {
            Writer?.Dispose();
        }

        public void Dispose()
        {
            // Dispose only delegates to Close, so both release the writer in the same way.
            Close();
        }
    }
}
