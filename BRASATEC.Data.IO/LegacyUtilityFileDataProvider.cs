/*
 * Reads a legacy utilities file once, in Open, and answers the individual utilities interface from
 * that in-memory copy. The header becomes an older AttributeModel built by CreateModel. Each
 * respondent's fit and utilities become a UtilityRecord keyed by the id's text, with ids kept in
 * first-seen order. Model converts the stored model to the newer API on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint;
using BRASATEC.Files.Readers.Conjoint.LegacyHbu;
using NewModel = BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Data.IO
{
    /// <summary>
    /// Individual-level utilities read from a legacy utilities file (.hbu) with the 046 reader.
    /// The file names no attributes, so they are labelled "Attribute n"; part-worth attributes get
    /// the file's level labels and the values 1..n, linear attributes n numbered levels, and
    /// user-specified attributes (no parameters in the file) no levels, since a level values file
    /// (.val) supplies those.
    /// </summary>
    public class LegacyUtilityFileDataProvider : IIndividualUtilities
    {
        private readonly List<string> ids = new List<string>();
        private readonly Dictionary<string, UtilityRecord> records = new Dictionary<string, UtilityRecord>();
        private AttributeModel model;

        private LegacyUtilityFileDataProvider()
        {
        }

        public static LegacyUtilityFileDataProvider Open(string file)
        {
            var provider = new LegacyUtilityFileDataProvider();
            using (var reader = new LegacyUtilityFileReader(file))
            {
                int attributecount;
                int[] levelcounts;
                NewModel.AttributeCodingMethod[] codings;
                int[][] interactions;
                string[] labels;
                bool none;
                reader.ReadHeader(out attributecount, out levelcounts, out codings, out interactions, out labels, out none);
                provider.ContainsNoneParameter = none;
                provider.model = CreateModel(levelcounts, codings, interactions, labels);

                int id;
                double fit;
                double[] utilities;
                while (reader.ReadNextRespondent(out id, out fit, out utilities))
                {
                    // A repeated id replaces the earlier record but keeps its first place in ids.
                    var record = new UtilityRecord { ID = id.ToString(), Fit = fit, Utilities = utilities };
                    if (!provider.records.ContainsKey(record.ID))
                    {
                        provider.ids.Add(record.ID);
                    }
                    provider.records[record.ID] = record;
                    // Set for each respondent, so it ends as the length of the last one read.
                    provider.UtilityCount = utilities.Length;
                }
            }

            // Checked after the reader is closed; a file with no respondents makes Open throw.
            if (provider.ids.Count == 0)
            {
                throw new Exception(string.Format("The utilities file '{0}' contains no respondents.", file));
            }

            return provider;
        }

        private static AttributeModel CreateModel(int[] levelcounts, NewModel.AttributeCodingMethod[] codings, int[][] interactions, string[] labels)
        {
            var model = new AttributeModel();
            // label walks the header's labels across attributes. Categorical attributes take one
            // label per level, with values 1..n; Continuous ones skip one label and get levels
            // named 1..n; UserSpecified ones take no labels and get no levels. Example: level
            // counts 3, 4, 2 with codings Effect, any other, Dummy give this: attribute 1 uses
            // labels 0 to 2, attribute 2 skips label 3 and gets levels 1 to 4, and attribute 3
            // gets none.
            int label = 0;
            for (int a = 0; a < levelcounts.Length; a++)
            {
                var coding = AttributeModelConversion.ToOlderCoding(codings[a]);
                // Labels read Attribute1, Attribute2 and so on; categorical attributes are typed
                // Integer and the rest Continuous.
                model.AddAttribute("Attribute" + (a + 1), coding == AttributeCodingMethod.Categorical ? VariableDataType.Integer : VariableDataType.Continuous, coding, AttributeRankOrder.None);
                if (coding == AttributeCodingMethod.Categorical)
                {
                    for (int l = 0; l < levelcounts[a]; l++)
                    {
                        model.AddAttributeLevel(a, labels[label++], l + 1);
                    }
                }
                else if (coding == AttributeCodingMethod.Continuous)
                {
                    label++;
                    for (int l = 0; l < levelcounts[a]; l++)
                    {
                        model.AddAttributeLevel(a, (l + 1).ToString(), l + 1);
                    }
                }
            }

            foreach (var pair in interactions)
            {
                model.AddInteraction(pair[0], pair[1]);
            }

            return model;
        }

        public IAttributeModel GetAttributeModel()
        {
            // Returns the stored model itself, so changes made through it show in later reads of
            // Model.
            return model;
        }

        public IEnumerable<string> RespondentIDs
        {
            get { return ids; }
        }

        public int RespondentCount
        {
            get { return ids.Count; }
        }

        public int UtilityCount { get; private set; }

        public UtilityType UtilityType
        {
            get { return UtilityType.Individual; }
        }

        public bool ContainsNoneParameter { get; private set; }

        public NewModel.IAttributeModel Model
        {
            // Each read builds a fresh object, so changes to it are not kept; level values are
            // copied without defaults.
            get { return AttributeModelConversion.ToNewerModel(model); }
        }

        public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult<IEnumerable<string>>(ids);
        }

        public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken = default(CancellationToken))
        {
            UtilityRecord record;
            // A null or unknown id gives a completed task holding null; the null check keeps
            // TryGetValue from throwing.
            return Task.FromResult(id != null && records.TryGetValue(id, out record) ? record : null);
        }

        public UtilityRecord GetRespondent(string id)
        {
            // The task is already complete, so Result returns without waiting.
            return GetUtilitiesAsync(id).Result;
        }

        /// <summary>
        /// There is nothing to release; the file was closed at the end of Open.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
