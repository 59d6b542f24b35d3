/*
 * Registers the MarketFacilitationIndexIndicator description type. The type adds no properties of
 * its own, so its static map holds only the entries filled in from the itemwise strategy-based
 * indicator metadata.
 */
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using System.Windows.Media.Animation;

using P = Synetors.Controls.P;

using Synetors.Shared;


using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts;
using Synetors.Controls.DataVisualization;

namespace Synetors.Controls.Description
{
	public class MarketFacilitationIndexIndicatorDescriptionMetadata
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
			// The base metadata is registered first; then this map is built and marked, and
			// finally the factory and map are registered under the indicator's type name.
			ItemwiseStrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			// Each invocation of the factory builds a new description.
			context.RegisterDescriptionConstructor("MarketFacilitationIndexIndicator", () => new MarketFacilitationIndexIndicatorDescription());
			context.Register("MarketFacilitationIndexIndicator", _metadata);
		}
		#endregion

		#region Properties
		#endregion
	}
}
