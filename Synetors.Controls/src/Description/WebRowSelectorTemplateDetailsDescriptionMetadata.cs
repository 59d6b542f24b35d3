/*
 * Builds the type-tag dictionary for WebRowSelectorTemplateDetails once and registers it with a
 * TypeDescriptionContext. Register first calls EnsureMetadata. That lazily fills the shared static
 * dictionary and records it in the context. Register then adds a factory for the description
 * object and the dictionary, both under the same name.
 */
namespace Synetors.Controls.Description
{
    public class WebRowSelectorTemplateDetailsDescriptionMetadata
    {
        /// <summary>
        /// Stays null until the first EnsureMetadata call fills it, and is then shared by every
        /// later context. Register is the only reader, and it always goes through EnsureMetadata
        /// first, so it never passes null to context.Register.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        { metadata["__qualifiedNameTS"] = "String:RowSelectorTemplateDetails";
          metadata["__packageNameWC"] = "String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
          metadata["__skipSuffix"] = "Boolean";
          metadata["Index"] = "Number:double";
          metadata["RowID"] = "Unknown";
          metadata["Key"] = "Unknown";
          metadata["Selected"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebRowSelectorTemplateDetails", () => new WebRowSelectorTemplateDetailsDescription());
            context.Register("WebRowSelectorTemplateDetails", _metadata);
        }
    }
}
