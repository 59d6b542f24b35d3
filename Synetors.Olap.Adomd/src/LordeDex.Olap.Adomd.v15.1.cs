/*
 * Holds internal string constants for the assembly's name, product and description, suppressing
 * the missing-XML-comment warning around them.
 */
#pragma warning disable 1591

internal class AssemblyRef {
    
    internal const string AssemblyName = "LordeDex.Olap.Adomd.v15.1";
    
    internal const string AssemblyProduct = "Synetors Ultimate";
    
    internal const string AssemblyDescriptionBase = "Olap Adomd for WPF";
    
    internal const string ProductTitleSuffix = "";
}
#pragma warning restore 1591
