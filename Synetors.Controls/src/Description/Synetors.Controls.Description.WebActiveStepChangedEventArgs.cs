/*
 * Wraps an active-step change event as a description holding one detail value, registered under
 * "WebActiveStepChangedEventArgs". The metadata class fills a static dictionary once per process.
 * The first EnsureMetadata call for a context that has not seen it also registers the detail type.
 * Register then adds the constructor and dictionary. A private static flag and alias echo the
 * marshaling entry in the metadata.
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
    public class WebActiveStepChangedEventArgsDescription : Description
    {
        public virtual string Type { get { return "WebActiveStepChangedEventArgs"; } }

        private WebActiveStepChangedEventArgsDetailDescription _detail;

        [ClientName("detail")]
        public WebActiveStepChangedEventArgsDetailDescription Detail
        {
            get { return _detail; }
            // Stores the detail reference as given and reports "Detail" to MarkDirty.
            set { _detail = value; MarkDirty("Detail"); }
        }

        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActiveStepChangedEventArgs";
    }

    public class WebActiveStepChangedEventArgsDescriptionMetadata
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

            // Only reached when HasMetadata was false, after MarkSeen; it registers the type named
            // by the Detail entry.
            WebActiveStepChangedEventArgsDetailDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ActiveStepChangedEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            // The detail type's key follows "ExportedType:", and matches the Type string of
            // WebActiveStepChangedEventArgsDetailDescription.
            metadata["Detail"] = "ExportedType:WebActiveStepChangedEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActiveStepChangedEventArgs", delegate { return new WebActiveStepChangedEventArgsDescription(); });
            context.Register("WebActiveStepChangedEventArgs", _metadata);
        }
    }
}
