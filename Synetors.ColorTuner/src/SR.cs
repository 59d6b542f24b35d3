using System.Globalization;
using System.Resources;

/// <summary>
/// The ColorTuner's resource strings (strings.resx).
/// </summary>
internal static class SR
{
    private static readonly ResourceManager _resources = new ResourceManager("Synetors.ColorTuner.strings", typeof(SR).Assembly);

    /// <summary>
    /// Returns the string of the given name, formatted with the arguments when there are any.
    /// </summary>
    public static string GetString(string name, params object[] args)
    {
        string value = _resources.GetString(name, CultureInfo.CurrentUICulture);
        return args.Length == 0 ? value : string.Format(CultureInfo.CurrentCulture, value, args);
    }
}
