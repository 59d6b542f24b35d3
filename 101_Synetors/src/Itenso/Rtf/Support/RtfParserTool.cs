/*
 * Parses RTF text from a string, reader or stream into a tree of groups. Each overload wraps its
 * input in an RtfSource and passes it to the IRtfSource overload. That overload registers a
 * structure builder as the first listener, adds any extra listeners after it, runs the parser and
 * returns the builder's root.
 */
using System.IO;
using Itenso.Rtf;
using Itenso.Rtf.Parser;

namespace Itenso.Rtf.Support
{
    internal static class RtfParserTool
    {
        public static IRtfGroup Parse(string rtfText, params IRtfParserListener[] listeners)
        {
            return Parse(new RtfSource(rtfText), listeners);
        }

        public static IRtfGroup Parse(TextReader rtfTextSource, params IRtfParserListener[] listeners)
        {
            return Parse(new RtfSource(rtfTextSource), listeners);
        }

        public static IRtfGroup Parse(Stream rtfTextSource, params IRtfParserListener[] listeners)
        {
            return Parse(new RtfSource(rtfTextSource), listeners);
        }

        public static IRtfGroup Parse(IRtfSource rtfTextSource, params IRtfParserListener[] listeners)
        {
            RtfParserListenerStructureBuilder listener = new RtfParserListenerStructureBuilder();
            RtfParser parser = new RtfParser(new IRtfParserListener[] { listener });
            if (listeners != null)
            {
                foreach (IRtfParserListener additional in listeners)
                {
                    // Null entries in the listener array are skipped, not registered.
                    if (additional == null) continue;
                    parser.AddParserListener(additional);
                }
            }
            parser.Parse(rtfTextSource);

            // The root is read only after Parse returns, once the builder has seen the whole
            // input.
            return listener.StructureRoot;
        }
    }
}
