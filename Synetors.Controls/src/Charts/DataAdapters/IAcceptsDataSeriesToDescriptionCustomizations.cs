/*
 * Declares a callback that receives the whole array of series-to-description customizations when
 * they change.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	[DontHide]
	[DontObfuscate]
	public interface IAcceptsDataSeriesToDescriptionCustomizations
	{
		void OnCustomizationsChanged(DataSeriesToDescriptionCustomization[] customizations);
	}
}
