/*
 * Wraps the detail of a pane-pinned event in a single Detail property, whose setter stores the
 * value and then calls MarkDirty("Detail"). Type returns the name under which the metadata class
 * registers this description.
 */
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
	/// The description engine helper class for the [[WebPanePinnedEventArgs]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPanePinnedEventArgsDescription : Description
	{
		WebPanePinnedEventArgsDetailDescription _detail;

		public virtual String Type
		{
			get
			{
				return "WebPanePinnedEventArgs";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPanePinnedEventArgsDescription]] class.
		/// </summary>
		public WebPanePinnedEventArgsDescription () { }

		/// <summary>
		/// The alias equals the __qualifiedNameTS value in the metadata class, and this flag pairs
		/// with that class's __marshalByValue entry.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PanePinnedEventArgs";
		[ClientName("detail")]
		public WebPanePinnedEventArgsDetailDescription Detail
		{
			get { return _detail; }
			set { _detail = value; MarkDirty("Detail"); }
		}
	}
}
