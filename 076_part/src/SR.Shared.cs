/*
 * Looks up localized strings in a resource set named by the assembly's StringResourceLocation
 * attribute. The static constructor reads that attribute once and builds a ResourceManager over
 * this assembly, and GetString reads through it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Text;

internal static class SR
{

	private static ResourceManager _ResourceManager;

	private static ResourceManager ResourceManager
	{
		get
		{
			return SR._ResourceManager;
		}
		set
		{
			SR._ResourceManager = value;
		}
	}

	/// <summary>
	/// A missing or mistyped attribute throws here, so any later use of SR fails with a
	/// TypeInitializationException.
	/// </summary>
	static SR()
	{
		object[] customAttributes = typeof(SR).Assembly.GetCustomAttributes(typeof(Synetors.StringResourceLocationAttribute), true);

		if (customAttributes == null || customAttributes.Length == 0)
			throw new InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");


		Synetors.StringResourceLocationAttribute stringResourceLocationAttribute = customAttributes[0] as Synetors.StringResourceLocationAttribute;
		if (stringResourceLocationAttribute == null)
			throw new InvalidOperationException("Error retrieving the StringResourceLocation attribute.");

		ResourceManager = new ResourceManager(stringResourceLocationAttribute.Location, typeof(SR).Assembly);
	}

	internal static string GetString(string resourceName)
	{
		// Returns null when no resource has this name.
		return ResourceManager.GetString(resourceName);
	}
}
