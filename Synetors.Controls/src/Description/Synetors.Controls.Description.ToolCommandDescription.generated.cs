/*
 * Describes a tool command as an identifier plus an array of argument descriptions, reporting each
 * property assignment to MarkDirty under the same name the metadata dictionary uses.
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
	
    public class ToolCommandDescription : Description
    {
        private string _commandId;
        private ToolCommandArgumentDescription[] _argumentsList;

        /// <summary>
        /// Returns the same string the metadata class registers its constructor and descriptor
        /// under.
        /// </summary>
        public virtual string Type
        {
            get
			{
				return "ToolCommand";
			}
        }

		/// <summary>
		/// Returns/sets commandId
		/// </summary>
        [ClientName("commandId")]
        public string CommandId
		{
            get
			{
				return this._commandId;
			}
            set
			{
				this._commandId = value;
				MarkDirty("CommandId");
            }
        }
        
		/// <summary>
		/// Returns/sets argumentsList
		/// </summary>
        [ClientName("argumentsList")]
        public ToolCommandArgumentDescription[] ArgumentsList
		{
            get
			{
				return this._argumentsList;
			}
            // Stores the array reference as given, so replacing an element inside the array does
            // not pass through this setter and does not call MarkDirty.
            set
			{
				this._argumentsList = value;
				MarkDirty("ArgumentsList");
            }
        }

        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "ToolCommand";
	}
}
