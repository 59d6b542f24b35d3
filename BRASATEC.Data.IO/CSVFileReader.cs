using System.Globalization;
using BRASATEC.Files.Readers.Legacy.Csv;

namespace BRASATEC.Data.IO
{
    /// <summary>
    /// Reads a CSV file line by line as fields, the first line too: the caller decides whether
    /// it is a header. ColumnLabels are the first line's fields. The fields are separated by the
    /// locale's list separator.
    /// </summary>
    public class CSVFileReader : CsvFileReader
    {
        private CSVFileReader(string file, CultureInfo locale) : base(file, false, locale)
        {
        }

        public static CSVFileReader Open(string file, CultureInfo locale)
        {
            var reader = new CSVFileReader(file, locale);
            reader.ColumnLabels = reader.ReadRecord();
            reader.SeekToBegin();
            return reader;
        }

        public static string[] GetFirstRow(string file, CultureInfo locale)
        {
            return CsvFileHelpers.GetFirstRow(file, locale);
        }

        public new string[] ColumnLabels { get; private set; }

        /// <summary>
        /// The line number (from 1) of the line last read.
        /// </summary>
        public int Line { get; private set; }

        /// <summary>
        /// The next line's fields, or null at the end of the file.
        /// </summary>
        public string[] ReadLine()
        {
            var row = ReadRecord();
            if (row != null)
            {
                Line++;
            }
            return row;
        }
    }

    public static class CSVFile
    {
        public static readonly string FileFilter = "CSV Files (*.csv)|*.csv";
    }
}
