/*
 * Builds the ChartSelection property map once and registers it on a TypeDescriptionContext under
 * the name "ChartSelection", together with a constructor for ChartSelectionDescription. Register
 * calls EnsureMetadata first, so the static map exists before it is passed to the context.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;

	public class ChartSelectionDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// register this type and let _metadata be initialized, even if the type is known by context
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// Runs only when HasMetadata returned false and only after MarkSeen, and brings in the
			// type named by the Matcher entry.
			SeriesMatcherDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__marshalByValue"] = "Boolean";
			metadata["Item"] = "Unknown";
			metadata["SeriesRef"] = "(w:Series,p:Series)DataRef::object";
			metadata["Matcher"] = "ExportedType:SeriesMatcher";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartSelection", () => new ChartSelectionDescription());
			context.Register("ChartSelection", _metadata);
		}
	}
}
