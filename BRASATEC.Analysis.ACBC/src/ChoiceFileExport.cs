/*
 * Writes conjoint respondent data as a space-separated text choice file, then a companion
 * attribute file that describes every column the choice file uses. Create opens the choice file.
 * Each AddRespondent call appends one respondent block: a header line followed by the task blocks
 * for each of the respondent's tasks. Those calls also update shared state that later calls read:
 * the screener flag, the ID mode, the summed-attribute range and the counters. WriteAttributeFile
 * and GetReport depend on that state, so they belong after the last AddRespondent call. Close or
 * Dispose then releases the file.
 */
namespace BRASATEC.Analysis.ACBC
{
    using BRASATEC.Data.Conjoint;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Data rows hold one column per non-conditional attribute, then a threshold column when
    /// screener tasks occur, then one boundary column for each attribute that
    /// RequiresExtraBYOParameter accepts.
    /// </summary>
    public class ChoiceFileExport : IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Open choice-file writer; Close sets it to null, and every write method assumes it is
        /// still open.
        /// </summary>
        private StreamWriter writer = null;
        /// <summary>
        /// Kept so the attribute file and the report can reuse the export path.
        /// </summary>
        private string strFile = string.Empty;
        private IAttributeModel AttributeModel;
        private bool bScreenerParameter;
        /// <summary>
        /// Indexed by attribute position, so it needs an entry for every attribute that
        /// RequiresExtraBYOParameter is asked about.
        /// </summary>
        private List<OmittedLevelOption> lstOmissions = new List<OmittedLevelOption>();
        /// <summary>
        /// Attribute indexes whose BYO tasks are not written; WriteBYOTask also uses each entry as
        /// an index into a per-attribute array.
        /// </summary>
        private List<int> lstBYOExcludedAtts;
        /// <summary>
        /// Index of the attribute written as a summed continuous value, or -1 when there is none.
        /// </summary>
        private int iSummedAttribute = -1;
        private double dBYOLevelTaskWeight = 1;
        /// <summary>
        /// Sticky flag: after the first non-integer ID, this and every later respondent is written
        /// with a sequential number instead of its own ID.
        /// </summary>
        private bool bAlphaNumericIDs;
        private double dSummedAttributeRescaleFactor = 1;
        /// <summary>
        /// Running range of rescaled summed-attribute values. Starting at the opposite integer
        /// extremes lets the first observed value replace both bounds.
        /// </summary>
        private double dSummedAttributeMin = int.MaxValue;
        private double dSummedAttributeMax = int.MinValue;
        /// <summary>
        /// Totals reported by GetReport; only respondents that actually had tasks are counted.
        /// </summary>
        private int iExpandedTasksWritten;
        private int iRespondentsWritten;

        #endregion

        #region Constructor

        /// <summary>
        /// Private so that instances can only be built through Create, which opens the writer.
        /// </summary>
        private ChoiceFileExport()
        {
        }

        #endregion

        #region Static Create Method
        /// <summary>
        /// Opens the choice file and copies the settings that the writers need. The omission and
        /// BYO-exclusion sequences are materialized with ToList, so later changes to the caller's
        /// collections are not seen here. bScreenerTasksPresent only seeds the screener flag;
        /// AddRespondent can still turn it on.
        /// </summary>
        public static ChoiceFileExport Create(string strFile, 
                                              IAttributeModel modelinfo,
                                              IEnumerable<OmittedLevelOption> omissions,
                                              int iSummedAttribute,
                                              double dSummedAttributeRescaleFactor,
                                              IEnumerable<int> byoexcludedattributes,
                                              double dBYOLevelTaskWeight,
                                              bool bScreenerTasksPresent)
        {
            ChoiceFileExport export = new ChoiceFileExport();

            // Overwrites any existing file. ASCII encoding turns non-ASCII characters, for example
            // in respondent IDs, into '?'.
            export.writer = new StreamWriter(strFile, false, Encoding.ASCII);
            export.strFile = strFile.Copy();
            export.AttributeModel = modelinfo;
            export.lstOmissions = omissions.ToList();
            export.iSummedAttribute = iSummedAttribute;
            export.dSummedAttributeRescaleFactor = dSummedAttributeRescaleFactor;
            export.lstBYOExcludedAtts = byoexcludedattributes.ToList();
            export.dBYOLevelTaskWeight = dBYOLevelTaskWeight;
            export.bScreenerParameter = bScreenerTasksPresent;

            return export;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes one respondent and returns true, or returns false with a message in strResults
        /// when the respondent is skipped or an error occurs. Lines already written before an
        /// exception remain in the file, but the counters are not advanced.
        /// </summary>
        public bool AddRespondent(Respondent resp, ref string strResults)
        {
            try
            {
                // Both flags only ever turn on. A screener task seen here adds the threshold
                // column for this respondent and every later one.
                bScreenerParameter |= resp.Tasks.Any(t => t.Type == TaskType.Screener);
                bAlphaNumericIDs |= !resp.ID.IsInteger();
                // The expanded count must match exactly what the Write methods below emit, because
                // it is written into the header as the task count.
                int iNumTasks = ComputeNumExpandedTasks(resp);
                if (iNumTasks > 0)
                {
                    // Column count per data row: one per non-conditional attribute, one per
                    // boundary threshold and one for the screener threshold. It must agree with
                    // the columns every Write method emits.
                    int iParams = 0;
                    for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                    {
                        if (AttributeModel.GetAttributeCodingMethod(iAtt) != AttributeCodingMethod.Conditional)
                            iParams++;

                        if (RequiresExtraBYOParameter(iAtt))
                            iParams++;
                    }
                    if (bScreenerParameter)
                        iParams++;
                    // With alphanumeric IDs the respondent gets its 1-based position among the
                    // respondents written so far, e.g. the third written respondent becomes "3".
                    string strID = resp.ID;
                    if (bAlphaNumericIDs)
                        strID = (iRespondentsWritten + 1).ToString();

                    // Respondent header: ID, 0, column count, expanded task count, 0.
                    writer.WriteLine("{0} {1} {2} {3} {4}", strID, 0, iParams, iNumTasks, 0);
                    // Before each task is written, its summed-attribute values are multiplied by
                    // the rescale factor and folded into the running minimum and maximum.
                    // WriteAttributeFile later emits that range.
                    foreach (Task task in resp.Tasks)
                    {
                        switch (task.Type)
                        {
                            case TaskType.BYO:
                                if (iSummedAttribute != -1)
                                {
                                    // BYO tasks carry a single concept, so only concept 0 is
                                    // inspected.
                                    dSummedAttributeMin = Math.Min(dSummedAttributeMin, task[0, iSummedAttribute] * dSummedAttributeRescaleFactor);
                                    dSummedAttributeMax = Math.Max(dSummedAttributeMax, task[0, iSummedAttribute] * dSummedAttributeRescaleFactor);
                                }
                                WriteBYOTask(resp, task);
                                break;
                            case TaskType.Screener:
                                if (iSummedAttribute != -1)
                                {
                                    for (int iChoice = 0; iChoice < task.NumConcepts; iChoice++)
                                    {
                                        dSummedAttributeMin = Math.Min(dSummedAttributeMin, task[iChoice, iSummedAttribute] * dSummedAttributeRescaleFactor);
                                        dSummedAttributeMax = Math.Max(dSummedAttributeMax, task[iChoice, iSummedAttribute] * dSummedAttributeRescaleFactor);
                                    }
                                }
                                WriteScreenerTask(resp, task);
                                break;
                            case TaskType.Standard:
                                if (iSummedAttribute != -1)
                                {
                                    for (int iChoice = 0; iChoice < task.NumConcepts; iChoice++)
                                    {
                                        dSummedAttributeMin = Math.Min(dSummedAttributeMin, task[iChoice, iSummedAttribute] * dSummedAttributeRescaleFactor);
                                        dSummedAttributeMax = Math.Max(dSummedAttributeMax, task[iChoice, iSummedAttribute] * dSummedAttributeRescaleFactor);
                                    }
                                }
                                WriteStandardTask(resp, task);
                                break;
                            default:
                                // Any other task type aborts this respondent through the generic
                                // catch below.
                                throw new Exception("Unknown task type");
                        }
                    }
                    // Missing-level tasks are written when the respondent has no BYO task, or when
                    // every non-summed attribute is BYO-excluded. For example, with 5 attributes
                    // and a summed attribute, an exclusion list of 4 entries triggers them.
                    // ComputeNumExpandedTasks uses the same test so that the header count stays
                    // consistent.
                    int iNumBW = AttributeModel.AttributeCount;
                    if (iSummedAttribute != -1)
                        iNumBW--;
                    if ((resp.Tasks.Count(t => t.Type == TaskType.BYO) == 0) || (lstBYOExcludedAtts.Count == iNumBW))
                        WriteMissingLevelTasks(resp);

                    // Counters are only advanced after the respondent has been fully written.
                    iExpandedTasksWritten += iNumTasks;
                    iRespondentsWritten++;
                }
                else
                {
                    // A respondent with zero expanded tasks writes nothing at all, not even a
                    // header.
                    strResults = string.Format("Respondent {0} was skipped because there were no eligible tasks for estimation.", resp.ID);
                    return false;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // An out-of-range index usually comes from a level code larger than the attribute
                // model allows.
                strResults = "A level was encountered in the respondent which does not exist.  The attributes may have been changed after data was collected.";
                return false;
            }
            catch (Exception ex)
            {
                strResults = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the attribute file next to the choice file, with the extension changed to ".att".
        /// It uses the summed range and the screener flag gathered by AddRespondent, so it belongs
        /// after all respondents are added. The first section lists labels, with a blank line after
        /// each label and after each attribute. A "/@" marker then introduces one definition per
        /// column.
        /// </summary>
        public void WriteAttributeFile()
        {
            // This local writer shadows the field, so the choice file stays open while the
            // attribute file is written.
            using (StreamWriter writer = new StreamWriter(Path.ChangeExtension(strFile, ".att"), false, Encoding.UTF8))
            {
                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    if (iAtt != iSummedAttribute)
                    {
                        for (int iLevel = 0; iLevel < AttributeModel.GetAttributeLevelCount(iAtt); iLevel++)
                        {
                            // Carriage returns are dropped, while newlines and '%' become '_' so
                            // that each label stays on a single line.
                            string strLevelName = AttributeModel.GetAttributeLevelLabel(iAtt, iLevel);
                            strLevelName = strLevelName.Replace("\r", "");
                            strLevelName = strLevelName.Replace("\n", "_");
                            strLevelName = strLevelName.Replace("%", "_");
                            // A blank label is written as ":" so that it does not read as an empty
                            // line.
                            if (string.IsNullOrWhiteSpace(strLevelName))
                                writer.WriteLine(":");
                            else writer.WriteLine(strLevelName);

                            writer.WriteLine();
                        }
                        writer.WriteLine();
                    }
                    else
                    {
                        // The summed attribute is continuous, so it gets two fixed labels matching
                        // the two endpoints written later.
                        writer.WriteLine("Summed Price");
                        writer.WriteLine();
                        writer.WriteLine("Summed Price");
                        writer.WriteLine();
                        writer.WriteLine();
                    }
                }

                // Label pair for the extra column that screener tasks use.
                if (bScreenerParameter)
                {
                    writer.WriteLine("None Threshold");
                    writer.WriteLine();
                    writer.WriteLine("None Threshold");
                    writer.WriteLine();
                    writer.WriteLine();
                }

                // One label pair per boundary-threshold column, named with the 1-based attribute
                // number.
                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    if (RequiresExtraBYOParameter(iAtt))
                    {
                        string strLevelName = string.Format("Boundary Threshold, Attribute {0}", iAtt + 1);
                        writer.WriteLine(strLevelName);
                        writer.WriteLine();
                        writer.WriteLine(strLevelName);
                        writer.WriteLine();
                        writer.WriteLine();
                    }
                }

                // Starts from every attribute, conditional ones included, then adds the screener
                // and boundary columns.
                int iNumParams = AttributeModel.AttributeCount;
                if (bScreenerParameter)
                    iNumParams++;
                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    if (RequiresExtraBYOParameter(iAtt))
                        iNumParams++;
                }

                writer.WriteLine("/@");
                writer.WriteLine("{0}", iNumParams);

                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    string strName = AttributeModel.GetAttributeLabel(iAtt);
                    strName = strName.Replace("\r", "");
                    strName = strName.Replace("\n", "_");
                    strName = strName.Replace("%", "_");
                    if (string.IsNullOrWhiteSpace(strName))
                        strName = ":";

                    if (iAtt != iSummedAttribute)
                    {
                        // Each definition is a line with the level count and the name, followed by
                        // a line with each level's value.
                        writer.WriteLine("{0}  {1}", AttributeModel.GetAttributeLevelCount(iAtt), strName);
                        for (int iLevel = 0; iLevel < AttributeModel.GetAttributeLevelCount(iAtt); iLevel++)
                        {
                            writer.Write(" {0}", AttributeModel.GetAttributeLevelValue(iAtt, iLevel, false));
                        }
                        writer.WriteLine();
                    }
                    else
                    {
                        // The summed attribute is defined by two values: the observed rescaled
                        // minimum and maximum. If no summed value was seen, these remain the
                        // initial integer extremes.
                        writer.WriteLine("2  {0}", strName);
                        writer.WriteLine(" {0} {1}", dSummedAttributeMin, dSummedAttributeMax);
                    }
                }

                // Threshold columns are defined with two values, 0 and 1, matching the 0/1
                // indicators written in the task rows.
                if (bScreenerParameter)
                {
                    writer.WriteLine("2  None Threshold");
                    writer.WriteLine(" 0 1");
                }

                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    if (RequiresExtraBYOParameter(iAtt))
                    {
                        writer.WriteLine("2  Boundary Threshold, Attribute {0}", iAtt + 1);
                        writer.WriteLine(" 0 1");
                    }
                }
            }
        }

        /// <summary>
        /// Fills in the written counts and appends guidance to strResults, so any text the caller
        /// passes in is kept. Attribute numbers in the messages are 1-based.
        /// </summary>
        public bool GetReport(ref int iNumRespondentsBuilt, ref int iTotalTasks, ref string strResults)
        {
            try
            {
                iNumRespondentsBuilt = iRespondentsWritten;
                iTotalTasks = iExpandedTasksWritten;

                if (iSummedAttribute != -1)
                {
                    // The summed attribute keeps its own position, e.g. index 2 is reported as
                    // attribute 3.
                    strResults += string.Format("Attribute {0} '{1}' should be set as 'User Specified' within CBC/HB or Latent Class.\n", iSummedAttribute + 1, AttributeModel.GetAttributeLabel(iSummedAttribute));
                }
                if (bScreenerParameter)
                {
                    strResults += string.Format("Attribute {0} 'None Threshold' should be set as 'User Specified' within CBC/HB or Latent Class.\n", AttributeModel.AttributeCount + 1);
                }
                // Boundary thresholds are numbered after the model's attributes and the optional
                // None Threshold. For example, with 6 attributes and screener tasks, None
                // Threshold is 7 and the first boundary threshold is 8.
                int iExtra = AttributeModel.AttributeCount + 1;
                if (bScreenerParameter)
                {
                    iExtra++;
                }
                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    if (RequiresExtraBYOParameter(iAtt))
                    {
                        strResults += string.Format("Attribute {0} 'Boundary Threshold, Attribute {1}' should be set as 'User Specified' within CBC/HB or Latent Class.\n", iExtra++, iAtt + 1);
                    }
                }

                // On success a summary is appended. In the failure branches below strResults is
                // replaced instead, which discards the guidance built above.
                if (iRespondentsWritten > 0 && iExpandedTasksWritten > 0)
                {
                    strResults += string.Format("\nThe file '{0}' was exported successfully with {1} respondents.\n", strFile, iRespondentsWritten);
                }
                else if (iRespondentsWritten == 0)
                {
                    strResults = "There were no qualified respondents.  The data file may be corrupt, or all respondents were disqualified using respondent filters.";
                }
                else if (iExpandedTasksWritten == 0)
                {
                    strResults = "There were no tasks written for any of the respondents.  The data file may be corrupt, or all tasks were excluded using task filters.";
                }
            }
            catch(Exception ex)
            {
                strResults = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Safe to call repeatedly; after the first call the writer is null and the call does
        /// nothing.
        /// </summary>
        public void Close()
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Predicts how many tasks the Write methods will emit for this respondent. A BYO attribute
        /// with a boundary column expands to 1 + its level count tasks: one pick among included
        /// levels plus one pairwise task per level. Each screener concept becomes one pairwise
        /// task. Each standard task counts once per response equal to 1.
        /// </summary>
        private int ComputeNumExpandedTasks(Respondent resp)
        {
            int iCount = 0;
            for (int iTask = 0; iTask < resp.TaskCount; iTask++)
            {
                TaskType iType = resp.Tasks[iTask].Type;

                switch (iType)
                {
                    case TaskType.BYO:
                        for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                        {
                            // A BYO attribute counts only when it is non-conditional, not summed,
                            // not excluded, has at least one included level and has a non-zero
                            // answer. These are the same filters WriteBYOTask applies.
                            if (AttributeModel.GetAttributeCodingMethod(iAtt) != AttributeCodingMethod.Conditional && 
                                iAtt != iSummedAttribute && 
                                !lstBYOExcludedAtts.Contains(iAtt) && 
                                !MissingAllLevels(resp.IncludedLevels, iAtt) &&
                                (resp.Tasks[iTask][0, iAtt] != 0))
                                iCount += RequiresExtraBYOParameter(iAtt) ? (AttributeModel.GetAttributeLevelCount(iAtt) + 1) : 1;
                        }
                        break;
                    case TaskType.Screener:
                        // Each screener concept becomes its own two-alternative task.
                        iCount += resp.Tasks[iTask].NumConcepts;
                        break;
                    case TaskType.Standard:
                        // A standard task counts once for each response equal to 1.
                        // WriteStandardTask throws if there is more than one.
                        iCount += resp.Tasks[iTask].Responses.Where(r => r == 1).Count();
                        break;
                    default:
                        throw new Exception("Unknown task type");
                }
            }

            // This mirrors the condition in AddRespondent. The missing-level tasks add one
            // pairwise task per level of each boundary attribute.
            int iNumBW = AttributeModel.AttributeCount;
            if (iSummedAttribute != -1)
                iNumBW--;
            if ((resp.Tasks.Count(t => t.Type == TaskType.BYO) == 0) || (lstBYOExcludedAtts.Count == iNumBW))
            {
                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    if (AttributeModel.GetAttributeCodingMethod(iAtt) != AttributeCodingMethod.Conditional &&
                        iAtt != iSummedAttribute &&
                        !MissingAllLevels(resp.IncludedLevels, iAtt))
                        iCount += RequiresExtraBYOParameter(iAtt) ? AttributeModel.GetAttributeLevelCount(iAtt) : 0;
                }
            }

            return iCount;
        }

        /// <summary>
        /// Returns true when the attribute is conditional or when none of its levels is flagged in
        /// the respondent's flat IncludedLevels array.
        /// </summary>
        private bool MissingAllLevels(bool[] abIncludedLevels, int att)
        {
            int iLevelIndex = 0;
            // The offset into the flat array sums the level counts of preceding attributes that
            // use the listed coding methods; other methods add nothing. For example, with
            // preceding effects-coded attributes of 3 and 4 levels, attribute 2 starts at index 7.
            for (int iAtt = 0; iAtt < att; iAtt++)
            {
                switch (AttributeModel.GetAttributeCodingMethod(iAtt))
                {
                    case AttributeCodingMethod.EffectsCoding:
                    case AttributeCodingMethod.PriceGrid:
                    case AttributeCodingMethod.PriceSlope:
                    case AttributeCodingMethod.PriceSpline:
                    case AttributeCodingMethod.Conditional:
                        iLevelIndex += AttributeModel.GetAttributeLevelCount(iAtt);
                        break;
                    case AttributeCodingMethod.LinearSlope:
                        // Linear-slope attributes are rejected outright.
                        throw new Exception("This feature is not available.");
                    default:
                        break;
                }
            }

            // Conditional attributes count as missing, which keeps them out of every BYO and
            // missing-level path.
            if (AttributeModel.GetAttributeCodingMethod(att) == AttributeCodingMethod.Conditional)
                return true;

            // Any single included level is enough to return false.
            for (int iLevel = 0; iLevel < AttributeModel.GetAttributeLevelCount(att); iLevel++)
            {
                if (abIncludedLevels[iLevelIndex + iLevel])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// An attribute gets a boundary-threshold column only if it is non-conditional, its rank
        /// order is 0 and its omission option is WorstLevelsOmitted.
        /// </summary>
        private bool RequiresExtraBYOParameter(int att)
        {
            return (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (AttributeModel.GetAttributeRankOrder(att) == 0) && (lstOmissions[att] == OmittedLevelOption.WorstLevelsOmitted);
        }

        /// <summary>
        /// Splits the attribute's 0-based level indexes into those flagged as included and those
        /// not, clearing both lists first. The offset here sums the level counts of every preceding
        /// attribute.
        /// </summary>
        private void GetBYOIncludedLevels(bool[] abIncludedLevels, int att, ref List<double> lstIncluded, ref List<double> lstExcluded)
        {
            int iBeginLevels = 0;
            for (int iAtt = 0; iAtt < att; iAtt++)
                iBeginLevels += AttributeModel.GetAttributeLevelCount(iAtt);

            lstIncluded.Clear();
            lstExcluded.Clear();
            for (int iLevel = 0; iLevel < AttributeModel.GetAttributeLevelCount(att); iLevel++)
            {
                if (abIncludedLevels[iBeginLevels++])
                    lstIncluded.Add(iLevel);
                else
                    lstExcluded.Add(iLevel);
            }
        }

        /// <summary>
        /// Writes the tasks for one BYO answer. Each eligible attribute with a non-zero answer
        /// becomes a choice among its included levels. Boundary attributes add a pairwise task for
        /// every excluded and every included level. In each row the summed attribute holds the BYO
        /// total adjusted for that row's level.
        /// </summary>
        private void WriteBYOTask(Respondent resp, Task task)
        {
            List<double> lstIncludedChoices = new List<double>();
            List<double> lstExcludedChoices = new List<double>();

            // Per-attribute, per-level increments that make up the summed attribute value.
            double[][] adSummedWeightingMatrix = resp.IncrementalLevelValues;

            int iNumBW = AttributeModel.AttributeCount;

            bool[] abIncludeBW = new bool[iNumBW];
            abIncludeBW.Initialize(true);

            // The summed, conditional, fully missing and BYO-excluded attributes are removed
            // before the attribute loop.
            if (iSummedAttribute != -1)
                abIncludeBW[iSummedAttribute] = false;
            for (int iAtt = 0; iAtt < iNumBW; iAtt++)
            {
                if (AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.Conditional)
                    abIncludeBW[iAtt] = false;
            }

            for (int iAtt = 0; iAtt < iNumBW; iAtt++)
            {
                if (MissingAllLevels(resp.IncludedLevels, iAtt))
                    abIncludeBW[iAtt] = false;
            }

            for (int i = 0; i < lstBYOExcludedAtts.Count; i++)
            {
                abIncludeBW[lstBYOExcludedAtts[i]] = false;
            }

            // An answer of 0 means the attribute was not answered and produces no tasks.
            for (int iAtt = 0; iAtt < iNumBW; iAtt++)
            {
                if (abIncludeBW[iAtt] && (task[0, iAtt] != 0))
                {
                    double dSummedAttributeStart = 0;
                    // The base value is the BYO summed total minus the increment of the chosen
                    // level. Task values are 1-based levels, and subtracting 0.9 before rounding
                    // maps level 3 to index 2. For example, a total of 500 with a chosen-level
                    // increment of 100 gives a base of 400.
                    if (iSummedAttribute >= 0)
                        dSummedAttributeStart = task[0, iSummedAttribute] - adSummedWeightingMatrix[iAtt][Convert.ToInt32(task[0, iAtt] - 0.9)];

                    // Boundary attributes write three groups of tasks, matching the 1 + level
                    // count expected by ComputeNumExpandedTasks.
                    if (RequiresExtraBYOParameter(iAtt))
                    {
                        GetBYOIncludedLevels(resp.IncludedLevels, iAtt, ref lstIncludedChoices, ref lstExcludedChoices);

                        // First group: a task with one concept per included level.
                        writer.WriteLine("{0} 1", lstIncludedChoices.Count);
                        int iChosenIncluded = 0;
                        for (int iCounter = 0; iCounter < lstIncludedChoices.Count; iCounter++)
                        {
                            for (int att = 0; att < iNumBW; att++)
                            {
                                if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                {
                                    // The 0-based level index is written as a 1-based code; adding
                                    // 1.1 before rounding gives index 0 code 1.
                                    if (att == iAtt)
                                        writer.Write(" {0}", Convert.ToInt32(lstIncludedChoices[iCounter] + 1.1));
                                    else if (att == iSummedAttribute)
                                    {
                                        // The composite value is the base plus this level's
                                        // increment, times the rescale factor. Continuing the
                                        // example, a level with increment 0 gives 400 × factor.
                                        double dCompositeSummedAttributeValue = dSummedAttributeStart;
                                        if (adSummedWeightingMatrix != null)
                                            dCompositeSummedAttributeValue += adSummedWeightingMatrix[iAtt][Convert.ToInt32(lstIncludedChoices[iCounter] + 0.1)];
                                        dCompositeSummedAttributeValue *= dSummedAttributeRescaleFactor;
                                        writer.Write(" {0}", dCompositeSummedAttributeValue);
                                    }
                                    else
                                        writer.Write(" 0");
                                }
                            }
                            // Trailing zeros fill the screener column and every boundary column,
                            // so the row width matches the header.
                            if (bScreenerParameter)
                                writer.Write(" 0");

                            for (int att = 0; att < iNumBW; att++)
                            {
                                if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                    writer.Write(" 0");
                            }
                            writer.WriteLine();

                            // Records the 1-based position of the answered level within the
                            // included list. If that level is not among the included levels, the
                            // answer stays 0.
                            if ((lstIncludedChoices[iCounter] + 1) == task[0, iAtt])
                                iChosenIncluded = (iCounter + 1);
                        }

                        //Write 99
                        writer.WriteLine("{0} 99", iChosenIncluded);

                        // Second group: for each excluded level, a pair made of a threshold
                        // concept and that level, answered 1, so the threshold is chosen.
                        for (int iCounter = 0; iCounter < lstExcludedChoices.Count; iCounter++)
                        {
                            // Pair tasks have two concepts. The first concept is all zeros except
                            // a 1 in this attribute's boundary column.
                            writer.WriteLine("2 1");
                            for (int att = 0; att < iNumBW; att++)
                            {
                                if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                    writer.Write(" 0");
                            }
                            if (bScreenerParameter)
                                writer.Write(" 0");

                            // The 1 goes into the boundary column belonging to the current
                            // attribute; the other boundary columns get 0.
                            for (int att = 0; att < iNumBW; att++)
                            {
                                if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                {
                                    if (att == iAtt)
                                        writer.Write(" 1");
                                    else
                                        writer.Write(" 0");
                                }
                            }
                            writer.WriteLine();

                            for (int att = 0; att < iNumBW; att++)
                            {
                                if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                {
                                    if (att == iAtt)
                                        writer.Write(" {0}", Convert.ToInt32(lstExcludedChoices[iCounter] + 1.1));
                                    else if (att == iSummedAttribute)
                                    {
                                        double dCompositeSummedAttributeValue = dSummedAttributeStart;
                                        if (adSummedWeightingMatrix != null)
                                            dCompositeSummedAttributeValue += adSummedWeightingMatrix[iAtt][Convert.ToInt32(lstExcludedChoices[iCounter] + 0.1)];
                                        dCompositeSummedAttributeValue *= dSummedAttributeRescaleFactor;
                                        writer.Write(" {0}", dCompositeSummedAttributeValue);
                                    }
                                    else
                                        writer.Write(" 0");
                                }
                            }
                            if (bScreenerParameter)
                                writer.Write(" 0");

                            for (int att = 0; att < iNumBW; att++)
                            {
                                if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                    writer.Write(" 0");
                            }
                            writer.WriteLine();
                            writer.WriteLine("1 99");
                        }


                        // Third group: for each included level, the same pair, answered 2, so the
                        // level is chosen over the threshold.
                        for (int iCounter = 0; iCounter < lstIncludedChoices.Count; iCounter++)
                        {
                            writer.WriteLine("2 1");
                            for (int att = 0; att < iNumBW; att++)
                            {
                                if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                    writer.Write(" 0");
                            }
                            if (bScreenerParameter)
                                writer.Write(" 0");

                            for (int att = 0; att < iNumBW; att++)
                            {
                                if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                {
                                    if (att == iAtt)
                                        writer.Write(" 1");
                                    else
                                        writer.Write(" 0");
                                }
                            }
                            writer.WriteLine();

                            for (int att = 0; att < iNumBW; att++)
                            {
                                if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                {
                                    if (att == iAtt)
                                        writer.Write(" {0}", Convert.ToInt32(lstIncludedChoices[iCounter] + 1.1));
                                    else if (att == iSummedAttribute)
                                    {
                                        double dCompositeSummedAttributeValue = dSummedAttributeStart;
                                        if (adSummedWeightingMatrix != null)
                                            dCompositeSummedAttributeValue += adSummedWeightingMatrix[iAtt][Convert.ToInt32(lstIncludedChoices[iCounter] + 0.1)];
                                        dCompositeSummedAttributeValue *= dSummedAttributeRescaleFactor;
                                        writer.Write(" {0}", dCompositeSummedAttributeValue);
                                    }
                                    else
                                        writer.Write(" 0");
                                }
                            }
                            if (bScreenerParameter)
                                writer.Write(" 0");

                            for (int att = 0; att < iNumBW; att++)
                            {
                                if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                    writer.Write(" 0");
                            }
                            writer.WriteLine();
                            writer.WriteLine("2 99");
                        }
                    }
                    else
                    {
                        // Attributes without a boundary column write only the choice among
                        // included levels.
                        GetBYOIncludedLevels(resp.IncludedLevels, iAtt, ref lstIncludedChoices, ref lstExcludedChoices);

                        writer.WriteLine("{0} 1", lstIncludedChoices.Count);
                        int iChosenIncluded = 0;
                        for (int iCounter = 0; iCounter < lstIncludedChoices.Count; iCounter++)
                        {
                            for (int att = 0; att < iNumBW; att++)
                            {
                                if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                {
                                    if (att == iAtt)
                                        writer.Write(" {0}", Convert.ToInt32(lstIncludedChoices[iCounter] + 1.1));
                                    else if (att == iSummedAttribute)
                                    {
                                        double dCompositeSummedAttributeValue = dSummedAttributeStart;
                                        if (adSummedWeightingMatrix != null)
                                            dCompositeSummedAttributeValue += adSummedWeightingMatrix[iAtt][Convert.ToInt32(lstIncludedChoices[iCounter] + 0.1)];
                                        dCompositeSummedAttributeValue *= dSummedAttributeRescaleFactor;
                                        writer.Write(" {0}", dCompositeSummedAttributeValue);
                                    }
                                    else
                                        writer.Write(" 0");
                                }
                            }

                            if (bScreenerParameter)
                                writer.Write(" 0");

                            for (int att = 0; att < iNumBW; att++)
                            {
                                if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                    writer.Write(" 0");
                            }
                            writer.WriteLine();

                            if ((lstIncludedChoices[iCounter] + 1) == task[0, iAtt])
                                iChosenIncluded = (iCounter + 1);
                        }

                        //Write 99
                        writer.WriteLine("{0} 99", iChosenIncluded);
                    }
                }
            }
        }

        /// <summary>
        /// Turns every screener concept into a two-concept task. The concept's own values are
        /// paired with an alternative that is zero everywhere except the screener column. The
        /// answer is 1 when the concept's response is 1 and 2 otherwise. The screener column is
        /// written unconditionally here; AddRespondent has already set the flag when such a task
        /// exists.
        /// </summary>
        private void WriteScreenerTask(Respondent resp, Task task)
        {
            int iNumBW = AttributeModel.AttributeCount;
            for (int iChoice = 0; iChoice < task.NumConcepts; iChoice++)
            {
                // Attribute values are written rounded to integer codes, except the summed
                // attribute, which is written as a rescaled value.
                writer.WriteLine("2 1");
                for (int iAtt = 0; iAtt < iNumBW; iAtt++)
                {
                    if (AttributeModel.GetAttributeCodingMethod(iAtt) != AttributeCodingMethod.Conditional)
                    {
                        if (iAtt == iSummedAttribute)
                            writer.Write(" {0}", task[iChoice, iAtt] * dSummedAttributeRescaleFactor);
                        else
                            writer.Write(" {0}", Convert.ToInt32(task[iChoice, iAtt] + .1));
                    }
                }
                // The concept itself carries 0 in the screener column.
                writer.Write(" 0");

                for (int iAtt = 0; iAtt < iNumBW; iAtt++)
                {
                    if (RequiresExtraBYOParameter(iAtt))
                        writer.Write(" 0");
                }
                writer.WriteLine();


                // The second concept has 1 only in the screener column.
                for (int iAtt = 0; iAtt < iNumBW; iAtt++)
                {
                    if (AttributeModel.GetAttributeCodingMethod(iAtt) != AttributeCodingMethod.Conditional)
                        writer.Write(" 0");
                }
                writer.Write(" 1");

                for (int iAtt = 0; iAtt < iNumBW; iAtt++)
                {
                    if (RequiresExtraBYOParameter(iAtt))
                        writer.Write(" 0");
                }
                writer.WriteLine();

                writer.WriteLine("{0} 99", task.Responses[iChoice] == 1 ? 1 : 2);
            }
        }

        /// <summary>
        /// Writes a single task containing all concepts. The answer line gives the 1-based position
        /// of the first response equal to 1.
        /// </summary>
        private void WriteStandardTask(Respondent resp, Task task)
        {
            // More than one response equal to 1 aborts the respondent, because the answer line can
            // name only one concept.
            if (task.Responses.Where(r => r == 1).Count() > 1)
                throw new Exception("The task has more than one response.");

            int iNumBW = AttributeModel.AttributeCount;
            // Task header: concept count, then 1.
            writer.WriteLine("{0} 1", task.NumConcepts);
            for (int iChoice = 0; iChoice < task.NumConcepts; iChoice++)
            {
                for (int iAtt = 0; iAtt < iNumBW; iAtt++)
                {
                    if (AttributeModel.GetAttributeCodingMethod(iAtt) != AttributeCodingMethod.Conditional)
                    {
                        if (iAtt == iSummedAttribute)
                            writer.Write(" {0}", task[iChoice, iAtt] * dSummedAttributeRescaleFactor);
                        else
                            writer.Write(" {0}", Convert.ToInt32(task[iChoice, iAtt] + .1));
                    }
                }
                if (bScreenerParameter)
                    writer.Write(" 0");

                for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                {
                    if (RequiresExtraBYOParameter(iAtt))
                        writer.Write(" 0");
                }
                writer.WriteLine();
            }
            writer.WriteLine("{0} 99", task.Responses.IndexOf(r => r == 1) + 1);
        }

        /// <summary>
        /// For respondents without usable BYO data, writes each boundary attribute's pairwise
        /// threshold tasks without the choice task. Excluded levels are answered 1 and included
        /// levels 2, the same as the second and third groups in WriteBYOTask, except that the
        /// summed column is written as 0.
        /// </summary>
        private void WriteMissingLevelTasks(Respondent resp)
        {
            List<double> lstIncludedChoices = new List<double>();
            List<double> lstExcludedChoices = new List<double>();

            int iNumBW = AttributeModel.AttributeCount;

            bool[] abIncludeBW = new bool[iNumBW];
            abIncludeBW.Initialize(true);

            if (iSummedAttribute != -1)
                abIncludeBW[iSummedAttribute] = false;
            for (int iAtt = 0; iAtt < iNumBW; iAtt++)
            {
                if (AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.Conditional)
                    abIncludeBW[iAtt] = false;
            }

            for (int iAtt = 0; iAtt < iNumBW; iAtt++)
            {
                if (MissingAllLevels(resp.IncludedLevels, iAtt))
                    abIncludeBW[iAtt] = false;
            }

            // Only attributes that remain eligible and have a boundary column produce tasks here.
            // BYO exclusions are not applied, matching ComputeNumExpandedTasks.
            for (int iAtt = 0; iAtt < iNumBW; iAtt++)
            {
                if (abIncludeBW[iAtt] && (RequiresExtraBYOParameter(iAtt)))
                {
                    GetBYOIncludedLevels(resp.IncludedLevels, iAtt, ref lstIncludedChoices, ref lstExcludedChoices);

                    // Each excluded level gives the threshold-versus-level pair answered 1.
                    for (int iCounter = 0; iCounter < lstExcludedChoices.Count; iCounter++)
                    {
                        writer.WriteLine("2 1");
                        for (int att = 0; att < iNumBW; att++)
                        {
                            if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                writer.Write(" 0");
                        }
                        if (bScreenerParameter)
                            writer.Write(" 0");

                        for (int att = 0; att < iNumBW; att++)
                        {
                            if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                            {
                                if (att == iAtt)
                                    writer.Write(" 1");
                                else
                                    writer.Write(" 0");
                            }
                        }
                        writer.WriteLine();

                        for (int att = 0; att < iNumBW; att++)
                        {
                            if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                            {
                                // The level's 1-based code; every other attribute column,
                                // including the summed one, is 0.
                                if (att == iAtt)
                                    writer.Write(" {0}", Convert.ToInt32(lstExcludedChoices[iCounter] + 1.1));
                                else
                                    writer.Write(" 0");
                            }
                        }
                        if (bScreenerParameter)
                            writer.Write(" 0");

                        for (int att = 0; att < iNumBW; att++)
                        {
                            if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                writer.Write(" 0");
                        }
                        writer.WriteLine();
                        writer.WriteLine("1 99");
                    }

                    // Each included level gives the same pair answered 2.
                    for (int iCounter = 0; iCounter < lstIncludedChoices.Count; iCounter++)
                    {
                        writer.WriteLine("2 1");
                        for (int att = 0; att < iNumBW; att++)
                        {
                            if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                                writer.Write(" 0");
                        }
                        if (bScreenerParameter)
                            writer.Write(" 0");

                        for (int att = 0; att < iNumBW; att++)
                        {
                            if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                            {
                                if (att == iAtt)
                                    writer.Write(" 1");
                                else
                                    writer.Write(" 0");
                            }
                        }
                        writer.WriteLine();

                        for (int att = 0; att < iNumBW; att++)
                        {
                            if (AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional)
                            {
                                if (att == iAtt)
                                    writer.Write(" {0}", Convert.ToInt32(lstIncludedChoices[iCounter] + 1.1));
                                else
                                    writer.Write(" 0");
                            }
                        }
                        if (bScreenerParameter)
                            writer.Write(" 0");

                        for (int att = 0; att < iNumBW; att++)
                        {
                            if ((AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Conditional) && (RequiresExtraBYOParameter(att)))
                                writer.Write(" 0");
                        }
                        writer.WriteLine();
                        writer.WriteLine("2 99");
                    }
                }
            }
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Dispose only closes the choice file; calling it more than once is harmless.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        #endregion
    }
}
