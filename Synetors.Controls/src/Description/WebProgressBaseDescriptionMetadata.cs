using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebProgressBaseDescriptionMetadata.
	/// </summary>
	public class WebProgressBaseDescriptionMetadata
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
		/// Builds the shared dictionary once per process. There are no nested types, so the context
		/// check only avoids marking twice.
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
			metadata["__qualifiedNameTS"] = "String:ProgressBase";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			// Has no __packageNameWC or import override, unlike the grid types; types are imported
			// from igniteui-webcomponents.
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";

			// Description of the item types.
			// The client name for this value is max
			metadata["Max"] = "Number:double";
			// The client name for this value is value
			metadata["Value"] = "Number:double";
			// The client name for this value is variant
			metadata["Variant"] = "ExportedType:string:StyleVariant";
			// Both values are semicolon-separated lists. Variant lists names but no
			// @constantValues, unlike the grid alignment entries.
			metadata["Variant@stringUnion"] = "WebComponents;React";
			metadata["Variant@names"] = "Primary;Info;Success;Warning;Danger";
			// The client name for this value is animationDuration
			metadata["AnimationDuration"] = "Number:double";
			// The client name for this value is indeterminate
			metadata["Indeterminate"] = "Boolean";
			// The client name for this value is hideLabel
			metadata["HideLabel"] = "Boolean";
			// The client name for this value is labelFormat
			metadata["LabelFormat"] = "String";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Metadata for the WebProgressBase type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Only metadata is registered here; no description constructor is registered for
			// WebProgressBase.
			EnsureMetadata(context);
			context.Register("WebProgressBase", _metadata);
		}
		#endregion Methods
	}
}
