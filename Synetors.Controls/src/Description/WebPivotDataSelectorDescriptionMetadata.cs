/*
 * Builds the metadata for WebPivotDataSelectorDescription and registers it, together with a
 * constructor, in a TypeDescriptionContext. The static dictionary is filled on first use. When a
 * context does not yet report the dictionary, EnsureMetadata marks it seen and registers the one
 * dependency it names, the bool value-changed event arguments metadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Synetors.Controls;

    public class WebPivotDataSelectorDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // This is the only dependent registration; no grid metadata is registered here, since
            // WebPivotDataSelectorDescriptionModule registers the pivot grid module separately.
            WebComponentBoolValueChangedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:PivotDataSelector";
            // This is the only dictionary in these files with a __tagNameWC entry, and it has no
            // __marshalByValue or __skipSuffix key, which fits the class having no
            // marshal-by-value fields.
            metadata["__tagNameWC"] = @"String:igc-pivot-data-selector";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["ColumnsExpanded"] = @"Boolean";
            metadata["RowsExpanded"] = @"Boolean";
            metadata["FiltersExpanded"] = @"Boolean";
            metadata["ValuesExpanded"] = @"Boolean";
            metadata["GridRef"] = @"(w:Grid,p:Grid)DataRef::object";
            // Each EventRef value names the client event after two colons and its kind after a
            // further colon; the key is the C# property name with the Ref suffix.
            metadata["ColumnsExpandedChangeRef"] = @"EventRef::columnsExpandedChange:customEvent";
            metadata["RowsExpandedChangeRef"] = @"EventRef::rowsExpandedChange:customEvent";
            metadata["FiltersExpandedChangeRef"] = @"EventRef::filtersExpandedChange:customEvent";
            metadata["ValuesExpandedChangeRef"] = @"EventRef::valuesExpandedChange:customEvent";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotDataSelector", () => new WebPivotDataSelectorDescription());
            context.Register("WebPivotDataSelector", _metadata);
        }
    }
}
