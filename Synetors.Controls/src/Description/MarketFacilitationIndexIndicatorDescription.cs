/*
 * Pairs a registration module, whose Register forwards to the metadata class, with a description
 * type that only overrides Type so that it matches the registered name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using System.Windows.Media.Animation;

using P = Synetors.Controls.P;

using Synetors.Shared;
using System.Runtime.CompilerServices;

using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts;
using Synetors.Controls.DataVisualization;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
    [SwiftExposedToObjC]
	public class MarketFacilitationIndexIndicatorDescriptionModule
	{
		/// <summary>
		/// Calling this module registers the base indicator metadata too, through the metadata
		/// class.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			MarketFacilitationIndexIndicatorDescriptionMetadata.Register(context);
		}
	}
		
	[DontObfuscate]
	[DontHide]
	public class MarketFacilitationIndexIndicatorDescription : ItemwiseStrategyBasedIndicatorDescription
	{
        public override string Type { get { return "MarketFacilitationIndexIndicator"; } }
        

	}
}
