/*
 * Describes a change in the flat data source as the rows added and removed, plus the added and
 * removed members, which are passed to the DataProviderSourceChangedInfo base properties. The row
 * lists are required; the member lists may be null.
 */
using System;
using System.Collections.Generic;
using Synetors.Olap.Data;
using System.Linq;

namespace Synetors.Olap.FlatData
{
    public class FlatDataModelProviderSourceChangedInfo : DataProviderSourceChangedInfo
    {
        IList<DataRowMetadata> _newAddedData;
        IList<DataRowMetadata> _deletedData;

        /// <summary>
        /// The row lists must not be null; the member lists are not checked.
        /// </summary>
        public FlatDataModelProviderSourceChangedInfo(
            IList<DataRowMetadata> newAddedDataItems,
            IList<DataRowMetadata> deletedDataItems,
            IList<IMember> newAddedMembers,
            IList<IMember> deletedMembers
            )
        {
            if (newAddedDataItems == null)
            {
                throw new ArgumentNullException("newAddedDataItems");
            }
            if (deletedDataItems == null)
            {
                throw new ArgumentNullException("deletedDataItems");
            }

            // The lists are stored by reference, so later changes by the caller show up in the
            // arrays below.
            _newAddedData = newAddedDataItems;
            _deletedData = deletedDataItems;
            NewAddedMembers = newAddedMembers;
            DeletedMembers = deletedMembers;
        }

        /// <summary>
        /// Each read builds a new array from the list, so callers can modify the result without
        /// touching the stored data.
        /// </summary>
        public DataRowMetadata[] NewAddedData { get { return _newAddedData.ToArray(); } }
        public DataRowMetadata[] DeletedData { get { return _deletedData.ToArray(); } }
    }
}
