/// <summary>
/// Holds compile-time string constants that name a design-time assembly and describe its product.
/// </summary>
internal class AssemblyRef
{
    private const string DesignAssemblyNameSuffix = ".Design.VS2012";

    /// <summary>
    /// Concatenating two constants still yields a compile-time constant, so the suffix is always
    /// part of this name.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Barcodes.v15.1" + DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Barcode Components for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";
}
