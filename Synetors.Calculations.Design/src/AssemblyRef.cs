/*
 * Groups compile-time string constants that identify the design assembly, its description and
 * product, and the base name of its string resources.
 */
namespace Synetors.Calculations.Design
{
    internal class AssemblyRef
    {
        /// <summary>
        /// Public, so other assemblies can read it; as a const, its value is copied into their code
        /// when they compile.
        /// </summary>
        public const string BaseResourceName = "Synetors.Calculations.Design.strings";
        private const string DesignAssemblyNameSuffix = ".Design";
        internal const string AssemblyName = "LordeDex.Calculations.XamCalculationManager.v12.2.Design";
        internal const string AssemblyDescriptionBase = "CalculationManager Component for WPF - Design Assembly";
        internal const string AssemblyProduct = "Synetors NetAdvantage for WPF";
        internal const string ProductTitleSuffix = "";
    }
}
