using System.Collections.Generic;
using System.Globalization;

namespace Synetors.Shared
{
	/// <summary>
	/// Replacement texts that an application sets for resource names, read before the assembly's
	/// own strings.
	/// </summary>
	internal class ResourceCustomizer
	{
		private Dictionary<string, string> customizations = new Dictionary<string, string>( );

		internal string GetCustomizedString( string name )
		{
			string text;
			return this.customizations.TryGetValue( name, out text ) ? text : null;
		}

		internal void SetCustomizedString( string name, string text )
		{
			if ( text == null )
				this.customizations.Remove( name );
			else
				this.customizations[ name ] = text;
		}
	}

	/// <summary>
	/// A resource text looked up when it is read, so a customization made later still shows.
	/// The customizer's text wins over the resource; the arguments are formatted into either.
	/// </summary>
	internal abstract class DynamicResourceString
	{
		private ResourceCustomizer customizer;
		private CultureInfo cultureInfo;
		private string resourceName;
		private object[ ] args;

		protected DynamicResourceString( ResourceCustomizer customizer, CultureInfo cultureInfo, string resourceName, params object[ ] args )
		{
			this.customizer = customizer;
			this.cultureInfo = cultureInfo;
			this.resourceName = resourceName;
			this.args = args;
		}

		internal string Value
		{
			get
			{
				string text = ( this.customizer != null ? this.customizer.GetCustomizedString( this.resourceName ) : null )
					?? this.GetStringFromResource( this.resourceName, this.cultureInfo );

				return text != null && this.args != null && this.args.Length > 0 ? string.Format( this.cultureInfo, text, this.args ) : text;
			}
		}

		protected abstract string GetStringFromResource( string resourceName, CultureInfo culture );

		public override string ToString( )
		{
			return this.Value;
		}
	}
}
