/*
 * Registers the value template context type with a TypeDescriptionContext. A static table, filled
 * once, describes the type's settings and its Implicit property. Register adds that table with a
 * factory for new WebPivotGridValueTemplateContextDescription objects. Because Implicit holds a
 * pivot value, a context's first visit also registers the pivot value metadata.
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
    
    public  class WebPivotGridValueTemplateContextDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // A repeat visit returns before the pivot value metadata is registered again. Because
            // MarkSeen precedes that call, a dependency chain that leads back to this type ends at
            // this check, provided the context reports what MarkSeen recorded.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebPivotValueDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotGridValueTemplateContext";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            // This table sets __marshalByValue, matching the static flag on the description, but
            // has no __isPlainObject entry, unlike the pivot value table.
            metadata[@"__marshalByValue"] = @"Boolean";
            metadata[@"__skipSuffix"] = @"Boolean";
            metadata[@"Implicit"] = @"ExportedType:WebPivotValue";
        }
        
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotGridValueTemplateContext", () => { return new Synetors.Controls.Description.WebPivotGridValueTemplateContextDescription(); });
            context.Register("WebPivotGridValueTemplateContext", _metadata);
        }
    }
}
