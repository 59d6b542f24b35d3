using System.Globalization;
using System.Resources;

/// <summary>
/// The string resources of the XMLA assembly (Strings.restext), looked up by key.
/// </summary>
internal static class SR
{
    private static readonly ResourceManager resourceManager = new ResourceManager("Synetors.Olap.Xmla.Strings", typeof(SR).Assembly);

    public static string GetString(string name)
    {
        return resourceManager.GetString(name, CultureInfo.CurrentUICulture) ?? name;
    }
}
