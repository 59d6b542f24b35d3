/*
 * Provides a DynamicResourceString whose text comes from SR.GetString for the requested culture,
 * while the constructor hands the customizer, culture, resource name and arguments unchanged to
 * the base class.
 */
#region Using directives

using System;
using Synetors.Shared;
using System.Globalization;

#endregion // Using directives

namespace Synetors.Windows.DataPresenter
{
	#region InternalDynamicResourceString class

	internal sealed class InternalDynamicResourceString : DynamicResourceString
	{
		internal InternalDynamicResourceString( ResourceCustomizer customizer,
		CultureInfo cultureInfo, String resourceName, params Object[] args ) 
		: base( customizer, cultureInfo, resourceName, args )
		{
		}

		#region GetStringFromResource

		protected override String GetStringFromResource( String resourceName, CultureInfo culture )
		{
			// Only the culture and resource name reach the lookup; the constructor's args are not
			// passed here.
			return SR.GetString( culture, resourceName, null );
		}

		#endregion //GetStringFromResource

	} // class InternalDynamicResourceString

	#endregion //InternalDynamicResourceString class

} // namespace Synetors.Windows.DataPresenter
