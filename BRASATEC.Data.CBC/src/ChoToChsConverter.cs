/*
 * Rewrites a legacy choice file with responses taken from a separate CSV of constant-sum values.
 * Convert reads each respondent through LegacyChoiceFileReader and overwrites every concept's
 * response with the next value stored for that respondent ID in ConstantSumResponses. It then
 * passes the respondent to LegacyChoiceFileWriter, which is created with the reader's none option.
 * The whole response file is loaded into memory before any respondent is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
    public static class ChoToChsConverter
    {
        #region Convert
        /// <summary>
        /// Returns true on success. On a failure inside the try, it returns false and puts the
        /// message in strResults. Failures while opening the input or creating the output are not
        /// caught here and reach the caller. Respondents handled before a failure have already been
        /// passed to the writer.
        /// </summary>
        public static bool Convert(string strChs, string strCho, string strResponseFile,
                                   CultureInfo locale, ref string strResults)
        {
            bool bRval = true;
            using (LegacyChoiceFileReader rdChoice = LegacyChoiceFileReader.Open(strCho))
            {
                using (LegacyChoiceFileWriter wrChoice = LegacyChoiceFileWriter.Create(strChs, rdChoice.NoneOption))
                {
                    try
                    {
                        ConstantSumResponses reader = null;
                        // With an empty strResponseFile, no response data is loaded and reader
                        // stays null.
                        if (strResponseFile != string.Empty)
                        {
                            string strReadMessage = string.Empty;
                            reader = ConstantSumResponses.ReadSumData(strResponseFile, locale, ref strReadMessage);
                            // A null result means ReadSumData caught an error and left its message
                            // in strReadMessage.
                            if (reader == null)
                            {
                                throw new Exception(strReadMessage);
                            }
                        }

                        CBCRespondent resp = null;
                        while (rdChoice.ReadNextRespondent(out resp) == true)
                        {
                            // Values are used in order across all the respondent's tasks and
                            // concepts. With two tasks of three concepts, task 0 takes values 0 to
                            // 2 and task 1 takes values 3 to 5, so the respondent's row needs at
                            // least six values after the ID.
                            int nDataIndex = 0;
                            for (int j = 0; j < resp.TaskCount; j++)
                            {
                                for (int k = 0; k < resp.Tasks[j].NumConcepts; k++)
                                {
                                    resp.Tasks[j].Responses[k] = reader[resp.ID, nDataIndex++];
                                }
                            }
                            wrChoice.AddRespondent(resp);
                        }
                    }
                    catch (Exception exc)
                    {
                        strResults = exc.Message;
                        bRval = false;
                    }
                }
            }
            return (bRval);
        }
        #endregion

        #region ConstantSumResponses

        /// <summary>
        /// Holds one array of response values per respondent ID, built by ReadSumData and read by
        /// position through the indexer.
        /// </summary>
        private class ConstantSumResponses
        {
            private Dictionary<string, double[]> dicRespondents = new Dictionary<string, double[]>();

            /// <summary>
            /// Throws ArgumentException for an ID that is not in the file, or for a position past
            /// the end of that respondent's values; the message counts positions from 1.
            /// </summary>
            public double this[string id, int idx]
            {
                get {
                    if (dicRespondents.ContainsKey(id) == false)
                    {
                        throw (new ArgumentException(string.Format("The respondent ({0}) was not found in the response file.", id)));
                    }
                    double[] adblResp = dicRespondents[id];
                    if (idx >= adblResp.Length)
                    {
                        throw (new ArgumentException(string.Format("Respondent {0} is missing a value (#{1}) in the response file.  " +
                                                                   "Please check the file to make sure it is complete.", id, idx + 1)));
                    }
                    return (adblResp[idx]);
                }
            }

            /// <summary>
            /// Skips a header when any of the reader's ColumnLabels fails to parse as a number,
            /// then reads each row as an ID followed by values. An empty row ends reading. A header
            /// problem throws; a problem in a row is caught, its message is stored in strResults,
            /// and null is returned.
            /// </summary>
            public static ConstantSumResponses ReadSumData(string strFile, CultureInfo locale, ref string strResults)
            {
                ConstantSumResponses crRval = new ConstantSumResponses();
                CSVFileReader rdFile = CSVFileReader.Open(strFile, locale);
                try
                {
                    string[] astrLines = rdFile.ColumnLabels;
                    bool bFoundOneNotNumber = false;
                    foreach (string str in astrLines)
                    {
                        double val = 0;
                        if (double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, locale, out val) == false)
                        {
                            bFoundOneNotNumber = true;
                            break;
                        }
                    }
                    if (bFoundOneNotNumber == true)
                    {
                        rdFile.ReadLine(); // Get past the header line if there is one
                    }
                }
                catch
                {
                    throw (new Exception("There was an error attempting to read the header line."));
                }
                try
                {
                    string[] astrLine = rdFile.ReadLine();
                    while ((astrLine != null) && (astrLine.Length > 0))
                    {
                        int nIndex = 0;
                        string strID = astrLine[nIndex++];
                        double[] adblRvals = new double[astrLine.Length - 1];
                        for (int i = 0; i < adblRvals.Length; i++)
                        {
                            try
                            {
                                adblRvals[i] = 0;
                                // A blank or whitespace cell becomes 0, so the row R1,10,,30 gives
                                // 10, 0, 30.
                                if (astrLine[nIndex].Trim().Length > 0)
                                {
                                    adblRvals[i] = double.Parse(astrLine[nIndex], locale);
                                }
                            }
                            catch (FormatException)
                            {
                                // The column in the message counts from 1, with the ID as column
                                // 1.
                                throw (new FormatException(string.Format("The field '{0}' for respondent {1}, " +
                                                                         "column {2} is not a valid number.", astrLine[nIndex], strID, nIndex + 1)));
                            }
                            nIndex++;
                        }

                        // Each ID may appear only once; a second row for it fails the whole load.
                        if (crRval.dicRespondents.ContainsKey(strID) == true)
                        {
                            throw (new ArgumentException(string.Format("At least two respondents have the same respondent " +
                                                              "number ({0}).  Please correct this before continuing.", strID)));
                        }
                        else
                        {
                            crRval.dicRespondents[strID] = adblRvals;
                        }

                        astrLine = rdFile.ReadLine();
                    }
                }
                catch (Exception exc)
                {
                    strResults = exc.Message;
                    crRval = null;
                }
                return (crRval);
            }
        }
        #endregion
    }
}
