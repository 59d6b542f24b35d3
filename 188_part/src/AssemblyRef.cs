/// <summary>
/// Holds compile-time string constants that name a design-time assembly, its product metadata and
/// the base name of its string resources.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Controls.Layouts.Design.strings";

    private const string DesignAssemblyNameSuffix = ".Design.VS2012";
    /// <summary>
    /// Concatenating constants is evaluated at compile time, so this name always ends with the
    /// suffix above.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Layouts.XamTileManager.v12.2" + DesignAssemblyNameSuffix;
    internal const string AssemblyDescriptionBase = "TileManager Component for WPF - Design Assembly";
    internal const string AssemblyProduct = "Synetors NetAdvantage for Xaml";
    internal const string ProductTitleSuffix = "";
}
