/*
 * Holds the checked state and shorthand title for a ToolActionCheckboxInfo. Each setter stores the
 * value and marks the property dirty by name.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide, DontObfuscate]
	public class ToolActionCheckboxInfoDescription :
		ToolActionInfoDescription
        {
			/// <summary>
			/// False by default. Because the constructor sets nothing, an IsChecked that is never
			/// assigned is never marked dirty.
			/// </summary>
			private bool _isChecked;
			private string _shorthandTitle;

		public override string Type
		{
			get
			{
				return "ToolActionCheckboxInfo";
			}
		}

		public ToolActionCheckboxInfoDescription()
		{
		}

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
                this.MarkDirty("IsChecked");
            }
        }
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
                this.MarkDirty("ShorthandTitle");
            }
        }

		/// <summary>
		/// The alias text matches the Type value ToolActionCheckboxInfo, and the flag is set to
		/// true.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ToolActionCheckboxInfo";
	}
}
