/*
 * Describes the arguments of a radio change event, which carry only a nested detail description.
 * WebRadioDescriptionMetadata names this type as the args of ChangeRef.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebRadioChangeEventArgsDescription : Description
	{
		#region Properties

		#region Type
		public virtual string Type { get { return "WebRadioChangeEventArgs"; } }
		#endregion Type

		#region Detail

		private WebRadioChangeEventArgsDetailDescription _detail;

		/// <summary>
		/// [Type - WebRadioChangeEventArgsDetailDescription] 
		/// </summary>
		[ClientName("detail")]
		public WebRadioChangeEventArgsDetailDescription Detail
		{
			get { return _detail; }
			set
			{
				_detail = value;
				MarkDirty("Detail");
			}
		}
		#endregion Detail

		#endregion Properties

		#region Interfaces

		#region IMarshalByValue
		/// <summary>
		/// Sets the by-value flag like the detail type. The alias RadioChangeEventArgs is the Type
		/// string minus its Web prefix and is also the ChangeRef@args value in the radio metadata.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RadioChangeEventArgs";
		#endregion IMarshalByValue

		#endregion Interfaces
	}
}
