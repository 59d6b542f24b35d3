using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateValidationContextDescriptionMetadata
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

			// No dependents follow, so the seen check only decides the marking. Register still
			// adds the constructor and map on every call.
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateValidationContext";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateValidationContext", () =>
			{
				return new global::Synetors.Controls.Description.WebDateValidationContextDescription();
			});

			// Hosts look the type up by this name, so it must stay equal to the Type property.
			context.Register("WebDateValidationContext", _metadata);
		}
	}
}
