/*
 * Holds assembly-wide constant strings for the name, product, description and build configuration,
 * plus an empty product title suffix.
 */
using System.Reflection;


internal class AssemblyRef
{
	internal const string AssemblyName = "Synetors.ColorTuner";
	internal const string AssemblyProduct = "Synetors Ultimate";
	internal const string AssemblyDescriptionBase = "Synetors Xaml ColorTuner";
	internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";
}
