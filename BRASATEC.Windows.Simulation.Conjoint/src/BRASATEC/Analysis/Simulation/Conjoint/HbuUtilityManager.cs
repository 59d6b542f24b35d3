using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Data.IO;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// The utility runs of a project made from legacy utility files (.hbu), each read whole into
    /// memory and kept under its label; the first is the file the project was made from, labelled
    /// with its file name. The runs' Dispose does nothing, so callers may dispose a run after use
    /// and get it again.
    /// </summary>
    internal class HbuUtilityManager : IUtilityRunManager
    {
        private readonly List<string> labels = new List<string>();
        private readonly Dictionary<string, IUtilityDataProvider> runs = new Dictionary<string, IUtilityDataProvider>();

        public HbuUtilityManager(string file)
        {
            Add(LegacyUtilityFileDataProvider.Open(file), Path.GetFileNameWithoutExtension(file));
            SelectedUtilityRun = labels[0];
        }

        public int RunCount
        {
            get { return labels.Count; }
        }

        public IEnumerable<string> RunLabels
        {
            get { return labels.ToList(); }
        }

        public string SelectedUtilityRun { get; set; }

        public IUtilityDataProvider GetRun(string label)
        {
            IUtilityDataProvider run;
            return label != null && runs.TryGetValue(label, out run) ? run : null;
        }

        public IUtilityDataProvider GetRun(int index)
        {
            return runs[labels[index]];
        }

        public void Add(IUtilityDataProvider run, string label)
        {
            if (!runs.ContainsKey(label))
            {
                labels.Add(label);
            }
            runs[label] = run;
        }

        public void Remove(string label)
        {
            if (runs.Remove(label))
            {
                labels.Remove(label);
                if (SelectedUtilityRun == label)
                {
                    SelectedUtilityRun = labels.FirstOrDefault();
                }
            }
        }
    }
}
