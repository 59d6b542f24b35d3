/*
 * Registers the MoneyFlowIndexIndicator description type over the strategy-based indicator
 * metadata, adding a single integer Period entry to the base entries in its static map.
 */
using System.Collections.Generic;


using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.DataVisualization;
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class MoneyFlowIndexIndicatorDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		#region Initialization

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
        }

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
			// Period is the one entry added over the base map, typed as a 32-bit integer.
			metadata["Period"] = "Number:int";
		}

		#endregion

		#region Public Methods

		public static void Register(TypeDescriptionContext context)
		{
			// The base registration comes first; EnsureMetadata then builds and marks this map,
			// and the factory and map are registered last.
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("MoneyFlowIndexIndicator", () => new MoneyFlowIndexIndicatorDescription());
			context.Register("MoneyFlowIndexIndicator", _metadata);
		}
		#endregion

		#region Properties
		#endregion
	}
}
