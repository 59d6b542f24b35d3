using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class ChartCursorEventArgsDescriptionMetadata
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

			// The referenced types are registered only after this type is marked as seen. If they
			// lead back here, the HasMetadata check ends the cycle.
			context.MarkSeen(_metadata);
			SeriesDescriptionMetadata.Register(context);
			SeriesViewerDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["ItemRef"] = "(w:Item,p:Item)DataRef" ;
			// "ExportedType:Series" marks a nested description. SeriesDescriptionMetadata must be
			// registered for this entry to resolve, which EnsureMetadata does.
			metadata["Series"] = "ExportedType:Series" ;
			metadata["SeriesViewer"] = "ExportedType:SeriesViewer" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartCursorEventArgs", () =>
			{
				return new ChartCursorEventArgsDescription();
			});
			context.Register("ChartCursorEventArgs", _metadata);
        }
    }
}
