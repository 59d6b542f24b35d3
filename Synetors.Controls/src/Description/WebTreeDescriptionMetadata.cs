/*
 * Registers "WebTree" and, on its first sighting in a context, the two event-args types its event
 * entries refer to. The static map is filled once with naming and import keys, three property
 * entries, and six event entries, each paired with an "@args" key naming its argument type.
 * Register binds the name to a constructor returning a new WebTreeDescription.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebTreeDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}
			else context.MarkSeen(_metadata);

			// The selection-changed entry names the first type as its args, and the five item
			// entries name the second.
			WebTreeSelectionEventArgsDescriptionMetadata.Register(context);
			WebTreeItemComponentEventArgsDescriptionMetadata.Register(context);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"] = "String:Tree";
		metadata["__tagNameWC"] = "String:igc-tree";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		metadata["SingleBranchExpand"] = "Boolean";
		metadata["ToggleNodeOnClick"] = "Boolean";
		// Selection is exported as a string type whose "@names" key lists three allowed values:
		// None, Multiple and Cascade.
		metadata["Selection"] = "ExportedType:string:TreeSelection";
		metadata["Selection@stringUnion"] = "WebComponents;React";
		metadata["Selection@names"] = "None;Multiple;Cascade";
		metadata["SelectionChangedRef"] = "EventRef:TreeSelectionEventHandler:selectionChanged";
		metadata["SelectionChangedRef@args"] = "TreeSelectionEventArgs";
		metadata["ItemExpandingRef"] = "EventRef:TreeItemComponentEventHandler:itemExpanding";
		metadata["ItemExpandingRef@args"] = "TreeItemComponentEventArgs";
		metadata["ItemExpandedRef"] = "EventRef:TreeItemComponentEventHandler:itemExpanded";
		metadata["ItemExpandedRef@args"] = "TreeItemComponentEventArgs";
		metadata["ItemCollapsingRef"] = "EventRef:TreeItemComponentEventHandler:itemCollapsing";
		metadata["ItemCollapsingRef@args"] = "TreeItemComponentEventArgs";
		metadata["ItemCollapsedRef"] = "EventRef:TreeItemComponentEventHandler:itemCollapsed";
		metadata["ItemCollapsedRef@args"] = "TreeItemComponentEventArgs";
		// ActiveItemRef follows the same handler and args pattern as the four expand and collapse
		// events.
		metadata["ActiveItemRef"] = "EventRef:TreeItemComponentEventHandler:activeItem";
		metadata["ActiveItemRef@args"] = "TreeItemComponentEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTree", () => { return new WebTreeDescription(); });
			context.Register("WebTree", _metadata);
		}
	}
}
