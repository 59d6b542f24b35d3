/*
 * Carries a data commit event's id and its array of DataSourceAggregatedResultDescription changes
 * as a description object; each setter stores its value and then calls MarkDirty with the property
 * name.
 */
using System;

#pragma warning disable 0169
#pragma warning disable 0649

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class GridDataCommittedEventArgsDescription : Description
    {
		public GridDataCommittedEventArgsDescription() { }
		public virtual string Type { get { return "GridDataCommittedEventArgs"; } }


        /// <summary>
        /// An int id that is 0 until set; no uniqueness or range check is made.
        /// </summary>
        private int _commitID;
        /// <summary>Gets or sets the CommitID property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("commitID")]
        public int CommitID
        {
            get 
            {
                return _commitID;
            }
            set 
            {
                this._commitID = value;
                this.MarkDirty("CommitID");
            }
        }

        /// <summary>
        /// Stores the array reference, so editing its elements later does not call MarkDirty; only
        /// assigning a new or null array does.
        /// </summary>
        private Synetors.Controls.Description.DataSourceAggregatedResultDescription[] _changes;
        /// <summary>Gets or sets the Changes property of the object.</summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("changes")]
        public Synetors.Controls.Description.DataSourceAggregatedResultDescription[] Changes
        {
            get 
            {
                return _changes;
            }
            set 
            {
                this._changes = value;
                this.MarkDirty("Changes");
            }
        }

    }
}
