/*
 * Registers, only on the first call, a factory with the shared DVContainer that answers requests
 * for IDataChartToolbarProvider with a new DataChartToolbarProvider.
 */
namespace Synetors.Controls.Charts
{
	using Synetors.Controls.Charts.Util;
	using System.Runtime.CompilerServices;
	[TSImportModule("igniteui-core/type", "TypeRegistrar")]
	[DontObfuscate]
	internal class DataChartToolbarFactoryManager
	{
		#region Fields

		private static bool _isRegistered = false;

		#endregion

		#region Methods

		/// <summary>
		/// Registers the necessary factory methods with the DVContainer class
		/// </summary>
		public static void Register()
		{
			// The static flag makes every later call do nothing, so the factory is registered only
			// once.
			if (!DataChartToolbarFactoryManager._isRegistered)
			{
				DVContainer.Instance.RegisterFactory(typeof(IDataChartToolbarProvider), () => { return new DataChartToolbarProvider(); });

				DataChartToolbarFactoryManager._isRegistered = true;
			}
		}

		#endregion
	}
}
