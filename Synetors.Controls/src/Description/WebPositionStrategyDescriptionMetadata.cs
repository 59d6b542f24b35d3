using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebPositionStrategyDescriptionMetadata.
	/// </summary>
	public class WebPositionStrategyDescriptionMetadata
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
		/// Same once-per-context pattern; WebPositionSettings is registered as a nested type the
		/// first time a context sees this metadata.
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

			// Marking before nested registration keeps any path back to this type from recursing.
			context.MarkSeen(_metadata);


            // Nested Settings
            WebPositionSettingsDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Keys starting with "__" describe the type itself; the rest are its C# property names.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Description for the this object
			metadata["__qualifiedNameTS"] = "String:PositionStrategy";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			// Description of the item types.
			// The client name for this value is settings
			metadata["Settings"] = "ExportedType:WebPositionSettings";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Descriptions for the WebPositionStrategy type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebPositionStrategy", ((GetDescription)(() =>
			{
				return new WebPositionStrategyDescription();
			})));
			// Registered on every call, like the constructor above, whether or not the context had
			// seen the metadata.
			context.Register("WebPositionStrategy", _metadata);
		}
		#endregion Methods
	}
}
