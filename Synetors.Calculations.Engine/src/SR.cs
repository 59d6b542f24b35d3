using System.Globalization;
using System.Resources;

/// <summary>
/// The assembly's message strings (strings.resx). A name with no entry gives null: the function
/// descriptions shown by a formula editor are not shipped.
/// </summary>
internal static class SR
{
	private static ResourceManager resources = new ResourceManager( "Synetors.Calculations.Engine.strings", typeof( SR ).Assembly );

	internal static string GetString( string name )
	{
		return resources.GetString( name, CultureInfo.CurrentUICulture );
	}

	internal static string GetString( string name, params object[ ] args )
	{
		string text = GetString( name );
		if ( text == null || args == null || args.Length == 0 )
			return text;

		return string.Format( CultureInfo.CurrentCulture, text, args );
	}
}
