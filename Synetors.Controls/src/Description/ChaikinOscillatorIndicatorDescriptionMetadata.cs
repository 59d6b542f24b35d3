using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class ChaikinOscillatorIndicatorDescriptionMetadata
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
			// The base indicator's entries are copied in first, so the two entries below override
			// any base entry that has the same key.
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
			metadata["ShortPeriod"] = "Number:int" ;
			metadata["LongPeriod"] = "Number:int" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// The base type is registered before this one, so the base metadata is already in the
			// context when this type is added.
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChaikinOscillatorIndicator", () =>
			{
				return new ChaikinOscillatorIndicatorDescription();
			});
			context.Register("ChaikinOscillatorIndicator", _metadata);
        }
    }
}
