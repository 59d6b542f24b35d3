using System;
using System.Collections.Generic;
using Synetors.Protocols;
using Synetors.Controls.Charts;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class which provides the metadata of the DataLegendSeriesContext description type.
	/// </summary>
	public class DataLegendSeriesContextDescriptionMetadata
	{
		#region Namespace Fields
		/// <summary>
		/// A dictionary containing the common API metadata used by this description type and its dependents.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		#endregion

		/// <summary>
		/// Same once-built, seen-marked pattern as the other metadata classes. This type has no
		/// dependents, so marking it seen only stops repeat work.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// share record descriptions and events with other descriptions
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// prevent endless loops where different description types have the same property types
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// SeriesFamily is the single property of DataLegendSeriesContextDescription. This key
			// must match that property name.
			metadata["SeriesFamily"] = "String";
		}

		/// <summary>
		/// Registers the metadata for descriptions in this module.
		/// </summary>
		/// <param name="context">The TypeDescriptionContext in which to search for dependent metadata and register self.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// "DataLegendSeriesContext" matches the Type property of the description this factory
			// creates.
			context.RegisterDescriptionConstructor("DataLegendSeriesContext", () => { return new DataLegendSeriesContextDescription(); });

			context.Register("DataLegendSeriesContext", _metadata);
		}
	}
}
