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
    /// A description class that can be used to directly initialize view models corresponding to **ToolActionRadioGroup**.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class ToolActionRadioGroupDescription : ToolActionDescription
    {
        /// <summary>
        /// Gets the type name of this description.
        /// </summary>
        public override string Type
        {
            // The name returned here is the registration key for ToolActionRadioGroup
            // descriptions.
            get
            {
                return "ToolActionRadioGroup";
            }
        }

        /// <summary>
        /// The four font properties are marked NativeProperty and map to different targets per
        /// platform, as listed in the metadata.
        /// </summary>
        string _selectedFontFamily;
        /// <summary>
        /// Gets or sets the value of the **SelectedFontFamily** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [NativeProperty]
        [ClientName("selectedFontFamily")]
        public string SelectedFontFamily
        {
            get
            {
                return this._selectedFontFamily;
            }
            set
            {
                this._selectedFontFamily = value;
                MarkDirty("SelectedFontFamily");
            }
        }

        /// <summary>
        /// Defaults to 0 until set. Only a size that is assigned is marked dirty and carried over.
        /// </summary>
        double _selectedFontSize;
        /// <summary>
        /// Gets or sets the value of the **SelectedFontSize** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [NativeProperty]
        [ClientName("selectedFontSize")]
        public double SelectedFontSize
        {
            get
            {
                return this._selectedFontSize;
            }
            set
            {
                this._selectedFontSize = value;
                MarkDirty("SelectedFontSize");
            }
        }

        /// <summary>
        /// Style and weight are plain strings here. Their meaning comes from the transform named
        /// for each platform in the metadata.
        /// </summary>
        string _selectedFontStyle;
        /// <summary>
        /// Gets or sets the value of the **SelectedFontStyle** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [NativeProperty]
        [ClientName("selectedFontStyle")]
        public string SelectedFontStyle
        {
            get
            {
                return this._selectedFontStyle;
            }
            set
            {
                this._selectedFontStyle = value;
                MarkDirty("SelectedFontStyle");
            }
        }

        string _selectedFontWeight;
        /// <summary>
        /// Gets or sets the value of the **SelectedFontWeight** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [NativeProperty]
        [ClientName("selectedFontWeight")]
        public string SelectedFontWeight
        {
            get
            {
                return this._selectedFontWeight;
            }
            set
            {
                this._selectedFontWeight = value;
                MarkDirty("SelectedFontWeight");
            }
        }

        /// <summary>
        /// SelectedTextColor and ActualSelectedTextColor are not NativeProperty and are typed as
        /// Brush.
        /// </summary>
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
        /// Recorded separately from SelectedTextColor; setting one leaves the other untouched.
        /// </summary>
        string _actualSelectedTextColor;
        /// <summary>
        /// Gets or sets the value of the **ActualSelectedTextColor** property in view model instances corresponding to descriptions of this type.
        /// </summary>
        [ClientName("actualSelectedTextColor")]
        public string ActualSelectedTextColor
        {
            get
            {
                return this._actualSelectedTextColor;
            }
            set
            {
                this._actualSelectedTextColor = value;
                MarkDirty("ActualSelectedTextColor");
            }
        }
    }
}
#pragma warning restore 1591
