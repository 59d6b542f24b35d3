/// <summary>
/// Holds compile-time string constants that describe a design assembly, building its assembly name
/// by appending a private fixed suffix to a base name.
/// </summary>
class AssemblyRef
{
    private const string DesignAssemblyNameSuffix = ".Design.VS2012";

    internal const string AssemblyName = "LordeDex.Controls.Maps.XamMap.v15.1" + AssemblyRef.DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Map Component for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";
}
