/*
 * Builds and registers the metadata for the dropdown description type. The combo box base filler
 * is merged in first, then the dropdown adds its own keys: placement and scroll options, flip,
 * distance, same width, and five event references. Before EnsureMetadata runs, Register registers
 * the combo box base type. After MarkSeen, EnsureMetadata registers the two event argument types
 * that the event entries name.
 */
using Synetors.Controls.Description;
using Synetors;
using System.Collections.Generic;
#region Synetors Source Cleanup Region

#pragma warning disable
#endregion

namespace Synetors.Controls.Description
{
	public class WebDropdownDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// These are the argument types named by the @args keys below; they are registered only
			// on a pass that did not return early.
			VoidEventArgsDescriptionMetadata.Register(context);
			WebDropdownItemComponentEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base filler runs first, so the keys written below override any base entry that
			// has the same name.
			WebComboBoxBaseLikeDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:Dropdown";
			metadata["__tagNameWC"] = "String:igc-dropdown";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Placement"] = "ExportedType:string:PopoverPlacement";
			metadata["Placement@stringUnion"] = "WebComponents;React";
			// Twelve placement names separated by semicolons, covering Top, Bottom, Right and
			// Left, each alone and with Start and End.
			metadata["Placement@names"] = "Top;TopStart;TopEnd;Bottom;BottomStart;BottomEnd;Right;RightStart;RightEnd;Left;LeftStart;LeftEnd";
			metadata["ScrollStrategy"] = "ExportedType:string:PopoverScrollStrategy";
			metadata["ScrollStrategy@stringUnion"] = "WebComponents;React";
			metadata["ScrollStrategy@names"] = "Scroll;Block;Close";
			metadata["Flip"] = "Boolean";
			metadata["Distance"] = "Number:double";
			metadata["SameWidth"] = "Boolean";
			// Each event pairs an EventRef value that ends in the event name with an @args key
			// naming its argument type; opening, opened, closing and closed use VoidEventArgs, and
			// change uses DropdownItemComponentEventArgs.
			metadata["OpeningRef"] = "EventRef:VoidHandler:opening";
			metadata["OpeningRef@args"] = "VoidEventArgs";
			metadata["OpenedRef"] = "EventRef:VoidHandler:opened";
			metadata["OpenedRef@args"] = "VoidEventArgs";
			metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
			metadata["ClosingRef@args"] = "VoidEventArgs";
			metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
			metadata["ClosedRef@args"] = "VoidEventArgs";
			metadata["ChangeRef"] = "EventRef:DropdownItemComponentEventHandler:change";
			metadata["ChangeRef@args"] = "DropdownItemComponentEventArgs";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// The base type is registered before this type's dictionary is built and registered.
			WebComboBoxBaseLikeDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDropdown", delegate { return new WebDropdownDescription(); });
			context.Register("WebDropdown", _metadata);
		}
	}
}

#pragma warning restore
