/*
 * Describes a ToolPanelContextSwappedEventArgs object that carries no properties; its only member
 * returns the type name its metadata class registers under.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows;

    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class ToolPanelContextSwappedEventArgsDescription : Description
    
    {
		/// <summary>
		/// gets the type name for this object
		/// </summary>
        public virtual string Type 
        { 
            get 
            { 
                return "ToolPanelContextSwappedEventArgs"; 
            } 
        }
    }
}
