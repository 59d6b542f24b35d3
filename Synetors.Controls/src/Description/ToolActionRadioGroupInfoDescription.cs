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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionRadioGroupInfo**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionRadioGroupInfoDescription : ToolActionInfoDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            // Info types carry the name with an Info suffix and derive from
            // ToolActionInfoDescription rather than ToolActionDescription.
            get
            {
                return "ToolActionRadioGroupInfo";
            }
        }

        /// <summary>
        /// SelectedTextStyle is a single string here, while the group description splits the font
        /// into four properties.
        /// </summary>
        string _selectedTextStyle;
        /// <summary>
        /// Gets or sets the value of the **SelectedTextStyle** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("selectedTextStyle")]
        public string SelectedTextStyle
        {
            get
            {
                return this._selectedTextStyle;
            }
            set
            {
                this._selectedTextStyle = value;
                MarkDirty("SelectedTextStyle");
            }
        }

        string _selectedTextColor;
        /// <summary>
        /// Gets or sets the value of the **SelectedTextColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("selectedTextColor")]
        public string SelectedTextColor
        {
            get
            {
                return this._selectedTextColor;
            }
            set
            {
                this._selectedTextColor = value;
                MarkDirty("SelectedTextColor");
            }
        }
        /// <summary>
        /// Static markers that flag this type as marshalled by value under the alias below.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        /// <summary>
        /// The alias matches the Type name, so the two should be changed together.
        /// </summary>
        [DontObfuscate]
        static string __marshalByValueAlias = "ToolActionRadioGroupInfo";
    }
}
#pragma warning restore 1591
