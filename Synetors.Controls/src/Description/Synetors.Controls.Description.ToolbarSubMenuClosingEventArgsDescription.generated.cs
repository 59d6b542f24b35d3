/*
 * Describes the data for a toolbar submenu closing event; it has no properties beyond Type, which
 * returns the registration name.
 */
using System;
using System.Xml.Serialization;
using Synetors.Controls;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
	[DontObfuscate]
	
    public class ToolbarSubMenuClosingEventArgsDescription : Description
    {
        public virtual string Type
        {
            get
			{
				return "ToolbarSubMenuClosingEventArgs";
			}
        }
	}
}
