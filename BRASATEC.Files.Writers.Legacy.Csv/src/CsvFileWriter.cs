/*
 * Opens the named file for writing, replacing any existing content, and passes that writer to the
 * CSV stream writer, using UTF-8 unless another encoding is given.
 */
using System.IO;

namespace BRASATEC.Files.Writers.Legacy.Csv
{
    public class CsvFileWriter : CsvStreamWriter
    {
        public CsvFileWriter(string file, System.Globalization.CultureInfo locale = null) : this(file, System.Text.Encoding.UTF8, locale)
        {
        }

        public CsvFileWriter(string file, System.Text.Encoding encoding, System.Globalization.CultureInfo locale = null) : base(new StreamWriter(file, false, encoding), encoding, locale)
        {
        }
    }
}
