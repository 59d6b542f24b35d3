/*
 * Describes the properties shared by the date-time inputs as a map from property name to a type
 * tag, and registers it under WebDateTimeInputBase. The map is filled once into a static
 * dictionary and then reused. Derived metadata classes call FillMetadata to copy these keys into
 * their own maps. Register passes only the map, with no constructor factory.
 */
using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateTimeInputBaseDescriptionMetadata
	{
		//Metadata map to avoid circular references
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// check if this type with same settings already registered for that layout, in that case skip the rest of metadata registration
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

			// This is registered because the SpinDelta tag names DatePartDeltas as an exported
			// type. It runs only when HasMetadata has not already reported this map.
			DatePartDeltasDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateTimeInputBase";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Outlined"] = "Boolean";
			metadata["Placeholder"] = "String";
			metadata["Label"] = "String";
			metadata["InputFormat"] = "String";
			metadata["Min"] = "Date";
			metadata["Max"] = "Date";
			metadata["DisplayFormat"] = "String";
			metadata["SpinDelta"] = "ExportedType:DatePartDeltas";
			metadata["SpinLoop"] = "Boolean";
			metadata["Locale"] = "String";
			metadata["ReadOnly"] = "Boolean";
			metadata["Mask"] = "String";
			metadata["Prompt"] = "String";
			metadata["Disabled"] = "Boolean";
			metadata["Required"] = "Boolean";
			// DefaultValue is tagged Unknown, while Min and Max are tagged Date.
			metadata["DefaultValue"] = "Unknown";
			metadata["Name"] = "String";
			metadata["Invalid"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// No RegisterDescriptionConstructor call comes before this line, so the context gets
			// this map but no factory for WebDateTimeInputBase.
			context.Register("WebDateTimeInputBase", _metadata);
		}
	}
}
