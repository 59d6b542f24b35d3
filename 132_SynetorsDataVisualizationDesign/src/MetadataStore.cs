namespace Synetors.DataVisualizationDesign
{
	using System;
	using System.Linq;
	using Synetors.DataVisualizationDesign;
	using Microsoft.Windows.Design.Interaction;
	using Microsoft.Windows.Design.Metadata;
	using Microsoft.Windows.Design.Features;
	using System.Windows;
	using System.Windows.Controls;
	using System.Reflection;
	using Synetors.Windows.Utilities;

	internal partial class MetadataStore : IProvideAttributeTable
	{
		#region Members

		/// <summary>
		/// A default behavior... this is just for making our design experience easier.
		/// </summary>
		// ---------------------------------------------------------------------------------------
		#pragma warning disable 649
		static private byte _toolBoxBrowsableBehaviur_AddedByDefault = (byte)0;
		#pragma warning restore 649
		// ---------------------------------------------------------------------------------------

		// ---------------------------------------------------------------------------------------
		#pragma warning disable 649
		static private byte _toolBoxBrowsableBehavior_CanBeAdded = (byte)1;
		#pragma warning restore 649
		// ---------------------------------------------------------------------------------------

		// ---------------------------------------------------------------------------------------
		#pragma warning disable 649
		static private byte _toolBoxBrowsableBehaviur_Disabled = (byte)2;
		#pragma warning restore 649
		// ---------------------------------------------------------------------------------------

		/// <summary>
		/// This is the type of the toolbox behavior type. Get a handle to it once and then we
		/// are in good shape. Some versions of expression blend have hidden the 
		/// ToolboxBrowsableBehavior but we'd still want to use the toolbox, so just get a
		/// handle to it at class construction time.
		/// </summary>
		static internal Type ToolboxBrowsableBehaviorType = typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault((type) =>
		{
			// Matches by simple name among only the exported types of the assembly that defines
			// ToolboxBrowsableAttribute, so the lookup needs no compile-time reference to the
			// behavior type. If no type has that name, FirstOrDefault leaves
			// ToolboxBrowsableBehaviorType null, and any caller must handle that. The search runs
			// once, in the static initializer, so its result is fixed for the life of the
			// AppDomain.
			return type.Name == "ToolboxBrowsableBehavior";
		});

		#endregion Members
	}
}
