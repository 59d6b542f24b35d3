/*
 * Describes the arguments of a grid group-descriptions-changed event as a single array of column
 * group descriptions. Its metadata class registers it under the name that Type returns.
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
    public  class GridGroupDescriptionsChangedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridGroupDescriptionsChangedEventArgs";
            }
        }

        private  ColumnGroupDescriptionDescription[] _groupDescriptions;
        [ClientName("groupDescriptions")]
        public  ColumnGroupDescriptionDescription[] GroupDescriptions
        {
            get 
            { 
                return _groupDescriptions; 
            }
            set 
            {
                _groupDescriptions = value;
                // "GroupDescriptions" is the same text as the key in the metadata dictionary.
                // MarkDirty is called even when the same array is assigned again.
                MarkDirty("GroupDescriptions");
            }
        }


        #endregion //Properties
    }
}
