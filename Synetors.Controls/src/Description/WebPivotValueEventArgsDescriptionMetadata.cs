/*
 * Registers the pivot value event args type with a TypeDescriptionContext through a static table
 * that is built once and reused by every context. On a context's first visit, the pivot value
 * detail metadata is registered too, because Detail holds a detail description; that in turn
 * brings in the aggregator metadata. WebPivotGridDescriptionModule calls Register here.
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
    
    public  class WebPivotValueEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // On a repeat visit, the value detail dependency is skipped, but Register still adds
            // the factory and table.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebPivotValueDetailDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotValueEventArgs";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            // This table has no __skipSuffix or __isPlainObject entry, unlike most of the pivot
            // tables near it.
            metadata[@"__marshalByValue"] = @"Boolean";
            metadata[@"Detail"] = @"ExportedType:WebPivotValueDetail";
        }
        
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotValueEventArgs", () => { return new Synetors.Controls.Description.WebPivotValueEventArgsDescription(); });
            context.Register("WebPivotValueEventArgs", _metadata);
        }
    }
}
