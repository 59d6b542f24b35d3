/// <summary>
/// Groups the assembly name, product name, base description and title suffix as internal
/// compile-time string constants for this assembly.
/// </summary>
internal class AssemblyRef
{
    internal const string AssemblyName = "LordeDex.Olap.Xmla.Oracle.v15.1";
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Olap Xmla Oracle for WPF";
    internal const string ProductTitleSuffix = "";
}
