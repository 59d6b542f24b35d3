using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Resources;
using System.Windows;

namespace Synetors
{
	internal static class Resources
	{
		#region GetString

		/// <summary>
		/// Convenience method for getting string from resources. Forwards the call to the SR class.
		/// </summary>
		/// <param name="resourceName">The name of the resource to retrieve.</param>
		/// <returns>The string from the resources.</returns>
		[ SuppressMessage( "Microsoft.Design", "CA1062", Justification="SR.GetString validates parameters" ) ]
		public static string GetString( string resourceName )
		{
			// No null check is made here; the suppression above relies on SR.GetString validating
			// resourceName.
			return SR.GetString( resourceName );
		}
		#endregion  // GetString
	}
}
