/*
 * Registers the WebSelectHeader type, with a factory for WebSelectHeaderDescription. Its table
 * holds only the four double-underscore type-level entries and no properties. The table is created
 * on first use and then reused, and EnsureMetadata only marks it on the context because there are
 * no dependent types to register.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSelectHeaderDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:SelectHeader";
            metadata["__tagNameWC"] = "String:igc-select-header";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Must run before context.Register, since on the first call it is what creates
            // _metadata.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSelectHeader", () => new WebSelectHeaderDescription());
            context.Register("WebSelectHeader", _metadata);
        }
    }
}
