/// <summary>
/// Holds compile-time string constants for assembly metadata and the base name of the string
/// resources; as constants, their values are compiled into each place that uses them.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Documents.IO.strings";

    internal const string AssemblyName = "TeldeNix.Documents.IO";
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Documents IO Library for WPF";
    internal const string Configuration = "Release";
}
