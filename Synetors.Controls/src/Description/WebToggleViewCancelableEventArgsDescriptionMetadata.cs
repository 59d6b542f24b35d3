/*
 * Registers "WebToggleViewCancelableEventArgs" and, on its first sighting in a context, the detail
 * type that its Detail property refers to. The static map holds naming and import keys, the
 * marshal-by-value flag, and a Detail entry typed as an exported type.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebToggleViewCancelableEventArgsDescriptionMetadata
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

			// This runs only after MarkSeen, so a context registers the detail type once, however
			// many times this type is registered.
			WebToggleViewCancelableEventArgsDetailDescriptionMetadata.Register(context);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"] = "String:ToggleViewCancelableEventArgs";
		metadata["__packageNameWC"] = "String:grids";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"] = "Boolean";
		metadata["__skipSuffix"] = "Boolean";
		// The name after "ExportedType:" matches the key that the detail metadata class registers.
		metadata["Detail"] = "ExportedType:WebToggleViewCancelableEventArgsDetail";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebToggleViewCancelableEventArgs", () => { return new WebToggleViewCancelableEventArgsDescription(); });
			context.Register("WebToggleViewCancelableEventArgs", _metadata);
		}
	}
}
