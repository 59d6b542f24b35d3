/*
 * Keeps per-row metadata for a flat data table in a row array that grows as needed, plus a
 * parallel list of each row's data object that is exposed read-only. It also keeps two
 * dictionaries keyed by member UniqueId: one holds IMember instances and one holds
 * DataMemberMetadata that groups rows under a member. AddRowMetadata, Insert and RemoveAt change
 * the row array and the data-object list together, so index i in DataRows and in DataObjects
 * refers to the same row. Member bookkeeping is separate: AddMember registers members,
 * AddDataMemberMetadata attaches rows to them, and the Get methods return null for unknown ids.
 */
using System;
using System.Collections.Generic;

using Synetors.Olap.Data;
using System.Collections.ObjectModel;

namespace Synetors.Olap.FlatData
{
    public class DataTableMetadata
    {
        /// <summary>
        /// DataMemberMetadata per member UniqueId, created on first use by AddDataMemberMetadata.
        /// </summary>
        private IDictionary<int, DataMemberMetadata> _membersMetadata;
        /// <summary>
        /// Registered members by UniqueId; the first registration for an id is kept.
        /// </summary>
        private IDictionary<int, IMember> _members; 
        /// <summary>
        /// Row storage; only the first _size slots hold rows, and after construction the array can
        /// be longer than that.
        /// </summary>
        private DataRowMetadata[] _dataRowsMetadata;
        /// <summary>
        /// Count of used slots in _dataRowsMetadata, reported as RowsCount.
        /// </summary>
        private int _size;
        /// <summary>
        /// Read-only view over _dataObjectsList, created once in the constructor, so it shows later
        /// adds and removes without being rebuilt.
        /// </summary>
        private ReadOnlyCollection<object> _dataObjects;
        private List<object> _dataObjectsList;

        /// <summary>
        /// capacity sizes both the row array and the list; a negative value makes the array
        /// allocation throw. Zero is accepted, and the first add then grows the array.
        /// </summary>
        public DataTableMetadata(int capacity)
        {
            _membersMetadata = new Dictionary<int, DataMemberMetadata>();
            _members = new Dictionary<int, IMember>();
            _dataRowsMetadata = new DataRowMetadata[capacity];
            _dataObjectsList = new List<object>(capacity);
            _dataObjects = new ReadOnlyCollection<object>(_dataObjectsList);
        }

        public ReadOnlyCollection<object> DataObjects
        {
            get
            {
                return _dataObjects;
            }
        }

        public DataRowMetadata[] DataRows
        {
            get
            {
                return _dataRowsMetadata;
            }
        }
        
        public int RowsCount
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// The column count is read from the first row only, on the assumption that every row has
        /// the same property count; it is 0 when there are no rows.
        /// </summary>
        public int ColumnsCount
        {
            get
            {
                if (_size > 0)
                {
                    return _dataRowsMetadata[0].PropertiesCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// Appends the row and its DataObject at position _size, so DataRows and DataObjects stay
        /// index-aligned.
        /// </summary>
        public void AddRowMetadata(DataRowMetadata rowMetadata)
        {
            // When the array is full it grows by a single slot, so each append beyond the initial
            // capacity reallocates and copies the array.
            if (_size == _dataRowsMetadata.Length)
            {
                IncereaseCapacity();
            }

            _dataRowsMetadata[_size++] = rowMetadata;

            _dataObjectsList.Add(rowMetadata.DataObject);
        }

        /// <summary>
        /// Inserts a data row metadata at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rowMetadata"></param>
        public void Insert(int index, DataRowMetadata rowMetadata)
        {
            // Growth happens before the shift so there is room for the row moved off the end.
            // Valid indexes are 0 through RowsCount; with 3 rows and index 1, rows 1..2 move to
            // 2..3 and the new row lands at 1.
            if (_size == _dataRowsMetadata.Length)
            {
                IncereaseCapacity();
            }

            // shift all rows after the index one place to the rights
            Array.Copy(_dataRowsMetadata, index, _dataRowsMetadata, index + 1, _size - index);

            // add the new row metadata
            _dataRowsMetadata[index] = rowMetadata;
            _size++;

            // Keeps DataObjects in the same order as DataRows.
            _dataObjectsList.Insert(index, rowMetadata.DataObject);
        }

        /// <summary>
        /// Removes a data row metadata at 
        /// the specified index.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // The list is changed first, so an out-of-range index throws here before _size or the
            // array is touched.
            _dataObjectsList.RemoveAt(index);

            _size--;
            // Shifts the rows after index one place left; with 4 rows and index 1, _size becomes 3
            // and rows 2..3 move to 1..2.
            Array.Copy(_dataRowsMetadata, index + 1, _dataRowsMetadata, index, _size - index);
            // The array is then trimmed to exactly _size slots, so spare capacity is dropped and
            // the next append grows the array again.
            Array.Resize<DataRowMetadata>(ref _dataRowsMetadata, _size);
        }

        public bool Contains(object dataObject)
        {
            return _dataObjectsList.Contains(dataObject);
        }

        /// <summary>
        /// Gets or creates the member's DataMemberMetadata and adds each given row to it; calling
        /// again for the same member adds more rows to the same instance.
        /// </summary>
        internal DataMemberMetadata AddDataMemberMetadata(IMember member, IEnumerable<DataRowMetadata> dataRowMetadataItems)
        {
            DataMemberMetadata memberMetadata;
            if (!_membersMetadata.TryGetValue(member.UniqueId, out memberMetadata))
            {
                memberMetadata = new DataMemberMetadata(member);
                _membersMetadata.Add(member.UniqueId, memberMetadata);
            }

            foreach (DataRowMetadata dataRowMetadata in dataRowMetadataItems)
            {
                memberMetadata.AddDataRow(dataRowMetadata);
            }
            return memberMetadata;
        }

        /// <summary>
        /// A duplicate id is ignored rather than throwing, and the first member object is kept.
        /// </summary>
        internal void AddMember(IMember member)
        {
            if (!_members.ContainsKey(member.UniqueId))
            {
                _members.Add(member.UniqueId, member);
            }
        }

        internal IMember GetMember(int memberUniqueId)
        {
            IMember member;
            if (_members.TryGetValue(memberUniqueId, out member))
            {
                return member;
            }
            return null;
        }

        internal bool RemoveDataMemberMetadata(int memberUniqueId, DataRowMetadata dataRowMetadata)
        {
            DataMemberMetadata memberMetadata = null;
            // Returns false both when the member has no metadata and when its metadata reports
            // that the row was not removed.
            return _membersMetadata.TryGetValue(memberUniqueId, out memberMetadata) && memberMetadata.RemoveDataRow(dataRowMetadata);

        }

        /// <summary>
        /// Returns the member's row list as held by DataMemberMetadata, or null for an unknown id,
        /// so callers must check for null rather than an empty list.
        /// </summary>
        internal IList<DataRowMetadata> GetMemberDataRows(int memberUniqueId)
        {
            DataMemberMetadata memberMetadata;
            if (_membersMetadata.TryGetValue(memberUniqueId, out memberMetadata))
            {
                return memberMetadata.MetadataItems;
            }
            return null;
        }

        internal DataMemberMetadata GetMemberMetadata(int memberUniqueId)
        {
            DataMemberMetadata memberMetadata;
            if (_membersMetadata.TryGetValue(memberUniqueId, out memberMetadata))
            {
                return memberMetadata;
            }
            return null;
        }

        /// <summary>
        /// Allocates _size + 1 slots, copies the used rows and swaps the new array in; it is called
        /// only when the array is full.
        /// </summary>
        private void IncereaseCapacity()
        {
            // Allocate new mem for results
            DataRowMetadata[] newRowsMetadata = new DataRowMetadata[_size + 1];

            // Copy old contents to new
            Array.Copy(_dataRowsMetadata, 0, newRowsMetadata, 0, _size);

            _dataRowsMetadata = newRowsMetadata;
        }
    }
}
