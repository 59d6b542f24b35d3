/*
 * Holds one respondent's data: an ID, a weight, included-level flags, demographics, priors,
 * incremental level values and an ordered list of tasks. Tasks can only be appended, through
 * AddTask or AddTasks, and the inner list itself is never handed out.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.ACBC {
    public class Respondent {
        private List<Task> lstTasks = new List<Task>();

        public string ID { get; set; }
        public double Weight { get; set; }

        public bool[] IncludedLevels { get; set; }

        /// <summary>
        /// Gives 0 instead of failing when no demographics have been set.
        /// </summary>
        public int DemographicCount {
            get {
                if (Demographics == null) {
                    return 0;
                } else {
                    return Demographics.Length;
                }
            }
        }
        public double[] Demographics { get; set; }

        public int TaskCount {
            get {
                return lstTasks.Count;
            }
        }
        /// <summary>
        /// Builds a new array on each read, so changes to the returned array leave the respondent's
        /// own task list unchanged.
        /// </summary>
        public Task[] Tasks {
            get {
                return lstTasks.ToArray();
            }
        }
        public double[][] Priors { get; set; }
        public double[][] IncrementalLevelValues { get; set; }

        public Respondent() {
            // Each respondent counts once unless a caller sets another weight.
            Weight = 1;
        }

        public void AddTask(Task task) {
            lstTasks.Add(task);
        }
        public void AddTasks(IEnumerable<Task> tasks) {
            lstTasks.AddRange(tasks);
        }
    }
}
