/*
 * Registers the pivot UI settings type with a TypeDescriptionContext through a static table built
 * once per process. The two string properties are described as exported string types with a list
 * of names, while the two flags are plain Booleans. Nothing else is registered as a dependency.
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
    
    public  class WebPivotUISettingsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotUISettings";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata[@"__isPlainObject"] = @"Boolean";
            metadata[@"__skipSuffix"] = @"Boolean";
            metadata[@"ShowConfiguration"] = @"Boolean";
            metadata[@"ShowRowHeaders"] = @"Boolean";
			// Each string choice takes three entries: its kind, an @stringUnion entry holding a
			// semicolon-separated list of two targets, and an @names entry with its names
			// separated by semicolons. Splitting this @names entry on ';' gives Vertical and
			// Horizontal.
			metadata[@"RowLayout"] = @"ExportedType:string:PivotRowLayoutType";
			metadata[@"RowLayout@stringUnion"] = @"WebComponents;React";
			metadata[@"RowLayout@names"] = @"Vertical;Horizontal";
			metadata[@"HorizontalSummariesPosition"] = @"ExportedType:string:PivotSummaryPosition";
			metadata[@"HorizontalSummariesPosition@stringUnion"] = @"WebComponents;React";
			metadata[@"HorizontalSummariesPosition@names"] = @"Top;Bottom";
        }
        
        /// <summary>
        /// The factory and table are registered again on every call. The HasMetadata check inside
        /// EnsureMetadata has nothing to skip here except MarkSeen.
        /// </summary>
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotUISettings", () => { return new Synetors.Controls.Description.WebPivotUISettingsDescription(); });
            context.Register("WebPivotUISettings", _metadata);
        }
    }
}
