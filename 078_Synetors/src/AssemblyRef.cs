internal class AssemblyRef
{
    /// <summary>
    /// Matches AssemblyNamePrefix + ".Documents.Core" + AssemblyNameSuffix, so it must follow those
    /// values.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Documents.Core.v12.2";
    internal const string AssemblyProduct = "LordeDex.Documents.Core";
    internal const string AssemblyDescriptionBase = "Synetors Documents Core class library";
    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";
    public const string BaseResourceName = "Synetors.Documents.Core.strings";
}
