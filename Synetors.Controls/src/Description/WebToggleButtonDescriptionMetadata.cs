/*
 * Registers "WebToggleButton", which has no base type. The static map is filled once with the
 * type's naming keys and one entry per property, then bound to the type name together with a
 * constructor.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebToggleButtonDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// The first sighting in a context marks the map as seen; later calls return early.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			else context.MarkSeen(_metadata);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
	
		metadata["__qualifiedNameTS"] = "String:ToggleButton";
		metadata["__tagNameWC"] = "String:igc-toggle-button";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		// Each property key is the C# property name, and its value names the type, here "String"
		// or "Boolean".
		metadata["Value"] = "String";
		metadata["Selected"] = "Boolean";
		metadata["Disabled"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebToggleButton", () => { return new WebToggleButtonDescription(); });
			context.Register("WebToggleButton", _metadata);
		}
	}
}
