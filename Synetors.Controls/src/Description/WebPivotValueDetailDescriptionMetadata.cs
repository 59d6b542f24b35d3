/*
 * Registers the pivot value detail type with a TypeDescriptionContext through a static table
 * filled once and shared by all contexts. On a context's first visit, the pivot aggregator
 * metadata is registered too, because the detail's Aggregate and AggregateList hold aggregator
 * descriptions. WebPivotValueEventArgsDescriptionMetadata calls Register here as its dependency.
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
    
    public  class WebPivotValueDetailDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // A repeat visit skips the aggregator registration. Because MarkSeen comes before that
            // call, a dependency that leads back here stops at this check, as long as the context
            // reports what MarkSeen recorded.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebPivotAggregatorDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotValueDetail";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            // The entries match the pivot value table except that __isPlainObject is absent here.
            metadata[@"__marshalByValue"] = @"Boolean";
            metadata[@"__skipSuffix"] = @"Boolean";
            metadata[@"Member"] = @"String";
            metadata[@"DisplayName"] = @"String";
            metadata[@"Aggregate"] = @"ExportedType:WebPivotAggregator";
            metadata[@"AggregateList"] = @"Array:WebPivotAggregatorDescription:PivotAggregator";
            metadata[@"Enabled"] = @"Boolean";
            metadata[@"Styles"] = @"Unknown";
			metadata[@"DataType"] = @"ExportedType:string:GridColumnDataType";
			metadata[@"DataType@stringUnion"] = @"WebComponents;React";
			// Splitting this string on ';' gives the nine names from String to Image that DataType
			// is described with.
			metadata[@"DataType@names"] = @"String;Number;Boolean;Date;DateTime;Time;Currency;Percent;Image";
            metadata[@"FormatterRef"] = @"EventRef:PivotValueFormatterEventHandler:formatter";
        }
        
        /// <summary>
        /// EnsureMetadata runs first so the table is non-null; the factory and table are then
        /// registered under WebPivotValueDetail on every call.
        /// </summary>
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotValueDetail", () => { return new Synetors.Controls.Description.WebPivotValueDetailDescription(); });
            context.Register("WebPivotValueDetail", _metadata);
        }
    }
}
