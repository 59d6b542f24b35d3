/*
 * Describes the detail of a pane-pinned event: the source pane, the panes involved, the new
 * Boolean value and a location string. Each setter stores its value and then calls MarkDirty with
 * the property name. That name is also the key of the property's entry in the metadata class.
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
	/// The description engine helper class for the [[WebPanePinnedEventArgsDetail]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPanePinnedEventArgsDetailDescription : Description
	{
		WebContentPaneDescription _sourcePane;
		/// <summary>
		/// Holds the array reference as assigned. The metadata types this property as a
		/// ContentPaneCollection of WebContentPane items.
		/// </summary>
		WebContentPaneDescription[] _panes;
		bool _newValue;
		/// <summary>
		/// A plain string here, with any value accepted, including null. The metadata types it as
		/// UnpinnedLocation and lists its names separately.
		/// </summary>
		string _location;

		public virtual String Type
		{
			get
			{
				return "WebPanePinnedEventArgsDetail";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPanePinnedEventArgsDetailDescription]] class.
		/// </summary>
		public WebPanePinnedEventArgsDetailDescription () { }

		[DontObfuscate]
		static bool __marshalByValue = true;
		[DontObfuscate]
		static string __marshalByValueAlias = "PanePinnedEventArgsDetail";
		[ClientName("sourcePane")]
		public WebContentPaneDescription SourcePane
		{
			get { return _sourcePane; }
			set { _sourcePane = value; MarkDirty("SourcePane"); }
		}

		[ClientName("panes")]
		public WebContentPaneDescription[] Panes
		{
			get { return _panes; }
			set { _panes = value; MarkDirty("Panes"); }
		}

		[ClientName("newValue")]
		public Boolean NewValue
		{
			get { return _newValue; }
			set { _newValue = value; MarkDirty("NewValue"); }
		}

		[ClientName("location")]
		public String Location
		{
			get { return _location; }
			set { _location = value; MarkDirty("Location"); }
		}
	}
}
