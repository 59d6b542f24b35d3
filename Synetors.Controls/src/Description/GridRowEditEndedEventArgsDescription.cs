/*
 * Carries the arguments of a grid row-edit-ended event: a row index and an item reference string.
 * Each setter stores the value, then passes the C# property name to MarkDirty. The metadata class
 * lists the same two names, typing Row as an int number and ItemRef as a data reference.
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
    public  class GridRowEditEndedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridRowEditEndedEventArgs";
            }
        }

        /// <summary>
        /// Stays 0 until it is set.
        /// </summary>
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
