/*
 * Exposes a module that forwards registration to the NegativeVolumeIndexIndicator metadata, and a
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
	public class NegativeVolumeIndexIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			NegativeVolumeIndexIndicatorDescriptionMetadata.Register(context);
		}
    }
		
	[DontObfuscate]
	[DontHide]
	public class NegativeVolumeIndexIndicatorDescription : StrategyBasedIndicatorDescription
	{
        /// <summary>
        /// Must match the name used in the metadata Register calls.
        /// </summary>
        public override string Type { get { return "NegativeVolumeIndexIndicator"; } }
        

	}
}
