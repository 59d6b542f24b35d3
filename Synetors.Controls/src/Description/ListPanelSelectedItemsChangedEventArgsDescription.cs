/*
 * Carries a list panel selection change as three object arrays: the current items, the added items
 * and the removed items. Each setter stores its array and calls MarkDirty with the property's C#
 * name. The Type string is the key under which the matching metadata class registers this class's
 * constructor.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelSelectedItemsChangedEventArgsDescription : Description
    { 

		/// <summary>
		/// All three start null, and nothing here replaces null with an empty array, so readers
		/// must handle both cases. The arrays are held by reference, so later changes to their
		/// elements never reach MarkDirty.
		/// </summary>
		private object[]  _currentItems; 
		private object[]  _addedItems; 
		private object[]  _removedItems; 
       public virtual string Type
        {
            get
            {
                return "ListPanelSelectedItemsChangedEventArgs";
            }
        }

        public ListPanelSelectedItemsChangedEventArgsDescription() 
        {
			
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("currentItems")]
        public object[] CurrentItems
        {
            get
            {
                return _currentItems;
            }
            set
            {
                _currentItems = value;
                MarkDirty("CurrentItems");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("addedItems")]
        public object[] AddedItems
        {
            get
            {
                return _addedItems;
            }
            set
            {
                _addedItems = value;
                MarkDirty("AddedItems");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("removedItems")]
        public object[] RemovedItems
        {
            get
            {
                return _removedItems;
            }
            set
            {
                _removedItems = value;
                MarkDirty("RemovedItems");
            }
        }



    }
}
