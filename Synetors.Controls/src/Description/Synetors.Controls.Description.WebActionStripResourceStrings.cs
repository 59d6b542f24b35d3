/*
 * Describes a resource-strings object with a single text entry and registers it under
 * "WebActionStripResourceStrings". The description stores the one string and reports changes
 * through MarkDirty. The metadata class fills a static dictionary once per process. Besides the
 * naming and import entries, the dictionary holds flags marking the type as a plain object and as
 * skipping a suffix. Register always passes the constructor and the dictionary to the context,
 * even when EnsureMetadata returned early.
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
    public class WebActionStripResourceStringsDescription : Description
    {
        public virtual string Type { get { return "WebActionStripResourceStrings"; } }

        private string _igx_action_strip_button_more_title;

        /// <summary>
        /// The client name keeps the lower-case underscored form, while MarkDirty and the metadata
        /// key use the capitalised C# property name.
        /// </summary>
        [ClientName("igx_action_strip_button_more_title")]
        public string Igx_action_strip_button_more_title
        {
            get { return _igx_action_strip_button_more_title; }
            set { _igx_action_strip_button_more_title = value; MarkDirty("Igx_action_strip_button_more_title"); }
        }
    }

    public class WebActionStripResourceStringsDescriptionMetadata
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

            // No other type is registered here, since the only property is a plain string.
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ActionStripResourceStrings";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            // Two import entries are set: an override path ending in "/combined" and a separate
            // types path, both given as String values.
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Flag entries carry only the kind "Boolean" with no payload, so the presence of the
            // key is all they record in this dictionary.
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Igx_action_strip_button_more_title"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActionStripResourceStrings", delegate { return new WebActionStripResourceStringsDescription(); });
            context.Register("WebActionStripResourceStrings", _metadata);
        }
    }
}
