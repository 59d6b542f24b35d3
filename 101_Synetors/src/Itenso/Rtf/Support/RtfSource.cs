/*
 * Wraps RTF input from a string, reader or stream as one TextReader exposed through Reader, and
 * every constructor rejects null.
 */
using System;
using System.IO;

namespace Itenso.Rtf.Support
{
	internal sealed class RtfSource : IRtfSource
	{
        public RtfSource(string rtf)
        {
            if (rtf == null) throw new ArgumentNullException("rtf");
            reader = new StringReader(rtf);
        }

        public RtfSource(TextReader rtf)
		{
            if (rtf == null) throw new ArgumentNullException("rtf");
            reader = rtf;
		}

		public RtfSource(Stream rtf)
		{
            if (rtf == null) throw new ArgumentNullException("rtf");
            // Streams are decoded with RtfSpec.AnsiEncoding, while a reader passed in is kept as
            // it is.
            reader = new System.IO.StreamReader(rtf, RtfSpec.AnsiEncoding);
		}

		public TextReader Reader { get { return reader; } }

        private readonly TextReader reader;
	}
}
