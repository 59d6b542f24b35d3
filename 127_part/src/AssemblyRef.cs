using System.Reflection;


/// <summary>
/// Simple class defining string constants that serve as assembly references.
/// </summary>
internal class AssemblyRef
{
    /// <summary>
    /// The suffix appended to design assembly names.
    /// </summary>
    private const string DesignAssemblyNameSuffix = ".Design";

    /// <summary>
    /// The assembly name.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Editors.XamComboEditor.v12.2.Design";

    /// <summary>
    /// The assembly product string.
    /// </summary>
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";

    /// <summary>
    /// The assembly description base.
    /// </summary>
    internal const string AssemblyDescriptionBase = "Synetors XamComboEditor Design for WPF";

    /// <summary>
    /// The product title suffix.
    /// </summary>
    internal const string ProductTitleSuffix = "";
}
