using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class ChartMouseEventArgsDescriptionMetadata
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
			// Only SeriesViewer is registered here. The Point entries and the DataRef entry need
			// no description type registered from this class.
			SeriesViewerDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["Item"] = "Unknown" ;
			// The trailing "::object" is part of the type string as sent, after the DataRef kind.
			metadata["SeriesRef"] = "(w:Series,p:Series)DataRef::object" ;
			metadata["PlotAreaPosition"] = "Point" ;
			metadata["WorldPosition"] = "Point" ;
			metadata["Chart"] = "ExportedType:SeriesViewer" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartMouseEventArgs", () =>
			{
				return new ChartMouseEventArgsDescription();
			});
			context.Register("ChartMouseEventArgs", _metadata);
        }
    }
}
