/*
 * Builds and registers metadata for the column-resize detail type, layered on the base
 * event-detail metadata. FillMetadata copies the base entries first and then writes this type's
 * own keys, so for any key both define, the value written here wins. Register handles the base
 * type before this one. EnsureMetadata then fills the shared map, marks it seen and registers
 * WebColumn metadata for the Column member. Last, the type name is bound to a constructor and the
 * map.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnResizeEventArgsDetailDescriptionMetadata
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

            // The mark is set before the nested Register call. A repeat visit through that call
            // therefore returns at the check above once the context reports this map as seen.
            context.MarkSeen(_metadata);
            WebColumnDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Must run first. The indexer assignments below replace existing keys, so this type's
            // entries override base entries with the same name.
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
          metadata["__qualifiedNameTS"] = @"String:ColumnResizeEventArgsDetail"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Column"] = @"ExportedType:WebColumn"; 
          metadata["PrevWidth"] = @"String"; 
          metadata["NewWidth"] = @"String"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            // The base type is registered before this type's own map is filled and bound.
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnResizeEventArgsDetail",
                () => new WebColumnResizeEventArgsDetailDescription());

            context.Register("WebColumnResizeEventArgsDetail", _metadata);
        }

    #endregion
  }
}
