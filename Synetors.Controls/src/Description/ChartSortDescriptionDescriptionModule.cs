/*
 * Gives the chart sort description a module entry point; Register passes the context straight to
 * the sort metadata registration.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description {
	// ChartSortDescriptionDescriptionModule

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class ChartSortDescriptionDescriptionModule {
		/// <summary>
		/// Registering this module covers the sort description only.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			// The group description module calls this before its own metadata, so the sort base
			// type is registered first.
			ChartSortDescriptionDescriptionMetadata.Register(context);
		}	
	}
}
