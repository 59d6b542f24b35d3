/*
 * Reads a conjoint design from a CSV file in which each row is one concept: a version number, a
 * task number, a concept number and one value per attribute. Open skips an optional header and
 * then reads the leading rows of version 0 as fixed tasks. Each ReadNextVersion call gathers the
 * next run of rows sharing a version number and returns a ConjointDesignVersion with the fixed
 * tasks placed before that version's own tasks. One row of look-ahead links ReadFixedDesigns to
 * the first ReadNextVersion call and each call to the next, so rows must be read in order.
 * NumAttributes is set by the first tasks read and checked against every later version.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
    public class DesignFile : IDisposable
    {
        #region DesignFileLine
        /// <summary>
        /// One parsed design row; unlike the choice file, it has no response column.
        /// </summary>
        private class DesignFileLine
        {
            public int Version = -1;
            public int Task = -1;
            public int Concept = -1;
            public double[] Attributes;

            #region Create
            /// <summary>
            /// Takes the first three tokens as version, task and concept and all the rest as
            /// attributes, so 5 tokens give 2 attributes. Null tokens return null. Fewer than 4
            /// tokens throws, as does any token that does not convert, including a blank attribute,
            /// since an empty string does not convert to a number.
            /// </summary>
            public static DesignFileLine Create(string[] astrTokens, CultureInfo locale)
            {
                if (astrTokens == null)
                {
                    return (null);
                }
                if (astrTokens.Length < 4)
                {
                    throw new Exception("There are not enough tokens to create a task.");
                }
                DesignFileLine line = new DesignFileLine();
                try
                {
                    int nToken = 0;
                    line.Version = Convert.ToInt32(astrTokens[nToken++], locale);
                    line.Task = Convert.ToInt32(astrTokens[nToken++], locale);
                    line.Concept = Convert.ToInt32(astrTokens[nToken++], locale);
                    line.Attributes = new double[astrTokens.Length - 3];
                    for (int i = 0; i < line.Attributes.Length; i++)
                    {
                        line.Attributes[i] = Convert.ToDouble(astrTokens[nToken++], locale);
                    }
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
        private BRASATEC.Data.IO.CSVFileReader filData;
        /// <summary>
        /// Row read last. After ReadFixedDesigns it is the first row of a non-zero version; after
        /// each ReadNextVersion call it is the first row of the next version; at the end it is null
        /// or empty.
        /// </summary>
        private string[] astrLastLine;
        /// <summary>
        /// Version 0 tasks; empty if the data does not start with version 0 rows.
        /// </summary>
        private List<ConjointTask> lstFixedDesign = new List<ConjointTask>();
        private List<string> lstAttributeLabels = new List<string>();
        #endregion

        #region Properties
        /// <summary>
        /// Stays -1 until the fixed tasks or a version set it.
        /// </summary>
        public int NumAttributes { get; private set; }
        /// <summary>
        /// Returns a new array on each call; empty when there is no header row.
        /// </summary>
        public string[] AttributeLabels { get { return (lstAttributeLabels.ToArray()); } }
        #endregion

        #region Constructor
        private DesignFile()
        {
            NumAttributes = -1;
        }
        /// <summary>
        /// Calls Close, which does nothing when the reader is already null.
        /// </summary>
        ~DesignFile()
        {
            Close();
        }
        #endregion

        #region Open
        public static DesignFile Open(string strFileName, CultureInfo locale)
        {
            DesignFile rval = (new DesignFile()
            {
                strFileName = strFileName,
                cultLocale = locale,
                filData = BRASATEC.Data.IO.CSVFileReader.Open(strFileName, locale)
            });
            // ReadHeader must run first so the header row is not taken as version 0 data.
            // ReadFixedDesigns must run before any ReadNextVersion call so the fixed tasks are
            // known.
            rval.ReadHeader();
            rval.ReadFixedDesigns();
            return (rval);
        }
        #endregion

        #region Close
        public void Close()
        {
            if (filData != null)
            {
                filData.Close();
                filData = null;
            }
        }
        #endregion

        #region ReadNextVersion
        /// <summary>
        /// Starts with the held row, then reads rows until the version number changes, an empty row
        /// appears or the file ends, and keeps the row that changed it for the next call. Returns
        /// false, with ver null, when no rows remain. The rows of a version must be adjacent; a
        /// version number that comes back forms a separate version.
        /// </summary>
        public bool ReadNextVersion(out ConjointDesignVersion ver)
        {
            ver = null;
            if (filData == null)
            {
                throw new Exception("The file has not been opened.");
            }
            try
            {
                List<DesignFileLine> lstDesign = new List<DesignFileLine>();
                if ((astrLastLine != null) && (astrLastLine.Length > 0))
                {
                    lstDesign.Add(DesignFileLine.Create(astrLastLine, cultLocale));
                }
                while (true)
                {
                    astrLastLine = filData.ReadLine();
                    if ((astrLastLine == null) || (astrLastLine.Length == 0))
                    {
                        break;
                    }
                    DesignFileLine line = DesignFileLine.Create(astrLastLine, cultLocale);
                    if ((lstDesign.Count >= 1) && (lstDesign[0].Version != line.Version))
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
                    ver = new ConjointDesignVersion();
                    ver.Version = lstDesign[0].Version;
                    ver.AddTaskRange(lstFixedDesign); // Add any fixed designs
                    ver.AddTaskRange(ConvertToTaskList(lstDesign));
                    // Index lstFixedDesign.Count is the version's first own task: with 2 fixed
                    // tasks it is ver[2]. Only that task's attribute count is compared.
                    if (NumAttributes == -1)
                    {
                        NumAttributes = ver[lstFixedDesign.Count].NumAttributes;
                    }
                    else if (NumAttributes != ver[lstFixedDesign.Count].NumAttributes)
                    {
                        throw new Exception("Two design versions have different numbers of attributes.");
                    }
                }
            }
            catch (Exception exc)
            {
                // Parse errors and the attribute-count mismatch are rethrown with the file name
                // and the reader's current line.
                throw new Exception(string.Format("Error in '{0}' on line {1}:\n{2}",
                                                  strFileName, filData.Line, exc.Message));
            }
            return (ver != null);
        }
        #endregion

        #region ReadHeader
        /// <summary>
        /// As with the choice file header, a row with any non-numeric token becomes labels, here
        /// without only the first three columns. An all-numeric first row is rewound and read as
        /// data. For example, Version,Task,Concept,"Color",Size gives Color and Size.
        /// </summary>
        private void ReadHeader()
        {
            try
            {
                string[] astrLine = filData.ReadLine();
                if (astrLine == null)
                {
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
                    lstAttributeLabels.RemoveRange(0, 3); // Remove version, task, and concept

                    // Remove quote marks
                    for (int i = 0; i < lstAttributeLabels.Count; i++)
                    {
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

        #region ReadFixedDesigns
        /// <summary>
        /// Reads rows while their version is 0; the first row of another version stops the loop and
        /// is held in astrLastLine. The attribute count of the first fixed task sets NumAttributes.
        /// </summary>
        private void ReadFixedDesigns()
        {
            try
            {
                List<DesignFileLine> lstDesign = new List<DesignFileLine>();
                // When called from Open, astrLastLine is still null here, so reading begins at the
                // first data row.
                if ((astrLastLine != null) && (astrLastLine.Length > 0))
                {
                    lstDesign.Add(DesignFileLine.Create(astrLastLine, cultLocale));
                }
                while (true)
                {
                    astrLastLine = filData.ReadLine();
                    if ((astrLastLine == null) || (astrLastLine.Length == 0))
                    {
                        break;
                    }
                    DesignFileLine line = DesignFileLine.Create(astrLastLine, cultLocale);
                    if (line.Version != 0)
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
                    lstFixedDesign = ConvertToTaskList(lstDesign);
                    NumAttributes = lstFixedDesign[0].NumAttributes;
                }
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error in '{0}' on line {1}:\n{2}",
                                                  strFileName, filData.Line, exc.Message));
            }
        }
        #endregion

        #region ConvertToTaskList
        /// <summary>
        /// Starts a new ConjointTask each time the task number changes between adjacent rows; tasks
        /// 1,1,2,2,2 give tasks of 2 and 3 concepts. lstDesign must not be empty.
        /// </summary>
        private List<ConjointTask> ConvertToTaskList(List<DesignFileLine> lstDesign)
        {
            List<ConjointTask> rval = new List<ConjointTask>();
            ConjointTask task = ConjointTask.Empty;
            int nTaskNumber = lstDesign[0].Task;
            for (int i = 0; i < lstDesign.Count; i++)
            {
                if (lstDesign[i].Task != nTaskNumber)
                {
                    rval.Add(task);
                    task = ConjointTask.Empty;
                    nTaskNumber = lstDesign[i].Task;
                }
                task.AddConcept(ConjointConcept.Create(lstDesign[i].Attributes));
            }
            // Adds the last task, which the loop never closes.
            if (task.NumConcepts > 0)
            {
                rval.Add(task);
            }
            return (rval);
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            Close();
        }
        #endregion
    }
}
