using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	using Synetors;

	
	/// <summary>
	/// Describes the configuration, events and supported members of a <ToolActionButtonInfoDescription> object.
	/// </summary>
	public class ToolActionButtonInfoDescriptionMetadata
	{
        #region Static Properties

		/// <summary>
		/// Built once per process and shared by every context; the same dictionary instance is
		/// handed to each context, so it must not be altered after it is filled.
		/// </summary>
		private static Dictionary<string, string> _metadata;
        
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Lazy fill on first use. There is no locking, so two threads registering at once
			// could each build a dictionary.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A context that has already seen this dictionary needs nothing more, so calling this
			// again for the same context does no further work.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			
			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// The base fill runs first so entries added here can replace same-named base keys in the
		/// same dictionary.
		/// </summary>
		static internal void FillMetadata(Dictionary<string, string> metadata)
		{
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
		    // The "@names" key lists the allowed string values of DisplayType, separated by
		    // semicolons; keep it in step with the values the client accepts.
		    metadata["DisplayType"] = "ExportedType:string:ToolActionButtonInfoDisplayType";
		    metadata["DisplayType@names"] = "Raised;Flat;Outlined";
		}

        #endregion

		/// <summary>
		/// Registers a specified <see cref="TypeDescriptionContext"/> object with information regarding the supported members of the <see cref="ToolActionButtonInfoDescription"/> type.
		/// </summary>
		/// <param name="context">The specified context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// setup any base-class level metadata
			ToolActionInfoDescriptionMetadata.Register(context);
		
			// make sure the type-level metadata is setup
			EnsureMetadata(context);

			// introduce the type-specific description constructor.
			context.RegisterDescriptionConstructor("ToolActionButtonInfo", ()=> new ToolActionButtonInfoDescription());
			
			// register the type itself along with all of its supported members
			context.Register("ToolActionButtonInfo", _metadata);

		}
	}
}
