using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebRadioChangeEventArgsDetailDescriptionMetadata.
	/// </summary>
	public class WebRadioChangeEventArgsDetailDescriptionMetadata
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
		/// that has seen it only skips re-marking.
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
			metadata["__qualifiedNameTS"] = "String:RadioChangeEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			// Pairs with the __marshalByValue field on WebRadioChangeEventArgsDetailDescription.
			metadata["__marshalByValue"] = "Boolean";
			// Set here as on the position and search value context types, but not on
			// WebRadioChangeEventArgs.
			metadata["__skipSuffix"] = "Boolean";

			// Description of the item types.
			// The client name for this value is checked
			metadata["Checked"] = "Boolean";
			// The client name for this value is value
			metadata["Value"] = "String";

		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Descriptions for the WebRadioChangeEventArgsDetail type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRadioChangeEventArgsDetail", ((GetDescription)(() =>
			{
				return new WebRadioChangeEventArgsDetailDescription();
			})));
			// Registered on every call, even when the context had seen the metadata.
			context.Register("WebRadioChangeEventArgsDetail", _metadata);
		}
		#endregion Methods
	}
}
