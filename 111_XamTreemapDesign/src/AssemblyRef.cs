/// <summary>
/// Holds internal compile-time string constants; the assembly name constant is formed at compile
/// time by appending the private suffix to a base name.
/// </summary>
internal class AssemblyRef
{
    private const string DesignAssemblyNameSuffix = ".Design";

    internal const string AssemblyName = "LordeDex.Controls.Charts.XamTreemap.v15.1" + DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Treemap Component for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";
}
