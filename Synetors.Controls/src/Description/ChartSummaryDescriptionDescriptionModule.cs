/*
 * Registers the chart summary description with a TypeDescriptionContext by passing the context
 * straight to the summary metadata's Register, which adds the constructor and metadata.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description {
	// ChartSummaryDescriptionDescriptionModule

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class ChartSummaryDescriptionDescriptionModule {
		public static void Register(TypeDescriptionContext context) {
			ChartSummaryDescriptionDescriptionMetadata.Register(context);
		}	
	}
}
