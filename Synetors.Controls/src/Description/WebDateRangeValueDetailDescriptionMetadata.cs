using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateRangeValueDetailDescriptionMetadata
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
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateRangeValueDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// Marks the type for by-value marshalling, matching the static __marshalByValue field
			// on the description.
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Start"] = "Date";
			metadata["End"] = "Date";
		}

		/// <summary>
		/// WebDateRangeValueEventArgsDescriptionMetadata also reaches this as a dependent the first
		/// time its map is seen by a context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateRangeValueDetail", () =>
			{
				return new global::Synetors.Controls.Description.WebDateRangeValueDetailDescription();
			});

			context.Register("WebDateRangeValueDetail", _metadata);
		}
	}
}
