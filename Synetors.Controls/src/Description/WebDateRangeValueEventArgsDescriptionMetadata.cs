using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateRangeValueEventArgsDescriptionMetadata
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

			// Marking happens before the detail type is registered, so a registration that loops
			// back here stops at the check above.
			context.MarkSeen(_metadata);

			// Registers the type named by the "ExportedType:WebDateRangeValueDetail" entry below,
			// only on this context's first sight of the map.
			WebDateRangeValueDetailDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateRangeValueEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			// The name after "ExportedType:" must equal the detail's registered name,
			// "WebDateRangeValueDetail".
			metadata["Detail"] = "ExportedType:WebDateRangeValueDetail";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateRangeValueEventArgs", () =>
			{
				return new global::Synetors.Controls.Description.WebDateRangeValueEventArgsDescription();
			});

			context.Register("WebDateRangeValueEventArgs", _metadata);
		}
	}
}
