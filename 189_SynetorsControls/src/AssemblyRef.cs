/// <summary>
/// Groups the compile-time constants for this assembly's name, its product and its base
/// description.
/// </summary>
internal class AssemblyRef
{
    internal const string AssemblyName = "TeldeNix.Controls.Maps.XamGeographicMap";
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "GeographicMap Component for WPF";
}
