/// <summary>
/// Groups compile-time string constants for the assembly's name, product and description text, and
/// the base name of its string resources.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Controls.Editors.strings";

    internal const string AssemblyName = "LordeDex.Controls.Editors.XamSyntaxEditor.v12.2";

    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string AssemblyDescriptionBase = "XamSyntaxEditor Component for WPF";
    internal const string ProductTitleSuffix = "";
}
