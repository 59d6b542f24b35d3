/*
 * Wraps an active-pane change event as a description with one detail value and registers it under
 * "WebActivePaneEventArgs". The metadata class builds a static dictionary once. On the first
 * EnsureMetadata call for a context that has not seen it, it registers the detail type, whose own
 * registration in turn reaches the content-pane type. Register then adds the constructor and
 * dictionary. The static flag and alias mirror the marshaling key and qualified name in the
 * metadata.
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
    public class WebActivePaneEventArgsDescription : Description
    {
        public virtual string Type { get { return "WebActivePaneEventArgs"; } }

        private WebActivePaneEventArgsDetailDescription _detail;

        [ClientName("detail")]
        public WebActivePaneEventArgsDetailDescription Detail
        {
            get { return _detail; }
            set { _detail = value; MarkDirty("Detail"); }
        }

        /// <summary>
        /// Matches the "__marshalByValue" key set in FillMetadata; the alias equals the
        /// "__qualifiedNameTS" name.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActivePaneEventArgs";
    }

    public class WebActivePaneEventArgsDescriptionMetadata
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

            // Runs after MarkSeen and only when HasMetadata was false; the detail registration
            // goes on to call WebContentPaneDescriptionMetadata.Register, so one first call here
            // reaches three metadata classes.
            WebActivePaneEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ActivePaneEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // The exported type name is the detail's registration key, the same string its Type
            // property returns.
            metadata["Detail"] = "ExportedType:WebActivePaneEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActivePaneEventArgs", delegate { return new WebActivePaneEventArgsDescription(); });
            context.Register("WebActivePaneEventArgs", _metadata);
        }
    }
}
