/*
 * Records the new and old pane of an active-pane change as references to content-pane
 * descriptions. Setters store the reference and call MarkDirty with the C# property name. The
 * metadata class fills one static dictionary on first use. When a context has not seen that
 * dictionary, EnsureMetadata also registers the content-pane type the two entries point to.
 * Register then registers this type's constructor and dictionary under
 * "WebActivePaneEventArgsDetail".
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
    public class WebActivePaneEventArgsDetailDescription : Description
    {
        public virtual string Type { get { return "WebActivePaneEventArgsDetail"; } }

        /// <summary>
        /// Both fields hold references to other descriptions; the setters store them as given, null
        /// included.
        /// </summary>
        private WebContentPaneDescription _newPane;
        private WebContentPaneDescription _oldPane;

        [ClientName("newPane")]
        public WebContentPaneDescription NewPane
        {
            get { return _newPane; }
            // MarkDirty receives "NewPane"; a change to the pane's own values is not reported
            // through this setter.
            set { _newPane = value; MarkDirty("NewPane"); }
        }

        [ClientName("oldPane")]
        public WebContentPaneDescription OldPane
        {
            get { return _oldPane; }
            set { _oldPane = value; MarkDirty("OldPane"); }
        }
        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActivePaneEventArgsDetail";
    }

    public class WebActivePaneEventArgsDetailDescriptionMetadata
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

            // NewPane and OldPane both map to ExportedType:WebContentPane, so a single
            // registration here covers the two of them.
            WebContentPaneDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ActivePaneEventArgsDetail";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["NewPane"] = "ExportedType:WebContentPane";
            // Same exported type as NewPane; both pane entries depend on the registration done in
            // EnsureMetadata.
            metadata["OldPane"] = "ExportedType:WebContentPane";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActivePaneEventArgsDetail", delegate { return new WebActivePaneEventArgsDetailDescription(); });
            context.Register("WebActivePaneEventArgsDetail", _metadata);
        }
    }
}
