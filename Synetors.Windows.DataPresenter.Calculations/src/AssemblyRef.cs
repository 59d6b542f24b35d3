/*
 * Holds compile-time string constants that describe the assembly and name its string resources, so
 * other code can use them by name instead of repeating literals.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
namespace Synetors.Windows.DataPresenter.Calculations
{
    class AssemblyRef
    {
        /// <summary>
        /// The only public constant; the rest are internal, so only this one can be read from
        /// outside the assembly.
        /// </summary>
        public const string BaseResourceName = "Synetors.Windows.DataPresenter.Calculations.strings";

		internal const string AssemblyName				= "LordeDex.DataPresenter.CalculationAdapter.v12.2";
		internal const string AssemblyProduct			= "Synetors NetAdvantage for WPF";
		internal const string AssemblyDescriptionBase	= "DataPresenterCalculationAdapter Component for WPF";
		internal const string Configuration				= "Release";
		internal const string ProductTitleSuffix    	= "";


    }
}
