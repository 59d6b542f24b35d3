/*
 * Converts a legacy choice file into one delimited file. A dual-response none option is rejected
 * first. Respondents are then read one at a time: the first one also supplies the header, and each
 * concept becomes a row of respondent ID, task number, concept number, attribute values and
 * response. When a progress meter is given, it is started before reading, checked for cancel once
 * per respondent, and ended in the finally block. Failures come back as a false return with the
 * message in strResults, and the reader is closed either way.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using BRASATEC.Application;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Writes a legacy choice file as one delimited row per concept, using the locale list
    /// separator between fields.
    /// </summary>
    public static class ChoToCSVConverter
    {
        #region Convert
        /// <summary>
        /// Returns true both on full success and on cancel. On an exception the output already
        /// written is left on disk, because only the cancel path deletes it.
        /// </summary>
        public static bool Convert(string strCsv, string strCho,
                                   CultureInfo locale, IProgressMeter progress, ref string strResults)
        {
            bool bRval = true;
            LegacyChoiceFileReader choFile = null;
            try
            {
                // Checked before opening, because the single-file layout has no column for a dual
                // response.
                if (LegacyChoiceFileReader.GetQuickNoneOption(strCho) == ChoiceTaskNoneOption.DualResponse)
                {
                    throw new Exception("Using a dual response none option is not compatible with single CSV file layouts.  Conversion cannot continue.");
                }

                choFile = LegacyChoiceFileReader.Open(strCho);
                // ASCII encoding writes any non-ASCII character in an ID or value as '?'.
                using (StreamWriter wrCSV = new StreamWriter(strCsv, false, Encoding.ASCII))
                {
                    // Despite its name, this flag is false until the header has been written.
                    bool bFirst = false;
                    if (progress != null)
                    {
                        progress.EnableCancel(true);
                        progress.EnableVisualProgress(false);
                        progress.Begin();
                    }

                    CBCRespondent resp = null;
                    while (choFile.ReadNextRespondent(out resp) == true)
                    {
                        if ((progress != null) && (progress.CheckForCancel() == true))
                        {
                            // A cancel deletes the partial file but still returns true.
                            wrCSV.Close();
                            File.Delete(strCsv);
                            break;
                        }
                        if (bFirst == false)
                        {
                            bFirst = true;
                            wrCSV.Write("RespondentNumber{0}Task{0}Concept", locale.TextInfo.ListSeparator);
                            int nAtts = 0;
                            // The attribute column count comes from the first task of the first
                            // respondent; later tasks with more attributes would write more fields
                            // than the header names.
                            if (resp.TaskCount > 0)
                            {
                                nAtts = resp.Tasks[0].NumAttributes;
                            }
                            for (int j = 0; j < nAtts; j++)
                            {
                                wrCSV.Write(string.Format("{0}Attribute{1}", locale.TextInfo.ListSeparator, (j + 1)));
                            }
                            wrCSV.WriteLine(string.Format("{0}Response", locale.TextInfo.ListSeparator));
                        }
                        for (int i = 0; i < resp.TaskCount; i++)
                        {
                            for (int j = 0; j < resp.Tasks[i].NumConcepts; j++)
                            {
                                wrCSV.Write(resp.ID);
                                // Task and concept numbers are one-based positions within the
                                // respondent, not numbers read from the source. With ';' as
                                // separator, the second concept of the third task writes ";3;2"
                                // after the ID.
                                wrCSV.Write(string.Format("{0}{1}{0}{2}", locale.TextInfo.ListSeparator, i + 1, j + 1));
                                for (int k = 0; k < resp.Tasks[i].NumAttributes; k++)
                                {
                                    // Values are formatted with the locale, so 2.5 is written as
                                    // "2,5" under a culture whose decimal separator is a comma.
                                    wrCSV.Write(string.Format(locale, "{0}{1}", locale.TextInfo.ListSeparator, resp.Tasks[i].Concepts[j, k]));
                                }
                                wrCSV.WriteLine(string.Format(locale, "{0}{1}", locale.TextInfo.ListSeparator, resp.Tasks[i].Responses[j]));
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                strResults = exc.Message;
                bRval = false;
            }
            finally
            {
                // choFile is still null when the dual-response check or Open throws, so it is
                // checked before closing.
                if ((choFile != null) && (choFile.IsOpen == true))
                {
                    choFile.Close();
                }
                if (progress != null)
                {
                    progress.End();
                }
            }
            return (bRval);
        }
        #endregion
    }
}
