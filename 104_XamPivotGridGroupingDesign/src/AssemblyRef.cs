/*
 * Holds compile-time string constants for a design assembly's name, product and description text.
 */
using System;

internal class AssemblyRef
{
    private const String DesignAssemblyNameSuffix = ".Design.VS2012";

    /// <summary>
    /// The name is a compile-time concatenation of the base name and the suffix constant.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Controls.Grids.XamPivotGridGrouping.v15.1" + DesignAssemblyNameSuffix;
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "PivotGridGrouping Component for WPF - Design Assembly";
    internal const string ProductTitleSuffix = "";
}
