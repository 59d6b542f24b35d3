/*
 * Registers rate-of-change-and-momentum indicator metadata under
 * "RateOfChangeAndMomentumIndicator", with a constructor for its description. The strategy-based
 * indicator metadata is registered first. The shared dictionary is then built once from the
 * strategy-based indicator entries plus a Period entry.
 */
#pragma warning disable 108

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	using System.Collections.Generic;
	
	public class RateOfChangeAndMomentumIndicatorDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;  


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

              
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
			// Period is an int on the description, so it is tagged Number:int rather than
			// Number:double.
			metadata["Period"] = "Number:int";
		}

		public static void Register(TypeDescriptionContext context)
		{
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RateOfChangeAndMomentumIndicator", () => new RateOfChangeAndMomentumIndicatorDescription());
			context.Register("RateOfChangeAndMomentumIndicator", _metadata);
		}
	}
}
