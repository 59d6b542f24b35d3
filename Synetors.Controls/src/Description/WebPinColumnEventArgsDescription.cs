using System;
using System.Windows.Media.Animation;
using Synetors;
using Synetors.Shared;
using Synetors.Controls.Layouts;
using Synetors.Controls.Docks;
using Synetors.Controls.Menus;
using Synetors.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// The description engine helper class for the [[WebPinColumnEventArgs]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPinColumnEventArgsDescription : Description
	{
		/// <summary>
		/// The only payload is the detail object.
		/// </summary>
		WebPinColumnEventArgsDetailDescription _detail;

		public virtual String Type
		{
			get
			{
				return "WebPinColumnEventArgs";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPinColumnEventArgsDescription]] class.
		/// </summary>
		public WebPinColumnEventArgsDescription () { }

		/// <summary>
		/// This pairs with the "__marshalByValue" metadata key, and the alias gives the client type
		/// name.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PinColumnEventArgs";
		[ClientName("detail")]
		public WebPinColumnEventArgsDetailDescription Detail
		{
			get { return _detail; }
			set { _detail = value; MarkDirty("Detail"); }
		}
	}
}
