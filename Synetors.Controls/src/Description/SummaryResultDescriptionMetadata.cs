using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides the metadata for the type embedded in Synetors.Controls.DataVisualization
	/// </summary>
	public class SummaryResultDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;

		/// <summary>
		/// Builds the shared property table once per process, then registers dependencies only the
		/// first time a given context sees that table.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// A context that has already seen this table returns here, so repeated or nested
			// Register calls do no further work.
			if (context.HasMetadata(_metadata))
				return;

			// Marks the table as seen before anything else registers, so a registration cycle that
			// comes back to this type stops at the check above.
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Each key must match a property name passed to MarkDirty in SummaryResultDescription,
			// or that property has no type signature.
			metadata["GroupKeyRef"] = "(w:GroupKey,wf:GroupKey)DataRef:object";
			// Value is declared as object, so no narrower signature is recorded for it.
			metadata["Value"] = "Unknown";
			// SummaryIndex is an int, unlike the double-typed numbers on the grid descriptions.
			metadata["SummaryIndex"] = "Number:int";
		}
		/// <summary>
		/// Registers the type with the type description context
		/// </summary>
		/// <param name="context">the type description context in which the type is registered</param>        
		public static void Register(TypeDescriptionContext context)
		{
			// Metadata must exist before Register below, because _metadata is still null until
			// EnsureMetadata fills it.
			EnsureMetadata(context);
			// The name passed here must equal SummaryResultDescription.Type and the name passed to
			// Register, so a description built by name matches its own metadata.
			context.RegisterDescriptionConstructor("SummaryResult", delegate()
			{
				return new SummaryResultDescription(); ;
				});
			context.Register("SummaryResult", _metadata);
		}
	}
}
