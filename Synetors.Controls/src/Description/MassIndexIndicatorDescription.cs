/*
 * Exposes a module whose Register forwards to the MassIndexIndicator metadata, and a description
 * that adds nothing to StrategyBasedIndicatorDescription beyond its Type name.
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
	public class MassIndexIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			MassIndexIndicatorDescriptionMetadata.Register(context);
		}
	}
		
	[DontObfuscate]
	[DontHide]
	public class MassIndexIndicatorDescription : StrategyBasedIndicatorDescription
	{
        /// <summary>
        /// Must match the name used in the metadata Register calls.
        /// </summary>
        public override string Type { get { return "MassIndexIndicator"; } }
        

	}
}
