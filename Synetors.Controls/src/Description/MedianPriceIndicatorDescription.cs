/*
 * Exposes a module that forwards registration to the MedianPriceIndicator metadata, and a
 * description that only sets its Type name.
 */
using System;


using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.DataVisualization;
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
    [SwiftExposedToObjC]
	public class MedianPriceIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			MedianPriceIndicatorDescriptionMetadata.Register(context);
		}
    }
		
	[DontObfuscate]
	[DontHide]
	public class MedianPriceIndicatorDescription : ItemwiseStrategyBasedIndicatorDescription
	{
        /// <summary>
        /// Must match the name used in the metadata Register calls.
        /// </summary>
        public override string Type { get { return "MedianPriceIndicator"; } }
        

	}
}
