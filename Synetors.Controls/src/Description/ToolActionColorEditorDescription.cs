/*
 * Holds the single color value of a ToolActionColorEditor description as a string. The setter
 * stores it and marks Value dirty, and the metadata types that entry as Brush.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide, DontObfuscate]
	public class ToolActionColorEditorDescription :
		ToolActionDescription
        {
			private string _value;

		public override string Type
		{
			get
			{
				return "ToolActionColorEditor";
			}
		}

		public ToolActionColorEditorDescription()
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
	}
}
