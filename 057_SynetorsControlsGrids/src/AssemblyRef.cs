/// <summary>
/// Holds constant strings for the assembly name, product and description, and an empty title
/// suffix.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName = "LordeDex.Controls.Grids.XamPivotGrid.v12.2";
	internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
	internal const string AssemblyDescriptionBase = "Synetors PivotGrid for WPF";
	internal const string ProductTitleSuffix = "";
}
