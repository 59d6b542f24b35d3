using System;

namespace Synetors
{
	/// <summary>
	/// Fixed identity values for this assembly; BaseResourceName must match the embedded strings
	/// resource, or lookups find nothing.
	/// </summary>
	class AssemblyRef
	{
		//ResX base name for strings inside the LordeDex.DataPresenter.CalculationAdapter.v15.1.dll assembly
		public const String BaseResourceName = "Synetors.Windows.DataPresenter.Calculations.strings";
		//Assembly name of the LordeDex.DataPresenter.CalculationAdapter.v15.1.dll assembly
		internal const String AssemblyName = "LordeDex.DataPresenter.CalculationAdapter.v15.1";
		//Assembly's product
		internal const String AssemblyProduct = "Synetors Ultimate";
		//Assembly description base
		internal const String AssemblyDescriptionBase = "DataPresenterCalculationAdapter Component for WPF";
		//Source assembly configuration
		internal const String Configuration = "Release";
		//Source assembly product title suffix
		internal const String ProductTitleSuffix = "";
	}
}
