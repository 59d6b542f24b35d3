using System;
using System.Globalization;
using BRASATEC.Files.Readers.Legacy.Csv;

namespace BRASATEC.Data.IO
{
    /// <summary>
    /// A CSV file read row by row with the line number of the row last read, through the legacy
    /// CSV reader (143).
    /// </summary>
    public sealed class CSVFileReader : IDisposable
    {
        private readonly CsvFileReader reader;

        private CSVFileReader(string file, CultureInfo locale)
        {
            reader = new CsvFileReader(file, false, locale);
        }

        public static CSVFileReader Open(string file, CultureInfo locale)
        {
            return new CSVFileReader(file, locale);
        }

        public static string[] GetFirstRow(string file, CultureInfo locale)
        {
            return CsvFileHelpers.GetFirstRow(file, locale);
        }

        /// <summary>
        /// The line number (from 1) of the row last read.
        /// </summary>
        public int Line { get; private set; }

        /// <summary>
        /// The next row, or null at the end of the file.
        /// </summary>
        public string[] ReadLine()
        {
            var row = reader.ReadRecord();
            if (row != null)
            {
                Line++;
            }
            return row;
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
