/*
 * Defines compile-time string constants naming the design assembly, its product and description;
 * because they are const, referencing code embeds their values when it is compiled.
 */
using System.Resources;
internal class AssemblyRef
{
    #region Constants
    internal const string AssemblyName 
        = "LordeDex.Controls.Grids.XamPivotGrid.v15.1.Design";
    private const string DesignAssemblyNameSuffix = ".Design";
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "PivotGrid Component for WPF" +
        " - Design Assembly";
    internal const string ProductTitleSuffix = "";
    #endregion // Constants
}
