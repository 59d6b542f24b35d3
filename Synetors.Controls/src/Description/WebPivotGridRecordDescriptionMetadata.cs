/*
 * Describes the pivot grid record type to a TypeDescriptionContext. A static table, built once,
 * maps each record property to a kind string. Register adds that table with a factory for
 * WebPivotGridRecordDescription. On a context's first visit, the pivot dimension metadata is
 * registered as well, because the record's Dimensions property holds dimension descriptions.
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
    
    public  class WebPivotGridRecordDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // Returning here skips only the dimension dependency. Register still adds the factory
            // and the table on every call.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebPivotDimensionDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata[@"__qualifiedNameTS"] = @"String:PivotGridRecord";
            metadata[@"__packageNameWC"] = @"String:grids";
            metadata[@"__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata[@"__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata[@"__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata[@"__isPlainObject"] = @"Boolean";
            metadata[@"__skipSuffix"] = @"Boolean";
            // RecordsRef is described as a data reference of object, matching the string reference
            // the description holds. Level and DataIndex use Number:double to match their double
            // properties.
            metadata[@"RecordsRef"] = @"(w:Records,p:Records)DataRef:object";
            metadata[@"Level"] = @"Number:double";
            metadata[@"Dimensions"] = @"Array:WebPivotDimensionDescription:PivotDimension";
            metadata[@"TotalRecordDimensionName"] = @"String";
            metadata[@"DataIndex"] = @"Number:double";
        }
        
        /// <summary>
        /// EnsureMetadata runs first so the table is non-null before it is registered under the
        /// WebPivotGridRecord name.
        /// </summary>
        public static void Register(Synetors.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotGridRecord", () => { return new Synetors.Controls.Description.WebPivotGridRecordDescription(); });
            context.Register("WebPivotGridRecord", _metadata);
        }
    }
}
