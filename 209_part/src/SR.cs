/*
 * Looks up localized strings for this assembly through one cached ResourceManager. The static
 * constructor runs before the first GetString call. It reads the StringResourceLocation attribute
 * on the assembly as the resource base name and builds the manager from it. If the attribute is
 * absent, type initialization throws and every later use of SR fails.
 */
using System;
using System.Reflection;
using System.Resources;
using Synetors;

/// <summary>
/// Contains localized strings specific to this assembly.
/// </summary>
internal static class SR
{
	#region Member Variables

	// Cache the ResourceManager to avoid garbage collection
	private static ResourceManager _ResourceManager;

	#endregion //Member Variables	
    
	#region Properties

	#region Private Properties

	private static ResourceManager ResourceManager
	{
		get { return _ResourceManager; }
		set { _ResourceManager = value; } 
	}

	#endregion //Private Properties	

	#endregion //Properties	
    
	#region Constructors

	static SR()
	{
		object[] locationAttributes = typeof( SR ).Assembly.GetCustomAttributes( typeof( StringResourceLocationAttribute ), true );
		
		if ( null == locationAttributes || 0 == locationAttributes.Length )
			throw new InvalidOperationException( "Assembly is missing the StringResourceLocation attribute." );
		
		// Only the first matching attribute is used, and the cast is checked before use.
		StringResourceLocationAttribute attr = locationAttributes[ 0 ] as StringResourceLocationAttribute;

		if ( null == attr )
			throw new InvalidOperationException( "Error retrieving the StringResourceLocation attribute." );
		
		ResourceManager = new ResourceManager( attr.Location, typeof( SR ).Assembly );


	}

	#endregion //Constructors	
    
	#region Methods



	#region Internal Methods

	internal static string GetString( string resourceName )
	{
		// Resolves the name for the current UI culture and returns null when no such resource
		// exists.
		return ResourceManager.GetString( resourceName );
	}



	#endregion //Internal Methods	

	#endregion //Methods	
}
