/*
 * Describes the detail of a radio change event: whether the radio is checked and its string value.
 * Each setter stores the value and then reports the property name to MarkDirty.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebRadioChangeEventArgsDetailDescription : Description
	{
		#region Properties

		#region Type
		public virtual string Type { get { return "WebRadioChangeEventArgsDetail"; } }
		#endregion Type

		#region Checked

		private bool _checked;

		/// <summary>
		/// [Type - boolean] 
		/// </summary>
		[ClientName("checked")]
		public bool Checked
		{
			get { return _checked; }
			set
			{
				_checked = value;
				MarkDirty("Checked");
			}
		}
		#endregion Checked

		#region Value

		private string _value;

		/// <summary>
		/// [Type - string] 
		/// </summary>
		[ClientName("value")]
		public string Value
		{
			get { return _value; }
			set
			{
				_value = value;
				MarkDirty("Value");
			}
		}
		#endregion Value

		#endregion Properties

		#region Interfaces

		#region IMarshalByValue
		/// <summary>
		/// Sets the by-value flag with the alias RadioChangeEventArgsDetail, which matches the
		/// __qualifiedNameTS in its metadata. That metadata also sets __skipSuffix, while the outer
		/// args metadata does not.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RadioChangeEventArgsDetail";
		#endregion IMarshalByValue

		#endregion Interfaces
	}
}
