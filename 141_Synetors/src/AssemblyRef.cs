using System;
using System.Windows;
using System.Reflection;

namespace Synetors
{
	namespace Controls
	{
		namespace Layouts
		{
			namespace Design
			{
				/// <summary>
			    /// For use in loading string IDs.
			    /// </summary>
			    /// <remarks>For internal use only.</remarks>
				internal class AssemblyRef
				{
				    // ----------------------------------------------------------------------
				    // members
				    // ----------------------------------------------------------------------

				    /// <summary>
				    /// Base name for assembly resources for product.
				    /// </summary>
				    public const String BaseResourceName = "Synetors.Controls.Layouts.Design.strings";

				    /// <summary>
				    /// Suffix to use in calculating base resource name for product.
				    /// </summary>
				    const String DesignAssemblyNameSuffix = ".Design";

				    /// <summary>
				    /// Name of assembly.
				    /// </summary>
					internal const string AssemblyName = "TeldeNix.Controls.Layouts.XamTileManager.Design";

				    /// <summary>
				    /// Name of the product for which this assembly is produced
				    /// </summary>
					internal const string AssemblyProduct = "Synetors Ultimate";
				    
				    /// <summary>
				    /// Design description
				    /// </summary>
					internal const string AssemblyDescriptionBase = @"TileManager Component for WPF - Design Assembly";
				}
			}
		}
	}
}
