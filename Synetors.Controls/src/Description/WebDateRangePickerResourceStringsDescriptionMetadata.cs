using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateRangePickerResourceStringsDescriptionMetadata
	{
		//Metadata map to avoid circular references
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// _metadata is static, so one dictionary is filled once and shared by every context
			// this type is registered with.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// check if this type with same settings already registered for that layout, in that case skip the rest of metadata registration
			if (context.HasMetadata(_metadata))
			{
				// This only leaves EnsureMetadata. Register still adds the constructor and the map
				// on every call.
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateRangePickerResourceStrings";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateRangePickerResourceStrings", () =>
			{
				return new global::Synetors.Controls.Description.WebDateRangePickerResourceStringsDescription();
			});

			// Hosts look the type up by this name, so it must stay equal to the Type property.
			context.Register("WebDateRangePickerResourceStrings", _metadata);
		}
	}
}
