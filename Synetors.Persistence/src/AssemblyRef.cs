/// <summary>
/// Holds constant strings that name and describe the assembly, and the base name used to look up
/// its string resources.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Persistence.strings";

    internal const string AssemblyName = "LordeDex.Persistence.v12.2";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "Synetors Persistence for WPF";
    internal const string ProductTitleSuffix = "";
}
