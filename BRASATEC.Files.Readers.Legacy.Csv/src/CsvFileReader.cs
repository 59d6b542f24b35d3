using CsvHelper;
using CsvHelper.Configuration;
using BRASATEC.Extensions.File.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BRASATEC.Files.Readers.Legacy.Csv;

/// <summary>
/// Reader for CSV files. (Thin wrapper for <see cref="CsvReader"/>)
/// </summary>
public class CsvFileReader : IDisposable
{
	/// <summary>
	/// Name of the file.
	/// </summary>
	protected string Filename;
	/// <summary>
	/// Reader
	/// </summary>
	protected CsvReader Reader;
	/// <summary>
	/// File culture
	/// </summary>
	public CultureInfo Locale => Reader.Configuration.CultureInfo;
	/// <summary>
	/// Column count.
	/// </summary>
	public int ColumnCount => ColumnLabels?.Count() ?? 0;
	/// <summary>
	/// Column labels.
	/// </summary>
	public virtual string[] ColumnLabels => Reader.Context.HeaderRecord;
	/// <summary>
	/// Line count.
	/// </summary>
	public int Line => Reader.Context.RawRow;

	/// <summary>
	/// Constructor.
	/// </summary>
	protected CsvFileReader()
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="file"></param>
	/// <param name="hasheader">True if the file has first row as header, false otherwise.</param>
	/// <param name="locale"></param>
	public CsvFileReader(string file, bool hasheader = false, CultureInfo locale = null)
	{
		if (!System.IO.File.Exists(file))
		{
			throw new FileNotFoundException();
		}

		if (!FileHelpers.ContainsData(file))
		{
			throw new Exception("The file contains no data.");
		}

		Filename = file;
		// The reader owns this StreamReader, so disposing the reader closes the file.
		Reader = new CsvReader(new StreamReader(file), new CsvConfiguration(locale ?? CultureInfo.InvariantCulture) { HasHeaderRecord = hasheader });
		Reader.Configuration.Delimiter = (locale ?? CultureInfo.InvariantCulture).TextInfo.ListSeparator;
		
		// With a header, the first row is consumed here, so the first ReadRecord call returns the
		// first data row.
		if (hasheader)
		{
			Reader.Read();
			Reader.ReadHeader();
		}
	}

	/// <summary>
	/// Goes to the first record.
	/// </summary>
	public void SeekToBegin()
	{
		if (Reader is not null)
		{
			// These settings are captured before disposal because Locale reads through the current
			// reader.
			var hasheader = Reader.Configuration.HasHeaderRecord;
			var locale = Locale;
			var delimiter = Reader.Configuration.Delimiter;
			Reader.Dispose();
			// The new configuration carries the same delimiter, and the header row is re-read here.
			Reader = new CsvReader(new StreamReader(Filename), new CsvConfiguration(locale) { HasHeaderRecord = hasheader });
			Reader.Configuration.Delimiter = delimiter;
			if (hasheader)
			{
				Reader.Read();
				Reader.ReadHeader();
			}
		}
	}

	/// <summary>
	/// Reads the next row.
	/// </summary>
	/// <returns>Row string array or null if there's no record to read.</returns>
	public string[] ReadRecord()
	{
		try
		{
			if (Reader.Read())
			{
				var row = new List<string>();

				// Each row is as long as its own record, so rows of different widths come back
				// with different lengths.
				for (int i = 0; i < Reader.Context.Record.Length; i++)
				{
					var tt = Reader[i];
					if (tt != null)
					{
						row.Add(tt);
					}
					else
					{
						row.Add(Reader[i].ToString(Locale));
					}
				}

				return row.ToArray();
			}

			return null;
		}
		catch
		{
			// Any parsing failure is passed on to the caller.
			throw;
		}
	}

	/// <summary>
	/// Reads the next row as a dictionary (column label, row value).
	/// </summary>
	/// <returns>Row as dictionary or null if there's no record to read.</returns>
	public Dictionary<string, string> ReadRecordAsDictionary()
	{
		try
		{
			if (Reader.Read())
			{
				var row = new Dictionary<string, string>();

				for (int i = 0; i < Reader.Context.Record.Length; i++)
				{
					var tt = Reader[i];
					if (tt != null)
					{
						// A row wider than ColumnLabels, or a repeated label, throws here.
						row.Add(ColumnLabels[i], tt);
					}
					else
					{
						row.Add(ColumnLabels[i], Reader[i].ToString(Locale));
					}
				}
				return row;
			}
			return null;
		}
		catch
		{
			throw;
		}
	}

	/// <summary>
	/// Dispose article. Close the file.
	/// </summary>
	public void Close()
	{
		// Close may be called more than once; clearing Reader makes later calls do nothing.
		Reader?.Dispose();
		Reader = null;
	}

	/// <summary>
	/// Dispose article. Close the file.
	/// </summary>
	public void Dispose()
	{
		Close();
	}
}
