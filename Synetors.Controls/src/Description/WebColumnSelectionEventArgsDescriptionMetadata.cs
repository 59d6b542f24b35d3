/*
 * Builds metadata for the column-selection event arguments and registers it with a
 * TypeDescriptionContext. It holds seven settings plus Detail, tagged
 * "ExportedType:WebColumnSelectionEventArgsDetail". Register fills the static map on first use and
 * has the context register the detail type as a dependency. It then binds
 * "WebColumnSelectionEventArgs" to a constructor and to the map. The dependency step is skipped
 * once the context reports the map as seen, while the binding is repeated on each call.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnSelectionEventArgsDescriptionMetadata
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
            // The detail type's own EnsureMetadata registers no further types, so the chain ends
            // here.
            WebColumnSelectionEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
          metadata["__qualifiedNameTS"] = @"String:ColumnSelectionEventArgs"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Detail"] = @"ExportedType:WebColumnSelectionEventArgsDetail"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnSelectionEventArgs",
                () => new WebColumnSelectionEventArgsDescription());

            context.Register("WebColumnSelectionEventArgs", _metadata);
        }

    #endregion
  }
}
