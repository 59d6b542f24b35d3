/*
 * Looks up localized strings: the static constructor reads the resource base name from this
 * assembly's StringResourceLocation attribute and builds one ResourceManager, which GetString then
 * queries.
 */
namespace Synetors.Controls.Menus.XamMenu.Design 
{
	using System;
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
			// If this throws, the error surfaces as a TypeInitializationException on the first use
			// of SR.
			object[] attributes = typeof(SR).Assembly.GetCustomAttributes(typeof(Synetors.StringResourceLocationAttribute), true);
			if (attributes == null || attributes.Length == 0)
			{
				throw new InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
			}

			Synetors.StringResourceLocationAttribute attribute = attributes[0] as Synetors.StringResourceLocationAttribute;
			if (attribute == null)
			{
				throw new InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
			}

			ResourceManager = new ResourceManager(attribute.Location, typeof(SR).Assembly);
		}

		internal static string GetString(string resourceName)
		{
			// Returns null when no resource has that name.
			return ResourceManager.GetString(resourceName);
		}
	}
}
