/*
 * Describes the dialog description's properties in a flat table of name-to-type-string entries,
 * and registers that table with a factory under the key WebDialog. Register relies on
 * EnsureMetadata running first, because that call builds _metadata on its first use. A later call
 * on a context that already has the table skips MarkSeen and the VoidEventArgs registration, but
 * still registers the factory and table again.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class containing method to register metadata for <see cref="Synetors.Controls.Description.WebDialogDescription" /> type.
	/// </summary>
	public partial class WebDialogDescriptionMetadata 
	{
		#region Type Metadata

		/// <summary>
		/// Static, so one table is built once and shared by every context passed in.
		/// </summary>
		private static Dictionary<string, string> _metadata;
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

			context.MarkSeen(_metadata);

			VoidEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:Dialog";
			metadata["__tagNameWC"] = "String:igc-dialog";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["KeepOpenOnEscape"] = "Boolean";
			metadata["CloseOnOutsideClick"] = "Boolean";
			metadata["HideDefaultAction"] = "Boolean";
			metadata["Open"] = "Boolean";
			metadata["Title"] = "String";
			metadata["ReturnValue"] = "String";
			// EventRef entries give the handler type and then the client event name; the matching
			// @args key names the argument type that EnsureMetadata registers.
			metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
			metadata["ClosingRef@args"] = "VoidEventArgs";
			metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
			metadata["ClosedRef@args"] = "VoidEventArgs";
		}
		#endregion Type Metadata

		/// <summary>
		/// Registers metadata for <see cref="Synetors.Controls.Description.WebDialogDescription"/> type 
		/// </summary>
		/// <param name="context">A <see cref="TypeDescriptionContext"/> that contains registered types metadata.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDialog", () => new WebDialogDescription());
			context.Register("WebDialog", _metadata);
		}
	}
}
