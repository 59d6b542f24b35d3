/*
 * Holds the arguments of a grid data-committing event as a description object: a commit number and
 * an array of change descriptions. Each setter stores the value and then passes the property's C#
 * name to MarkDirty. GridDataCommittingEventArgsDescriptionMetadata registers this class under the
 * same type name and uses the same property names as its keys.
 */
using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

#region Synetors Namespaces
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public  class GridDataCommittingEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridDataCommittingEventArgs";
            }
        }

        private  DataSourceAggregatedResultDescription[] _changes;
        [ClientName("changes")]
        public  DataSourceAggregatedResultDescription[] Changes
        {
            get 
            { 
                return _changes; 
            }
            set 
            {
                // The array reference is kept as given, with no copy or null check.
                _changes = value;
                MarkDirty("Changes");
            }
        }


        private  int _commitID;
        [ClientName("commitID")]
        public  int CommitID
        {
            get 
            { 
                return _commitID; 
            }
            set 
            {
                _commitID = value;
                MarkDirty("CommitID");
            }
        }
        #endregion //Properties
    }
}
