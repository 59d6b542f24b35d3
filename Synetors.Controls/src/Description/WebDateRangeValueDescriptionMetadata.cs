using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateRangeValueDescriptionMetadata
	{
		//Metadata map to avoid circular references
		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// This type has no dependents to register, so the seen check only decides whether the map
		/// gets marked.
		/// </summary>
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
			metadata["__qualifiedNameTS"] = "String:DateRangeValue";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// WebDateRangeValueDetail has the same Start and End but carries __marshalByValue and
			// __skipSuffix instead of this flag.
			metadata["__isPlainObject"] = "Boolean";
			// These keys must match the property names passed to MarkDirty in
			// WebDateRangeValueDescription.
			metadata["Start"] = "Date";
			metadata["End"] = "Date";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateRangeValue", () =>
			{
				return new global::Synetors.Controls.Description.WebDateRangeValueDescription();
			});

			context.Register("WebDateRangeValue", _metadata);
		}
	}
}
