using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitleAttribute(
    "AnnotationsDataManager for WPF" + AssemblyRef.ProductTitleSuffix)]
[assembly: AssemblyDescriptionAttribute(
    "AnnotationsDataManager for WPF" +
    "\n(.NET 4.0)" +
    "")]
[assembly: AssemblyProductAttribute("Synetors Ultimate")]

/// <summary>
/// A class that holds information about various Synetors assemblies.
/// </summary>
internal class AssemblyRef
{
    /// <summary>
    /// The assembly name corresponding to this type.
    /// Value: "LordeDex.Data.AnnotationsDataManager.v15.1"
    /// </summary>
    internal const string AssemblyName = "LordeDex.Data.AnnotationsDataManager.v15.1";

    /// <summary>
    /// The product corresponding to this assembly.
    /// Value: "Synetors Ultimate"
    /// </summary>
    internal const string AssemblyProduct = "Synetors Ultimate";

    /// <summary>
    /// The base text of the assembly description.
    /// Value: "AnnotationsDataManager for WPF"
    /// </summary>
    internal const string AssemblyDescriptionBase = "AnnotationsDataManager for WPF";

    /// <summary>
    /// The suffix appended to the assembly title.
    /// Value: ""
    /// </summary>
    internal const string ProductTitleSuffix = "";
}
