/// <summary>
/// Holds compile-time string constants for the design assembly; AssemblyName is the base control
/// name with the design suffix appended.
/// </summary>
internal class AssemblyRef
{


    private const string DesignAssemblyNameSuffix = ".Design.VS2012";
    internal const string AssemblyName = "SynetorsWPF.Controls.Interactions.XamSpellChecker" + AssemblyRef.DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "SpellChecker Component for WPF - Design Assembly";


}
