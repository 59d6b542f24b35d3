/*
 * Describes the arguments of a grid sort-descriptions-changed event as one array of column sort
 * descriptions. Its metadata class registers it under the name Type returns.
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
    public  class GridSortDescriptionsChangedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridSortDescriptionsChangedEventArgs";
            }
        }

        private  ColumnSortDescriptionDescription[] _sortDescriptions;
        [ClientName("sortDescriptions")]
        public  ColumnSortDescriptionDescription[] SortDescriptions
        {
            get 
            { 
                return _sortDescriptions; 
            }
            set 
            {
                _sortDescriptions = value;
                // Called after the field is set, even when the value is unchanged or null; the
                // name matches the "SortDescriptions" key in the metadata dictionary.
                MarkDirty("SortDescriptions");
            }
        }


        #endregion //Properties
    }
}
