/*
 * Collects compile-time string constants for an assembly's name, description, product and resource
 * base name.
 */
using System.Reflection;

internal class AssemblyRef
{
    public const string BaseResourceName = "Synetors.Controls.Editors.Design.strings";

    private const string DesignAssemblyNameSuffix = ".Design.VS2012";
    /// <summary>
    /// Joining two constants yields a constant, so editing the private suffix above changes this
    /// name wherever it is used.
    /// </summary>
    internal const string AssemblyName                 = "LordeDex.Controls.Editors.XamCalendar.v12.2" + DesignAssemblyNameSuffix;
    internal const string AssemblyDescriptionBase      = "Calendar Component for WPF - Design Assembly";
    internal const string AssemblyProduct              = "Synetors NetAdvantage for WPF";
    internal const string ProductTitleSuffix           = "";
}
