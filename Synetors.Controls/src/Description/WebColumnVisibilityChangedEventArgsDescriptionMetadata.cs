/*
 * Builds metadata for the column-visibility-changed event arguments and registers it with a
 * TypeDescriptionContext. The map pairs seven settings and the Detail member with type tags.
 * Register fills it on first use, and EnsureMetadata registers the visibility detail type as a
 * dependency. The name "WebColumnVisibilityChangedEventArgs" is then bound to a constructor and
 * the map. Only the dependency step is skipped once the context reports the map as seen.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnVisibilityChangedEventArgsDescriptionMetadata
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
            // This nested Register also brings in the base detail and WebColumn metadata.
            WebColumnVisibilityChangedEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
          metadata["__qualifiedNameTS"] = @"String:ColumnVisibilityChangedEventArgs"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Detail"] = @"ExportedType:WebColumnVisibilityChangedEventArgsDetail"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnVisibilityChangedEventArgs",
                () => new WebColumnVisibilityChangedEventArgsDescription());

            context.Register("WebColumnVisibilityChangedEventArgs", _metadata);
        }

    #endregion
  }
}
