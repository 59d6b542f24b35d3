/*
 * Builds the metadata map for the date-time filtering operand and registers it. Register first
 * registers the base operand type. EnsureMetadata then fills a static map once, copying in the
 * base keys before adding this type's own. Finally a factory and the map are passed to the context
 * under the type name.
 */
using System;
using Synetors.Controls.Description;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class WebDateTimeFilteringOperandDescriptionMetadata
	{
		//Metadata map to avoid circular references
		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// The map is filled only on the first call, so every later call and every context reuse
		/// the same dictionary. It is then marked seen unless HasMetadata already reports it.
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
				// This return ends only EnsureMetadata; Register still goes on to add the
				// constructor and the map.
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base keys go in first, so the assignments below overwrite any key they share and
			// leave this type's value in the map.
			WebBaseDateTimeFilteringOperandDescriptionMetadata.FillMetadata(metadata);
			// ** These lines are generated **
			metadata["__qualifiedNameTS"] = "String:DateTimeFilteringOperand";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// The base type is registered before this type's map is built or passed to the
			// context.
			WebBaseDateTimeFilteringOperandDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebDateTimeFilteringOperand", () =>
			{
				return new global::Synetors.Controls.Description.WebDateTimeFilteringOperandDescription();
			});

			context.Register("WebDateTimeFilteringOperand", _metadata);
		}
	}
}
