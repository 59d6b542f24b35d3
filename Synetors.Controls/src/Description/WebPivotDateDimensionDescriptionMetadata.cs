/*
 * Builds the metadata for WebPivotDateDimensionDescription by starting from the base dimension's
 * entries and layering its own entries on top, then registers it together with a constructor.
 * FillMetadata copies the base entries and overwrites shared keys such as __qualifiedNameTS. It
 * then adds the date-specific properties and finally calls RegisterOtherMetadata to adjust the
 * result. Register registers the base dimension metadata before its own.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using Synetors.Controls;

    public class WebPivotDateDimensionDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Drops the plain-object marker if the base fill or any earlier step added it, so this
            // type is not described as a plain object even when its base is.
            if (metadata.ContainsKey("__isPlainObject"))
                metadata.Remove("__isPlainObject");

            metadata["__qualifiedNameBlazorTS"] = "String:WebPivotDateDimension";
        }

        /// <summary>
        /// An empty hook called from EnsureMetadata; it registers nothing.
        /// </summary>
        private static void RegisterOtherTypes(TypeDescriptionContext context)
        {
        }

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
            RegisterOtherTypes(context);
            WebPivotDimensionDescriptionMetadata.Register(context);
            WebPivotDateDimensionOptionsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // The base fill must run first: the dictionary indexer overwrites existing keys, so
            // entries set afterwards win over the base values, as when __qualifiedNameTS becomes
            // String:PivotDateDimension.
            WebPivotDimensionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:PivotDateDimension";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["ResourceStringsRef"] = @"(w:ResourceStrings,p:ResourceStrings)DataRef::object";
            metadata["BaseDimension"] = @"ExportedType:WebPivotDimension";
            metadata["Options"] = @"ExportedType:WebPivotDateDimensionOptions";
            // This runs last, so its removal of __isPlainObject applies to keys set by every step
            // above.
            RegisterOtherMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The base dimension is registered before EnsureMetadata runs; EnsureMetadata calls it
            // again when the context has not yet seen this dictionary.
            WebPivotDimensionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPivotDateDimension", () => new WebPivotDateDimensionDescription());
            context.Register("WebPivotDateDimension", _metadata);
        }
    }
}
