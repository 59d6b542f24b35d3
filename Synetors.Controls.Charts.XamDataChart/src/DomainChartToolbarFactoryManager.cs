/*
 * Registers a factory with DVContainer that builds a new DomainChartToolbarProvider for
 * IDomainChartToolbarProvider; a static flag makes later Register calls do nothing.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts.Util;

using System.Windows.Controls;

namespace Synetors.Controls.Charts
{	
	[TSImportModule("igniteui-core/type", "TypeRegistrar")]
	[DontObfuscate]
	internal class DomainChartToolbarFactoryManager
	{
		/// <summary>
		/// Registers the factory for the domain chart toolbar provider.
		/// </summary>
		public static void Register()
		{
			if (!_isRegistered)
			{
				DVContainer.Instance.RegisterFactory(typeof(IDomainChartToolbarProvider), () => { return new DomainChartToolbarProvider(); });
				_isRegistered = true;
			}
		}

		/// <summary>
		/// Set only after RegisterFactory returns, so if it throws, a later Register call tries
		/// again.
		/// </summary>
		private static bool _isRegistered;
	}
}
