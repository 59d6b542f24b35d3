/*
 * Carries the data for a tool command event: the command description and a CloseOnExecute flag.
 * Both setters store the value and then call MarkDirty with the property name.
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
	
    public class ToolCommandEventArgsDescription : Description
    {
        private ToolCommandDescription _command;
        private bool _closeOnExecute;

        public virtual string Type
        {
            get
			{
				return "ToolCommandEventArgs";
			}
        }

		/// <summary>
		/// Returns/sets command
		/// </summary>
        [ClientName("command")]
        public ToolCommandDescription Command
		{
            get
			{
				return this._command;
			}
            set
			{
				this._command = value;
				MarkDirty("Command");
            }
        }
        
		/// <summary>
		/// Returns/sets closeOnExecute
		/// </summary>
        [ClientName("closeOnExecute")]
        public bool CloseOnExecute
		{
            get
			{
				return this._closeOnExecute;
			}
            // MarkDirty runs on every assignment, even when the new flag equals the old one, since
            // no comparison is made first.
            set
			{
				this._closeOnExecute = value;
				MarkDirty("CloseOnExecute");
            }
        }
        
	}
}
