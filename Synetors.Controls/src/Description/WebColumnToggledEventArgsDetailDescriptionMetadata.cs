/*
 * Builds and registers metadata for the column-toggled detail type on top of the base event-detail
 * metadata. FillMetadata merges the base entries, then writes this type's settings plus Column
 * ("ExportedType:WebColumn") and Checked ("Boolean"). Register handles the base type first.
 * EnsureMetadata then fills the shared map, marks it seen and registers WebColumn metadata. The
 * type name is bound to a constructor and the map last.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnToggledEventArgsDetailDescriptionMetadata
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
            // Needed because Column refers to the exported WebColumn type. It is skipped when the
            // context has already seen this map.
            WebColumnDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Base entries are written first so the assignments below replace any base key with
            // the same name.
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
          metadata["__qualifiedNameTS"] = @"String:ColumnToggledEventArgsDetail"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Column"] = @"ExportedType:WebColumn"; 
          metadata["Checked"] = "Boolean"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnToggledEventArgsDetail",
                () => new WebColumnToggledEventArgsDetailDescription());

            context.Register("WebColumnToggledEventArgsDetail", _metadata);
        }

    #endregion
  }
}
