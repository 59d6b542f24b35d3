/// <summary>
/// Holds compile-time string constants describing a design assembly; AssemblyName is formed by
/// appending the private ".Design" suffix to its base name.
/// </summary>
internal class AssemblyRef
{
    const string DesignAssemblyNameSuffix = ".Design";

    internal const string AssemblyName  = "LordeDex.Controls.Maps.XamMap.v15.1" + DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Map Component for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";
}
