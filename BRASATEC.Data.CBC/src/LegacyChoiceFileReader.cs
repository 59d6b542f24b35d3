using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using BRASATEC.Data.Conjoint;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Reads a .cho or .chs file section by section.
    /// </summary>
    public class LegacyChoiceFileReader : ICBCDataFile, IDisposable
    {
        /// <summary>
        /// A description of all supported files for the file dialog.
        /// </summary>
        public static readonly string FileFilter = "Choice Data (*.cho;*.chs)|*.cho;*.chs";

        /// <summary>
        /// The description of .cho files for the file dialog.
        /// </summary>
        public static readonly string ChoFileFilter = "Choice Data (*.cho)|*.cho";

        /// <summary>
        /// The extension for .cho files.
        /// </summary>
        public static readonly string ChoFileExtension = ".cho";

        /// <summary>
        /// The extension for .chs files.
        /// </summary>
        public static readonly string ChsFileExtension = ".chs";
        
        /// <summary>
        /// Token source for the open file; null once Close has run, which IsOpen and
        /// ReadNextRespondent both test.
        /// </summary>
        private BRASATEC.Files.Readers.TokenFileReader.TokenFileReader filData;
        /// <summary>
        /// Fixed at Open from the extension: true for .chs, where each concept carries its own
        /// numeric response.
        /// </summary>
        private bool bConstantSum;
        /// <summary>
        /// Stays 0 until the first respondent is read; after that every respondent must declare the
        /// same count.
        /// </summary>
        private int iNumAttributes;

        /// <summary>
        /// Determines if the file is open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return filData != null;
            }
        }

        /// <summary>
        /// Gets the none option type for the data.
        /// </summary>
        public ChoiceTaskNoneOption NoneOption { get; private set; }

        string strDataFile = string.Empty;
        /// <summary>
        /// Private so instances come only from Open, which sets the path, the token reader and the
        /// response type together.
        /// </summary>
        LegacyChoiceFileReader()
        {
            NoneOption = ChoiceTaskNoneOption.NotPresent;
        }

        /// <summary>
        /// Opens a .cho or .chs file given its path.
        /// </summary>
        /// <param name="strFile">The path of the file to open.</param>
        /// <returns>A LegacyChoiceFileReader to read the data.</returns>
        public static LegacyChoiceFileReader Open(string strFile)
        {
            LegacyChoiceFileReader filChr = new LegacyChoiceFileReader() { strDataFile = strFile, filData = BRASATEC.Files.Readers.TokenFileReader.TokenFileReader.Open(strFile) };
            // The response type depends only on the extension, so a .chs file holding .cho content
            // is read with the wrong layout.
            filChr.bConstantSum = GetResponseType(filChr.strDataFile) == ChoiceTaskResponseType.PerConcept;
            return filChr;
        }

        /// <summary>
        /// Closes the file if it is open.
        /// </summary>
        public void Close()
        {
            if (filData != null)
            {
                filData.Close();
                filData = null;
            }
        }

        /// <summary>
        /// Seeks to the beginning of the respondent data.
        /// </summary>
        public void SeekToBegin()
        {
            filData.SeekToBegin();
        }

        /// <summary>
        /// Reads the next respondent from the file.
        /// </summary>
        /// <param name="resp">The next respondent, or null if no respondents remain to be read.</param>
        /// <returns>True if a respondent was read, false otherwise.</returns>
        public bool ReadNextRespondent(out CBCRespondent resp)
        {
            // After Close this returns false rather than throwing, so a read loop simply ends.
            if (filData == null)
            {
                resp = null;
                return false;
            }

            //Read one respondent:
            //
            //Respondent number
            //Number of demographics
            //Attributes per concept
            //Number of tasks
            //None option
            //
            // (Per demographic)
            //Demographic
            //
            // (Per task)
            //Concepts in task
            // (Per concept)
            //Concept levels (one per attribute)
            // (If constant sum)
            //Response (for each level)
            // (If element times)
            //Time (for each element)
            // (Else)
            //Response level
            //Time
            //
            // (Repeat for each task)...
            // (Repeat for each respondent)...

            //Read the respondent number.
            resp = new CBCRespondent();
            string str = filData.GetNextToken();
            // A null token at the respondent number is the only clean end of data; a null later on
            // fails the validation that follows.
            if (str == null)
                return false;
            if (!str.IsPositiveInteger())
                throw new Exception(string.Format("The respondent number {0} on line {1}, position {2} is not valid.", str, filData.Line, filData.Token));

            resp.ID = str;

            //Read the number of demographics.
            string strDem = filData.GetNextToken();
            if (!strDem.IsPositiveInteger())
                throw new Exception(string.Format("The number of demographics {0} on line {1}, position {2} is not valid.", strDem, filData.Line, filData.Token));
            // Sizes the array from the header so DemographicCount is right before the values are
            // read; zero demographics leaves it empty.
            resp.Demographics = new double[Convert.ToInt32(strDem)];

            //Read the number of attributes.
            string strAtt = filData.GetNextToken();
            if (!strAtt.IsPositiveInteger())
                throw new Exception(string.Format("The number of attributes {0} on line {1}, position {2} is not valid.", strAtt, filData.Line, filData.Token));
            // Marks the first respondent of the file, which sets the attribute count and none
            // option that later respondents must match.
            bool bFirstRead = false;
            if (iNumAttributes == 0)
            {
                iNumAttributes = Convert.ToInt32(strAtt);
                bFirstRead = true;
            }
            else if (Convert.ToInt32(strAtt) != iNumAttributes)
            {
                throw new Exception(string.Format("The number of attributes {0} on line {1}, position {2} does not match the previous respondents.", strAtt, filData.Line, filData.Token));
            }

            //Read the number of tasks.
            string strTasks = filData.GetNextToken();
            if (!strTasks.IsPositiveInteger())
                throw new Exception(string.Format("The number of tasks {0} on line {1}, position {2} is not valid.", strTasks, filData.Line, filData.Token));
            int iNumTasks = Convert.ToInt32(strTasks);

            //Read the none option.
            string strNone = filData.GetNextToken();
            if (!strNone.IsPositiveInteger())
                throw new Exception(string.Format("The none option {0} on line {1}, position {2} is not valid.", strNone, filData.Line, filData.Token));
            // Any value other than 1 or 2, including 0, means no none option.
            ChoiceTaskNoneOption enumNoneOption = ChoiceTaskNoneOption.NotPresent;
            int iNone = Convert.ToInt32(strNone);
            switch (iNone)
            {
                case 1:
                    enumNoneOption = ChoiceTaskNoneOption.Present;
                    break;
                case 2:
                    enumNoneOption = ChoiceTaskNoneOption.DualResponse;
                    break;
            }

            // On the first respondent the file-level NoneOption is set; after that a respondent
            // with a different none code is rejected.
            if (bFirstRead)
                NoneOption = enumNoneOption;
            else if (NoneOption != enumNoneOption)
                throw new Exception(string.Format("The none option ({0}) on line {1}, position {2} does not match the previous respondents.", strNone, filData.Line, filData.Token));

            //Read the demographics if present.
            if (resp.DemographicCount > 0)
            {
                List<double> colDem = new List<double>();
                for (int iDem = 0; iDem < resp.DemographicCount; iDem++)
                {
                    string strDemo = filData.GetNextToken();
                    if (!strDemo.IsNumber(CultureInfo.InvariantCulture))
                        throw new Exception(string.Format("The demographic ({0}) on line {1}, position {2} is not valid.", strDemo, filData.Line, filData.Token));
                    colDem.Add(Convert.ToDouble(strDemo, CultureInfo.InvariantCulture));
                }
                resp.Demographics = colDem.ToArray();
            }

            //Read each task.
            for (int iTask = 0; iTask < iNumTasks; iTask++)
            {
                //Read number of concepts.
                string strConcepts = filData.GetNextToken();
                // Unlike the other counts this must be at least 1, so a task always has a concept.
                if (!strConcepts.IsIntegerGreaterThanZero())
                    throw new Exception(string.Format("The number of concepts ({0}) on line {1}, position {2} is not valid.", strConcepts, filData.Line, filData.Token));
                int iNumConcepts = Convert.ToInt32(strConcepts);

                ChoiceTask task = new ChoiceTask();
                if (bConstantSum)
                {
                    // Constant sum rows are concept levels followed by one numeric response each;
                    // there is no elements count, time or none row.
                    task.Concepts = new double[iNumConcepts, iNumAttributes];
                    task.Responses = new double[iNumConcepts];
                    for (int iConcept = 0; iConcept < iNumConcepts; iConcept++)
                    {
                        for (int iAtt = 0; iAtt < iNumAttributes; iAtt++)
                        {
                            string strValue = filData.GetNextToken();
                            if (!strValue.IsNumber(CultureInfo.InvariantCulture))
                                throw new Exception(string.Format("The value {0} on line {1}, position {2} is not valid.", strValue, filData.Line, filData.Token));
                            task[iConcept, iAtt] = Convert.ToDouble(strValue, CultureInfo.InvariantCulture);
                        }
                        string strResponse = filData.GetNextToken();
                        if (!strResponse.IsNumber(CultureInfo.InvariantCulture))
                            throw new Exception(string.Format("The response {0} on line {1}, position {2} is not valid.", strResponse, filData.Line, filData.Token));
                        task.Responses[iConcept] = Convert.ToDouble(strResponse, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    switch (NoneOption)
                    {
                        case ChoiceTaskNoneOption.NotPresent:
                        case ChoiceTaskNoneOption.DualResponse:
                            task.Concepts = new double[iNumConcepts, iNumAttributes];
                            task.Responses = new double[iNumConcepts];
                            break;
                        case ChoiceTaskNoneOption.Present:
                            // With a none option one extra all-zero row is allocated, since the
                            // file does not list the none concept; choosing past the last listed
                            // concept lands on it.
                            task.Concepts = new double[iNumConcepts + 1, iNumAttributes];
                            task.Responses = new double[iNumConcepts + 1];
                            break;
                    }

                    //Number of elements to write variable to save response times.
                    string strElements = filData.GetNextToken();
                    if (!strElements.IsPositiveInteger())
                        throw new Exception(string.Format("The number of responses {0} on line {1}, position {2} is not valid.", strElements, filData.Line, filData.Token));
                    // Counts elements that each have a response and time; only the first pair is
                    // kept and the rest are skipped after it.
                    int iElements = Convert.ToInt32(strElements);

                    //Read each concept.
                    for (int iConcept = 0; iConcept < iNumConcepts; iConcept++)
                    {
                        for (int iAtt = 0; iAtt < iNumAttributes; iAtt++)
                        {
                            string strValue = filData.GetNextToken();
                            if (!strValue.IsNumber(CultureInfo.InvariantCulture))
                                throw new Exception(string.Format("The value {0} on line {1}, position {2} is not valid.", strValue, filData.Line, filData.Token));
                            task[iConcept, iAtt] = Convert.ToDouble(strValue, CultureInfo.InvariantCulture);
                        }
                    }

                    //Read the response.
                    string strResponse = filData.GetNextToken();
                    if (!strResponse.IsPositiveInteger())
                        throw new Exception(string.Format("The response {0} on line {1}, position {2} is not valid.", strResponse, filData.Line, filData.Token));
                    int iResponse = Convert.ToInt32(strResponse);
                    switch (NoneOption)
                    {
                        case ChoiceTaskNoneOption.NotPresent:
                        case ChoiceTaskNoneOption.DualResponse:
                            // A response of 0 passes validation and leaves every response at 0, so
                            // the task is stored with no choice.
                            if (iResponse >= 1 && iResponse <= iNumConcepts)
                                task.Responses[iResponse - 1] = 1;
                            else if (iResponse > iNumConcepts)
                                throw new Exception(string.Format("The response {0} on line {1}, position {2} is not valid.", strResponse, filData.Line, filData.Token));
                            break;
                        case ChoiceTaskNoneOption.Present:
                            if (iResponse >= 1 && iResponse <= iNumConcepts + 1)
                                task.Responses[iResponse - 1] = 1;
                            else if (iResponse > iNumConcepts + 1)
                                throw new Exception(string.Format("The response {0} on line {1}, position {2} is not valid.", strResponse, filData.Line, filData.Token));
                            break;
                    }

                    //Read the response time.
                    string strTime = filData.GetNextToken();
                    if (!strTime.IsNumber(CultureInfo.InvariantCulture))
                        throw new Exception(string.Format("The time {0} on line {1}, position {2} is not valid.", strTime, filData.Line, filData.Token));
                    // Time is checked as any number but converted as an integer, so a fractional
                    // time makes Convert throw.
                    task.ResponseTime = Convert.ToInt32(strTime, CultureInfo.InvariantCulture);

                    //Read each individual time if present.
                    for (int i = 1; i < iElements; i++)
                    {
                        filData.GetNextToken();
                        filData.GetNextToken();
                    }

                    // Dual response tasks end with a second code (0 missing, 1 would choose, 2
                    // would not) and its time.
                    if (NoneOption == ChoiceTaskNoneOption.DualResponse)
                    {
                        string strResp = filData.GetNextToken();
                        switch (strResp)
                        {
                            case "0":
                                task.DualResponseChoice = DualNoneResponse.Missing;
                                break;
                            case "1":
                                task.DualResponseChoice = DualNoneResponse.WouldChoose;
                                break;
                            case "2":
                                task.DualResponseChoice = DualNoneResponse.WouldNotChoose;
                                break;
                            default:
                                throw new Exception(string.Format("The dual none response {0} on line {1}, position {2} is not valid.", strResp, filData.Line, filData.Token));
                        }
                        string strDualTime = filData.GetNextToken();
                        if (!strDualTime.IsNumber(CultureInfo.InvariantCulture))
                            throw new Exception(string.Format("The dual resposne time {0} on line {1}, position {2} is not valid.", strDualTime, filData.Line, filData.Token));
                        task.DualResponseTime = Convert.ToInt32(strDualTime, CultureInfo.InvariantCulture);
                    }
                }
                // Tasks are added in file order.
                resp.AddTask(task);
            }

            //Done.
            return true;
        }

        /// <summary>
        /// Gets a summary of the data.
        /// </summary>
        /// <param name="progress">A progress meter to use during the analysis, or null if no meter.</param>
        /// <returns>A summary of the data.</returns>
        public string GetSummary(IProgressMeter progress)
        {
            StringBuilder bldAnalysis = new StringBuilder();
            bldAnalysis.AppendFormat("Analysis of '{0}'", strDataFile);
            bldAnalysis.AppendLine();

            try
            {
                if (progress != null)
                {
                    progress.EnableVisualProgress(false);
                    progress.EnableCancel(true);
                    progress.Begin();
                }

                int iNumResp = 0;
                int iTotalTasks = 0;
                int iAllConcepts = 0;
                // Sums each respondent's attribute count so it can be averaged over respondents;
                // this local hides the field of the same name.
                int iNumAttributes = 0;

                // Rewinds first so the summary covers the whole file wherever the reader was left.
                SeekToBegin();

                CBCRespondent resp = new CBCRespondent();
                while (ReadNextRespondent(out resp))
                {
                    iTotalTasks += resp.TaskCount;
                    foreach (ChoiceTask task in resp.Tasks)
                        iAllConcepts += task.NumConcepts;
                    if (resp.TaskCount > 0)
                        iNumAttributes += resp.Tasks[0].NumAttributes;
                    ++iNumResp;

                    if (progress != null)
                    {
                        if (progress.CheckForCancel())
                            break;
                    }
                }

                if (progress != null)
                {
                    // Checked again after the loop so a cancel makes the whole result a cancel
                    // notice rather than partial counts.
                    if (progress.CheckForCancel())
                    {
                        bldAnalysis.AppendLine("**Canceled.");
                        return bldAnalysis.ToString();
                    }
                }

                if (iNumResp == 0)
                {
                    bldAnalysis.AppendLine("No respondents could be read.  Please check the data file is valid.");
                    return bldAnalysis.ToString();
                }

                bldAnalysis.AppendFormat("\tNumber of respondents: {0}", iNumResp);
                bldAnalysis.AppendLine();
                bldAnalysis.AppendFormat("\tTotal number of tasks: {0}", iTotalTasks);
                bldAnalysis.AppendLine();

                // Each average is guarded so a file whose respondents have no tasks or concepts
                // never divides by zero.
                if (iTotalTasks > 0)
                {
                    double dAveTaskCount = ((double)iTotalTasks) / ((double)iNumResp);
                    bldAnalysis.AppendFormat("\tAverage tasks per respondent: {0}", dAveTaskCount);
                    bldAnalysis.AppendLine();
                }

                if (iTotalTasks > 0 && iAllConcepts > 0)
                {
                    double dAveConceptCount = ((double)iAllConcepts) / ((double)iTotalTasks);
                    bldAnalysis.AppendFormat("\tAverage concepts per task: {0}", dAveConceptCount);
                    bldAnalysis.AppendLine();
                }

                if (iNumAttributes > 0)
                {
                    double dAveAttCount = ((double)iNumAttributes) / ((double)iNumResp);
                    bldAnalysis.AppendFormat("\tAverage attributes per concept: {0}", dAveAttCount);
                    bldAnalysis.AppendLine();
                }
            }
            catch (Exception ex)
            {
                // A parse error stops the count; the text read before the error stays in the
                // summary along with the message.
                bldAnalysis.AppendFormat("**Error: The data file could not be read, or the file is not a valid data file.  More Info: {0}", ex.Message);
                bldAnalysis.AppendLine();
            }
            finally
            {
                if (progress != null)
                    progress.End();
            }

            return bldAnalysis.ToString();
        }

        /// <summary>
        /// Disposes of the file if not already disposed.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Gets the response type of a .cho or .chs file.
        /// </summary>
        /// <param name="strFile">The path of the file.</param>
        /// <returns>The response type of the data file.</returns>
        public static ChoiceTaskResponseType GetResponseType(string strFile)
        {
            // Case-insensitive; only .chs means constant sum, and every other extension is treated
            // as .cho.
            if (strFile.EndsWith(".chs", true, null))
                return ChoiceTaskResponseType.PerConcept;
            else
                return ChoiceTaskResponseType.PerTask;
        }

        /// <summary>
        /// Determines if a file has a .cho or .chs extension.
        /// </summary>
        /// <param name="strFile">The path of the file.</param>
        /// <returns>True if the file extension is .cho or .chs, false otherwise.</returns>
        public static bool HasLegacyChoiceFileExtension(string strFile)
        {
            if (strFile.EndsWith(".chs", true, null))
                return true;
            else if (strFile.EndsWith(".cho", true, null))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the none option by reading the first respondent of a file.
        /// </summary>
        /// <param name="strFile">The path of a properly formatted .cho file.</param>
        /// <returns>The none option or not present if the file does not exist or is empty.</returns>
        public static ChoiceTaskNoneOption GetQuickNoneOption(string strFile)
        {
            try
            {
                if (File.Exists(strFile) && HasLegacyChoiceFileExtension(strFile))
                {
                    using (LegacyChoiceFileReader reader = LegacyChoiceFileReader.Open(strFile))
                    {
                        CBCRespondent resp = new CBCRespondent();
                        // The return value is ignored; with no respondents NoneOption keeps the
                        // constructor's NotPresent.
                        reader.ReadNextRespondent(out resp);
                        return reader.NoneOption;
                    }
                }
            }
            catch (Exception) { }
            return ChoiceTaskNoneOption.NotPresent;
        }

        /// <summary>
        /// Builds an attribute table based on the description contained in a .cho or .chs file, for example the level counts and methods.
        /// </summary>
        /// <param name="strFile">The path of a properly formatted .cho or .chs file.</param>
        /// <param name="aiNumLevels">The level counts of each attribute.</param>
        /// <param name="aenumCodings">The methods for each attribute.</param>
        public static void BuildAttributeTable(string strFile, ref int[] aiNumLevels, ref AttributeCodingMethod[] aenumCodings)
        {
            int iAttCount = 0;
            aiNumLevels = null;
            aenumCodings = null;

            using (LegacyChoiceFileReader reader = LegacyChoiceFileReader.Open(strFile))
            {
                CBCRespondent resp = null;
                while (reader.ReadNextRespondent(out resp))
                {
                    if (iAttCount == 0)
                    {
                        // Taken from the first respondent's first task; a first respondent with no
                        // tasks fails here.
                        iAttCount = resp.Tasks[0].NumAttributes;
                        aiNumLevels = new int[iAttCount];
                        aenumCodings = new AttributeCodingMethod[iAttCount];
                        for (int i = 0; i < iAttCount; i++)
                            aenumCodings[i] = AttributeCodingMethod.ExplicitCoding;
                    }

                    foreach (ChoiceTask task in resp.Tasks)
                    {
                        for (int c = 0; c < task.NumConcepts; c++)
                        {
                            for (int a = 0; a < task.NumAttributes; a++)
                            {
                                // Once continuous, an attribute stays so and its count stays 0.
                                if (aenumCodings[a] == AttributeCodingMethod.Continuous)
                                    continue;
                                double dLevel = task[c, a];
                                if (dLevel % 1 == 0)
                                    aiNumLevels[a] = Math.Max(aiNumLevels[a], Convert.ToInt32(dLevel));
                                else
                                {
                                    aenumCodings[a] = AttributeCodingMethod.Continuous;
                                    // Reset to 0 because continuous attributes have no level
                                    // count.
                                    aiNumLevels[a] = 0;
                                }
                            }
                        }
                    }
                }
            }

            //If all level counts are 1 and codings are explicit coding, that means
            //we didn't have any levels explicty set.  If so, default to continuous.
            bool bAllNotSet = true;
            for (int i = 0; i < iAttCount && bAllNotSet; i++)
            {
                // The default is left alone as soon as any attribute has more than one level or is
                // continuous.
                if (aiNumLevels[i] > 1 || aenumCodings[i] != AttributeCodingMethod.ExplicitCoding)
                    bAllNotSet = false;
            }
            // Every attribute explicit with at most one level is taken as unset values, so all
            // become continuous with 0 levels; with no respondents this runs on null arrays.
            if (bAllNotSet)
            {
                aiNumLevels.Initialize(0);
                aenumCodings.Initialize(AttributeCodingMethod.Continuous);
            }
        }

        /// <summary>
        /// Builds an attribute table based on the description contained in a .cho or .chs file.
        /// </summary>
        /// <param name="strFile">The path of a properly formatted .cho or .chs file.</param>
        /// <returns>An IAttributeModel containing the attribute descriptions.</returns>
        public static IAttributeModel BuildAttributeTable(string strFile)
        {
            int iAttCount = 0;
            int[] aiNumLevels = null;
            AttributeCodingMethod[] aenumCodings = null;

            using (LegacyChoiceFileReader reader = LegacyChoiceFileReader.Open(strFile))
            {
                CBCRespondent resp = null;
                while (reader.ReadNextRespondent(out resp))
                {
                    if (iAttCount == 0)
                    {
                        // Taken from the first respondent's first task; a first respondent with no
                        // tasks fails here.
                        iAttCount = resp.Tasks[0].NumAttributes;
                        aiNumLevels = new int[iAttCount];
                        aenumCodings = new AttributeCodingMethod[iAttCount];
                        for (int i = 0; i < iAttCount; i++)
                            aenumCodings[i] = AttributeCodingMethod.ExplicitCoding;
                    }

                    foreach (ChoiceTask task in resp.Tasks)
                    {
                        for (int c = 0; c < task.NumConcepts; c++)
                        {
                            for (int a = 0; a < task.NumAttributes; a++)
                            {
                                if (aenumCodings[a] == AttributeCodingMethod.Continuous)
                                    continue;
                                double dLevel = task[c, a];
                                if (dLevel % 1 == 0)
                                    aiNumLevels[a] = Math.Max(aiNumLevels[a], Convert.ToInt32(dLevel));
                                else
                                {
                                    aenumCodings[a] = AttributeCodingMethod.Continuous;
                                    aiNumLevels[a] = 0;
                                }
                            }
                        }
                    }
                }
            }

            //If all level counts are 1 and codings are explicit coding, that means
            //we didn't have any levels explicty set.  If so, default to continuous.
            bool bAllNotSet = true;
            for (int i = 0; i < iAttCount && bAllNotSet; i++)
            {
                if (aiNumLevels[i] > 1 || aenumCodings[i] != AttributeCodingMethod.ExplicitCoding)
                    bAllNotSet = false;
            }
            // Every attribute explicit with at most one level is taken as unset values, so all
            // become continuous with 0 levels.
            if (bAllNotSet)
            {
                aiNumLevels.Initialize(0);
                aenumCodings.Initialize(AttributeCodingMethod.Continuous);
            }

            return AttributeModel.Create(aiNumLevels, null, aenumCodings, null, null, null);
        }

        /// <summary>
        /// Builds a list of tasks based on a .cho or .chs file.
        /// </summary>
        /// <param name="strFile">The path of a properly formatted .cho or .chs file.</param>
        /// <returns>A list of tasks, with each given the same numbered name like Task1, Task2, and so on.</returns>
        public static IEnumerable<CBCData.ChoiceTaskListItem> BuildTaskList(string strFile)
        {
            List<CBCData.ChoiceTaskListItem> lstTasks = new List<CBCData.ChoiceTaskListItem>();
            using (LegacyChoiceFileReader reader = LegacyChoiceFileReader.Open(strFile))
            {
                int iTaskCount = 0;

                CBCRespondent resp = null;
                while (reader.ReadNextRespondent(out resp))
                {
                    iTaskCount = Math.Max(iTaskCount, resp.TaskCount);
                }
                // Closed before building the list; Dispose calling Close again does nothing.
                reader.Close();

                for (int i = 0; i < iTaskCount; i++)
                    lstTasks.Add(new CBCData.ChoiceTaskListItem(string.Format("Task{0}", i + 1), ChoiceTaskType.Random, true));
            }
            return lstTasks;
        }
    }
}
