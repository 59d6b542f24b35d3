/*
 * Models the axes of a query result: an Axis holds an ordered list of Tuple positions, each a
 * read-only list of AxisMember items, and builds a PositionResolver over them. Tuple and
 * AxisMember implement the position interfaces with string keys, each member giving its unique
 * name as key, its caption as sort key, and its parent unique name, hierarchy unique name and
 * level number for hierarchical placement. AxisMember decodes a packed display-info value into a
 * child count and two flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Synetors.Olap.Core.Data
{
    internal class Axis
    {
        public Axis(IEnumerable<Tuple> tuples, int tupleSize)
        {
            // Tuples is a copy made with ToList, while the resolver receives the original
            // sequence, so a lazily built sequence may be enumerated again.
            this.Tuples = tuples.ToList();
            this.TupleSize = tupleSize;
            this.PositionResolver = new PositionResolver<string, object>(tuples, tupleSize);
        }

        public PositionResolver<string, object> PositionResolver { get; set; }

        public string Name { get; set; }

        public int TupleSize { get; private set; }

        public List<Tuple> Tuples { get; private set; }
    }

    internal class Tuple : IPosition<string, object>
    {
        public Tuple(IList<AxisMember> members)
        {
            // Wraps the given list without copying it, so later changes to that list show through
            // Members.
            this.Members = new ReadOnlyCollection<AxisMember>(members);
        }

        public ReadOnlyCollection<AxisMember> Members { get; private set; }

        #region IPosition members

        public IEnumerable<IPositionItem<string, object>> GetItems()
        {
            return this.Members;
        }

        public int ItemsCount
        {
            get { return this.Members.Count; }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any item that is not an AxisMember.
        /// </summary>
        public int IndexOf(IPositionItem<string, object> positionItem)
        {
            return this.Members.IndexOf((AxisMember)positionItem);
        }

        public IPositionItem<string, object> this[int itemIndex]
        {
            get { return this.Members[itemIndex]; }
        }

        /// <summary>
        /// A tuple always reports itself non-empty, whatever its member count.
        /// </summary>
        public bool IsEmpty
        {
            get { return false; }
        }

        #endregion
    }

    internal class AxisMember : IHierarchicalPositionItem<string, object>
    {
        public AxisMember()
        {
            this.Properties = new Dictionary<string, string>();
        }

        public string UniqueName { get; set; }

        public string Caption { get; set; }

        public string LevelUniqueName { get; set; }

        public string HierarchyUniqueName { get; set; }

        public int LevelNumber { get; set; }

        /// <summary>
        /// Packs two flags and a child count: bit 0x10000 marks a drilled-down member, bit 0x20000
        /// marks a parent the same as the previous member's, and the remaining bits hold the child
        /// count.
        /// </summary>
        public uint DisplayInfo { get; set; }

        public int ChildCount
        {
            // Clears only the two flag bits and keeps all others; for example 0x30005 gives 5, and
            // any bits above 0x20000 stay in the count.
            get { return (int)(this.DisplayInfo & ~0x10000u & ~0x20000u); }
        }

        public bool DrilledDown
        {
            get { return (this.DisplayInfo & 0x10000u) == 0x10000u; }
        }

        public bool ParentSameAsPrev
        {
            get { return (this.DisplayInfo & 0x20000u) == 0x20000u; }
        }

        public Dictionary<string, string> Properties { get; set; }

        public IPosition<string, object> Position { get; set; }

        #region IPositionItem Members

        public string Key
        {
            get { return this.UniqueName; }
        }

        public object SortKey
        {
            get
            {
                decimal numericCaption;
                // A numeric caption such as "12" returns the decimal 12, anything else, including
                // null, returns the caption string; TryParse follows the current culture.
                if (decimal.TryParse(this.Caption, out numericCaption))
                {
                    return numericCaption;
                }

                return this.Caption;
            }
        }

        public int Ordinal { get; set; }

        #endregion

        #region IHierarchicalPositionItem Members

        public string HierarchyKey
        {
            get { return this.HierarchyUniqueName; }
        }

        public string ParentKey
        {
            get 
            {
                string parentUniqueName;
                // A missing PARENT_UNIQUE_NAME property leaves the out value null, so such a
                // member reports no parent.
                Properties.TryGetValue("PARENT_UNIQUE_NAME", out parentUniqueName);
                return parentUniqueName;
            }
        }

        public int Depth
        {
            get { return LevelNumber; }
        }

        /// <summary>
        /// True only when the child count taken from DisplayInfo is positive.
        /// </summary>
        public bool IsExpandable
        {
            get { return this.ChildCount > 0; }
        }

        #endregion
    }
}
