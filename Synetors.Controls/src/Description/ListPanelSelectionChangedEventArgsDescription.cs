/*
 * Describes a list panel selection change with no properties of its own. It only reports the type
 * name ListPanelSelectionChangedEventArgs, which its metadata class registers with an empty table.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ListPanelSelectionChangedEventArgsDescription : Description
    { 

       public virtual string Type
        {
            get
            {
                return "ListPanelSelectionChangedEventArgs";
            }
        }

        public ListPanelSelectionChangedEventArgsDescription() 
        {
			
        }
	}
}
