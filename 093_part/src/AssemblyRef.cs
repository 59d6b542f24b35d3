/// <summary>
/// Internal class used for facilitating referencing the assembly.
/// </summary>
internal class AssemblyRef
{
    #region Constants

    /// <summary>
    /// AssemblyName below ends with this suffix, so a rename of the design assembly must change
    /// both together.
    /// </summary>
    private const string DesignAssemblyNameSuffix = ".Design";

    #endregion Constants

    #region Fields

    /// <summary>
    /// Name of the assembly that must be specified when referencing aids or agrids within attribute declarations and .resx files.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Maps.XamOrgChart.v15.1.Design";
    /// <summary>
    /// These are compile-time constants, so attribute declarations can use them directly.
    /// </summary>
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "OrgChart Component for WPF - Design Assembly";

    /// <summary>
    /// ProductTitle as defined in the build process for this file.
    /// </summary>
    internal const string ProductTitleSuffix = "";

    #endregion // Fields
}
