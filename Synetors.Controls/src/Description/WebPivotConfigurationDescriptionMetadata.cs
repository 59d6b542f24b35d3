/*
 * Builds the metadata dictionary for WebPivotConfigurationDescription and registers it, together
 * with a constructor, in a TypeDescriptionContext. EnsureMetadata fills the static dictionary on
 * first use. For a context that does not report the dictionary yet, EnsureMetadata marks it seen
 * and registers the metadata of the four description types the configuration refers to.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Synetors.Controls;

    public class WebPivotConfigurationDescriptionMetadata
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
            // There is one call for each referenced description type: strategy for RowStrategy and
            // ColumnStrategy, dimension for Rows, Columns and Filters, value for Values and keys
            // for PivotKeys. A new property of another description type needs a matching call
            // here.
            WebPivotDimensionStrategyDescriptionMetadata.Register(context);
            WebPivotDimensionDescriptionMetadata.Register(context);
            WebPivotValueDescriptionMetadata.Register(context);
            WebPivotKeysDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:PivotConfiguration";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["RowStrategy"] = @"ExportedType:WebPivotDimensionStrategy";
            metadata["ColumnStrategy"] = @"ExportedType:WebPivotDimensionStrategy";
            // Array entries give the element description class and, after a second colon, a
            // further name; Rows, Columns and Filters share the same dimension entry.
            metadata["Rows"] = @"Array:WebPivotDimensionDescription:PivotDimension";
            metadata["Columns"] = @"Array:WebPivotDimensionDescription:PivotDimension";
            metadata["Values"] = @"Array:WebPivotValueDescription:PivotValue";
            metadata["Filters"] = @"Array:WebPivotDimensionDescription:PivotDimension";
            metadata["PivotKeys"] = @"ExportedType:WebPivotKeys";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotConfiguration", () => new WebPivotConfigurationDescription());
            context.Register("WebPivotConfiguration", _metadata);
        }
    }
}
