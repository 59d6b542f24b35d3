using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class ChartSeriesEventArgsDescriptionMetadata
    {
		private static Dictionary<string, string> _metadata = null;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			// This is registered after MarkSeen, so a cycle back to this type stops at the
			// HasMetadata check.
			SeriesDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// This entry relies on the Series registration done in EnsureMetadata.
			metadata["Series"] = "ExportedType:Series" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartSeriesEventArgs", () =>
			{
				return new ChartSeriesEventArgsDescription();
			});
			context.Register("ChartSeriesEventArgs", _metadata);
        }
    }
}
