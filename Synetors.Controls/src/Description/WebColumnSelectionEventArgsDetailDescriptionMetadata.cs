/*
 * Builds and registers metadata for the column-selection detail type. Unlike the other detail
 * metadata classes here, it merges no base event-detail entries and registers no dependent type.
 * Its members are tagged only "Array:string", "Boolean" or "Unknown". Register fills the shared
 * map on first use, marks it seen on the context, then binds the type name to a constructor and
 * the map.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnSelectionEventArgsDetailDescriptionMetadata
  {
    #region Metadata

          /// <summary>
          /// With seven settings and six members, the map holds 13 entries once filled.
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

            // Nothing follows the mark, because no member refers to another exported type.
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
          metadata["__qualifiedNameTS"] = @"String:ColumnSelectionEventArgsDetail"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["OldSelection"] = @"Array:string"; 
          metadata["NewSelection"] = @"Array:string"; 
          metadata["Added"] = @"Array:string"; 
          metadata["Removed"] = @"Array:string"; 
          metadata["Cancel"] = "Boolean"; 
          // "Unknown" pairs with the object-typed Owner property.
          metadata["Owner"] = @"Unknown"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnSelectionEventArgsDetail",
                () => new WebColumnSelectionEventArgsDetailDescription());

            context.Register("WebColumnSelectionEventArgsDetail", _metadata);
        }

    #endregion
  }
}
