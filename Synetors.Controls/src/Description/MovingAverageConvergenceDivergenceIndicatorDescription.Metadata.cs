/*
 * Registers the MovingAverageConvergenceDivergenceIndicator description type over the
 * strategy-based indicator metadata, adding three integer period entries to the base entries in
 * its static map.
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
	public class MovingAverageConvergenceDivergenceIndicatorDescriptionMetadata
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
			// The three integer periods are added after the base entries; their keys match the
			// three properties of the description class.
			metadata["ShortPeriod"] = "Number:int";
			metadata["LongPeriod"] = "Number:int";
			metadata["SignalPeriod"] = "Number:int";
		}

		#endregion

		#region Public Methods

		public static void Register(TypeDescriptionContext context)
		{
			// The base registration comes first; EnsureMetadata then builds and marks this map,
			// and the factory and map are registered last under the type name.
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("MovingAverageConvergenceDivergenceIndicator", () => new MovingAverageConvergenceDivergenceIndicatorDescription());
			context.Register("MovingAverageConvergenceDivergenceIndicator", _metadata);
		}
		#endregion

		#region Properties
		#endregion
	}
}
