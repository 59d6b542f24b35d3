/*
 * Builds metadata for the column-toggled event arguments and registers it with a
 * TypeDescriptionContext. The metadata maps each setting and the Detail member to a type tag.
 * Register fills the static map on first use, lets EnsureMetadata register the toggled detail
 * type, then binds "WebColumnToggledEventArgs" to a constructor and the map. After the context
 * reports the map as seen, only the dependency registration is skipped.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnToggledEventArgsDescriptionMetadata
  {
    #region Metadata

          static System.Collections.Generic.Dictionary<string, string> _metadata;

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
            // This nested call in turn registers the base detail type and WebColumn metadata.
            WebColumnToggledEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
          metadata["__qualifiedNameTS"] = @"String:ColumnToggledEventArgs"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Detail"] = @"ExportedType:WebColumnToggledEventArgsDetail"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnToggledEventArgs",
                () => new WebColumnToggledEventArgsDescription());

            context.Register("WebColumnToggledEventArgs", _metadata);
        }

    #endregion
  }
}
