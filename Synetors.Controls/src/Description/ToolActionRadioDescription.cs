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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionRadio**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionRadioDescription : ToolActionDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            // Overrides the base type name, which is the key under which the metadata class
            // registers the constructor and the property map.
            get
            {
                return "ToolActionRadio";
            }
        }

        /// <summary>
        /// Channel and the other string properties start as null until set; only properties marked
        /// dirty are carried over.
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
                // The string passed to MarkDirty must match the property name and the key used in
                // the metadata map exactly.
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
        /// IsChecked, IsManual and IsToggleable default to false; a false that must be sent anyway
        /// still has to be assigned so that it is marked dirty.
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

        bool _isManual;
        /// <summary>
        /// Gets or sets the value of the **IsManual** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("isManual")]
        public bool IsManual
        {
            get
            {
                return this._isManual;
            }
            set
            {
                this._isManual = value;
                MarkDirty("IsManual");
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
        /// The color properties hold strings here, while the metadata types them as Brush, so the
        /// text is read as a brush on each platform.
        /// </summary>
        string _uncheckedBackgroundColor;
        /// <summary>
        /// Gets or sets the value of the **UncheckedBackgroundColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("uncheckedBackgroundColor")]
        public string UncheckedBackgroundColor
        {
            get
            {
                return this._uncheckedBackgroundColor;
            }
            set
            {
                this._uncheckedBackgroundColor = value;
                MarkDirty("UncheckedBackgroundColor");
            }
        }

        /// <summary>
        /// Each color has a plain and an Actual form, and the two are recorded as separate
        /// properties, so setting one does not set the other.
        /// </summary>
        string _actualUncheckedBackgroundColor;
        /// <summary>
        /// Gets or sets the value of the **ActualUncheckedBackgroundColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("actualUncheckedBackgroundColor")]
        public string ActualUncheckedBackgroundColor
        {
            get
            {
                return this._actualUncheckedBackgroundColor;
            }
            set
            {
                this._actualUncheckedBackgroundColor = value;
                MarkDirty("ActualUncheckedBackgroundColor");
            }
        }

        string _checkedBackgroundColor;
        /// <summary>
        /// Gets or sets the value of the **CheckedBackgroundColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("checkedBackgroundColor")]
        public string CheckedBackgroundColor
        {
            get
            {
                return this._checkedBackgroundColor;
            }
            set
            {
                this._checkedBackgroundColor = value;
                MarkDirty("CheckedBackgroundColor");
            }
        }

        /// <summary>
        /// Checked and unchecked colors come in pairs for background and border; a change to one
        /// pair should be mirrored in the other and in the metadata map.
        /// </summary>
        string _actualCheckedBackgroundColor;
        /// <summary>
        /// Gets or sets the value of the **ActualCheckedBackgroundColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("actualCheckedBackgroundColor")]
        public string ActualCheckedBackgroundColor
        {
            get
            {
                return this._actualCheckedBackgroundColor;
            }
            set
            {
                this._actualCheckedBackgroundColor = value;
                MarkDirty("ActualCheckedBackgroundColor");
            }
        }

        string _uncheckedBorderColor;
        /// <summary>
        /// Gets or sets the value of the **UncheckedBorderColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("uncheckedBorderColor")]
        public string UncheckedBorderColor
        {
            get
            {
                return this._uncheckedBorderColor;
            }
            set
            {
                this._uncheckedBorderColor = value;
                MarkDirty("UncheckedBorderColor");
            }
        }

        string _actualUncheckedBorderColor;
        /// <summary>
        /// Gets or sets the value of the **ActualUncheckedBorderColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("actualUncheckedBorderColor")]
        public string ActualUncheckedBorderColor
        {
            get
            {
                return this._actualUncheckedBorderColor;
            }
            set
            {
                this._actualUncheckedBorderColor = value;
                MarkDirty("ActualUncheckedBorderColor");
            }
        }

        string _checkedBorderColor;
        /// <summary>
        /// Gets or sets the value of the **CheckedBorderColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("checkedBorderColor")]
        public string CheckedBorderColor
        {
            get
            {
                return this._checkedBorderColor;
            }
            set
            {
                this._checkedBorderColor = value;
                MarkDirty("CheckedBorderColor");
            }
        }

        /// <summary>
        /// Last of the eight Brush properties. Each one must keep a matching entry in the metadata
        /// map.
        /// </summary>
        string _actualCheckedBorderColor;
        /// <summary>
        /// Gets or sets the value of the **ActualCheckedBorderColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("actualCheckedBorderColor")]
        public string ActualCheckedBorderColor
        {
            get
            {
                return this._actualCheckedBorderColor;
            }
            set
            {
                this._actualCheckedBorderColor = value;
                MarkDirty("ActualCheckedBorderColor");
            }
        }
    }
}
#pragma warning restore 1591
