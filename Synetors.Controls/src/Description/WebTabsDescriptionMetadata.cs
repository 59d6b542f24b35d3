/*
 * Builds and registers the metadata for the WebTabs description, the tabs container whose items
 * are WebTab entries. The table lists the element tag, the TabsCollection collection, two
 * string-union properties with their allowed names, and the change event reference with its
 * argument type. On a context's first visit, EnsureMetadata registers the TabComponentEventArgs
 * metadata, which in turn registers WebTab.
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

	public class WebTabsDescriptionMetadata
	{
		#region Metadata Methods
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
			// The args metadata is needed because ChangeRef@args names TabComponentEventArgs; its
			// own registration brings in WebTab, the item type of TabsCollection.
			WebTabComponentEventArgsDescriptionMetadata.Register(context);
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:Tabs";
			metadata["__tagNameWC"] = "String:igc-tabs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__manageCollectionInMarkup"] = "Boolean";
			metadata["__manageItemInMarkup"] = "Boolean";
			metadata["TabsCollection"] = "Collection:WebTab:Tabs_TabCollection:WebTab";
			metadata["Alignment"] = "ExportedType:string:TabsAlignment";
			// The @stringUnion entry lists WebComponents and React, and the @names entry lists the
			// four allowed alignment names, separated by semicolons.
			metadata["Alignment@stringUnion"] = "WebComponents;React";
			metadata["Alignment@names"] = "Start;End;Center;Justify";
			metadata["Activation"] = "ExportedType:string:TabsActivation";
			metadata["Activation@stringUnion"] = "WebComponents;React";
			metadata["Activation@names"] = "Auto;Manual";
			// ChangeRef maps to the change event with handler type TabComponentEventHandler; the
			// matching property on WebTabsDescription stores a string reference, not the event
			// itself.
			metadata["ChangeRef"] = "EventRef:TabComponentEventHandler:change";
			metadata["ChangeRef@args"] = "TabComponentEventArgs";
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTabs", new global::System.Func<object>(() => { return new WebTabsDescription(); } ));
			context.Register( "WebTabs", _metadata );
		}
		#endregion
	}
}
