/*
 * Registers the WebScrollConfig factory and its metadata with a context. The shared dictionary is
 * built once on first use and marked seen in each context that lacks it.
 */
namespace Synetors.Controls.Description
{
    public class WebScrollConfigDescriptionMetadata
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

            // No nested registrations follow, since both properties are plain numbers.
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Unlike the grid types here, this dictionary has no "__packageNameWC" entry, its import
        /// entry names a different package, and it sets "__isPlainObject".
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        { metadata["__qualifiedNameTS"] = "String:ScrollConfig";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
          metadata["__isPlainObject"] = "Boolean";
          metadata["__skipSuffix"] = "Boolean";
          metadata["EdgeThreshold"] = "Number:double";
          metadata["ScrollSpeed"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebScrollConfig", () => new WebScrollConfigDescription());
            context.Register("WebScrollConfig", _metadata);
        }
    }
}
