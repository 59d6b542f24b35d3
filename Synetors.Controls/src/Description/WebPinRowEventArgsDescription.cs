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
	/// The description engine helper class for the [[WebPinRowEventArgs]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPinRowEventArgsDescription : Description
	{
		/// <summary>
		/// The only payload is the detail object.
		/// </summary>
		WebPinRowEventArgsDetailDescription _detail;

		public virtual String Type
		{
			get
			{
				return "WebPinRowEventArgs";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPinRowEventArgsDescription]] class.
		/// </summary>
		public WebPinRowEventArgsDescription () { }

		/// <summary>
		/// This pairs with the "__marshalByValue" metadata key, and the alias gives the client type
		/// name.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PinRowEventArgs";
		/// <summary>
		/// If Detail is left null, no row pin data is carried.
		/// </summary>
		[ClientName("detail")]
		public WebPinRowEventArgsDetailDescription Detail
		{
			get { return _detail; }
			set { _detail = value; MarkDirty("Detail"); }
		}
	}
}
