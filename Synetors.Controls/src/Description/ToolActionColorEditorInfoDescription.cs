/*
 * Holds the color value of a ToolActionColorEditorInfo as a string. Its setter stores the value
 * and marks Value dirty. The info metadata types this entry as String, not Brush.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the expected layout serialization/deserialization for ToolActionColorEditorInfo objects
	/// </summary>
	[DontHide, DontObfuscate]
	public class ToolActionColorEditorInfoDescription :
		ToolActionInfoDescription
        {
			private string _value;

		public override string Type
		{
			get
			{
				return "ToolActionColorEditorInfo";
			}
		}

		public ToolActionColorEditorInfoDescription()
		{
		}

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
                this.MarkDirty("Value");
            }
        }

		/// <summary>
		/// A true flag, plus an alias equal to the Type string ToolActionColorEditorInfo.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ToolActionColorEditorInfo";
	}
}
