/*
 * Sets the assembly's version, CLS compliance, title, description and product metadata, taking the
 * text from constants in one internal class so attributes and code share the same strings.
 */
using System;
using System.Reflection;
using System.Resources;
using System.ComponentModel;

[assembly: AssemblyVersion("15.1.20151.2251")]

#region Assembly Attributes

[assembly: System.CLSCompliant(true)]
[assembly: AssemblyTitle(AssemblyRef.AssemblyDescriptionBase + AssemblyRef.ProductTitleSuffix)]
[assembly: AssemblyDescription(AssemblyRef.AssemblyDescriptionBase)]
[assembly: AssemblyProduct(AssemblyRef.AssemblyProduct)]

#endregion // Assembly Attributes
internal class AssemblyRef
{
    #region Constants
    /// <summary>
    /// Appended to the base name in AssemblyName to form the design-assembly name.
    /// </summary>
    private const string DesignAssemblyNameSuffix = ".Design.VS2012";

    internal const string AssemblyName = "LordeDex.Controls.Timelines.XamTimeline.v15.1" + DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Timeline Component for WPF - Design Assembly";
    /// <summary>
    /// Empty, so the assembly title equals the description base; any text set here is appended
    /// after it.
    /// </summary>
    internal const string ProductTitleSuffix = "";
    #endregion // Constants
}
