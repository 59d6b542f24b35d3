using System;
using System.Linq;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Synetors.Controls.Grids;
using System.Windows;

namespace Synetors.Controls.Grids.XamPivotGridDesign
{
	/// <summary>
	/// Design time registration of design time metadata.
	/// </summary>
	internal partial class MetadataStore : IProvideAttributeTable
	{
		#region ToolboxBrowsableBahviour

		/// <summary>
		/// Byte codes meant to match ToolboxBrowsableBehavior, whose type is only known at run
		/// time.
		/// </summary>
		private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;	/*	The Control will be added by default to the toolbox	*/
		private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;		/*	The control will not be added by defaut to the toolbox, but can be added manually	*/
		private static byte _toolBoxBrowsableBehaviur_Disabled = 2;			/*	The control will not be added by default to the toolbox and cannot be added manually	*/

		/// <summary>
		/// Found by name among the exported types of the assembly holding
		/// ToolboxBrowsableAttribute, so no compile-time reference to ToolboxBrowsableBehavior is
		/// needed; null when no exported type has that name.
		/// </summary>
		internal static Type ToolboxBrowsableBehaviorType = 
			typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().
			FirstOrDefault(delegate(Type type) { return type.Name == "ToolboxBrowsableBehavior"; });

		#endregion
	}
}
