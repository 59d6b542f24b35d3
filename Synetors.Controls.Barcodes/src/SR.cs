using System.Resources;

/// <summary>
/// Looks up the assembly's strings (Strings.resx) in the current UI culture.
/// </summary>
internal static class SR
{
    private static readonly ResourceManager ResourceManager = new ResourceManager("Synetors.Controls.Barcodes.Strings", typeof(SR).Assembly);

    /// <summary>
    /// Returns the string stored under resourceName, or null when there is none.
    /// </summary>
    internal static string GetString(string resourceName)
    {
        return ResourceManager.GetString(resourceName);
    }
}
