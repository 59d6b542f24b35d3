/*
 * Wraps an active-node change event as a description whose only value is a detail description. The
 * metadata class fills one static dictionary on first use. When a context has not yet seen that
 * dictionary, EnsureMetadata also registers the detail type's metadata. Register then adds the
 * constructor and dictionary under "WebActiveNodeChangeEventArgs". The private static flag and
 * alias mirror the __marshalByValue entry and the __qualifiedNameTS name in the metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using Synetors.Controls;
using Synetors.Controls.DescriptionBase;
using Synetors.Controls.Editors;
namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class WebActiveNodeChangeEventArgsDescription : Description
    {
        public virtual string Type { get { return "WebActiveNodeChangeEventArgs"; } }

        private WebActiveNodeChangeEventArgsDetailDescription _detail;

        [ClientName("detail")]
        public WebActiveNodeChangeEventArgsDetailDescription Detail
        {
            get { return _detail; }
            // Stores the reference as given, including null; the detail object is not copied here.
            set { _detail = value; MarkDirty("Detail"); }
        }

        /// <summary>
        /// Kept in step with the "__marshalByValue" metadata key; the alias below equals the name
        /// in "__qualifiedNameTS".
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActiveNodeChangeEventArgs";
    }

    public class WebActiveNodeChangeEventArgsDescriptionMetadata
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

            // The Detail entry names WebActiveNodeChangeEventArgsDetail as an exported type, so
            // that type is registered here too, but only on the call where HasMetadata returned
            // false.
            WebActiveNodeChangeEventArgsDetailDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ActiveNodeChangeEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // The value after "ExportedType:" is the registration key of the detail type, the same
            // string its Type property returns.
            metadata["Detail"] = "ExportedType:WebActiveNodeChangeEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActiveNodeChangeEventArgs", delegate { return new WebActiveNodeChangeEventArgsDescription(); });
            context.Register("WebActiveNodeChangeEventArgs", _metadata);
        }
    }
}
