using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebPositionSettingsDescriptionMetadata.
	/// </summary>
	public class WebPositionSettingsDescriptionMetadata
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
		/// Builds the shared dictionary once per process, then does the per-context work only the
		/// first time this context sees it.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Later calls for the same context stop here, so nested types are not registered
			// again.
			if (context.HasMetadata(_metadata))
				return;

			// Marked before registering nested types, so a nested type that leads back here
			// returns early instead of recursing.
			context.MarkSeen(_metadata);


            // Nested MinSize
            WebSizeDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Description for the this object
			metadata["__qualifiedNameTS"] = "String:PositionSettings";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";

			// Description of the item types.
			// The client name for this value is horizontalDirection
			metadata["HorizontalDirection"] = "ExportedType:string:GridHorizontalAlignment";
			// Names pair with constantValues by position: Left is 0, Center 1, Right 2. Both lists
			// must keep the same count and order.
			metadata["HorizontalDirection@names"] = "Left;Center;Right";
			metadata["HorizontalDirection@constantValues"] = "0;1;2";
			// The client name for this value is verticalDirection
			metadata["VerticalDirection"] = "ExportedType:string:GridVerticalAlignment";
			// Same pairing: Top is 0, Middle 1, Bottom 2.
			metadata["VerticalDirection@names"] = "Top;Middle;Bottom";
			metadata["VerticalDirection@constantValues"] = "0;1;2";
			// The client name for this value is horizontalStartPoint
			metadata["HorizontalStartPoint"] = "ExportedType:string:GridHorizontalAlignment";
			metadata["HorizontalStartPoint@names"] = "Left;Center;Right";
			metadata["HorizontalStartPoint@constantValues"] = "0;1;2";
			// The client name for this value is verticalStartPoint
			metadata["VerticalStartPoint"] = "ExportedType:string:GridVerticalAlignment";
			metadata["VerticalStartPoint@names"] = "Top;Middle;Bottom";
			metadata["VerticalStartPoint@constantValues"] = "0;1;2";
			// The client name for this value is minSize
			metadata["MinSize"] = "ExportedType:WebSize";
			// The client name for this value is offset
			metadata["Offset"] = "Number:double";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Descriptions for the WebPositionSettings type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebPositionSettings", ((GetDescription)(() =>
			{
				return new WebPositionSettingsDescription();
			})));
			// Runs on every call, even when EnsureMetadata returned early for a context that had
			// already seen the metadata.
			context.Register("WebPositionSettings", _metadata);
		}
		#endregion Methods
	}
}
