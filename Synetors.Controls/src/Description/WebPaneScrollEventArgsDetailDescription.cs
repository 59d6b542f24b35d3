/*
 * Describes a pane scroll event's detail, which holds only the pane involved. The Pane setter
 * stores the reference and calls MarkDirty("Pane"). Type returns the name used by the metadata
 * class's Register.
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
	/// The description engine helper class for the [[WebPaneScrollEventArgsDetail]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPaneScrollEventArgsDetailDescription : Description
	{
		WebContentPaneDescription _pane;

		public virtual String Type
		{
			get
			{
				return "WebPaneScrollEventArgsDetail";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPaneScrollEventArgsDetailDescription]] class.
		/// </summary>
		public WebPaneScrollEventArgsDetailDescription () { }

		/// <summary>
		/// The alias matches the __qualifiedNameTS value in the metadata class, and the flag
		/// matches its __marshalByValue key.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PaneScrollEventArgsDetail";
		[ClientName("pane")]
		public WebContentPaneDescription Pane
		{
			get { return _pane; }
			set { _pane = value; MarkDirty("Pane"); }
		}
	}
}
