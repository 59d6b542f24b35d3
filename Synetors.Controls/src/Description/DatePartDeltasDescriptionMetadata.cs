/*
 * Registers the "DatePartDeltas" description type. Register lazily fills a static table that maps
 * each property to a type descriptor, then marks the table on the context unless it is already
 * present. It then registers a factory and the table under the same name. Unlike the tooltip
 * layer, this type has no prerequisite registration.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Synetors.Shared;
    using Synetors.Visualization.Description;

	public class DatePartDeltasDescriptionMetadata
	{
		static DatePartDeltasDescriptionMetadata()
		{
		}

		static Dictionary<string, string>  _metadata;

		static void EnsureMetadata(TypeDescriptionContext context)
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
			
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// These two double-underscore keys do not correspond to properties of
			// DatePartDeltasDescription. They sit in the same table as extra entries.
			metadata["__skipModuleRegisterWebComponents"]  = "Boolean";

			metadata["__importTypesWebComponents"]  = "String:igniteui-webcomponents";

			// The six entries match the six properties one for one, all described as doubles.
			metadata["Date"]  = "Number:double";

			metadata["Month"]  = "Number:double";

			metadata["Year"]  = "Number:double";

			metadata["Hours"]  = "Number:double";

			metadata["Minutes"]  = "Number:double";

			metadata["Seconds"]  = "Number:double";

		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DatePartDeltas", () => 
			{
				return new DatePartDeltasDescription();
			});

			context.Register("DatePartDeltas", _metadata);
		}

 	}
}
