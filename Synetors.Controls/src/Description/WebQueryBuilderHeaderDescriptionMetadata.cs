using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebQueryBuilderHeaderDescriptionMetadata.
	/// </summary>
	public class WebQueryBuilderHeaderDescriptionMetadata
	{
		#region Type Identifiers

		#endregion Type Identifiers

		#region Static Vars

		// For performance - share Metadata amongst runs of this processor.
		private static Dictionary<string, string> _metadata;

		#endregion Static Vars

		#region Description State Metadata

		#endregion Description State Metadata

		#region Methods
		/// <summary>
		/// Builds the shared dictionary once per process. There are no nested types, so a context
		/// that has seen it simply returns.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Description for the this object
			metadata["__qualifiedNameTS"] = "String:QueryBuilderHeader";
			metadata["__tagNameWC"] = "String:igc-query-builder-header";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			// Type-level flags start with "__"; property entries use the C# property names.
			metadata["__portalChildrenWC"] = "Boolean";
			metadata["__manageCollectionInMarkup"] = "Boolean";
			metadata["__manageItemInMarkup"] = "Boolean";

			// Description of the item types.
			// The client name for this value is title
			metadata["Title"] = "String";
			// The client name for this value is showLegend
			metadata["ShowLegend"] = "Boolean";
			// The client name for this value is name
			metadata["Name"] = "String";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Descriptions for the WebQueryBuilderHeader type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Each call registers a factory lambda; every invocation of it creates a new
			// WebQueryBuilderHeaderDescription.
			context.RegisterDescriptionConstructor("WebQueryBuilderHeader", ((GetDescription)(() =>
			{
				return new WebQueryBuilderHeaderDescription();
			})));
			// Runs on every call, whether or not the context had seen the metadata.
			context.Register("WebQueryBuilderHeader", _metadata);
		}
		#endregion Methods
	}
}
