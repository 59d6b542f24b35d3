using CsvHelper;
using CsvHelper.Configuration;
using BRASATEC.Extensions.File.Core;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BRASATEC.Files.Readers.Legacy.Csv;

/// <summary>
/// Reader for CSV files. (Thin wrapper for <see cref="CsvReader"/>)
/// </summary>
public class NumericCsvFileReader : CsvFileReader
{
	/// <summary>
	/// If the file has an assumed header
	/// </summary>
	public bool HasHeader { get; private set; }
	/// <summary>
	/// Column labels.
	/// </summary>
	public override string[] ColumnLabels { get; }

	/// <summary>
	/// Constructor. 
	/// Reader works with column labels (string).
	/// </summary>
	/// <param name="file"></param>
	/// <param name="locale">Culture of the file to be read.</param>
	/// <param name="columnswithalphanumeric">Columns numbers with alphanumeric data that can't be parsed as numbers.</param>
	public NumericCsvFileReader(string file, CultureInfo locale, params int[] columnswithalphanumeric)
	{
		if (!System.IO.File.Exists(file))
		{
			throw new FileNotFoundException();
		}

		if (!FileHelpers.ContainsData(file))
		{
			throw new Exception("The file contains no data.");
		}

		bool hasheader = false;
		//Get the first row to check if it's a string or numeric
		var firstRow = CsvFileHelpers.GetFirstRow(file, locale);

		// Columns listed in columnswithalphanumeric, and blank cells, never count as header
		// evidence. One other non-numeric cell is enough to treat the row as a header.
		if (firstRow != null)
		{
			for (int i = 0; i < firstRow.Length; i++)
			{
				//Ignore columns with alphanumeric data
				if (columnswithalphanumeric == null || !columnswithalphanumeric.Contains(i))
				{
					//If we are unable to convert the first row to double then we assume it has a header. Ignore empty cells.
					if (!string.IsNullOrWhiteSpace(firstRow[i]) && !double.TryParse(firstRow[i], out _))
					{
						hasheader = true;
					}
				}
			}
		}

		// firstRow is used here without a null check even though the loop above checks it.
		if (!hasheader)
		{
			//If no header, make it numeric
			for (int i = 0; i < firstRow.Length; i++)
			{
				// Labels are one-based: a three-column file gets "Column 1" to "Column 3".
				firstRow[i] = $"Column {i + 1}";
			}
		}

		Filename = file;
		Reader = new CsvReader(new StreamReader(file), new CsvConfiguration(locale) { HasHeaderRecord = hasheader });
		HasHeader = hasheader;
		// This property overrides the base ColumnLabels, so base-class code such as
		// ReadRecordAsDictionary and ColumnCount reads these labels, the generated ones too.
		ColumnLabels = firstRow;
		Reader.Configuration.Delimiter = locale.TextInfo.ListSeparator;

		if (hasheader)
		{
			Reader.Read();
			Reader.ReadHeader();
		}
	}
}
