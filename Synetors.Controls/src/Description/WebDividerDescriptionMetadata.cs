/*
 * Builds the divider description's metadata table once into a static dictionary and registers it,
 * with a factory, under WebDivider. Unlike the dialog and pivot tables, EnsureMetadata has no
 * dependent type to register, so on a new context it only marks the table as seen. Register still
 * needs EnsureMetadata to run first, because that call creates _metadata.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class containing method to register metadata for <see cref="Synetors.Controls.Description.WebDividerDescription" /> type.
	/// </summary>
	public partial class WebDividerDescriptionMetadata 
	{
		#region Type Metadata

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:Divider";
			metadata["__tagNameWC"] = "String:igc-divider";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Vertical"] = "Boolean";
			metadata["Middle"] = "Boolean";
			// LineType is a string drawn from the names Solid and Dashed. The @stringUnion key
			// lists WebComponents and React, and the type string carries a (wc:Type) prefix.
			metadata["LineType"] = "(wc:Type)ExportedType:string:DividerType";
			metadata["LineType@stringUnion"] = "WebComponents;React";
			metadata["LineType@names"] = "Solid;Dashed";
		}
		#endregion Type Metadata

		/// <summary>
		/// Registers metadata for <see cref="Synetors.Controls.Description.WebDividerDescription"/> type 
		/// </summary>
		/// <param name="context">A <see cref="TypeDescriptionContext"/> that contains registered types metadata.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDivider", () => new WebDividerDescription());
			context.Register("WebDivider", _metadata);
		}
	}
}
