/*
 * Registers the pivot keys type with a TypeDescriptionContext, using a static table that is filled
 * once and shared across contexts. Every property is a plain string. Unlike most of the pivot
 * metadata classes, this one has no dependency to register after MarkSeen.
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
    
    public  class WebPivotKeysDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // With no dependencies, this check only keeps MarkSeen from being repeated for a
            // context that already holds the table.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotKeys";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            // The table sets both __isPlainObject and __marshalByValue; the latter matches the
            // static flag on WebPivotKeysDescription.
            metadata[@"__isPlainObject"] = @"Boolean";
            metadata[@"__marshalByValue"] = @"Boolean";
            metadata[@"__skipSuffix"] = @"Boolean";
            metadata[@"Children"] = @"String";
            metadata[@"Records"] = @"String";
            metadata[@"Aggregations"] = @"String";
            metadata[@"Level"] = @"String";
            metadata[@"ColumnDimensionSeparator"] = @"String";
            metadata[@"RowDimensionSeparator"] = @"String";
        }
        
        /// <summary>
        /// The factory returns a new description on each call, so every instance it builds starts
        /// with all six strings null.
        /// </summary>
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotKeys", () => { return new Synetors.Controls.Description.WebPivotKeysDescription(); });
            context.Register("WebPivotKeys", _metadata);
        }
    }
}
