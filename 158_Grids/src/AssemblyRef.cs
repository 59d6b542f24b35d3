/// <summary>
/// Holds compile-time string constants for the assembly's name, product, base description and
/// product title suffix.
/// </summary>
internal class AssemblyRef 
{
    internal const string AssemblyName				= "LordeDex.Controls.Grids.XamPivotDataSlicer.v12.2";
    internal const string AssemblyProduct			= "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase	= "Synetors PivotGrid for WPF";
    internal const string ProductTitleSuffix		= "";
}
