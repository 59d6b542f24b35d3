/*
 * Builds and registers metadata for the column-visibility detail type, merged over the base
 * event-detail metadata. FillMetadata writes the base entries first, then this type's settings,
 * Column tagged "Unknown" and NewValue tagged "Boolean". Register handles the base type before
 * filling and marking this map. EnsureMetadata registers WebColumn metadata, and the type name is
 * then bound to a constructor and the map.
 */
using Synetors.Controls.Description.WebControlsPrimitives;

namespace Synetors.Controls.Description
{
  public class WebColumnVisibilityChangedEventArgsDetailDescriptionMetadata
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
            // Runs even though Column is tagged "Unknown" here, so WebColumn metadata still
            // reaches the context. A repeat visit with the same context stops at the check above.
            WebColumnDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Must precede the assignments below, which replace any base entry sharing a key.
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
          metadata["__qualifiedNameTS"] = @"String:ColumnVisibilityChangedEventArgsDetail"; 
          metadata["__packageNameWC"] = @"String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean"; 
          metadata["__skipSuffix"] = "Boolean"; 
          metadata["Column"] = @"Unknown"; 
          metadata["NewValue"] = "Boolean"; 
        }

          public static void Register(TypeDescriptionContext context)
        {
            // Base registration comes first, before this type's map is filled and bound.
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebColumnVisibilityChangedEventArgsDetail",
                () => new WebColumnVisibilityChangedEventArgsDetailDescription());

            context.Register("WebColumnVisibilityChangedEventArgsDetail", _metadata);
        }

    #endregion
  }
}
