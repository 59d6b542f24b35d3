/*
 * Builds the docking indicator description's metadata once into a static table and registers it,
 * with a factory, under WebDockingIndicator. EnsureMetadata has no dependent types, so on a
 * context that does not yet hold the table it only marks the table as seen. This table has no
 * tag-name entry, unlike the dialog and divider tables.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class containing method to register metadata for <see cref="Synetors.Controls.Description.WebDockingIndicatorDescription" /> type.
	/// </summary>
	public partial class WebDockingIndicatorDescriptionMetadata 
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
			metadata["__qualifiedNameTS"] = "String:DockingIndicator";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__skipSuffix"] = "Boolean";
			// Position is a string drawn from the fifteen names listed under @names, and
			// @stringUnion lists WebComponents and React. Direction, by contrast, is a plain
			// String with no fixed set of values.
			metadata["Position"] = "ExportedType:string:DockingIndicatorPosition";
			metadata["Position@stringUnion"] = "WebComponents;React";
			metadata["Position@names"] = "Left;LeftMost;OuterLeft;Right;RightMost;OuterRight;Top;TopMost;OuterTop;Bottom;BottomMost;OuterBottom;Center;SplitterHorizontal;SplitterVertical";
			metadata["IsRoot"] = "Boolean";
			metadata["Direction"] = "String";
		}
		#endregion Type Metadata

		/// <summary>
		/// Registers metadata for <see cref="Synetors.Controls.Description.WebDockingIndicatorDescription"/> type 
		/// </summary>
		/// <param name="context">A <see cref="TypeDescriptionContext"/> that contains registered types metadata.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDockingIndicator", () => new WebDockingIndicatorDescription());
			context.Register("WebDockingIndicator", _metadata);
		}
	}
}
