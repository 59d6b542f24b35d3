using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class ColorScaleDescriptionMetadata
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
			// The event argument type is registered so that the args named in
			// "PropertyUpdatedRef@args" can be resolved.
			PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// EventRef entries name the handler type and the client event name, separated by
			// colons.
			metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated" ;
			metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// No constructor is registered because ColorScaleDescription is abstract; derived
			// types register their own.
			context.Register("ColorScale", _metadata);
        }
    }
}
