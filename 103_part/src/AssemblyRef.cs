internal class AssemblyRef
{
    private const string DesignAssemblyNameSuffix = ".Design";
    /// <summary>
    /// Built by concatenating the suffix, so this evaluates to
    /// "TeldeNix.Controls.Charts.XamGauge.Design".
    /// </summary>
    internal const string AssemblyName = "TeldeNix.Controls.Charts.XamGauge" + DesignAssemblyNameSuffix;

    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Gauge Components for WPF - Design Assembly";

    /// <summary>
    /// Empty, so appending it leaves a title unchanged.
    /// </summary>
    internal const string ProductTitleSuffix = "";
}
