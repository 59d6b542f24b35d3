/// <summary>
/// Holds compile-time string constants that describe a design-time assembly, and builds the
/// assembly name by appending the private design suffix to a base name.
/// </summary>
internal class AssemblyRef
{
    private const string DesignAssemblyNameSuffix = ".Design";

    #region Assembly Constants

    internal const string AssemblyName = "LordeDex.Controls.Charts.XamGauge.v15.1" + DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Gauge Components for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";

    #endregion
}
