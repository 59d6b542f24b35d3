using Synetors;
using Synetors.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides methods for registering metadata and resources.
	/// </summary>
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class DataLegendDescriptionModule
	{
		#region Methods

		public static void Register(TypeDescriptionContext context)
		{
			// The module's only registration step; it pulls in the DataLegend dependents through
			// EnsureMetadata.
			DataLegendDescriptionMetadata.Register(context);
		}

		#endregion
	}
}
