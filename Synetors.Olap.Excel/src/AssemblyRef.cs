// The following are assembly specific constants used throughout the assembly.

internal class AssemblyRef
{
	// This is the name of the DLL without any extension.
	// Do not localize.
    internal const string AssemblyName = "LordeDex.Olap.Excel.v12.2";

	// This is a product name and does not get localized.
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";

    /// <summary>
    /// This is the base text of the assembly description attribute.
    /// </summary>
    internal const string AssemblyDescriptionBase = "Synetors Olap Excel for WPF";

    /// <summary>
    /// An empty suffix adds nothing to the product title.
    /// </summary>
    internal const string ProductTitleSuffix = "";
}
