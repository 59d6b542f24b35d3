using CsvHelper;
using CsvHelper.Configuration;
using System.Globalization;
using System.IO;

namespace BRASATEC.Files.Readers.Legacy.Csv;

/// <summary>
/// Helper methods for CSV files.
/// </summary>
public static class CsvFileHelpers
{
    /// <summary>
    /// Gets the first row.
    /// </summary>
    /// <param name="file">Existing CSV file.</param>
    /// <param name="locale">Culture of the file to be read.</param>
    /// <returns>First row of the file.</returns>
    public static string[] GetFirstRow(string file, CultureInfo locale = null)
    {
        // The file is read with the invariant culture when no locale is given, so the delimiter is
        // the comma.
        using (var sr = new StreamReader(file))
        using (var csv = new CsvReader(sr, new CsvConfiguration(locale ?? CultureInfo.InvariantCulture)))
        {
            // The return value of Read is ignored; the record is taken from whatever the first
            // read left in the context.
            csv.Read();
            return csv.Context.Record;
        }
    }
}
