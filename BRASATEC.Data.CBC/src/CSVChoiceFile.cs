/*
 * Reads choice data from a CSV file in which each row is one concept: a respondent ID, a task
 * number, a concept number, one value per attribute and a final response. Open positions a
 * CSVFileReader past an optional header. Each ReadNextRespondent call then gathers the adjacent
 * rows that share a respondent ID, groups them by task through ConvertToTaskList and returns a
 * CBCRespondent. One row of look-ahead is kept between calls, so reads must run in sequence after
 * Open or SeekToBegin. The static helpers open the file on their own to infer the none option, the
 * response type, the attribute levels and codings, and the task count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
    public class CSVChoiceFile : ICBCDataFile, IDisposable
    {
        #region CSVChoiceFileLine
        /// <summary>
        /// One parsed data row. Respondent stays a string, so respondent IDs are compared as text,
        /// not as numbers.
        /// </summary>
        private class CSVChoiceFileLine
        {
            public string Respondent = string.Empty;
            public int Task = -1;
            public int Concept = -1;
            public double[] Attributes;
            public double Response;

            #region Create
            /// <summary>
            /// Takes the tokens as ID, task and concept, then every token but the last as an
            /// attribute, and the last as the response; a row of 6 tokens gives 2 attributes. Null
            /// tokens return null. Fewer than 5 tokens throws, and any parse error is replaced by a
            /// generic message.
            /// </summary>
            public static CSVChoiceFileLine Create(string[] astrTokens, CultureInfo locale)
            {
                if (astrTokens == null)
                {
                    return (null);
                }
                if (astrTokens.Length < 5)
                {
                    throw new Exception("There are not enough tokens to create a task.");
                }
                CSVChoiceFileLine line = new CSVChoiceFileLine();
                try
                {
                    int nToken = 0;
                    line.Respondent = astrTokens[nToken++];
                    line.Task = Convert.ToInt32(astrTokens[nToken++]);
                    line.Concept = Convert.ToInt32(astrTokens[nToken++]);
                    line.Attributes = new double[astrTokens.Length - 4];
                    for (int i = 0; i < (astrTokens.Length - 4); i++)
                    {
                        // A blank attribute cell, like a blank response cell below, is not parsed
                        // and keeps the default value 0.
                        if (string.IsNullOrWhiteSpace(astrTokens[nToken]) == false)
                        {
                            line.Attributes[i] = Convert.ToDouble(astrTokens[nToken], locale);
                        }
                        nToken++;
                    }
                    if (string.IsNullOrWhiteSpace(astrTokens[nToken]) == false)
                    {
                        line.Response = Convert.ToDouble(astrTokens[nToken], locale);
                    }
                    nToken++;
                    if (nToken != astrTokens.Length)
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    throw new Exception("There was an error parsing a line.");
                }
                return (line);
            }
            #endregion
        }
        #endregion

        #region Member Variables
        private string strFileName = string.Empty;
        private CultureInfo cultLocale;
        /// <summary>
        /// Underlying tokenizing reader. Close sets it to null, and ReadNextRespondent checks for
        /// that.
        /// </summary>
        private BRASATEC.Data.IO.CSVFileReader filData;
        /// <summary>
        /// Tokens of the row read last. After each ReadNextRespondent call it holds the first row
        /// of the following respondent, or null or empty at the end of the data.
        /// </summary>
        private string[] astrLastLine;
        /// <summary>
        /// Set by Open from GetQuickNoneOption, which scans the file separately.
        /// </summary>
        private ChoiceTaskNoneOption enumNoneType;
        /// <summary>
        /// Attribute column names from the header row, without the first three columns and the last
        /// one; empty when the file has no header.
        /// </summary>
        private List<string> lstAttributeLabels = new List<string>();
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so instances come from Open, which also skips the header, or are built directly
        /// inside GetQuickNoneOption.
        /// </summary>
        private CSVChoiceFile()
        {
        }
        #endregion

        #region Open
        public static CSVChoiceFile Open(string strFileName, CultureInfo locale)
        {
            // filData is assigned in the initializer before ReadHeader reads from it.
            // GetQuickNoneOption opens the same file a second time and reads its first respondent
            // before this reader is used.
            CSVChoiceFile rval = (new CSVChoiceFile()
            {
                strFileName = strFileName,
                cultLocale = locale,
                filData = BRASATEC.Data.IO.CSVFileReader.Open(strFileName, locale),
                enumNoneType = GetQuickNoneOption(strFileName, locale),
            });
            rval.ReadHeader();
            return (rval);
        }
        #endregion

        #region Close
        /// <summary>
        /// After Close, ReadNextRespondent throws until a new instance is opened.
        /// </summary>
        public void Close()
        {
            filData.Close();
            filData = null;
        }
        #endregion

        #region SeekToBegin
        public void SeekToBegin()
        {
            filData.SeekToBegin();
            // The row held for the next respondent is dropped and a header line is passed again.
            astrLastLine = null;
            ReadHeader();
        }
        #endregion

        #region ReadNextRespondent
        /// <summary>
        /// Starts the group with the row held from the previous call, then reads rows until the
        /// respondent ID changes, an empty row appears or the file ends. The row that changed the
        /// ID is kept in astrLastLine for the next call. Returns false, with resp null, once no
        /// rows remain. For IDs R1, R1, R2, the first call returns R1 with two rows, and the second
        /// call starts from the held R2 row.
        /// </summary>
        public bool ReadNextRespondent(out CBCRespondent resp)
        {
            resp = null;
            if (filData == null)
            {
                throw new Exception("The file has not been opened.");
            }
            try
            {
                List<CSVChoiceFileLine> lstDesign = new List<CSVChoiceFileLine>();
                if ((astrLastLine != null) && (astrLastLine.Length > 0))
                {
                    lstDesign.Add(CSVChoiceFileLine.Create(astrLastLine, cultLocale));
                }
                while (true)
                {
                    astrLastLine = filData.ReadLine();
                    // An empty token array ends this respondent without being held, so the next
                    // call resumes at the row after it.
                    if ((astrLastLine == null) || (astrLastLine.Length == 0))
                    {
                        break;
                    }
                    CSVChoiceFileLine line = CSVChoiceFileLine.Create(astrLastLine, cultLocale);
                    // The rows of a respondent must be adjacent; an ID that appears again after
                    // another ID starts a separate respondent.
                    if ((lstDesign.Count >= 1) && (lstDesign[0].Respondent != line.Respondent))
                    {
                        break;
                    }
                    else
                    {
                        lstDesign.Add(line);
                    }
                }
                if (lstDesign.Count > 0)
                {
                    resp = CBCRespondent.Create(lstDesign[0].Respondent, ConvertToTaskList(lstDesign));
                }
            }
            catch (Exception exc)
            {
                // Any failure, including a parse error in a single row, is rethrown with the file
                // name and the reader's current line.
                throw new Exception(string.Format("Error in '{0}' on line {1}:\n{2}",
                                                  strFileName, filData.Line, exc.Message));
            }
            return (resp != null);
        }
        #endregion

        #region ReadHeader
        /// <summary>
        /// Reads the first row and treats it as a header if any token fails to parse as a number in
        /// cultLocale; otherwise it rewinds so that row is read again as data. A missing first row,
        /// or a header with fewer than four columns, ends in the generic header error. For example,
        /// Resp,Task,Concept,"Brand",Price,Choice gives the labels Brand and Price.
        /// </summary>
        private void ReadHeader()
        {
            try
            {
                string[] astrLine = filData.ReadLine();
                if (astrLine == null)
                {
                    // An empty file has no first row; this throw is turned into the header error
                    // below.
                    throw new Exception();
                }
                bool bFoundOneNotNumber = false;
                foreach (string str in astrLine)
                {
                    double val = 0;
                    if (double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, cultLocale, out val) == false)
                    {
                        bFoundOneNotNumber = true;
                        break;
                    }
                }
                if (bFoundOneNotNumber == true)
                {
                    lstAttributeLabels.Clear();
                    lstAttributeLabels.AddRange(astrLine);
                    lstAttributeLabels.RemoveRange(0, 3); // Remove respondent number, task, and concept
                    lstAttributeLabels.RemoveAt(lstAttributeLabels.Count - 1); // Remove response

                    // Remove quote marks
                    for (int i = 0; i < lstAttributeLabels.Count; i++)
                    {
                        // Only a label wrapped in quotes at both ends loses them, one character
                        // from each end.
                        if (lstAttributeLabels[i].StartsWith("\"") && lstAttributeLabels[i].EndsWith("\""))
                        {
                            lstAttributeLabels[i] = lstAttributeLabels[i].Remove(0, 1);
                            lstAttributeLabels[i] = lstAttributeLabels[i].Remove(lstAttributeLabels[i].Length - 1, 1);
                        }
                    }
                }
                else
                {
                    filData.SeekToBegin();
                }
            }
            catch
            {
                throw new Exception("There was an error attempting to read the header line.");
            }
        }
        #endregion

        #region ConvertToTaskList
        /// <summary>
        /// Walks one respondent's rows in order and starts a new ChoiceTask whenever the task
        /// number changes. Each concept's attributes are paired with its response in the same
        /// position. Task numbers 1,1,1,2,2 give a three-concept task and a two-concept task; a
        /// task number that comes back after another one forms its own task. lstDesign must not be
        /// empty.
        /// </summary>
        private List<ChoiceTask> ConvertToTaskList(List<CSVChoiceFileLine> lstDesign)
        {
            List<ChoiceTask> rval = new List<ChoiceTask>();
            ConjointTask task = ConjointTask.Empty;
            List<double> adblResps = new List<double>();
            int nTaskNumber = lstDesign[0].Task;
            for (int i = 0; i < lstDesign.Count; i++)
            {
                if (lstDesign[i].Task != nTaskNumber)
                {
                    rval.Add(ChoiceTask.Create(task, adblResps));
                    task = ConjointTask.Empty;
                    adblResps.Clear();
                    nTaskNumber = lstDesign[i].Task;
                }
                task.AddConcept(ConjointConcept.Create(lstDesign[i].Attributes));
                adblResps.Add(lstDesign[i].Response);
            }
            // Adds the last task, which the loop never closes.
            if (task.NumConcepts > 0)
            {
                rval.Add(ChoiceTask.Create(task, adblResps));
            }
            return (rval);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unlike Close, this can be called more than once.
        /// </summary>
        public void Dispose()
        {
            if (filData != null)
            {
                filData.Close();
                filData = null;
            }
        }
        #endregion

        #region GetQuickNoneOption
        /// <summary>
        /// Builds the reader by hand rather than through Open, because Open calls this method and
        /// would recurse. Reads only the first respondent and returns NotPresent if any of its
        /// tasks lacks a none concept. A missing file, a file with no respondents, any error, or a
        /// first respondent whose tasks all have a none concept gives Present.
        /// </summary>
        public static ChoiceTaskNoneOption GetQuickNoneOption(string strFile, CultureInfo locale)
        {
            try
            {
                if (File.Exists(strFile) == true)
                {
                    using (CSVChoiceFile rdCSV = new CSVChoiceFile())
                    {
                        rdCSV.strFileName = strFile;
                        rdCSV.cultLocale = locale;
                        rdCSV.filData = BRASATEC.Data.IO.CSVFileReader.Open(strFile, locale);
                        rdCSV.ReadHeader();

                        CBCRespondent resp = null;
                        if (rdCSV.ReadNextRespondent(out resp) == true)
                        {
                            foreach (ChoiceTask task in resp.Tasks)
                            {
                                if (task.HasNoneConcept == false)
                                {
                                    return (ChoiceTaskNoneOption.NotPresent);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return (ChoiceTaskNoneOption.Present);
        }
        #endregion

        #region GetResponseType
        /// <summary>
        /// Opens the file through Open and checks at most the first 10 respondents; the first task
        /// found with a best-worst response gives BestWorst. Otherwise, and on a missing file or
        /// any error, the result is PerConcept.
        /// </summary>
        public static ChoiceTaskResponseType GetResponseType(string strFile, CultureInfo locale)
        {
            try
            {
                if (File.Exists(strFile) == true)
                {
                    using (CSVChoiceFile rdCSV = CSVChoiceFile.Open(strFile, locale))
                    {
                        CBCRespondent resp = null;
                        for (int i = 0; i < 10; i++)
                        {
                            if (rdCSV.ReadNextRespondent(out resp) == false)
                            {
                                break;
                            }
                            foreach (ChoiceTask task in resp.Tasks)
                            {
                                if (task.HasBestWorstResponse == true)
                                {
                                    return (ChoiceTaskResponseType.BestWorst);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return (ChoiceTaskResponseType.PerConcept);
        }
        #endregion

        #region BuildAttributeTable
        /// <summary>
        /// Reads every respondent to infer, for each attribute, a level count and a coding, plus
        /// the header labels (null when there is no header). The attribute count comes from the
        /// first task of the first respondent. With no respondents, the level and coding arrays
        /// stay null.
        /// </summary>
        public static void BuildAttributeTable(string strFile, CultureInfo locale, ref int[] aiNumLevels,
                                               ref AttributeCodingMethod[] aenumCodings, ref string[] astrAttLabels)
        {
            int nTotalAtt = 0;
            aiNumLevels = null;
            aenumCodings = null;
            using (CSVChoiceFile rdFile = CSVChoiceFile.Open(strFile, locale))
            {
                if (rdFile.lstAttributeLabels.Count > 0)
                {
                    astrAttLabels = rdFile.lstAttributeLabels.ToArray();
                }
                else
                {
                    astrAttLabels = null;
                }
                CBCRespondent resp = null;
                while (rdFile.ReadNextRespondent(out resp) == true)
                {
                    if (nTotalAtt == 0)
                    {
                        nTotalAtt = resp.Tasks[0].NumAttributes;
                        aiNumLevels = new int[nTotalAtt];
                        aenumCodings = new AttributeCodingMethod[nTotalAtt];
                        for (int i = 0; i < nTotalAtt; i++)
                        {
                            aenumCodings[i] = AttributeCodingMethod.NonMetric;
                        }
                    }
                    foreach (ChoiceTask task in resp.Tasks)
                    {
                        for (int concept = 0; concept < task.NumConcepts; concept++)
                        {
                            for (int att = 0; att < task.NumAttributes; att++)
                            {
                                // Once an attribute is PriceInDollars it is not checked again, so
                                // a single non-integer value decides it for the whole file.
                                if (aenumCodings[att] != AttributeCodingMethod.PriceInDollars)
                                {
                                    double dblValue = task.Concepts[concept, att];
                                    // A non-negative whole number counts as a level code, and the
                                    // largest one seen becomes the level count; values 1, 3, 2
                                    // give 3 levels. A negative or fractional value, such as 2.5,
                                    // makes the attribute PriceInDollars with 0 levels.
                                    if ((dblValue >= 0) && ((dblValue % 1) == 0))
                                    {
                                        aiNumLevels[att] = Math.Max(aiNumLevels[att], Convert.ToInt32(dblValue));
                                    }
                                    else
                                    {
                                        aenumCodings[att] = AttributeCodingMethod.PriceInDollars;
                                        aiNumLevels[att] = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Check for all being 0
            bool bAllPrices = true;
            for (int i = 0; (i < nTotalAtt) && (bAllPrices == true); i++)
            {
                // The bulk switch happens only when every attribute is still NonMetric with at
                // most 1 level, as when all values are 0 or 1.
                if ((aiNumLevels[i] > 1) || (aenumCodings[i] != AttributeCodingMethod.NonMetric))
                {
                    bAllPrices = false;
                    break;
                }
            }
            if (bAllPrices == true)
            {
                for (int i = 0; i < nTotalAtt; i++)
                {
                    aenumCodings[i] = AttributeCodingMethod.PriceInDollars;
                }
                return;
            }

            // Remove all 1s
            for (int i = 0; i < nTotalAtt; i++)
            {
                // An attribute with a single level (largest value 1) is coded PriceInDollars with
                // 0 levels. One whose largest value is 0 stays NonMetric with 0 levels.
                if (aiNumLevels[i] == 1)
                {
                    aenumCodings[i] = AttributeCodingMethod.PriceInDollars;
                    aiNumLevels[i] = 0;
                }
            }
        }

        /// <summary>
        /// Runs the overload above and builds an AttributeModel from its levels and codings; the
        /// labels it reads are not passed on.
        /// </summary>
        public static IAttributeModel BuildAttributeTable(string strFile, CultureInfo locale)
        {
            int[] aiNumLevels = null;
            AttributeCodingMethod[] aenumCodings = null;
            string[] astrAttLabels = null;
            BuildAttributeTable(strFile, locale, ref aiNumLevels, ref aenumCodings, ref astrAttLabels);
            return (AttributeModel.Create(aiNumLevels, uniCodings: aenumCodings));
        }
        #endregion

        #region BuildTaskList
        /// <summary>
        /// Reads every respondent to find the largest task count and returns that many items named
        /// Task1, Task2 and so on, each of type Random. Respondents with 4 and 6 tasks give Task1
        /// to Task6.
        /// </summary>
        public static IEnumerable<CBCData.ChoiceTaskListItem> BuildTaskList(string strFile, CultureInfo locale)
        {
            List<CBCData.ChoiceTaskListItem> lstTasks = new List<CBCData.ChoiceTaskListItem>();
            using (CSVChoiceFile rdCSV = CSVChoiceFile.Open(strFile, locale))
            {
                int nMaxTasks = 0;
                CBCRespondent resp = null;
                while (rdCSV.ReadNextRespondent(out resp) == true)
                {
                    nMaxTasks = Math.Max(nMaxTasks, resp.TaskCount);
                }
                for (int i = 0; i < nMaxTasks; i++)
                {
                    lstTasks.Add(new CBCData.ChoiceTaskListItem(string.Format("Task{0}", i + 1), ChoiceTaskType.Random, true));
                }
            }
            return (lstTasks);
        }
        #endregion
    }
}
