/*
 * Carries a list panel key selection change as three arrays of
 * ListPanelPrimaryKeyValueDescription: current, added and removed keys. Setters store the array
 * and call MarkDirty with the property's C# name. Each element is itself a description with its
 * own Key and Value arrays and its own MarkDirty reporting.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelSelectedKeysChangedEventArgsDescription : Description
    { 

		/// <summary>
		/// The arrays start null and are kept by reference. Replacing an element inside an array
		/// does not reach MarkDirty here; only assigning a whole new array does.
		/// </summary>
		private ListPanelPrimaryKeyValueDescription[]  _currentKeys; 
		private ListPanelPrimaryKeyValueDescription[]  _addedKeys; 
		private ListPanelPrimaryKeyValueDescription[]  _removedKeys; 
       public virtual string Type
        {
            get
            {
                return "ListPanelSelectedKeysChangedEventArgs";
            }
        }

        public ListPanelSelectedKeysChangedEventArgsDescription() 
        {
			
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("currentKeys")]
        public ListPanelPrimaryKeyValueDescription[] CurrentKeys
        {
            get
            {
                return _currentKeys;
            }
            set
            {
                _currentKeys = value;
                MarkDirty("CurrentKeys");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("addedKeys")]
        public ListPanelPrimaryKeyValueDescription[] AddedKeys
        {
            get
            {
                return _addedKeys;
            }
            set
            {
                _addedKeys = value;
                MarkDirty("AddedKeys");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("removedKeys")]
        public ListPanelPrimaryKeyValueDescription[] RemovedKeys
        {
            get
            {
                return _removedKeys;
            }
            set
            {
                _removedKeys = value;
                MarkDirty("RemovedKeys");
            }
        }



    }
}
