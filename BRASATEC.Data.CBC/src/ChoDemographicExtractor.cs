/*
 * Reads a legacy choice file one respondent at a time. It can export demographics to a delimited
 * text file, build generic variable labels, or find each demographic variable's largest category.
 * Each method sets the optional progress meter to cancellable, non-visual progress. Each finally
 * block closes the reader and ends the meter, whether the method succeeds, fails or is cancelled.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Linq;
using System;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{

public static class ChoDemographicExtractor
{
	public static bool Extract(string strCho, string strDemoFile, CultureInfo culture,
			IProgressMeter progress, ref string strResults)
	{
		bool bResult = true;

		LegacyChoiceFileReader reader = null;

		try
		{
			reader = LegacyChoiceFileReader.Open(strCho);

			// Overwrites any existing file and writes ASCII, with fields separated by the
			// culture's list separator.
			using (StreamWriter writer = new StreamWriter(strDemoFile, false, Encoding.ASCII))
			{
				bool bHeader = false;

				if (null != progress)
				{
					progress.EnableCancel(true);
					progress.EnableVisualProgress(false);
					progress.Begin();
				}

				CBCRespondent resp = null;
				while (reader.ReadNextRespondent(out resp))
				{
					// On cancel, the partial file is closed and deleted, and the method still
					// returns true.
					if ((null != progress) && progress.CheckForCancel())
					{
						writer.Close();
						File.Delete(strDemoFile);
						break;
					}

					StringBuilder strLine = new StringBuilder();

					// The header's column count comes from the first respondent only. For example,
					// three values give RespondentNumber, Variable1, Variable2, Variable3.
					if (!bHeader)
					{
						bHeader = true;
						strLine.Append("RespondentNumber");
						if (null != resp.Demographics)
						{
							int iVariable = 1;
							foreach (double d in resp.Demographics)
								strLine.AppendFormat("{0}Variable{1}", culture.TextInfo.ListSeparator, iVariable++);
						}
						strLine.AppendLine();
					}

					strLine.Append(resp.ID);

					if (null != resp.Demographics)
						foreach (double d in resp.Demographics)
							strLine.AppendFormat("{0}{1}", culture.TextInfo.ListSeparator, d);
					
					writer.WriteLine(strLine.ToString());
				}
			}
		}
		catch (Exception ex)
		{
			// Any failure, including an unreadable input file, ends with false and the message in
			// strResults.
			strResults = ex.Message;
			bResult = false;
		}
		finally
		{
			if ((null != reader) && reader.IsOpen)
				reader.Close();
			if (null != progress)
				progress.End();
		}

		return bResult;
	}

	public static IEnumerable<string> RetrieveDemographicLabels(string strCho, IProgressMeter progress)
	{
		LegacyChoiceFileReader reader = null;
		try
		{
			if (null != progress)
			{
				progress.EnableCancel(true);
				progress.EnableVisualProgress(false);
				progress.Begin();
			}

			int iMaxLength = 0;

			CBCRespondent resp = null;
			reader = LegacyChoiceFileReader.Open(strCho);

			while (reader.ReadNextRespondent(out resp))
			{
				if ((null != progress) && progress.CheckForCancel())
					return null;

				// The labels cover the longest demographic list seen. With no demographics the
				// result is empty. Null means the scan was cancelled or failed.
				iMaxLength = Math.Max(iMaxLength, resp.DemographicCount);
			}

			return Enumerable.Range(1, iMaxLength).Select(x => string.Format("Var{0}", x));
		}
		catch (Exception)
		{
			return null;
		}
		finally
		{
			if ((null != reader) && reader.IsOpen)
				reader.Close();
			if (null != progress)
				progress.End();
		}
	}

	/// <summary>
	/// Returns a collection of ints which represent the maximum value of each demographic variable in the dataset.
	/// A variable gets -1 if any of its values is not a positive whole number; null is returned if the file
	/// cannot be read or the operation is cancelled.
	/// </summary>
	public static IEnumerable<int> RetrieveDemographicCategories(string strCho, IProgressMeter progress)
	{
		LegacyChoiceFileReader reader = null;
		try
		{
			if (null != progress)
			{
				progress.EnableCancel(true);
				progress.EnableVisualProgress(false);
				progress.Begin();
			}

			Dictionary<int, int> hashDemoMaxima = new Dictionary<int, int>();

			CBCRespondent resp = null;
			reader = LegacyChoiceFileReader.Open(strCho);

			while (reader.ReadNextRespondent(out resp))
			{
				if ((null != progress) && progress.CheckForCancel())
					return null;

				for (int i = 0; i < resp.DemographicCount; i++)
				{
					if (!hashDemoMaxima.ContainsKey(i))
						hashDemoMaxima[i] = 0;
					// Once a variable is set to -1 it stays -1. For example, values 2, 5, 3 give
					// 5, while 2, 0.5, 4 give -1.
					if ((hashDemoMaxima[i] != -1) &&
							(Math.Floor(resp.Demographics[i]) == Math.Ceiling(resp.Demographics[i])) &&
							(resp.Demographics[i] > 0))
						hashDemoMaxima[i] = Math.Max(hashDemoMaxima[i], Convert.ToInt32(resp.Demographics[i]));
					else
						hashDemoMaxima[i] = -1;
				}
			}

			// Every respondent fills keys upward from 0, so ordering by key yields one entry per
			// variable index.
			return hashDemoMaxima.OrderBy(p => p.Key).Select(p => p.Value);
		}
		catch (Exception)
		{
			return null;
		}
		finally
		{
			if ((null != reader) && reader.IsOpen)
				reader.Close();
			if (null != progress)
				progress.End();
		}
	}
}

}
