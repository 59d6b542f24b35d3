/*
 * Carries the selected text style and color for a ToolActionCheckboxGroupInfo as two string
 * properties. Each setter stores the value and calls MarkDirty with the property name.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the expected layout serialization/deserialization for ToolActionCheckboxGroupInfo objects
	/// </summary>
	[DontHide, DontObfuscate]
	public class ToolActionCheckboxGroupInfoDescription :
		ToolActionInfoDescription
        {
			private string _selectedTextStyle;
			private string _selectedTextColor;

		public override string Type
		{
			get
			{
				return "ToolActionCheckboxGroupInfo";
			}
		}

		public ToolActionCheckboxGroupInfoDescription()
		{
		}

		/// <summary>
		/// A single string here, whereas ToolActionCheckboxGroupDescription splits the selected
		/// text settings into family, size, style and weight.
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
                this.MarkDirty("SelectedTextStyle");
            }
        }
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

		/// <summary>
		/// A static pair set when the type loads: a true flag, and an alias that repeats the Type
		/// string.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ToolActionCheckboxGroupInfo";
	}
}
