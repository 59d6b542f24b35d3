/*
 * Registers the MassIndexIndicator description type on top of the strategy-based indicator
 * metadata without adding properties, so its static map holds just the base entries.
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
	public class MassIndexIndicatorDescriptionMetadata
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
			// Base registration comes first; EnsureMetadata then builds and marks this map, and
			// the factory and map are registered last under the type name.
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			// Each invocation of the factory builds a new description.
			context.RegisterDescriptionConstructor("MassIndexIndicator", () => new MassIndexIndicatorDescription());
			context.Register("MassIndexIndicator", _metadata);
		}
		#endregion

		#region Properties
		#endregion
	}
}
