/*
 * Looks up localized strings using a resource base name taken from an assembly-level
 * StringResourceLocation attribute. The static constructor reads that attribute once, before first
 * use, and builds the shared ResourceManager that GetString queries.
 */
using System.Resources;
using Synetors;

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
        // Get the string resource location using the attribute
        object[] attributes =
            typeof (SR).Assembly.GetCustomAttributes(typeof (StringResourceLocationAttribute), true);
        // An exception thrown here makes the type initializer fail, so every later use of SR
        // throws TypeInitializationException.
        if (attributes == null || attributes.Length == 0)
        {
            throw new System.InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
        }
        StringResourceLocationAttribute stringResourceLocationAttribute =
            attributes[0] as StringResourceLocationAttribute;
        if (stringResourceLocationAttribute == null)
        {
            throw new System.InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
        }

        // Initialize resource manager
        ResourceManager = new ResourceManager(stringResourceLocationAttribute.Location, typeof (SR).Assembly);
    }


    internal static string GetString(string resourceName)
    {
        // Returns null if no resource has this name.
        return ResourceManager.GetString(resourceName);
    }
}
