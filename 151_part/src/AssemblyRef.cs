/// <summary>
/// Holds compile-time string constants that name and describe a design-time assembly and its
/// product.
/// </summary>
internal class AssemblyRef
{
    private const string DesignAssemblyNameSuffix = ".Design.VS2012";
    /// <summary>
    /// The design suffix is appended at compile time, so the name stays a constant.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Charts.XamTreemap.v15.1" + DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Treemap Component for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";
} 
