using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class CellStyleRequestedEventArgsDescriptionMetadata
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
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// Each key must equal the C# property name on CellStyleRequestedEventArgsDescription,
			// not the camel-case client name.
			metadata["StyleKey"] = "String" ;
			metadata["ResolvedValueRef"] = "(w:ResolvedValue,p:ResolvedValue)DataRef" ;
			metadata["RowNumber"] = "Number:int" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The constructor is registered before the metadata. Both use the same type-name key,
			// which must match the description's Type property.
			context.RegisterDescriptionConstructor("CellStyleRequestedEventArgs", () =>
			{
				return new CellStyleRequestedEventArgsDescription();
			});
			context.Register("CellStyleRequestedEventArgs", _metadata);
        }
    }
}
