/*
 * Registers the MedianPriceIndicator description type on top of the itemwise strategy-based
 * indicator metadata; it adds no properties, so its static map holds only the base entries.
 */
using System.Collections.Generic;


using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.DataVisualization;
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class MedianPriceIndicatorDescriptionMetadata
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
			ItemwiseStrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
		}

		#endregion

		#region Public Methods

		public static void Register(TypeDescriptionContext context)
		{
			// The base registration runs first, then EnsureMetadata builds and marks this map
			// before the type name is registered.
			ItemwiseStrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			// Each invocation of the factory builds a new description.
			context.RegisterDescriptionConstructor("MedianPriceIndicator", () => new MedianPriceIndicatorDescription());
			context.Register("MedianPriceIndicator", _metadata);
		}
		#endregion

		#region Properties
		#endregion
	}
}
