/*
 * Registers "WebToggleViewEventArgs" and, once per context, the detail type named by its Detail
 * entry. EnsureMetadata fills the static map on first use, marks it as seen in the context and
 * then cascades to the detail registration. That detail registration in turn registers its own
 * base type first.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebToggleViewEventArgsDescriptionMetadata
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

			// This runs only on the first sighting, so registering this type again does not repeat
			// the detail's registration.
			WebToggleViewEventArgsDetailDescriptionMetadata.Register(context);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"] = "String:ToggleViewEventArgs";
		metadata["__packageNameWC"] = "String:grids";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"] = "Boolean";
		metadata["__skipSuffix"] = "Boolean";
		// Typed as an exported type whose name matches the detail metadata's registration key.
		metadata["Detail"] = "ExportedType:WebToggleViewEventArgsDetail";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebToggleViewEventArgs", () => { return new WebToggleViewEventArgsDescription(); });
			context.Register("WebToggleViewEventArgs", _metadata);
		}
	}
}
