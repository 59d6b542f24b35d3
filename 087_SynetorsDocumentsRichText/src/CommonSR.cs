/*
 * Looks up localized strings and objects through a lazily created SR singleton that holds one
 * ResourceManager per non-empty, semicolon-separated base name. For strings, the public overloads
 * all reach GetStringHelper. It asks the shared customizer first, unless the uncustomized
 * overloads are used, and then asks the managers in order. A missing string becomes an empty
 * string, and the result is formatted with any arguments. The two attribute classes resolve their
 * category and description keys through the uncustomized path, so customizer overrides never
 * affect them.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;


#region CommonSR Class

internal sealed class SR
{
	#region Static and Private members

    private static SR loader;
    private ResourceManager[] resources;

    private SR()
    {
		string resources = "Synetors.Documents.RichText.Word.strings";

		// Empty segments are skipped, so "a;;b" yields two managers; counting first sizes the
		// array exactly before it is filled in the same order.
		string[] names = resources.Split( ';' );
		int nNames = 0;
		foreach ( string name in names )
			if ( null != name && name.Length > 0 )
				nNames++;

		this.resources = new ResourceManager[ nNames ];
		{
			Assembly thisAssembly = this.GetType().Assembly;
			int i = 0;
			foreach ( string name in names )
				if ( null != name && name.Length > 0 )
					this.resources[i++] = new ResourceManager( name, thisAssembly );
		}
    }

    private static SR GetLoader()
    {
		// The second null check inside the lock stops two threads that both saw null from each
		// constructing an SR.
		if ( null == loader )
		{
			lock ( typeof( SR ) )
			{
				if ( null == loader )
					loader = new SR();
			}
		}

		return loader;
    }

	#endregion //Static and Private members

    public static string GetString(string name)
    {
        return GetString(null, name);
    }

    public static string GetString(string name, params object[] args)
    {
        return GetString(null, name, args);
    }

	public static string GetString(CultureInfo culture, string name)
    {
        return GetString(culture, name, null);
    }

    public static string GetString(CultureInfo culture, string name, params object[] args)
    {
		return GetStringHelper( true, culture, name, args );
    }

	private static string GetStringHelper( bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args )
	{
		string res = null;
		
		if ( allowCustomizedStrings )
		{
			// A customized string wins outright; only a null result falls through to the resource
			// managers.
			res = ResourceCustomizerLocator.Customizer.GetCustomizedString( name );
		}

		if ( null == res )
		{
			SR loader = GetLoader();
			if ( null == loader )
				return string.Empty;

			res = loader.GetString( name, culture );

			// Because a missing resource becomes an empty string, this helper never returns null
			// to callers.
			if (res == null) 
				res = string.Empty;
		}
		
		// Formatting is attempted only when arguments exist and the template is longer than two
		// characters, the shortest placeholder being "{0}". A template that fails to format is
		// returned unformatted because the exception is swallowed.
		if ( args != null && args.Length > 0 && res.Length > 2 )
		{
			try 
			{
				res = string.Format( null, res, args );
			}
			catch
			{
			}
		}
		
		return res;
	}

    /// <summary>
    /// Returns the first match in array order, or null when no manager has the name, leaving the
    /// empty-string fallback to the helper.
    /// </summary>
    private string GetString(string name, CultureInfo culture)
    {
		// Look in all the specified resources starting with the first one till we find
		// the resource string with the specified name.
		//
		foreach ( ResourceManager resource in this.resources )
		{
			string str = resource.GetString( name, culture );
			if ( null != str )
				return str;
		}

		return null;
    }

	#region GetUncustomizedString

	public static string GetUncustomizedString(string name)
	{
		return GetUncustomizedString( null, name );
	}

	public static string GetUncustomizedString( string name, params object[] args )
	{
		return GetUncustomizedString( null, name, args );
	}

	public static string GetUncustomizedString( CultureInfo culture, string name )
	{
		return GetUncustomizedString( culture, name, null );
	}

	public static string GetUncustomizedString( CultureInfo culture, string name, params object[] args )
	{
		return GetStringHelper( false, culture, name, args );
	}

	#endregion // GetUncustomizedString

	#region GetObject

	/// <summary>
	/// Objects bypass the customizer and return null when no manager has the name.
	/// </summary>
	public static object GetObject( string name )
	{
		return GetObject( (CultureInfo)null, name );
	}

	public static object GetObject( CultureInfo culture, string name )
	{
		SR loader = GetLoader();

		return null != loader ? loader.GetObject( name, culture ) : null;
	}

	// Look in all the specified resources starting with the first one till we find
	// the resource string with the specified name.
	//
	private object GetObject( string name, CultureInfo culture )
	{
		foreach ( ResourceManager resource in this.resources )
		{
			object str = resource.GetObject( name, culture );
			if ( null != str )
				return str;
		}

		return null;
	}

	#endregion // GetObject
}

#endregion //CommonSR Class

#region LocalizedCategoryAttribute Class

[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true)]
internal sealed class LocalizedCategoryAttribute : CategoryAttribute
{
	public LocalizedCategoryAttribute( string category ) : base( category )
	{
	}
	
    protected override string GetLocalizedString(string value) 
    {
		// The category text passed to the constructor is treated as a resource key and resolved
		// without customization.
		return SR.GetUncustomizedString( null, value );
    }
}

#endregion //LocalizedCategoryAttribute Class

#region LocalizedDescriptionAttribute Class

[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true)]
internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
{
	bool loaded;

	public LocalizedDescriptionAttribute( string description ) : base( description )
	{
	}
	
	public override string Description
    {
		get
		{
			// The flag makes the lookup run once: the key in DescriptionValue is replaced by its
			// resolved text, which later reads return directly.
			if ( !this.loaded )
			{
				this.loaded = true;

				this.DescriptionValue = SR.GetUncustomizedString( null, base.Description );
			}
			
			return base.Description;
		}
    }
}

#endregion //LocalizedDescriptionAttribute Class
