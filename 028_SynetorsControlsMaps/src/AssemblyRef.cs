/// <summary>
/// Holds constant assembly name, product and description strings for this control library's
/// assembly metadata.
/// </summary>
internal class AssemblyRef
{
    internal const string AssemblyName = "LordeDex.Controls.Maps.XamOrgChart.v12.2";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "Synetors OrgChart for WPF";
    internal const string ProductTitleSuffix = "";
}
