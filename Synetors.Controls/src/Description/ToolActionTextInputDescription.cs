#pragma warning disable
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Xml.Serialization;
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionTextInput**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionTextInputDescription : ToolActionDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "ToolActionTextInput";
            }
        }

        /// <summary>
        /// Value starts as null, and an empty string counts as set only once it is assigned.
        /// </summary>
        string _value;
        /// <summary>
        /// Gets or sets the value of the **Value** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("value")]
        public string Value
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
    }
}
#pragma warning restore 1591
