/// <summary>
/// Groups compile-time string constants for a design-time assembly: its resource base name, its
/// assembly name, and its description and product text.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Controls.Editors.Design.strings";
    private const string DesignAssemblyNameSuffix = ".Design";
    /// <summary>
    /// Joining two constants keeps this a compile-time constant, and the resulting name always ends
    /// with the design suffix.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Editors.XamSyntaxEditor.v12.2" + DesignAssemblyNameSuffix;

    internal const string AssemblyDescriptionBase = "SyntaxEditor Component for WPF" + " - Design Assembly";

    internal const string AssemblyProduct = "Synetors NetAdvantage for Xaml";
    internal const string ProductTitleSuffix = "";
}
