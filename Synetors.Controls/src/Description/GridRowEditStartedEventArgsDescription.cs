/*
 * Has the same shape as the edit-ended description, but for the row-edit-started event: a row
 * index and an item reference string. Each setter stores the value and names the changed property
 * to MarkDirty, and GridRowEditStartedEventArgsDescriptionMetadata uses matching keys.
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
    public  class GridRowEditStartedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridRowEditStartedEventArgs";
            }
        }

        private  int _row;
        [ClientName("row")]
        public  int Row
        {
            get 
            { 
                return _row; 
            }
            set 
            {
                _row = value;
                MarkDirty("Row");
            }
        }


        /// <summary>
        /// Null until set; the setter accepts null and still marks ItemRef dirty.
        /// </summary>
        private  string _itemRef;
        [ClientName("itemRef")]
        public  string ItemRef
        {
            get 
            { 
                return _itemRef; 
            }
            set 
            {
                _itemRef = value;
                MarkDirty("ItemRef");
            }
        }
        #endregion //Properties
    }
}
