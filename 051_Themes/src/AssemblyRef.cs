/// <summary>
/// Holds constant strings naming this themes assembly, its product and its description.
/// </summary>
internal class AssemblyRef
{
	internal const string AssemblyName = @"LordeDex.Themes.IG.v15.1";
	internal const string AssemblyProduct = @"Synetors Ultimate";
	internal const string AssemblyDescriptionBase = @"IgTheme themes assembly for WPF";
	internal const string ProductTitleSuffix = @"";
}
