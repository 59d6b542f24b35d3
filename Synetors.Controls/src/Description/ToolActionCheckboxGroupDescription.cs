/*
 * Holds the selected-state text settings of a ToolActionCheckboxGroup description as plain fields
 * behind properties. Each setter stores the value and then calls MarkDirty with the C# property
 * name, so the base ToolActionDescription learns which properties were set. The ClientName
 * attributes attach camel-case names to the same properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide, DontObfuscate]
	public class ToolActionCheckboxGroupDescription :
		ToolActionDescription
        {
			private string _selectedFontFamily;
			/// <summary>
			/// Reads 0 until SelectedFontSize is set, because the empty constructor assigns
			/// nothing.
			/// </summary>
			private double _selectedFontSize;
			private string _selectedFontStyle;
			private string _selectedFontWeight;
			private string _selectedTextColor;
			private string _actualSelectedTextColor;

		/// <summary>
		/// Must match the name under which ToolActionCheckboxGroupDescriptionMetadata registers its
		/// constructor and table.
		/// </summary>
		public override string Type
		{
			get
			{
				return "ToolActionCheckboxGroup";
			}
		}

		public ToolActionCheckboxGroupDescription()
		{
		}

		[ClientName("selectedFontFamily"), NativeProperty]
		public string SelectedFontFamily
        {
            get
            {
				return this._selectedFontFamily;
            }
            set
            {
				this._selectedFontFamily = value;
                // There is no equality check, so assigning the current value again still marks the
                // property dirty.
                this.MarkDirty("SelectedFontFamily");
            }
        }
		[ClientName("selectedFontSize"), NativeProperty]
		public double SelectedFontSize
        {
            get
            {
				return this._selectedFontSize;
            }
            set
            {
				this._selectedFontSize = value;
                this.MarkDirty("SelectedFontSize");
            }
        }
		[ClientName("selectedFontStyle"), NativeProperty]
		public string SelectedFontStyle
        {
            get
            {
				return this._selectedFontStyle;
            }
            set
            {
				this._selectedFontStyle = value;
                this.MarkDirty("SelectedFontStyle");
            }
        }
		[ClientName("selectedFontWeight"), NativeProperty]
		public string SelectedFontWeight
        {
            get
            {
				return this._selectedFontWeight;
            }
            set
            {
				this._selectedFontWeight = value;
                this.MarkDirty("SelectedFontWeight");
            }
        }
		/// <summary>
		/// Unlike the four font properties, the two text color properties carry no NativeProperty
		/// attribute. Both are strings here, while the metadata types them as Brush.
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
                this.MarkDirty("SelectedTextColor");
            }
        }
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
                this.MarkDirty("ActualSelectedTextColor");
            }
        }
	}
}
