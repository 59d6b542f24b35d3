/*
 * Builds and registers the metadata for the WebTabGroupPane description, which extends the dock
 * manager pane description. Register first registers the WebDockManagerPane metadata, then fills
 * this type's table. That table starts from the base table's entries and adds or replaces the
 * pane's own. On a context's first visit, EnsureMetadata also registers WebContentPane, the item
 * type of the Panes collection, before the factory and the table are added under WebTabGroupPane.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Synetors;
	using Synetors.Windows.Controls;
	using System.Windows;
	using System.ComponentModel;
	using System.Windows.Media.Animation;
	using System.Dynamic;
	using System.Linq.Expressions;
	using Synetors.Windows.Helpers;
	using Synetors.Controls.Description;
	using Synetors.Controls.Schedules;
	using Synetors.Controls.Grids.Primitives;

	public class WebTabGroupPaneDescriptionMetadata
	{
		#region Metadata Methods
		/// <summary>
		/// Runs last in FillMetadata, so its __preferUnsuffixed entry is the final value written
		/// for that key.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["__preferUnsuffixed"] = "Boolean";
		}
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if( _metadata == null )
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if(context.HasMetadata(_metadata) == true)
				return;
			context.MarkSeen( _metadata );
			WebContentPaneDescriptionMetadata.Register(context);
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base entries are written first, so any key set again below ends up with this
			// type's value, since the dictionary indexer overwrites an existing key.
			WebDockManagerPaneDescriptionMetadata.FillMetadata( metadata);
			metadata["__qualifiedNameTS"] = "String:TabGroupPane";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Id"] = "String";
			metadata["PaneType"] = "(wc:Type)ExportedType:string:DockManagerPaneType";
			// The @names entry lists the four allowed names for PaneType, separated by semicolons.
			metadata["PaneType@names"] = "SplitPane;ContentPane;TabGroupPane;DocumentHost";
			// Panes is a collection entry naming WebContentPane as its item type, which is why
			// EnsureMetadata registers WebContentPaneDescriptionMetadata.
			metadata["Panes"] = "Collection:WebContentPane:ContentPaneCollection:WebContentPane";
			metadata["Size"] = "Number:double";
			metadata["SelectedIndex"] = "Number:double";
			metadata["AllowEmpty"] = "Boolean";
			metadata["IsMaximized"] = "Boolean";
			metadata["MinResizeWidth"] = "Number:double";
			metadata["MinResizeHeight"] = "Number:double";
			RegisterOtherMetadata(metadata);
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			// The base type is registered before this type's table is built and marked in the
			// context.
			WebDockManagerPaneDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTabGroupPane", new global::System.Func<object>(() => { return new WebTabGroupPaneDescription(); } ));
			context.Register( "WebTabGroupPane", _metadata );
		}
		#endregion
	}
}
