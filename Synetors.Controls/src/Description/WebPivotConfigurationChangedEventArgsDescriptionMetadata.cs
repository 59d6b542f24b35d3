/*
 * Registers the metadata and a constructor for WebPivotConfigurationChangedEventArgsDescription.
 * EnsureMetadata fills the shared dictionary once. When a context does not yet report the
 * dictionary, EnsureMetadata marks it seen and registers the detail type's metadata, which in turn
 * registers the pivot configuration metadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Synetors.Controls;

    public class WebPivotConfigurationChangedEventArgsDescriptionMetadata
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
            // This call starts a chain: the detail metadata registers WebPivotConfiguration, which
            // registers the strategy, dimension, value and keys metadata.
            WebPivotConfigurationChangedEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:PivotConfigurationChangedEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            // The Detail entry names the exported detail type whose metadata is registered in
            // EnsureMetadata.
            metadata["Detail"] = @"ExportedType:WebPivotConfigurationChangedEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotConfigurationChangedEventArgs", () => new WebPivotConfigurationChangedEventArgsDescription());
            context.Register("WebPivotConfigurationChangedEventArgs", _metadata);
        }
    }
}
