/*
 * Registers WebCellTemplateContext with a type description context. The map lists type-level
 * flags, two properties of kind Unknown (Implicit and AdditionalTemplateContext), and Cell, which
 * is typed as the exported WebCellType. Because Cell refers to that type, EnsureMetadata registers
 * WebCellTypeDescriptionMetadata after marking this map seen. That call in turn registers the
 * column, row, grid, identifier and validation descriptions.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebCellTemplateContext.
	/// </summary>
	public class WebCellTemplateContextDescriptionMetadata
	{
		#region Members

		private static Dictionary<string, string> _metadata;

		#endregion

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
			// Reached only when HasMetadata returned false for this map. On a later visit that
			// reports the map as seen, the cell type is not registered again from here.
			WebCellTypeDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CellTemplateContext";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Implicit"] = "Unknown";
			metadata["AdditionalTemplateContext"] = "Unknown";
			metadata["Cell"] = "ExportedType:WebCellType";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebCellTemplateContext",()=> new WebCellTemplateContextDescription() );
			context.Register("WebCellTemplateContext", _metadata);
		}
	}
}
