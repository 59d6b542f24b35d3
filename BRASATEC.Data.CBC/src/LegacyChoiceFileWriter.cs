using System;
using System.IO;
using System.Text;
using System.Globalization;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Writes a .cho or .chs file section by section.
    /// </summary>
    public class LegacyChoiceFileWriter : IDisposable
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
        
        private StreamWriter writer;
        private bool bConstantSum;
        private int iNumAttributes;
        /// <summary>
        /// Fixed at Create and written to every respondent header regardless of the respondent's
        /// own tasks.
        /// </summary>
        private ChoiceTaskNoneOption enumNone;
        /// <summary>
        /// A fixed culture keeps a dot as the decimal separator, which the reader expects when it
        /// parses with the invariant culture.
        /// </summary>
        CultureInfo locale = CultureInfo.CreateSpecificCulture("en-US");

        LegacyChoiceFileWriter()
        {
        }

        /// <summary>
        /// Creates a new .cho or .chs file for writing respondents' data.
        /// </summary>
        /// <param name="strFile">The path of the .cho or .chs file to create.</param>
        /// <param name="none">The type of none task option present in the data.</param>
        /// <returns>A LegacyChoiceFileWriter to write the data.</returns>
        public static LegacyChoiceFileWriter Create(string strFile, ChoiceTaskNoneOption none)
        {
            return new LegacyChoiceFileWriter()
            {
                writer = new StreamWriter(strFile, false, Encoding.ASCII),
                bConstantSum = strFile.EndsWith(".chs", true, null),
                enumNone = none
            };
        }

        /// <summary>
        /// Adds a respondent to the file.
        /// </summary>
        /// <param name="resp">The respondent to add.</param>
        public void AddRespondent(CBCRespondent resp)
        {
            //Write one respondent:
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
            // (If constant sum)
            // (Per concept)
            //Concept levels (one per attribute), then the response
            // (Else)
            //Number of elements (always 1)
            // (Per concept, excluding the none concept)
            //Concept levels (one per attribute)
            //Response level and time (and dual none response and time)
            //
            // (Repeat for each task)...
            // (Repeat for each respondent)...

            if (resp.TaskCount > 0)
            {
                // The first respondent with tasks fixes the attribute count; one with none writes
                // the current count, 0 if still unset.
                if (iNumAttributes == 0)
                    iNumAttributes = resp.Tasks[0].NumAttributes;
                else if (resp.Tasks[0].NumAttributes != iNumAttributes)
                    throw new Exception(string.Format("The number of attributes {0} for respondent {1} does not match the previous respondents.", resp.Tasks[0].NumAttributes, resp.ID));
            }

            int iNoneOption = 0;
            switch (enumNone)
            {
                case ChoiceTaskNoneOption.Present:
                    iNoneOption = 1;
                    break;
                case ChoiceTaskNoneOption.DualResponse:
                    iNoneOption = 2;
                    // The .chs layout has no place for the dual response code, so the combination
                    // is refused before anything is written.
                    if (bConstantSum)
                        throw new Exception("A .chs file is not compatible with dual-response none.");
                    break;
            }

            writer.WriteLine("{0} {1} {2} {3} {4}", resp.ID, resp.DemographicCount, iNumAttributes, resp.TaskCount, iNoneOption);

            if (resp.DemographicCount > 0)
            {
                for (int d = 0; d < resp.DemographicCount; d++)
                {
                    writer.Write("{0} ", resp.Demographics[d].ToString(locale));
                }
                writer.WriteLine();
            }

            //Write each task.
            if (bConstantSum)
            {
                for (int t = 0; t < resp.TaskCount; t++)
                {
                    writer.WriteLine("{0}", resp.Tasks[t].NumConcepts);
                    for (int c = 0; c < resp.Tasks[t].NumConcepts; c++)
                    {
                        for (int a = 0; a < resp.Tasks[t].NumAttributes; a++)
                        {
                            writer.Write("{0} ", resp.Tasks[t][c, a].ToString(locale));
                        }
                        writer.WriteLine("{0}", resp.Tasks[t].Responses[c].ToString(locale));
                    }
                }
            }
            else
            {
                for (int t = 0; t < resp.TaskCount; t++)
                {
                    // The none concept is held in memory but not written, since the reader adds it
                    // back; for example 4 concepts with one as none write 3.
                    int iElements = resp.Tasks[t].NumConcepts;
                    if (enumNone == ChoiceTaskNoneOption.Present)
                        --iElements;
                    // The 1 is the elements count, so the reader expects exactly one response and
                    // time pair.
                    writer.WriteLine("{0} 1", iElements);

                    for (int c = 0; c < resp.Tasks[t].NumConcepts; c++)
                    {
                        // The none concept is the first all-zero row; a real concept whose values
                        // are all zero would be skipped too.
                        if (enumNone == ChoiceTaskNoneOption.Present && c == resp.Tasks[t].NoneConceptIndex)
                            continue;
                        for (int a = 0; a < resp.Tasks[t].NumAttributes; a++)
                        {
                            writer.Write("{0} ", resp.Tasks[t][c, a].ToString(locale));
                        }
                        writer.WriteLine();
                    }

                    // Writes the first concept whose response is 1, counted from 1; with no such
                    // concept it writes 0.
                    writer.Write("{0} {1}", resp.Tasks[t].Responses.IndexOf(d => d == 1) + 1, resp.Tasks[t].ResponseTime);
                    if (enumNone == ChoiceTaskNoneOption.DualResponse)
                    {
                        // Writes the code and time the reader expects after the main response.
                        switch (resp.Tasks[t].DualResponseChoice)
                        {
                            case DualNoneResponse.Missing:
                                writer.Write(" 0 {0}", resp.Tasks[t].DualResponseTime);
                                break;
                            case DualNoneResponse.WouldChoose:
                                writer.Write(" 1 {0}", resp.Tasks[t].DualResponseTime);
                                break;
                            case DualNoneResponse.WouldNotChoose:
                                writer.Write(" 2 {0}", resp.Tasks[t].DualResponseTime);
                                break;
                        }
                    }
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Closes the file if it is open.
        /// </summary>
        public void Close()
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }

        /// <summary>
        /// Disposes of the file if not already done so.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
