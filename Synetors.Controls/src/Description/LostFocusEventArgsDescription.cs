/*
 * Describes a lost-focus event with no properties, only reporting the type name LostFocusEventArgs
 * under which its metadata class registers it.
 */
using Synetors.Controls.Description.Base;
using System;
namespace Synetors.Controls.Description
{
 
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class LostFocusEventArgsDescription : Description
    { 

       public virtual string Type
        {
            get
            {
                return "LostFocusEventArgs";
            }
        }

        public LostFocusEventArgsDescription() 
        {
			
        }
	}
}
