using System.Globalization;
using System.Resources;

/// <summary>
/// Looks up the assembly's strings (strings.resx) in the current UI culture.
/// </summary>
internal static class SR
{
    private static readonly ResourceManager ResourceManager = new ResourceManager(AssemblyRef.BaseResourceName, typeof(SR).Assembly);

    /// <summary>
    /// Returns the string stored under name, or null when there is none.
    /// </summary>
    internal static string GetString(string name)
    {
        return ResourceManager.GetString(name);
    }

    /// <summary>
    /// Returns the string stored under name with the arguments put in its placeholders.
    /// </summary>
    internal static string GetString(string name, params object[] args)
    {
        string format = GetString(name);
        return format == null ? null : string.Format(CultureInfo.CurrentCulture, format, args);
    }
}
