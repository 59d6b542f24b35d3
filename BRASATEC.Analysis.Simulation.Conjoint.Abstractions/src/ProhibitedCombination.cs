/*
 * Describes a prohibited combination as concepts, each an array of attribute and level pairs, and
 * decides when two combinations count as the same. Matching ignores order at both levels: each
 * concept is looked for among all concepts of the other combination, and each pair among all pairs
 * of the other concept, comparing Attribute and Level. The class is also its own equality comparer
 * for whole combinations and for pair arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class ProhibitedCombination : IEquatable<ProhibitedCombination>, IEqualityComparer<ProhibitedCombination>, IEqualityComparer<ProhibitedCombination.AttributeLevelPair[]>
    {
        #region Constants
        public const int NA = 0;
        public const int AllLevels = -1;
        #endregion

        /// <summary>
        /// ConceptCount is the row count of Concepts, and the indexer returns the stored concept
        /// array itself.
        /// </summary>
        public AttributeLevelPair[][] Concepts { get; set; }
        public int ConceptCount { get { return this.Concepts.RowCount(); } }
        public AttributeLevelPair[] this[int idx]
        {
            get { return this.Concepts[idx]; }
        }

        #region Public Methods
        public override bool Equals(object obj)
        {
            var p = obj as ProhibitedCombination;
            // null, or an object that is not a ProhibitedCombination, gives false.
            return (p == null) ? false : Equals(p);
        }

        /// <summary>
        /// GetHashCode uses only the concept count, which Equals requires to match, so equal
        /// combinations always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ConceptCount;
        }

        /// <summary>
        /// Two concepts with pairs (1,2),(3,4) and (5,6) print as "ProhibitedCombination: [(1, 2),
        /// (3, 4)], [(5, 6)]".
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ProhibitedCombination: ");
            for (int conceptidx = 0; conceptidx < this.ConceptCount; conceptidx++)
            {
                str.Append('[');
                for (int attidx = 0; attidx < this.Concepts[conceptidx].Length; attidx++)
                {
                    str.Append(string.Format("({0}, {1})", this.Concepts[conceptidx][attidx].Attribute, this.Concepts[conceptidx][attidx].Level));
                    if (attidx < this.Concepts[conceptidx].Length - 1)
                        str.Append(", ");
                }
                str.Append(']');

                if (conceptidx < this.ConceptCount - 1)
                    str.Append(", ");
            }

            return str.ToString();
        }

        #endregion

        #region IEquatable<ProhibitedCombination> Members
        /// <summary>
        /// other must not be null. Counts are compared first, then each concept of this must match
        /// some concept of other. The inner Equals call resolves to the AttributeLevelPair[]
        /// overload.
        /// </summary>
        public bool Equals(ProhibitedCombination other)
        {
            if (ConceptCount != other.ConceptCount) return false;

            for (int i = 0; i < ConceptCount; i++)
            {
                bool same = false;
                // The scan does not stop at the first match; only whether some concept of other
                // matches is recorded.
                for(int j=0;j<other.ConceptCount;j++)
                    if (Equals(Concepts[i], other.Concepts[j]))
                        same = true;

                if (same == false)
                    return false;
            }

            return true;
        }

        #endregion

        #region IEqualityComparer<ProhibitedCombination> Members
        /// <summary>
        /// Each side must match the other, so [A,A] and [A,B] are not taken for duplicates.
        /// </summary>
        public bool Equals(ProhibitedCombination x, ProhibitedCombination y)
        {
            return x.Equals(y) && y.Equals(x);
        }

        public int GetHashCode(ProhibitedCombination obj)
        {
            return obj.GetHashCode();
        }
        #endregion

        #region IEqualityComparer<AttributeLevelPair[]> Members

        /// <summary>
        /// The lengths must match, then every pair of x must have a pair in y with the same
        /// Attribute and Level, wherever it sits. For example, [(1,2),(3,4)] equals [(3,4),(1,2)].
        /// </summary>
        public bool Equals(AttributeLevelPair[] x, AttributeLevelPair[] y)
        {
            if (x.Length != y.Length) return false;

            for (var i = 0; i < x.Length; i++)
                if (y.Where(p => p.Attribute == x[i].Attribute && p.Level == x[i].Level).Any() == false)
                    return false;

            return true;
        }

        /// <summary>
        /// This hashes by length only, which is consistent with the content-based Equals
        /// above.
        /// </summary>
        public int GetHashCode(AttributeLevelPair[] obj)
        {
            return obj.Length;
        }
        #endregion

        /// <summary>
        /// This class has no equality of its own, so pairs are only matched by comparing their
        /// Attribute and Level values, as the pair-array Equals does.
        /// </summary>
        public class AttributeLevelPair
        {
            public int Attribute { get; set; }
            public int Level { get; set; }
        }
    }
}
