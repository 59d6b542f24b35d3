/*
 * Builds the metadata table that describes the pivot grid column description type, and registers
 * it in a TypeDescriptionContext together with a factory that creates new instances. The table is
 * filled into a static field once per process and shared by every context. Each context is then
 * checked, so the pivot dimension and pivot value metadata this column refers to are registered
 * only on that context's first visit.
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
    
    public  class WebPivotGridColumnDescriptionMetadata
    {
        /// <summary>
        /// Filled lazily by EnsureMetadata, so it stays null until the first Register call in the
        /// process and is reused by every context after that.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // On a repeat visit to a context, the dependency registrations are skipped. MarkSeen
            // runs before the two dependent Register calls. If HasMetadata reports what MarkSeen
            // recorded, a dependency that registers this type again stops at this check instead of
            // recursing.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebPivotDimensionDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPivotValueDescriptionMetadata.Register(context);
        }
        
        /// <summary>
        /// Keys that start with a double underscore hold type-level settings, and the other keys
        /// name description properties with their kind. For example, Dimensions is an array of
        /// WebPivotDimensionDescription mapped to PivotDimension, which is why the dimension
        /// metadata is a dependency.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotGridColumn";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata[@"__isPlainObject"] = @"Boolean";
            metadata[@"__skipSuffix"] = @"Boolean";
            metadata[@"Field"] = @"String";
            metadata[@"Dimensions"] = @"Array:WebPivotDimensionDescription:PivotDimension";
            metadata[@"Value"] = @"ExportedType:WebPivotValue";
        }
        
        /// <summary>
        /// EnsureMetadata must run first so _metadata is non-null when context.Register reads it.
        /// The factory and the table are registered under the same name on every call, even when
        /// the early return skipped the dependencies.
        /// </summary>
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotGridColumn", () => { return new Synetors.Controls.Description.WebPivotGridColumnDescription(); });
            context.Register("WebPivotGridColumn", _metadata);
        }
    }
}
