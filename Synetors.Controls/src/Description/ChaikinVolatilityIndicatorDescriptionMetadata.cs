using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class ChaikinVolatilityIndicatorDescriptionMetadata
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
			// The inherited entries come first, so this type's "Period" entry wins if the base
			// uses the same key.
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
			metadata["Period"] = "Number:int" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// The base registration goes first, so the StrategyBasedIndicator metadata exists
			// before this derived type is added.
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChaikinVolatilityIndicator", () =>
			{
				return new ChaikinVolatilityIndicatorDescription();
			});
			context.Register("ChaikinVolatilityIndicator", _metadata);
        }
    }
}
