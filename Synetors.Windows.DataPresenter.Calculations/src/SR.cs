using System.Globalization;
using System.Resources;

namespace Synetors.Windows.DataPresenter.Calculations
{
	/// <summary>
	/// The adapter's string table (AssemblyRef.BaseResourceName). Its texts belong to 134's
	/// references, which are not built, so strings.resx is empty and every name gives null.
	/// </summary>
	internal static class SR
	{
		private static ResourceManager resources = new ResourceManager( AssemblyRef.BaseResourceName, typeof( SR ).Assembly );

		internal static string GetString( CultureInfo culture, string name, params object[ ] args )
		{
			string text = resources.GetString( name, culture );
			return text != null && args != null && args.Length > 0 ? string.Format( culture, text, args ) : text;
		}
	}
}
