/*
 * Builds and registers the metadata for the cancelable row data event detail in a static
 * dictionary filled on first use. Besides the grids package and import entries, it gives a type
 * for each of the detail's nine properties. On first registration with a context, it also
 * registers the metadata of the two described types its properties reference: the cell identifier
 * and the grid base directive.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Markup;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    
    
    public class WebRowDataCancelableEventArgsDetailDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRowDataCancelableEventArgsDetailDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Both run after MarkSeen, so a re-entry while they register finds this dictionary
            // already marked. The cell identifier is registered first, then the grid base
            // directive.
            WebGridCellIdentifierDescriptionMetadata.Register(context);
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:RowDataCancelableEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["CellID"] = "ExportedType:WebGridCellIdentifier";
            // Unknown marks the object-typed properties, which match object fields in the
            // description. CellID and Owner instead use ExportedType with the described type's
            // name.
            metadata["OldValue"] = "Unknown";
            metadata["NewValue"] = "Unknown";
            metadata["IsAddRow"] = "Boolean";
            metadata["Owner"] = "ExportedType:WebGridBaseDirective";
            metadata["Data"] = "Unknown";
            metadata["RowData"] = "Unknown";
            metadata["PrimaryKey"] = "Unknown";
            metadata["RowKey"] = "Unknown";
        }

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The delegate and metadata are registered on every call, even after an early return
			// from EnsureMetadata.
			context.RegisterDescriptionConstructor("WebRowDataCancelableEventArgsDetail", delegate() { return new WebRowDataCancelableEventArgsDetailDescription(); });
			context.Register("WebRowDataCancelableEventArgsDetail", _metadata);
		}
    }
}
