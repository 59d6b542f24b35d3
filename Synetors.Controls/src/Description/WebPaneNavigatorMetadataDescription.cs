/*
 * Holds the state of a pane navigator description: two arrays of pane descriptions and two numeric
 * indexes. Each property's setter stores the value in its backing field and then calls MarkDirty
 * with that property's own name. The Type string is the same name the companion metadata class
 * uses when it registers this type's constructor and metadata.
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
	/// The description engine helper class for the [[WebPaneNavigatorMetadata]].
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebPaneNavigatorMetadataDescription : Description
	{
		/// <summary>
		/// The setters assign the array references as passed, so later changes to a caller's array
		/// show through these properties.
		/// </summary>
		WebContentPaneDescription[] _activePanes;
		WebContentPaneDescription[] _activeDocuments;
		/// <summary>
		/// Kept as double to match the Number:double entries in the metadata; both indexes read as
		/// zero until a setter runs.
		/// </summary>
		double _initialIndex;
		double _previousActivePaneIndex;

		public virtual String Type
		{
			get
			{
				return "WebPaneNavigatorMetadata";
			}
		}
		/// <summary>
		/// Instantiates a new instance of the [[WebPaneNavigatorMetadataDescription]] class.
		/// </summary>
		public WebPaneNavigatorMetadataDescription () { }

		[ClientName("activePanes")]
		public WebContentPaneDescription[] ActivePanes
		{
			get { return _activePanes; }
			set { _activePanes = value; MarkDirty("ActivePanes"); }
		}

		[ClientName("activeDocuments")]
		public WebContentPaneDescription[] ActiveDocuments
		{
			get { return _activeDocuments; }
			set { _activeDocuments = value; MarkDirty("ActiveDocuments"); }
		}

		[ClientName("initialIndex")]
		public Double InitialIndex
		{
			get { return _initialIndex; }
			set { _initialIndex = value; MarkDirty("InitialIndex"); }
		}

		[ClientName("previousActivePaneIndex")]
		public Double PreviousActivePaneIndex
		{
			get { return _previousActivePaneIndex; }
			set { _previousActivePaneIndex = value; MarkDirty("PreviousActivePaneIndex"); }
		}
	}
}
