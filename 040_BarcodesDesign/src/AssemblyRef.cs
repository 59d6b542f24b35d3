/// <summary>
/// Compile-time string constants that name and describe a design-time assembly.
/// </summary>
internal class AssemblyRef
{
    
    private const string DesignAssemblyNameSuffix = ".Design";
    
    /// <summary>
    /// Const values are built into referencing code, so changing them requires recompiling that
    /// code.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Barcodes.v15.1.Design";
    
    internal const string AssemblyProduct = "Synetors Ultimate";
    
    internal const string AssemblyDescriptionBase = "Barcode Components for WPF - Design Assembly";
    
    internal const string ProductTitleSuffix = "";
}
