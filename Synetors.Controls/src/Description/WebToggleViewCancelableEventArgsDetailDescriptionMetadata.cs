/*
 * Registers "WebToggleViewCancelableEventArgsDetail" with a context. The static map is built once
 * with naming, package and import keys, the marshal-by-value flag and a string Id entry. Register
 * then binds the type name to both a constructor and that map. The type has no base type and no
 * dependent types, so it can be registered alone or from the parent event-args metadata.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebToggleViewCancelableEventArgsDetailDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Later calls on the same context return here with no change.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			else context.MarkSeen(_metadata);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"] = "String:ToggleViewCancelableEventArgsDetail";
		metadata["__packageNameWC"] = "String:grids";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"] = "Boolean";
		metadata["__skipSuffix"] = "Boolean";
		metadata["Id"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebToggleViewCancelableEventArgsDetail", () => { return new WebToggleViewCancelableEventArgsDetailDescription(); });
			context.Register("WebToggleViewCancelableEventArgsDetail", _metadata);
		}
	}
}
