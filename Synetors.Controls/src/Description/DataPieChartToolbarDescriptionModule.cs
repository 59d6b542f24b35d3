/*
 * Registers the pie chart toolbar's descriptions by handing the context straight to the chart
 * toolbar icons module, adding no types or metadata of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description {
	// DataPieChartToolbarDescriptionModule

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class DataPieChartToolbarDescriptionModule {
		public static void Register(TypeDescriptionContext context) {
			DataChartToolbarIconsDescriptionModule.Register(context);			
		}
	}
}
