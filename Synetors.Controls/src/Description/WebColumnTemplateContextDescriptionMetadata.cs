/*
 * Builds and registers metadata for the column template context. Both members are tagged
 * "ExportedType:WebColumn". Register fills the static map once, then EnsureMetadata marks it seen
 * and registers WebColumn's metadata on the context. Finally the name "WebColumnTemplateContext"
 * is bound to a constructor and the map. A later call with the same context skips the WebColumn
 * step but binds again.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnTemplateContextDescriptionMetadata
  {
    #region Metadata

          /// <summary>
          /// Holds 9 entries after filling: seven settings plus the two column members.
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
            // One registration covers both Implicit and Column, since both carry the same
            // WebColumn tag.
            WebColumnDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
          metadata["__qualifiedNameTS"] = @"String:ColumnTemplateContext"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Implicit"] = @"ExportedType:WebColumn"; 
          metadata["Column"] = @"ExportedType:WebColumn"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnTemplateContext",
                () => new WebColumnTemplateContextDescription());

            context.Register("WebColumnTemplateContext", _metadata);
        }

    #endregion
  }
}
