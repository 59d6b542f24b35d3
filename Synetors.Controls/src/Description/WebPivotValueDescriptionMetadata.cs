/*
 * Registers the pivot value type with a TypeDescriptionContext through a static table that is
 * built once and reused by every context. The first time a context sees the table, the pivot
 * aggregator metadata is registered too, because Aggregate and AggregateList hold aggregator
 * descriptions. The column and value template context metadata classes call Register here as their
 * dependency.
 */
namespace Synetors.Controls.Description 
{
    using System;
    using System.Collections.Generic;
    using Synetors;
    using Synetors.Controls;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Media3D;
    using Synetors;
    
    public  class WebPivotValueDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // A repeat visit returns before the aggregator metadata is registered again. MarkSeen
            // comes first, so a chain of dependencies that comes back to this type ends at this
            // check if the context reports what MarkSeen recorded.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebPivotAggregatorDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotValue";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata[@"__isPlainObject"] = @"Boolean";
            metadata[@"__marshalByValue"] = @"Boolean";
            metadata[@"__skipSuffix"] = @"Boolean";
            metadata[@"Member"] = @"String";
            metadata[@"DisplayName"] = @"String";
            metadata[@"Aggregate"] = @"ExportedType:WebPivotAggregator";
            // An array entry names both the element description type and its client-side name.
            // Here AggregateList holds WebPivotAggregatorDescription elements that map to
            // PivotAggregator.
            metadata[@"AggregateList"] = @"Array:WebPivotAggregatorDescription:PivotAggregator";
            metadata[@"Enabled"] = @"Boolean";
            metadata[@"Styles"] = @"Unknown";
			metadata[@"DataType"] = @"ExportedType:string:GridColumnDataType";
			metadata[@"DataType@stringUnion"] = @"WebComponents;React";
			// The names are one semicolon-separated string. Splitting it on ';' gives nine
			// entries, with String first and Image last.
			metadata[@"DataType@names"] = @"String;Number;Boolean;Date;DateTime;Time;Currency;Percent;Image";
            // The key is FormatterRef, matching the property and its MarkDirty name rather than
            // the _formatter backing field.
            metadata[@"FormatterRef"] = @"EventRef:PivotValueFormatterEventHandler:formatter";
        }
        
        /// <summary>
        /// The factory builds a fresh WebPivotValueDescription each time it is called, so instances
        /// never share state.
        /// </summary>
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotValue", () => { return new Synetors.Controls.Description.WebPivotValueDescription(); });
            context.Register("WebPivotValue", _metadata);
        }
    }
}
