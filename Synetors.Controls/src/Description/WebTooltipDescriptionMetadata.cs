/*
 * Registers "WebTooltip" with a context, together with the event-args type its events use.
 * EnsureMetadata builds the static map once, marks it as seen in the context and then registers
 * the void event-args metadata, which the four event entries name as their argument type. Register
 * binds the type name to a constructor and to the map.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebTooltipDescriptionMetadata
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

			// Runs only on a context's first sighting of this map.
			VoidEventArgsDescriptionMetadata.Register(context);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"] = "String:Tooltip";
		metadata["__tagNameWC"] = "String:igc-tooltip";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		metadata["Open"] = "Boolean";
		metadata["WithArrow"] = "Boolean";
		metadata["Offset"] = "Number:double";
		// The companion "@stringUnion" and "@names" keys hold semicolon-separated lists; the names
		// list has twelve entries.
		metadata["Placement"] = "ExportedType:string:PopoverPlacement";
		metadata["Placement@stringUnion"] = "WebComponents;React";
		metadata["Placement@names"] = "Top;TopStart;TopEnd;Bottom;BottomStart;BottomEnd;Right;RightStart;RightEnd;Left;LeftStart;LeftEnd";
		metadata["Anchor"] = "String";
		metadata["ShowTriggers"] = "String";
		metadata["HideTriggers"] = "String";
		metadata["ShowDelay"] = "Number:double";
		metadata["HideDelay"] = "Number:double";
		metadata["Message"] = "String";
		metadata["Sticky"] = "Boolean";
		// Each event entry has the form "EventRef:handler:event name", and its "@args" key names
		// the argument type, which is VoidEventArgs for all four.
		metadata["OpeningRef"] = "EventRef:VoidHandler:opening";
		metadata["OpeningRef@args"] = "VoidEventArgs";
		metadata["OpenedRef"] = "EventRef:VoidHandler:opened";
		metadata["OpenedRef@args"] = "VoidEventArgs";
		metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
		metadata["ClosingRef@args"] = "VoidEventArgs";
		metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
		metadata["ClosedRef@args"] = "VoidEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTooltip", () => { return new WebTooltipDescription(); });
			context.Register("WebTooltip", _metadata);
		}
	}
}
