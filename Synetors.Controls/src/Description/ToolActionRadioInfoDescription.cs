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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionRadioInfo**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionRadioInfoDescription : ToolActionInfoDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            // Type name used as the registration key for this info description.
            get
            {
                return "ToolActionRadioInfo";
            }
        }

        /// <summary>
        /// IsChecked and IsToggleable default to false; IsManual and the color properties of the
        /// radio description have no counterpart here.
        /// </summary>
        bool _isChecked;
        /// <summary>
        /// Gets or sets the value of the **IsChecked** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("isChecked")]
        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                this._isChecked = value;
                MarkDirty("IsChecked");
            }
        }

        bool _isToggleable;
        /// <summary>
        /// Gets or sets the value of the **IsToggleable** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("isToggleable")]
        public bool IsToggleable
        {
            get
            {
                return this._isToggleable;
            }
            set
            {
                this._isToggleable = value;
                MarkDirty("IsToggleable");
            }
        }

        /// <summary>
        /// Channel and ShorthandTitle are kept with the same names as on
        /// ToolActionRadioDescription.
        /// </summary>
        string _channel;
        /// <summary>
        /// Gets or sets the value of the **Channel** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("channel")]
        public string Channel
        {
            get
            {
                return this._channel;
            }
            set
            {
                this._channel = value;
                MarkDirty("Channel");
            }
        }

        string _shorthandTitle;
        /// <summary>
        /// Gets or sets the value of the **ShorthandTitle** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("shorthandTitle")]
        public string ShorthandTitle
        {
            get
            {
                return this._shorthandTitle;
            }
            set
            {
                this._shorthandTitle = value;
                MarkDirty("ShorthandTitle");
            }
        }
        /// <summary>
        /// Flags this type as marshalled by value under the alias below, which matches Type.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "ToolActionRadioInfo";
    }
}
#pragma warning restore 1591
