/*
 * Holds one choice task: a concepts-by-attributes grid of values, one response per concept, and
 * the task's type. Create builds a task from a ConjointTask design and a response sequence and
 * checks that there is one response per concept. The count properties give 0 while Concepts or
 * Responses is null, so they can be read before either array is set.
 */
using System;
using System.Linq;
using BRASATEC.Data;

namespace BRASATEC.Analysis.ACBC {
    public enum TaskType {
		BYO,
		Screener,
		Standard
    }

    public class Task {
        public TaskType Type { get; set; }

        public double[,] Concepts { get; set; }
        public double[] Responses { get; set; }

        public int NumConcepts {
            get {
                if (Concepts == null) {
                    return 0;
                } else {
                    // Rows of the grid are concepts and columns are attributes; a 3 by 5 grid
                    // gives 3 concepts of 5 attributes each.
                    return Concepts.RowCount();
                }
            }
        }
        public int NumAttributes {
            get {
                if (Concepts == null) {
                    return 0;
                } else {
                    return Concepts.ColumnCount();
                }
            }
        }
        public int NumResponses {
            get {
                if (Responses == null) {
                    return 0;
                } else {
                    return Responses.Length;
                }
            }
        }
        public double this[int concept, int att] {
            get {
                return Concepts[concept, att];
            }
            set {
                Concepts[concept, att] = value;
            }
        }
        /// <summary>
        /// Copies the concept's row into a new list, so changing the result does not change the
        /// grid.
        /// </summary>
        public System.Collections.Generic.IEnumerable<double> this[int concept] {
            get {
                var l = new System.Collections.Generic.List<double>();
                for (var i = 0; i < NumAttributes; i++) {
                    l.Add(this.Concepts[concept, i]);
                }
                return l;
            }
        }
        public bool HasResponse {
            get {
                // True when at least one response is nonzero; responses of {0, 0, 1} give true and
                // {0, 0, 0} give false.
                return Responses.Where(y => y != 0).Count() > 0;
            }
        }
        public Task() {
            Type = TaskType.Standard;
            Concepts = null;
            Responses = null;
        }
        public static Task Create(ConjointTask design, System.Collections.Generic.IEnumerable<double> responses) {
            // The responses are counted here and enumerated again by ToArray below, so the
            // sequence is read twice.
            if (design.NumConcepts != responses.Count()) {
                throw new Exception("The number of responses does not equal the number of concepts.");
            }
            // The new task keeps the Standard type set by the constructor.
            var t = new Task();
            t.Concepts = new double[design.NumConcepts, design.NumAttributes];
            for (var i = 0; i < design.NumConcepts; i++) {
                for (var j = 0; j < design.NumAttributes; j++) {
                   // Copies the design cell by cell, so the task keeps its own values apart from
                   // the design.
                   t[i, j] = design[i, j];
                }
            }
            t.Responses = responses.ToArray();
            return t;
        }
    }
}
