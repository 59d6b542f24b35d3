/*
 * Loads a CSV table of respondents by variables into memory, serves it through the demographic
 * provider interfaces, and writes any provider back in the same layout. Three fields hold the
 * state: variables in column order, ids in the order respondents first appear, and respondents
 * mapping each id to its values keyed by variable label. The editing methods keep ids and
 * respondents in step and rekey the value dictionaries when variables change. Open stores every
 * respondent before building the variables, because type detection and category lists read the
 * stored values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BRASATEC.Application;
using BRASATEC.Files.Readers.Legacy.Csv;
using BRASATEC.Files.Writers.Legacy.Csv;

namespace BRASATEC.Data.IO
{
    /// <summary>
    /// Demographics read from a CSV file: a header row, the respondent id in the first column and
    /// one column per variable. Values are kept as the file's text; the provider holds them in
    /// memory, so edits change the provider, not the file, until it is written again.
    /// </summary>
    public class CSVDemographicProvider : IDemographicFileProvider
    {
        private readonly List<DemographicVariable> variables = new List<DemographicVariable>();
        /// <summary>
        /// Holds respondent order, which the dictionary does not promise; it lists exactly the
        /// dictionary's keys.
        /// </summary>
        private readonly List<string> ids = new List<string>();
        private readonly Dictionary<string, Dictionary<string, string>> respondents = new Dictionary<string, Dictionary<string, string>>();

        private CSVDemographicProvider()
        {
        }

        /// <summary>
        /// Reads the file in the locale's number format and list separator. Given variables set
        /// the kinds and categories of the columns they name; the other columns get a kind from
        /// their values: whole numbers are categorical, other numbers continuous, the rest text.
        /// A cancel in the progress meter stops the reading; the caller checks it.
        /// </summary>
        public static CSVDemographicProvider Open(string file, CultureInfo locale, IEnumerable<DemographicVariable> variables = null, IProgressMeter progress = null)
        {
            locale = locale ?? CultureInfo.InvariantCulture;
            var provider = new CSVDemographicProvider();
            // The whole file is read once just to count its lines, header included, and that count
            // sets the meter's range.
            int lines = File.ReadLines(file).Count();
            if (progress != null)
            {
                progress.Begin();
                progress.EnableCancel(true);
                progress.SetParameters(0, lines);
            }

            using (var reader = new CsvFileReader(file, true, locale))
            {
                var labels = reader.ColumnLabels;
                provider.RespondentIDLabel = labels[0];
                string[] record;
                while ((record = reader.ReadRecord()) != null)
                {
                    if (progress != null)
                    {
                        // A cancelled record is not stored: the loop stops, and the variables are
                        // still built from the respondents already read.
                        progress.IncrementPosition();
                        if (progress.CheckForCancel())
                        {
                            break;
                        }
                    }

                    // Empty lines and blank ids are skipped; a repeated id replaces the earlier
                    // values but keeps its first position.
                    if (record.Length == 0 || string.IsNullOrWhiteSpace(record[0]))
                    {
                        continue;
                    }

                    var values = new Dictionary<string, string>();
                    for (int c = 1; c < labels.Length; c++)
                    {
                        // Missing trailing fields become empty strings, so every respondent has a
                        // key for every column, which DetectType relies on. Example: labels ID,
                        // Age, Region with the record 7, 34 give Age 34 and an empty Region.
                        values[labels[c]] = c < record.Length ? record[c] : string.Empty;
                    }
                    provider.SetRespondent(record[0], values);
                }

                // ToDictionary throws if two given variables share a label; given variables that
                // name no column are ignored.
                var given = (variables ?? Enumerable.Empty<DemographicVariable>()).ToDictionary(v => v.Label);
                foreach (var label in labels.Skip(1))
                {
                    DemographicVariable variable;
                    if (!given.TryGetValue(label, out variable))
                    {
                        // The variable is added before GetCategories because that extension finds
                        // it through the indexer and returns none for an unknown label; only a
                        // Categorical result gets categories.
                        variable = DemographicVariable.Create(provider.DetectType(label, locale), label);
                        provider.variables.Add(variable);
                        variable.Categories = provider.GetCategories(label);
                    }
                    else
                    {
                        provider.variables.Add(variable);
                    }
                }
            }

            return provider;
        }

        /// <summary>
        /// Writes the respondents of any provider as a CSV file that Open reads back: the id
        /// column first, then the variables in order.
        /// </summary>
        public static void Write(IDemographicProvider provider, string file, CultureInfo locale)
        {
            var labels = provider.GetVariableLabels().ToArray();
            var idlabel = (provider as IDemographicFileProvider)?.RespondentIDLabel ?? "Respondent ID";
            using (var writer = new CsvFileWriter(file, locale))
            {
                writer.WriteRecord(new[] { idlabel }.Concat(labels));
                foreach (var id in provider.RespondentIDs)
                {
                    var values = provider.GetRespondent(id);
                    string value;
                    writer.WriteRecord(new[] { id }.Concat(labels.Select(l => values != null && values.TryGetValue(l, out value) ? value : string.Empty)));
                }
            }
        }

        /// <summary>
        /// Blank values are ignored. If none remain, or any value fails to parse in the locale, the
        /// kind is Text; if all are whole numbers it is Categorical, otherwise Continuous. Example:
        /// 1, 2, 3 give Categorical; 1.5 and 2 in the invariant culture give Continuous.
        /// </summary>
        private VariableDataType DetectType(string label, CultureInfo locale)
        {
            var values = ids.Select(id => respondents[id][label]).Where(v => !string.IsNullOrWhiteSpace(v)).ToList();
            double number;
            if (values.Count == 0 || !values.All(v => double.TryParse(v, NumberStyles.Any, locale, out number)))
            {
                return VariableDataType.Text;
            }

            return values.All(v => double.TryParse(v, NumberStyles.Any, locale, out number) && number == Math.Floor(number)) ? VariableDataType.Categorical : VariableDataType.Continuous;
        }

        public string RespondentIDLabel { get; private set; }

        public IEnumerable<DemographicVariable> DemographicVariables
        {
            get { return variables; }
        }

        public DemographicVariable this[string label]
        {
            get { return variables.FirstOrDefault(v => v.Label == label); }
            // Replaces the variable at an existing label and ignores an unknown label; respondent
            // values are not rekeyed.
            set
            {
                int index = variables.FindIndex(v => v.Label == label);
                if (index > -1)
                {
                    variables[index] = value;
                }
            }
        }

        public void AddVariable(DemographicVariable variable)
        {
            variables.Add(variable);
            foreach (var values in respondents.Values)
            {
                values[variable.Label] = string.Empty;
            }
        }

        public void RemoveVariable(string label)
        {
            if (variables.RemoveAll(v => v.Label == label) > 0)
            {
                foreach (var values in respondents.Values)
                {
                    values.Remove(label);
                }
            }
        }

        public void RenameVariable(string oldlabel, string newlabel)
        {
            var variable = this[oldlabel];
            if (variable == null)
            {
                return;
            }

            // The object is renamed in place, so anyone holding it, such as a caller that passed
            // it to Open, sees the new label. A respondent's value already under the new label is
            // overwritten.
            variable.Label = newlabel;
            foreach (var values in respondents.Values)
            {
                string value;
                if (values.TryGetValue(oldlabel, out value))
                {
                    values.Remove(oldlabel);
                    values[newlabel] = value;
                }
            }
        }

        public IEnumerable<string> RespondentIDs
        {
            get { return ids; }
        }

        public Dictionary<string, string> GetRespondent(string id)
        {
            Dictionary<string, string> values;
            // A null id returns null before the lookup, which would throw on a null key. The
            // stored dictionary itself is returned, so changes to it change the provider.
            return id != null && respondents.TryGetValue(id, out values) ? values : null;
        }

        public void SetRespondent(string id, Dictionary<string, string> demographics)
        {
            // A new id is appended to ids and an existing one keeps its place; the dictionary is
            // stored as given.
            if (!respondents.ContainsKey(id))
            {
                ids.Add(id);
            }
            respondents[id] = demographics;
        }

        public void RenameRespondent(string oldid, string newid)
        {
            int index = ids.IndexOf(oldid);
            if (index < 0 || oldid == newid)
            {
                return;
            }

            var values = respondents[oldid];
            respondents.Remove(oldid);
            // If newid already exists, its respondent is dropped, and removing it from ids can
            // shift oldid, so the index is found again. Example: with ids A, B, C, renaming C to A
            // removes A, C moves to position 1, and the result is B, A holding C's values.
            if (respondents.ContainsKey(newid))
            {
                ids.Remove(newid);
                index = ids.IndexOf(oldid);
            }
            ids[index] = newid;
            respondents[newid] = values;
        }

        public void RemoveRespondent(string id)
        {
            if (respondents.Remove(id))
            {
                ids.Remove(id);
            }
        }
    }
}
