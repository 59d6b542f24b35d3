/*
 * Provides a resource-backed string for this assembly. The constructor passes the customizer,
 * culture, resource name and arguments unchanged to the shared base class, and the override below
 * makes the base look its text up in this assembly's SR string table.
 */
namespace Synetors.Windows.DataPresenter.Calculations
{
	using System.Globalization;


	internal sealed class InternalDynamicResourceString : Synetors.Shared.DynamicResourceString
	{
		#region 2008 Vol 2 implementation
		internal InternalDynamicResourceString( Synetors.Shared.ResourceCustomizer customizer,
												CultureInfo cultureInfo,
												string resourceName,
												params object[] args )
			: base( customizer,
						cultureInfo,
						resourceName,
						args )
		{
		}
		#endregion  // 2008 Vol 2 implementation

		#region 2008 Vol 2 Excel style filters

		#region GetStringFromResource

		protected override string GetStringFromResource(string resourceName, CultureInfo culture)
		{
            // The stored constructor arguments are not used in this call; null is passed in their
            // place.
            return SR.GetString(culture, resourceName, null);
		}

		#endregion // GetStringFromResource

		#endregion // 2008 Vol 2 Excel style filters
	}
}
