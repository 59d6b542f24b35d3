/*
 * Looks up localized strings for this assembly: the static constructor reads the resource base
 * name from the assembly's StringResourceLocation attribute and builds one shared ResourceManager,
 * which GetString then queries.
 */
using System;
using System.Reflection;
using System.Resources;

internal static class SR
{
	private static ResourceManager _ResourceManager;

	private static ResourceManager ResourceManager
	{
		get { return _ResourceManager; }
		set { _ResourceManager = value; }
	}

	static SR()
	{
		Object[] attributes = typeof(SR).Assembly.GetCustomAttributes(typeof(Synetors.StringResourceLocationAttribute), true);
		// If this throws inside the static constructor, every later use of SR fails with a
		// TypeInitializationException.
		if (attributes == null || attributes.Length == 0)
			throw new System.InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");

		Synetors.StringResourceLocationAttribute attribute = attributes[0] as Synetors.StringResourceLocationAttribute;
		if (attribute == null)
			throw new System.InvalidOperationException("Error retrieving the StringResourceLocation attribute.");

		ResourceManager = new ResourceManager(attribute.Location, typeof(SR).Assembly);
	}



	internal static string GetString(string resourceName)
	{
		return ResourceManager.GetString(resourceName);
	}
}
