/// <summary>
/// Holds constant assembly name, product and description strings, with an empty product-title
/// suffix.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName = "LordeDex.Controls.Timelines.XamTimeline.v15.1";
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "Timeline Component for WPF";
	internal const string ProductTitleSuffix = "";
}
