/*
 * Registers WebSearchInfo with a context after its base search-info metadata. Its dictionary
 * starts from the base entries and then adds or overrides its own.
 */
namespace Synetors.Controls.Description
{
    public class WebSearchInfoDescriptionMetadata
    {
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
        {
            // Filled first so the entries below replace any base value under the same key.
            WebBaseSearchInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:SearchInfo";
          metadata["__packageNameWC"] = "String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
          metadata["__isPlainObject"] = "Boolean";
          metadata["__skipSuffix"] = "Boolean";
          // The only entry here with a parenthesized prefix: MatchInfoCacheRef is a string on the
          // description but is listed as a data reference.
          metadata["MatchInfoCacheRef"] = "(w:MatchInfoCache,p:MatchInfoCache)DataRef:object";
          metadata["ActiveMatchIndex"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The base registration comes first, so it still happens when this type's
            // EnsureMetadata returns early for a context that has already seen it.
            WebBaseSearchInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSearchInfo", () => new WebSearchInfoDescription());
            context.Register("WebSearchInfo", _metadata);
        }
    }
}
