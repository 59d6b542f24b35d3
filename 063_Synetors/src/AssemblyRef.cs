/// <summary>
/// Internal reference to the current assembly by name.
/// </summary>
internal class AssemblyRef
{
    /// <summary>
    /// The assembly name
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Charts.Olap.v12.2";
    /// <summary>
    /// The assembly product name
    /// </summary>
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    /// <summary>
    /// The assembly description base
    /// </summary>
    internal const string AssemblyDescriptionBase = "Synetors Olap components for WPF";

    /// <summary>
    /// The product title suffix
    /// </summary>
    internal const string ProductTitleSuffix = "";
}
