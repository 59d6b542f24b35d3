namespace LordeDex.Controls.Charts.XamGauge.v15_1.Design {
    using System.Reflection;
    using System.Resources;

    internal class AssemblyRef {     
		private const string DesignAssemblyNameSuffix = ".Design.VS2012";

		// Internal Constants 
        internal const string AssemblyName = "LordeDex.Controls.Charts.XamGauge.v15.1" + DesignAssemblyNameSuffix;
        internal const string AssemblyProduct = "Synetors Ultimate";

        
        internal const string AssemblyDescriptionBase = "Gauge Components for WPF - Design Assembly";
        internal const string ProductTitleSuffix = "";
    }
}
