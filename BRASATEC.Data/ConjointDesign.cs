using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data
{
    /// <summary>
    /// One product profile of a choice task: a level (or value) per attribute.
    /// </summary>
    public class ConjointConcept
    {
        private double[] adLevels;

        public static ConjointConcept Create(IEnumerable<double> levels)
        {
            return new ConjointConcept { adLevels = levels.ToArray() };
        }

        public int NumAttributes
        {
            get { return adLevels.Length; }
        }

        public double this[int attribute]
        {
            get { return adLevels[attribute]; }
        }
    }

    /// <summary>
    /// The concepts shown together in one choice task.
    /// </summary>
    public class ConjointTask
    {
        private readonly List<ConjointConcept> lstConcepts = new List<ConjointConcept>();

        /// <summary>
        /// A new task with no concepts.
        /// </summary>
        public static ConjointTask Empty
        {
            get { return new ConjointTask(); }
        }

        public void AddConcept(ConjointConcept concept)
        {
            lstConcepts.Add(concept);
        }

        public int NumConcepts
        {
            get { return lstConcepts.Count; }
        }

        public int NumAttributes
        {
            get { return lstConcepts.Count == 0 ? 0 : lstConcepts[0].NumAttributes; }
        }

        public IEnumerable<ConjointConcept> Concepts
        {
            get { return lstConcepts; }
        }

        public double this[int concept, int attribute]
        {
            get { return lstConcepts[concept][attribute]; }
        }
    }

    /// <summary>
    /// One version of a design: its number and its tasks in order.
    /// </summary>
    public class ConjointDesignVersion
    {
        private readonly List<ConjointTask> lstTasks = new List<ConjointTask>();

        public int Version { get; set; }

        public void AddTaskRange(IEnumerable<ConjointTask> tasks)
        {
            lstTasks.AddRange(tasks);
        }

        public int NumTasks
        {
            get { return lstTasks.Count; }
        }

        public IEnumerable<ConjointTask> Tasks
        {
            get { return lstTasks; }
        }

        public ConjointTask this[int task]
        {
            get { return lstTasks[task]; }
        }
    }

    /// <summary>
    /// The versions of a design, found by their version numbers.
    /// </summary>
    public class ConjointDesign
    {
        private readonly Dictionary<int, ConjointDesignVersion> dicVersions = new Dictionary<int, ConjointDesignVersion>();

        public void AddVersion(ConjointDesignVersion version)
        {
            dicVersions[version.Version] = version;
        }

        /// <summary>
        /// The version with the given number, or null.
        /// </summary>
        public ConjointDesignVersion this[int version]
        {
            get
            {
                ConjointDesignVersion found;
                return dicVersions.TryGetValue(version, out found) ? found : null;
            }
        }
    }
}
