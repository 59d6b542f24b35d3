using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebQueryBuilderSearchValueContextDescriptionMetadata.
	/// </summary>
	public class WebQueryBuilderSearchValueContextDescriptionMetadata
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
		/// Builds the shared dictionary once per process. WebFieldType is registered as nested only
		/// the first time a context sees this metadata.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A context that has seen the metadata returns here, so WebFieldType is not registered
			// again through this path.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);


            // Nested SelectedField
            WebFieldTypeDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Keys starting with "__" describe the type; the rest are its property names.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Description for the this object
			metadata["__qualifiedNameTS"] = "String:QueryBuilderSearchValueContext";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			// Matches the __marshalByValue field on WebQueryBuilderSearchValueContextDescription.
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			// Description of the item types.
			// The client name for this value is implicit
			metadata["Implicit"] = "Unknown";
			// The client name for this value is selectedField
			metadata["SelectedField"] = "ExportedType:WebFieldType";
			// The client name for this value is selectedCondition
			metadata["SelectedCondition"] = "String";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Descriptions for the WebQueryBuilderSearchValueContext type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebQueryBuilderSearchValueContext", ((GetDescription)(() =>
			{
				return new WebQueryBuilderSearchValueContextDescription();
			})));
			// Registered on every call, even when the context had seen the metadata.
			context.Register("WebQueryBuilderSearchValueContext", _metadata);
		}
		#endregion Methods
	}
}
