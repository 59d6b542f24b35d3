/*
 * Describes a list panel primary key as two arrays, key names and values, whose setters store the
 * array and call MarkDirty. A static __marshalByValue flag is set to true, with an alias equal to
 * the Type string. The metadata table lists __marshalByValue as a Boolean entry beside Key and
 * Value.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelPrimaryKeyValueDescription : Description
    { 

		/// <summary>
		/// Static and private, so one flag and one alias cover every instance. The alias must stay
		/// equal to the Type string below.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static bool __marshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static string __marshalByValueAlias = "ListPanelPrimaryKeyValue";
		/// <summary>
		/// The two arrays are independent: nothing checks that their lengths match or that entries
		/// are non-null. The setters keep the caller's array reference, so changing elements later
		/// bypasses MarkDirty.
		/// </summary>
		private string[]  _key; 
		private object[]  _value; 
       public virtual string Type
        {
            get
            {
                return "ListPanelPrimaryKeyValue";
            }
        }

        public ListPanelPrimaryKeyValueDescription() 
        {
			
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("key")]
        public string[] Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
                MarkDirty("Key");
            }
        }


        [System.Runtime.CompilerServices.ClientNameAttribute("value")]
        public object[] Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                MarkDirty("Value");
            }
        }



    }
}
