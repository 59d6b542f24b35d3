using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides the metadata for the type embedded in Synetors.Controls.Grids
	/// </summary>
	public class WebGridServiceTypeDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;

		/// <summary>
		/// Builds the table once per process; each context registers the dependent grid and column
		/// moving types only on first sight.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
				return;

			// Marked seen before the dependent registrations, so any cycle back to this type ends
			// at the check above.
			context.MarkSeen(_metadata);
			WebGridTypeDescriptionMetadata.Register(context);
			WebColumnMovingServiceDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Carries no inherited entries, unlike the column metadata, because this description
			// derives directly from Description.
			metadata["__qualifiedNameTS"] = "String:GridServiceType";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["Grid"] = "ExportedType:WebGridType";
			metadata["CrudService"] = "Unknown";
			metadata["Cms"] = "ExportedType:WebColumnMovingService";
		}
		/// <summary>
		/// Registers the type with the type description context
		/// </summary>
		/// <param name="context">the type description context in which the type is registered</param>        
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The registered name must equal WebGridServiceTypeDescription.Type, so descriptions
			// created by name match this metadata.
			context.RegisterDescriptionConstructor("WebGridServiceType", delegate()
			{
				return new WebGridServiceTypeDescription(); ;
				});
			context.Register("WebGridServiceType", _metadata);
		}
	}
}
