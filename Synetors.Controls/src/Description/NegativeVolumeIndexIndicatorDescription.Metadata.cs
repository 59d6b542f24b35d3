/*
 * Registers the NegativeVolumeIndexIndicator description type over the strategy-based indicator
 * metadata; it adds no properties, so its static map holds only the base entries.
 */
using System.Collections.Generic;


using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.DataVisualization;
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class NegativeVolumeIndexIndicatorDescriptionMetadata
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
		}

		#endregion

		#region Public Methods

		public static void Register(TypeDescriptionContext context)
		{
			// The base registration runs first, then EnsureMetadata builds and marks this map
			// before the factory and map are registered.
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("NegativeVolumeIndexIndicator", () => new NegativeVolumeIndexIndicatorDescription());
			context.Register("NegativeVolumeIndexIndicator", _metadata);
		}
		#endregion

		#region Properties
		#endregion
	}
}
