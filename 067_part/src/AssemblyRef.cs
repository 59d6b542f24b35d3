/// <summary>
/// Holds compile-time string constants that name a design assembly, its string resource base name,
/// target platform, description and product; the class has no fields, and its constructor does
/// nothing.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Controls.Editors.Design.strings";
    internal const string Platform = "WPF";
    private const string DesignAssemblyNameSuffix = ".Design";
    internal const string AssemblyName = "LordeDex.Controls.Editors.XamMaskedInput.v12.2.Design";
    internal const string AssemblyDescriptionBase = "MaskedInput Component for WPF - Design Assembly";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string ProductTitleSuffix = "";
    public AssemblyRef()
    {
    }
}
