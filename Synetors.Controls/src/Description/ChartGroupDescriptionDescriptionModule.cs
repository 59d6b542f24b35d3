/*
 * Registers chart group support with a TypeDescriptionContext. It first hands the context to the
 * sort-description module, then to the group-description metadata, in that order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description {
	// ChartGroupDescriptionDescriptionModule

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class ChartGroupDescriptionDescriptionModule {
		public static void Register(TypeDescriptionContext context) {
			ChartSortDescriptionDescriptionModule.Register(context);
			ChartGroupDescriptionDescriptionMetadata.Register(context);
		}	
	}
}
