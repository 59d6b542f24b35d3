/*
 * Registers "WebToggleViewEventArgsDetail" after its base event-args detail type. FillMetadata
 * copies the base's keys first and then writes this type's naming, package, import and marshal
 * keys and a string Id entry, so its values win for any shared key. Register binds the name to a
 * constructor and to the shared static map once EnsureMetadata has built it.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebToggleViewEventArgsDetailDescriptionMetadata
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
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);

		metadata["__qualifiedNameTS"] = "String:ToggleViewEventArgsDetail";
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
			// The base registers before this type, so its entries already exist in the context
			// when this map is added.
			WebBaseEventArgsDetailDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebToggleViewEventArgsDetail", () => { return new WebToggleViewEventArgsDetailDescription(); });
			context.Register("WebToggleViewEventArgsDetail", _metadata);
		}
	}
}
