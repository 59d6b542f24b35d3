namespace Synetors.Controls.Grids.XamGrid.Design
{
    /// <summary>
    /// Contains references to strings representing the assembly names.
    /// </summary>
    internal class AssemblyRef
    {
        /// <summary>
        /// Both constants are compile-time values, so AssemblyName gets this suffix baked in, and
        /// any assembly using AssemblyName keeps the old text until it is rebuilt.
        /// </summary>
        private const string DesignAssemblyNameSuffix = ".Design.VS2012";
        /// <summary>
        /// The name of the assembly.
        /// </summary>
        internal const string AssemblyName = "TeldeNix.Controls.Grids.XamGrids" + DesignAssemblyNameSuffix;

        /// <summary>
        /// The product name of the assembly.
        /// </summary>
        internal const string AssemblyProduct = "Synetors Ultimate";

        /// <summary>
        /// The base description of the assembly.
        /// </summary>
        internal const string AssemblyDescriptionBase = "Grid Component for WPF - Design Assembly";

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyRef"/> class.
        /// </summary>
        public AssemblyRef()
        {
        }
    }
}
