using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using BRASATEC.Files.StructuredData.Abstractions;

namespace BRASATEC.Files.Writers.StructuredData
{
	#region StructuredDataWriter

	public class StructuredDataWriter : IDisposable
	{
		StreamWriter _writer;
		bool _writingdata = false;

        readonly bool _closestream = true;

        private StructuredDataWriter() { }
		/// <summary>
		/// Finalizes an instance of the StructuredDataWriter class
		/// </summary>
		~StructuredDataWriter()
		{
            // The writer and its stream may be finalized already, so Dispose is given nothing to
            // write or close.
            this._writer = null;
            this.Dispose();
		}

		/// <summary>
		/// Initializes a new instance of the StructuredDataWriter class
		/// </summary>
		/// <param name="filename">The name of the file to be written</param>
		public StructuredDataWriter(string filename)
		{
			// false overwrites any existing file rather than appending.
			_writer = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
		}

		/// <summary>
		/// Initializes a new instance of the StructuredDataWriter class
		/// </summary>
		/// <param name="stream">An existing data stream</param>
        /// <param name="closestream">Closes the supplied stream if True.</param>
		public StructuredDataWriter(Stream stream, bool closestream)
		{
            _writer = new StreamWriter(stream, Encoding.UTF8);
            _closestream = closestream;
		}

        /// <summary>
        /// Adds an IEnumerable of StructuredDataSectionHeaders to the
        /// end of the current StructuredDataSection.
        /// </summary>
        /// <param name="headers">The StructuredDataSectionHeaders to add.</param>
        public void AddSectionHeaders(IEnumerable<StructuredDataSectionHeader> headers)
        {
            foreach (StructuredDataSectionHeader h in headers)
                this.AddSectionHeader(h);
        }

        /// <summary>
        /// Adds a single StructuredDataSectionHeader to the end of
        /// the current StructuredDataSection.
        /// </summary>
        /// <param name="header">A StructuredDataSectionHeader.</param>
        public void AddSectionHeader(StructuredDataSectionHeader header)
        {
            this.AddSectionHeader(header.Label, header);
        }


        /// <summary>
		/// Adds a sectionheader to the end of the current section
		/// </summary>
		/// <param name="label">The label for the section header</param>
		/// <param name="values">A dictionary with the header's key/value pairs</param>
		public void AddSectionHeader(string label, IDictionary<string, string> values)
		{
			if (_writingdata)
				throw new global::System.Exception("A header cannot be added after writing data records has begun.");

			this._writer.WriteLine("[{0}]", label);

			string _value;

			foreach (var key in values.Keys)
			{
				_value = values[key];
				// Line breaks are escaped so each value stays on one line. For example, "a" CR LF
				// "b" is written as a\r\nb.
				_value = _value.Replace("\r", "\\r");
				_value = _value.Replace("\n", "\\n");
				this._writer.WriteLine("{0}={1}", key, _value);
			}

			// A blank line ends each header section.
			this._writer.WriteLine();

		}

		/// <summary>
		/// Adds a single data record to the end of the data section of the
		/// current section.
		/// </summary>
		/// <param name="fields">A string IEnumerable of the fields for the data record.</param>
		public void AddRecord(IEnumerable<string> fields)
		{
			// The first record writes the data marker once, and from then on headers are refused.
			if (!_writingdata)
			{
				this._writer.WriteLine("[Data]");
				this._writingdata = true;
			}

			this._writer.WriteLine(FormatLine(fields));

		}

		/// <summary>
		/// Closes this instance by calling the Dispose method.
		/// </summary>
		public void Close()
		{
            this.Dispose();
		}

		/// <summary>
		/// Dispose this instance.
		/// </summary>

		public void Dispose()
		{

			// Every file gets a data section, even with no records. Setting the flag stops a
			// second Dispose from writing the marker again.
			if (this._writer != null && !this._writingdata)
			{
				this._writer.WriteLine("[Data]");
				this._writingdata = true;
			}
			GC.SuppressFinalize(this);
            // When the caller keeps the stream, the writer is only flushed and not closed, so the
            // stream stays open.
            if (!_closestream)
            {
                if (this._writer != null) this._writer.Flush();
                return;
            }
			if (this._writer != null)
			{
				this._writer.Close();
				this._writer = null;
			}
		}

		private static string FormatLine(IEnumerable<string> columns)
		{
			List<string> _res = new List<string>();
			string _col;

			foreach (string _s in columns)
			{
				// A null field is written as an empty field.
				_col = _s ?? "";
				// Fields containing a quote, comma or line break are wrapped in quotes, with inner
				// quotes doubled. For example, say "hi", x becomes "say ""hi"", x".
				if (_col.Contains('"') || _col.Contains(',') || _col.Contains('\n') || _col.Contains('\r'))
				{
					_res.Add(string.Format("\"{0}\"", _col.Replace("\"", "\"\"")));
				}
				else
				{
					_res.Add(_col);
				}
			}

			return string.Join(",", _res.ToArray());

		}
	}
	#endregion
}
