/*
 * Builds the metadata for the column-resize event arguments and registers it with a
 * TypeDescriptionContext. The metadata is a map from each setting or member name to a type tag
 * such as "Boolean" or "ExportedType:…". Register fills the static map on first use and lets
 * EnsureMetadata register the detail type that Detail refers to. It then binds the name
 * "WebColumnResizeEventArgs" to a constructor and to the map. The binding happens on every call,
 * but the dependency step is skipped once the context reports the map as seen.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnResizeEventArgsDescriptionMetadata
  {
    #region Metadata

          /// <summary>
          /// Filled on the first EnsureMetadata call and reused afterwards. Every context receives
          /// this same instance, which holds 8 entries: seven settings plus Detail.
          /// </summary>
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
            WebColumnResizeEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
          metadata["__qualifiedNameTS"] = @"String:ColumnResizeEventArgs"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Detail"] = @"ExportedType:WebColumnResizeEventArgsDetail"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnResizeEventArgs",
                () => new WebColumnResizeEventArgsDescription());

            context.Register("WebColumnResizeEventArgs", _metadata);
        }

    #endregion
  }
}
