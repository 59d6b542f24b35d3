/*
 * Registers the metadata and a constructor for
 * WebPivotConfigurationChangedEventArgsDetailDescription under the name
 * WebPivotConfigurationChangedEventArgsDetail. The static dictionary is filled on first use. When
 * the context does not already report it, the dictionary is marked seen and the configuration
 * metadata it refers to is registered.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Synetors.Controls;

    public class WebPivotConfigurationChangedEventArgsDetailDescriptionMetadata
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
            // Registering WebPivotConfiguration here pulls in the strategy, dimension, value and
            // keys metadata for any context that registers this detail type.
            WebPivotConfigurationDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:PivotConfigurationChangedEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            // PivotConfiguration is described as the exported configuration type registered just
            // above.
            metadata["PivotConfiguration"] = @"ExportedType:WebPivotConfiguration";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotConfigurationChangedEventArgsDetail", () => new WebPivotConfigurationChangedEventArgsDetailDescription());
            context.Register("WebPivotConfigurationChangedEventArgsDetail", _metadata);
        }
    }
}
