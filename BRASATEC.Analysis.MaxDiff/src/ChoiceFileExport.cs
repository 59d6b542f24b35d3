/*
 * Writes MaxDiff choice data as a plain-text design file and a companion label file, and codes
 * each respondent's tasks into choice sets. Create opens the ASCII output and fixes
 * CodedParameterCount from the anchor method. AddRespondent runs Code on one respondent and writes
 * its sets, and the two counters it updates feed GetReport. Code turns each task into one or more
 * coded sets, adding an extra alternative row for dual-response anchors and a two-row set per
 * answered item for direct-binary anchors. WriteAttributeFile can be called any time after Create,
 * and Close or Dispose must follow the last AddRespondent so the writer is flushed and closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using BRASATEC.Lib;

namespace BRASATEC.Analysis.MaxDiff
{
    public class ChoiceFileExport : IDisposable
    {
        /// <summary>
        /// Output path kept so GetReport can name it and WriteAttributeFile can derive the .att
        /// path from it.
        /// </summary>
        private string strFile = string.Empty;
        private StreamWriter writer = null;
        public int ItemCount { get; private set; }
        public AnchorMethod AnchorMethod { get; private set; }
        public MaxDiffIncludedResponses Responses { get; private set; }
        public int CodedParameterCount { get; private set; }
        /// <summary>
        /// Latches on: once any respondent ID is not an integer, this stays true for every later
        /// respondent.
        /// </summary>
        private bool bAlphaNumericIDs = false;
        /// <summary>
        /// Sets actually written, summed over respondents; one DualResponse task answered
        /// AllAreImportant, with both best and worst given and both included, adds 3.
        /// </summary>
        private int iExpandedTasksWritten = 0;
        private int iRespondentsWritten = 0;
        #region Standard

        private ChoiceFileExport() { }
        /// <summary>
        /// Establishes the instance for use
        /// </summary>
        /// <param name="strFile"></param>
        /// <param name="itemcount"></param>
        /// <param name="anchor"></param>
        /// <param name="responses"></param>
        /// <returns></returns>
        public static ChoiceFileExport Create(string strFile, int itemcount, AnchorMethod anchor, MaxDiffIncludedResponses responses)
        {
            var c = new ChoiceFileExport();
            c.strFile = strFile.Copy();
            // With append false, any existing file at strFile is overwritten, and the writer stays
            // open until Close.
            c.writer = new StreamWriter(strFile, false, Encoding.ASCII);
            c.ItemCount = itemcount;
            c.AnchorMethod = anchor;
            c.Responses = responses;
            // Without an anchor one coded column is dropped because the last item serves as the
            // reference, so 10 items give 9 parameters; the anchored methods code all 10, with the
            // anchor as the all-zero alternative.
            if (c.AnchorMethod == AnchorMethod.None)
                c.CodedParameterCount = itemcount - 1;
            else
                c.CodedParameterCount = itemcount;
            return c;
        }
        #endregion

        #region AddRespondent(resp)
        /// <summary>
        /// Adds a respondent to the file representation, will return false if the respondent has no tasks, or if there
        /// was some kind of error encountered.
        /// </summary>
        /// <param name="resp"></param>
        /// <returns></returns>
        public bool AddRespondent(Respondent resp, ref string strResults)
        {
            try
            {
                // Checked before coding, so a respondent whose own ID is the first non-integer one
                // is already renumbered, while respondents written earlier keep their original
                // IDs.
                bAlphaNumericIDs |= !resp.ID.IsInteger();

                BuildRespondent brResp = Code(resp);
                if (brResp.Tasks.Length > 0)
                {
                    string sCaseID = resp.ID;
                    if (bAlphaNumericIDs)
                        sCaseID = (iRespondentsWritten + 1).ToString();

                    // Respondent header: the case ID, a 0, the number of coded columns, the number
                    // of coded sets and a closing 0.
                    writer.WriteLine("{0} 0 {1} {2} 0", sCaseID, CodedParameterCount, brResp.Tasks.Length);
                    foreach (var tsk in brResp.Tasks)
                    {
                        // Each set starts with its row count followed by 1, then one line per
                        // alternative, with every coded value preceded by a space.
                        writer.WriteLine("{0} 1", tsk.X.RowCount());
                        for (int r = 0; r < tsk.X.RowCount(); r++)
                        {
                            for (int c = 0; c < tsk.X.ColumnCount(); c++)
                                writer.Write(" {0}", tsk.X[r][c]);
                            writer.WriteLine();
                        }
                        // The chosen alternative is the row whose Y is 1, written counted from 1
                        // and followed by 99; for Y [0,1,0] the line is "2 99".
                        writer.WriteLine("{0} 99", tsk.Y.IndexOf(v => v == 1) + 1);
                    }
                    // The counters move only after every line of the respondent is written, so
                    // skipped or failed respondents are not reported by GetReport.
                    iExpandedTasksWritten += brResp.Tasks.Length;
                    iRespondentsWritten += 1;
                }
                else
                {
                    // Skipping is reported through strResults and a false return, not an
                    // exception, so the caller decides whether to go on.
                    strResults = string.Format("Respondent {0} was skipped because there were no eligible tasks.", resp.ID);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while coding or writing, including the direct-binary check in Code,
                // comes back as its message with false instead of propagating.
                strResults = ex.Message;
                return false;
            }
            return true;
        }
        #endregion

        #region WriteAttributeFile()
        /// <summary>
        /// Writes the attribute or "levels" file, the one with a .att extension, that tells
        /// the model what the level names are for each coded parameter.
        /// </summary>
        public void WriteAttributeFile(string[] itemlabels)
        {
            // The label file sits beside the export with the .att extension, is overwritten, and
            // uses UTF-8 unlike the ASCII data file.
            using (StreamWriter aw = new StreamWriter(Path.ChangeExtension(strFile, ".att"), false, Encoding.UTF8))
            {
                // itemlabels must hold at least this many entries; without an anchor the last
                // item has no column and so no label. The anchor is the all-zero alternative, so it
                // has no column and no label either.
                for (int i = 0; i < (this.AnchorMethod == AnchorMethod.None ? ItemCount - 1 : ItemCount); i++)
                {
                    // Five lines per coded parameter: the label, a blank line, the label again and
                    // two blank lines.
                    aw.WriteLine(itemlabels[i]);
                    aw.WriteLine();
                    aw.WriteLine(itemlabels[i]);
                    aw.WriteLine();
                    aw.WriteLine();
                }
            }
        }
        #endregion

        #region GetReport()
        /// <summary>
        /// Reports totals from the two counters; on success the message is appended to strResults,
        /// while either failure message replaces what strResults held.
        /// </summary>
        public bool GetReport(ref int iNumRespondentsBuilt, ref int iTotalTasks, ref string strResults)
        {
            try
            {
                iNumRespondentsBuilt = iRespondentsWritten;
                iTotalTasks = iExpandedTasksWritten;

                if (iRespondentsWritten > 0 && iExpandedTasksWritten > 0)
                    strResults += string.Format("\nThe file '{0}' was exported successfully with {1} respondents.\n", strFile, iRespondentsWritten);
                else if (iRespondentsWritten == 0)
                    strResults = "There were no qualified respondents.  The data file may be corrupt, or all respondents were disqualified using respondent filters.";
                else if (iExpandedTasksWritten == 0)
                    strResults = "There were no tasks written for any of the respondents.  The data file may be corrupt, or all tasks were excluded using task filters.";
            }
            catch (Exception ex)
            {
                strResults = ex.Message;
                return false;
            }
            return true;
        }
        #endregion

        #region Close()
        /// <summary>
        /// Closes the export file and releases resources.
        /// </summary>
        public void Close()
        {
            if (writer != null)
            {
                writer.Close();
                // Nulling the writer makes any later Close or Dispose call do nothing.
                writer = null;
            }
        }
        #endregion

        #region Code(resp)
        /// <summary>
        /// Codes a respondent's tasks into the parameter coding for easy export to a file.
        /// EXPECTS: The respondent is "clean" i.e. doesn't have invalid tasks.
        /// </summary>
        public BuildRespondent Code(Respondent resp)
        {
            // Builds a coded copy of the respondent; the demographics array is cloned, so the
            // result does not share that array with resp.
            var br = new BuildRespondent();
            br.ID = resp.ID.Copy();
            br.Weight = resp.Weight;
            if (resp.Demographics != null)
                br.Demographics = (double[])resp.Demographics.Clone();

            List<BuildRespondent.Task> lst = new List<BuildRespondent.Task>();
            foreach (var tsk in resp.Tasks)
            {
                // Under DualResponse or Both, each task's anchor answer picks the coder; Missing
                // falls back to the plain best/worst coding, as does every task under None or
                // DirectBinary.
                if (this.AnchorMethod == AnchorMethod.DualResponse || this.AnchorMethod == AnchorMethod.Both)
                {
                    switch (tsk.AnchorResponse)
                    {
                        case DualAnchorResponse.Missing: lst.AddRange(CodeTask(tsk)); break;
                        case DualAnchorResponse.AllAreImportant: lst.AddRange(CodeTaskAllImportant(tsk)); break;
                        case DualAnchorResponse.SomeAreImportant: lst.AddRange(CodeTaskSomeImportant(tsk)); break;
                        case DualAnchorResponse.NoneAreImportant: lst.AddRange(CodeTaskNoneImportant(tsk)); break;
                    }
                }
                else
                    lst.AddRange(CodeTask(tsk));
            }
            if (this.AnchorMethod == AnchorMethod.DirectBinary || this.AnchorMethod == AnchorMethod.Both)
            {
                // Direct-binary answers must cover every item, the last item too.
                if (resp.ItemAnchorResponses == null || resp.ItemAnchorResponses.Length != ItemCount)
                    throw new Exception("The responses to use for direct-binary anchoring are invalid.");
                // One extra set for each item whose direct-binary answer is known; Unknown answers
                // add nothing.
                for (int i = 0; i < ItemCount; i++)
                {
                    if (resp.ItemAnchorResponses[i] != BinaryAnchorResponse.Unknown)
                    {
                        var tsk = new BuildRespondent.Task();
                        tsk.X = 2.AllocateMatrix<double>(CodedParameterCount);
                        // Two alternatives: row 0 is the item, coded 1 in its own column, and row
                        // 1 is never written here, so it stands for the anchor. GreaterThan picks
                        // row 0 and any other known answer picks row 1, so an item answered
                        // LessThan gives Y [0,1].
                        tsk.Y = new double[] { 0, 0 };

                        // Codes with the anchor flag set, so even the last item gets its own
                        // column; CodedParameterCount is ItemCount here, as the method is anchored.
                        var arr = Code(ItemCount, i, true, 1).ToArray();
                        for (int j = 0; j < CodedParameterCount; j++)
                            tsk.X[0][j] = arr[j];

                        if (resp.ItemAnchorResponses[i] == BinaryAnchorResponse.GreaterThan)
                            tsk.Y[0] = 1;
                        else
                            tsk.Y[1] = 1;
                        lst.Add(tsk);
                    }
                }
            }
            br.Tasks = lst.ToArray();

            return br;
        }
        /// <summary>
        /// Produces up to two sets from one task: a best set with the shown items coded 1 and a
        /// worst set with them coded -1, so the worst pick is modelled as the top pick on negated
        /// utilities. Either set is left out when Responses excludes it or its answer is -1, so a
        /// task can yield none.
        /// </summary>
        private IEnumerable<BuildRespondent.Task> CodeTask(Task task)
        {
            var lst = new List<BuildRespondent.Task>();
            if (Responses != MaxDiffIncludedResponses.Worst && task.Best != -1)
            {
                var tsk = new BuildRespondent.Task();
                // One row per shown item; without an anchor the last item's row is all zeros
                // because Code drops its column.
                tsk.X = task.Items.Length.AllocateMatrix<double>(CodedParameterCount);
                tsk.Y = new double[task.Items.Length];
                for (int i = 0; i < task.Items.Length; i++)
                {
                    var arr = Code(ItemCount, task.Items[i], this.AnchorMethod != AnchorMethod.None, 1);
                    for (int j = 0; j < CodedParameterCount; j++)
                        tsk.X[i][j] = arr.ElementAt(j);
                }
                // Y marks the best item's position within task.Items, not its item number: items
                // {2,5,7} with Best 5 give Y [0,1,0].
                tsk.Y[task.Items.IndexOf(i => i == task.Best)] = 1;
                lst.Add(tsk);
            }
            if (Responses != MaxDiffIncludedResponses.Best && task.Worst != -1)
            {
                var tskw = new BuildRespondent.Task();
                tskw.X = task.Items.Length.AllocateMatrix<double>(CodedParameterCount);
                tskw.Y = new double[task.Items.Length];
                for (int i = 0; i < task.Items.Length; i++)
                {
                    var arrw = Code(ItemCount, task.Items[i], this.AnchorMethod != AnchorMethod.None, -1).ToArray();
                    for (int j = 0; j < CodedParameterCount; j++)
                        tskw.X[i][j] = arrw[j];
                }
                tskw.Y[task.Items.IndexOf(i => i == task.Worst)] = 1;
                lst.Add(tskw);
            }
            return lst;
        }
        /// <summary>
        /// Keeps the normal sets and adds one holding the shown items plus an extra anchor row that
        /// is never written. Items are coded -1 as in a worst set and Y picks the anchor row, so
        /// the anchor is chosen as worst and every shown item ranks above it.
        /// </summary>
        private IEnumerable<BuildRespondent.Task> CodeTaskAllImportant(Task task)
        {
            var lst = new List<BuildRespondent.Task>();
            lst.AddRange(CodeTask(task));

            var tsk = new BuildRespondent.Task();
            tsk.X = (task.Items.Length + 1).AllocateMatrix<double>(CodedParameterCount);
            tsk.Y = new double[task.Items.Length + 1];
            for (int i = 0; i < task.Items.Length; i++)
            {
                var arr = Code(ItemCount, task.Items[i], this.AnchorMethod != AnchorMethod.None, -1).ToArray();
                for (int j = 0; j < CodedParameterCount; j++)
                    tsk.X[i][j] = arr[j];
            }
            tsk.Y[task.Items.Length] = 1;
            lst.Add(tsk);
            return lst;
        }
        /// <summary>
        /// The best and worst sets each gain the extra anchor row but never choose it, so the best
        /// item is picked over the anchor and the worst item is picked as worst ahead of it; a task
        /// with both answers gives two sets of Items.Length + 1 rows.
        /// </summary>
        private IEnumerable<BuildRespondent.Task> CodeTaskSomeImportant(Task task)
        {
            var lst = new List<BuildRespondent.Task>();

            if (Responses != MaxDiffIncludedResponses.Worst && task.Best != -1)
            {
                var tsk = new BuildRespondent.Task();
                tsk.X = (task.Items.Length + 1).AllocateMatrix<double>(CodedParameterCount);
                tsk.Y = new double[task.Items.Length + 1];
                for (int i = 0; i < task.Items.Length; i++)
                {
                    var arr = Code(ItemCount, task.Items[i], this.AnchorMethod != AnchorMethod.None, 1).ToArray();
                    for (int j = 0; j < CodedParameterCount; j++)
                        tsk.X[i][j] = arr[j];
                }
                tsk.Y[task.Items.IndexOf(i => i == task.Best)] = 1;
                lst.Add(tsk);
            }
            if (Responses != MaxDiffIncludedResponses.Best && task.Worst != -1)
            {
                var tskw = new BuildRespondent.Task();
                tskw.X = (task.Items.Length + 1).AllocateMatrix<double>(CodedParameterCount);
                tskw.Y = new double[task.Items.Length + 1];
                for (int i = 0; i < task.Items.Length; i++)
                {
                    var arr = Code(ItemCount, task.Items[i], this.AnchorMethod != AnchorMethod.None, -1).ToArray();
                    for (int j = 0; j < CodedParameterCount; j++)
                        tskw.X[i][j] = arr[j];
                }
                tskw.Y[task.Items.IndexOf(i => i == task.Worst)] = 1;
                lst.Add(tskw);
            }
            return lst;
        }
        /// <summary>
        /// Same shape as CodeTaskAllImportant but with the items coded 1, so picking the anchor row
        /// makes the anchor best and ranks every shown item below it.
        /// </summary>
        private IEnumerable<BuildRespondent.Task> CodeTaskNoneImportant(Task task)
        {
            var lst = new List<BuildRespondent.Task>();
            lst.AddRange(CodeTask(task));

            var tsk = new BuildRespondent.Task();
            tsk.X = (task.Items.Length + 1).AllocateMatrix<double>(CodedParameterCount);
            tsk.Y = new double[task.Items.Length + 1];
            for (int i = 0; i < task.Items.Length; i++)
            {
                var arr = Code(ItemCount, task.Items[i], this.AnchorMethod != AnchorMethod.None, 1).ToArray();
                for (int j = 0; j < CodedParameterCount; j++)
                    tsk.X[i][j] = arr[j];
            }
            tsk.Y[task.Items.Length] = 1;
            lst.Add(tsk);
            return lst;
        }
        /// <summary>
        /// Returns a one-hot vector holding code at the item's position. An item index beyond the
        /// vector, such as the reference item without an anchor, stays all zeros. Example:
        /// itemcount 4, item 3, anchor false gives [0,0,0].
        /// </summary>
        private static IEnumerable<double> Code(int itemcount, int item, bool anchor, double code = 1)
        {
            // The length equals CodedParameterCount because callers pass anchor as true exactly
            // when AnchorMethod is not None, which keeps their copy loops in range.
            double[] arr = new double[anchor ? itemcount : itemcount - 1];
            if (item < arr.Length)
                arr[item] = code;
            return arr;
        }
        #endregion


        /// <summary>
        /// Dispose only closes the writer, so a using block around the export closes the file even
        /// when an exception escapes.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
