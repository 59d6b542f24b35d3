/// <summary>
/// Holds compile-time string constants for the resource base name, the assembly name, the product,
/// the description and a title suffix.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Synetors.Controls.Grids.strings";
	internal const string AssemblyName = "LordeDex.Controls.Grids.XamSpreadsheet.v15.1";
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "Spreadsheet Component for WPF";
	internal const string ProductTitleSuffix = "";
}
