/*
 * Holds compile-time string constants naming a design assembly, its string resource base and its
 * descriptive text; as consts, callers get their values copied in at compile time.
 */
using System.Reflection;
using System.Security;

internal class AssemblyRef
{
    
    public const string BaseResourceName = "Synetors.Calculations.Design.strings";
    
    private const string DesignAssemblyNameSuffix = ".Design.VS2012";
    
    /// <summary>
    /// Concatenation of constants folds into one compile-time constant that ends with the design
    /// suffix.
    /// </summary>
    internal const string AssemblyName = "LordeDex.Calculations.XamCalculationManager.v" + "12.2" + DesignAssemblyNameSuffix;
    
    internal const string AssemblyDescriptionBase = "CalculationManager Component for WPF - Design Assembly";
    internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
    internal const string ProductTitleSuffix = "";

}
