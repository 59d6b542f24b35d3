/*
 * Wraps an active-step changing event as a description with one detail value, registered under
 * "WebActiveStepChangingEventArgs". The metadata dictionary is static and built once. The first
 * EnsureMetadata call for a context that has not seen it also registers the detail type that
 * carries the old and new index. Register then passes the constructor and dictionary to the
 * context. The static flag and alias match the metadata's marshaling key and qualified name.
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
    public class WebActiveStepChangingEventArgsDescription : Description
    {
        public virtual string Type { get { return "WebActiveStepChangingEventArgs"; } }

        private WebActiveStepChangingEventArgsDetailDescription _detail;

        [ClientName("detail")]
        public WebActiveStepChangingEventArgsDetailDescription Detail
        {
            get { return _detail; }
            // Stores the detail reference as given, including null, and reports "Detail" to
            // MarkDirty.
            set { _detail = value; MarkDirty("Detail"); }
        }

        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActiveStepChangingEventArgs";
    }

    public class WebActiveStepChangingEventArgsDescriptionMetadata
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

            // Runs once per context, after MarkSeen, so the detail type named by the Detail entry
            // is registered along with this one.
            WebActiveStepChangingEventArgsDetailDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ActiveStepChangingEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            // The value after "ExportedType:" is the detail's registration key, the same string
            // its Type property returns.
            metadata["Detail"] = "ExportedType:WebActiveStepChangingEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActiveStepChangingEventArgs", delegate { return new WebActiveStepChangingEventArgsDescription(); });
            context.Register("WebActiveStepChangingEventArgs", _metadata);
        }
    }
}
