/*
 * Holds one tool command argument: a name and an untyped value. Each setter stores the new value
 * and then calls MarkDirty with the property name, which is the same key the companion metadata
 * dictionary uses, so the two must be kept matching when a property is renamed.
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
	
    public class ToolCommandArgumentDescription : Description
    {
        private string _argumentName;
        private object _value;

        public virtual string Type
        {
            get
			{
				return "ToolCommandArgument";
			}
        }

		/// <summary>
		/// Returns/sets argumentName
		/// </summary>
        [ClientName("argumentName")]
        public string ArgumentName
		{
            get
			{
				return this._argumentName;
			}
            set
			{
				this._argumentName = value;
				MarkDirty("ArgumentName");
            }
        }
        
		/// <summary>
		/// Returns/sets value
		/// </summary>
        [ClientName("value")]
        public object Value
		{
            get
			{
				return this._value;
			}
            set
			{
				this._value = value;
				MarkDirty("Value");
            }
        }

        /// <summary>
        /// The field name equals the "__marshalByValue" key that the metadata lists as Boolean.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "ToolCommandArgument";
	}
}
